/*
 * Holds BannireContent's Guid values: Id and eleven Control...Id fields. They are independent
 * static readonly members, so adding, removing or reordering one leaves the rest unchanged.
 */
using System;

namespace DrareTra.Mobile
{
	public static partial class Ids
	{
		public static partial class phoneandroidios320568
		{
			public static partial class BannireContent
			{
				public static readonly Guid Id = new Guid("897be12d-ea64-4232-abeb-0af67bf21046");
				public static readonly Guid ControlLabelTitreId = new Guid("27590233-f87f-45eb-b6bd-7e7a4ec0ef21");
				public static readonly Guid ControlWebViewContentId = new Guid("4c3a2e0a-632a-4248-a729-5ab695043017");
				public static readonly Guid ControlFirebaseChoiceId = new Guid("beb4dd05-50aa-4f0c-a3ef-6f4aaf206635");
				public static readonly Guid ControlLabelEndId = new Guid("ee6c1ca8-8d56-4e76-906e-24cb0433d66b");
				public static readonly Guid ControlImageButtonValiderId = new Guid("232b3c5a-1936-4436-82c4-588cf738aec5");
				public static readonly Guid ControlButtonValiderId = new Guid("2d27850e-cdb6-4927-b84f-bde40b42da4a");
				public static readonly Guid ControlBoxViewId = new Guid("116c1e93-7d2a-4218-a807-28642a2452eb");
				/// <summary>
				/// ControlButtonRefuseId with ControlButtonRefuseSelectedId, and
				/// ControlButtonAcceptId with ControlButtonAcceptSelectedId, form two pairs by
				/// name. All four values differ, so each must be referenced by its exact field.
				/// </summary>
				public static readonly Guid ControlButtonRefuseId = new Guid("a511c748-27d2-42f6-9e1c-861a2f4862bc");
				public static readonly Guid ControlButtonRefuseSelectedId = new Guid("e28a1751-a99a-42c3-bd46-099e45124f72");
				public static readonly Guid ControlButtonAcceptId = new Guid("ae8b5e33-5658-4565-a2ef-cdc811318bb6");
				public static readonly Guid ControlButtonAcceptSelectedId = new Guid("b32996dd-8251-4cc2-9788-5b67529ae66f");
			}
		}
	}
}
