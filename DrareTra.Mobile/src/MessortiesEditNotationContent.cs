/*
 * Holds MessortiesEditNotationContent's Guid values: Id and seventeen Control...Id fields, all
 * independent static readonly members.
 */
using System;

namespace DrareTra.Mobile
{
	public static partial class Ids
	{
		public static partial class phoneandroidios320568
		{
			public static partial class MessortiesEditNotationContent
			{
				public static readonly Guid Id = new Guid("780e6dd9-a3eb-43e0-8ef4-ef02cf852918");
				public static readonly Guid ControlImageHeaderId = new Guid("6dde3655-265e-4ba9-8a99-9e39d76a5e11");
				public static readonly Guid ControlLabelHeaderId = new Guid("70e7681f-073c-4999-95a6-15e65b719d71");
				public static readonly Guid ControlImageHeadericoneId = new Guid("f1316508-88ae-4ce5-b680-53125b0e0bea");
				public static readonly Guid ControlLabelMtoId = new Guid("0207a333-5f5c-47e4-bef6-00230eac4af2");
				/// <summary>
				/// ControlV2GridMeteosId and ControlV2GridTerrainsId are separate fields with
				/// distinct values.
				/// </summary>
				public static readonly Guid ControlV2GridMeteosId = new Guid("617990e0-eb57-4b5a-8a4e-f9bf50028c85");
				public static readonly Guid ControlImageSeparateurId = new Guid("f862f52a-685f-43bc-bc3e-547092a3236f");
				public static readonly Guid ControlLabelTypedeterrainId = new Guid("13cf0169-bdb9-4c27-ab1a-580d0c284032");
				public static readonly Guid ControlV2GridTerrainsId = new Guid("307ed745-2576-41bf-a074-46f8bf2f62b0");
				/// <summary>
				/// ControlImageSeparateurId and ControlImageSeparateur2Id use Separateur, but
				/// ControlImageSeparator3Id uses Separator. A reference typed by analogy with the
				/// first two will not compile.
				/// </summary>
				public static readonly Guid ControlImageSeparateur2Id = new Guid("294823f0-070a-44dd-af81-2ac401d6f18e");
				public static readonly Guid ControlV2RatingId = new Guid("0e0295fc-29fb-4a4f-8b31-90bb2e151029");
				public static readonly Guid ControlLabelCommentairetitleId = new Guid("b3b1bbea-6d0c-4245-977d-93cf6c0bc52c");
				public static readonly Guid ControlEditorCommentaireId = new Guid("f4e3a130-8387-425e-911d-2c2b7ed89eb4");
				public static readonly Guid ControlImageSeparator3Id = new Guid("3c66c29f-0c8b-44f7-8ee9-2cdafc4ee8b1");
				/// <summary>
				/// Two background and button pairs follow by name: ControlImageBGboutonvaliderId
				/// with ControlButtonValiderId, and ControlImageBGboutonpasserId with
				/// ControlButtonPasserId. All four values differ.
				/// </summary>
				public static readonly Guid ControlImageBGboutonvaliderId = new Guid("7228b813-a874-4e73-aefd-ad4a77dc1711");
				public static readonly Guid ControlButtonValiderId = new Guid("d63ef928-0659-4fc8-91bf-dd573844defe");
				public static readonly Guid ControlImageBGboutonpasserId = new Guid("e2ae3589-19e5-4c9e-9a3e-d640f08234c8");
				public static readonly Guid ControlButtonPasserId = new Guid("aa39ee4c-b838-44ed-b349-52e73e7669f3");
			}
		}
	}
}
