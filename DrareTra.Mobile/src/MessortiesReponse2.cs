/*
 * Holds MessortiesReponse2's Guid values: Id and ten Control...Id fields.
 */
using System;

namespace DrareTra.Mobile
{
	public static partial class Ids
	{
		public static partial class phoneandroidios320568
		{
			public static partial class MessortiesReponse2
			{
				public static readonly Guid Id = new Guid("4d9f8458-8e17-49ec-8928-2166c6aa61f8");
				/// <summary>
				/// ControlV2ComboBoxVelosId is spelled Velos, while MessortiesReponseContent uses
				/// ControlV2ComboBoxVeloId, a different name with a different value.
				/// </summary>
				public static readonly Guid ControlV2ComboBoxVelosId = new Guid("329e0ee6-6845-4c27-801a-5fe56c026981");
				/// <summary>
				/// ControlImageBGboutonsaveId with ControlButtonSavevloId, and
				/// ControlImageBGboutonrefuserId with ControlButtonRefuserlasortieId, are declared
				/// as two background and button pairs with distinct values.
				/// </summary>
				public static readonly Guid ControlImageBGboutonsaveId = new Guid("e722736a-f591-4a45-b5f5-7b1b9ad958d7");
				public static readonly Guid ControlButtonSavevloId = new Guid("ab59aef2-552a-4d58-8dda-8e80d261532c");
				public static readonly Guid ControlImageBGboutonrefuserId = new Guid("53610d3d-ae7e-4025-8c2a-8956f058404a");
				public static readonly Guid ControlButtonRefuserlasortieId = new Guid("3967b9a2-0ad9-4c95-9fc2-8275f34d44f1");
				public static readonly Guid ControlActivityIndicatorId = new Guid("8fba3f10-6217-4af7-8e51-9e39c8f37696");
				/// <summary>
				/// The header fields come last in this class. The order of declaration has no
				/// effect on their values.
				/// </summary>
				public static readonly Guid ControlImageHeaderId = new Guid("7aa20837-04ac-4f8c-bfaa-4db42c1aca12");
				public static readonly Guid ControlImageSeparationId = new Guid("10949181-e6f9-407f-bc91-7221f9f7f33d");
				public static readonly Guid ControlImageHeadericoneId = new Guid("a75ee158-e27b-43dd-973a-69b5c73289ee");
				public static readonly Guid ControlLabelHeaderId = new Guid("a12cf1b2-d852-4b7a-a121-96f59107e9d5");
			}
		}
	}
}
