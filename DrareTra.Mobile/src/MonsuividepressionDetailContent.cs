/*
 * Holds MonsuividepressionDetailContent's Guid values: Id and seventeen Control...Id fields, most
 * of them in Avant and Arriere (or Arrire) pairs.
 */
using System;

namespace DrareTra.Mobile
{
	public static partial class Ids
	{
		public static partial class phoneandroidios320568
		{
			public static partial class MonsuividepressionDetailContent
			{
				public static readonly Guid Id = new Guid("28e2a2cc-caa7-4fca-86d3-cf2524e6532f");
				public static readonly Guid ControlImageHeaderId = new Guid("befabd8b-4599-42bb-b09f-283208c14606");
				public static readonly Guid ControlLabelHeaderId = new Guid("0cc3b78b-b33c-4528-850d-555fe11521cc");
				public static readonly Guid ControlImageIconeheaderId = new Guid("ab61a333-215e-4b0c-bb2b-7f6fc715ec3d");
				public static readonly Guid ControlLabelNomduvloId = new Guid("d8aa9af6-bba2-43d9-9aed-f99c95408704");
				public static readonly Guid ControlImageVloId = new Guid("17ca3e35-0987-4b45-b864-dfb42bd8c55c");
				public static readonly Guid ControlImagePneuAvantId = new Guid("196a732e-de5c-4f97-806a-e39b9fd09ad4");
				/// <summary>
				/// ControlImagePneuArrireId uses Arrire, while ControlLabelPressionArriereTextId
				/// and ControlLabelRecommandeArriereTextId use Arriere. Both spellings occur in
				/// this class and are not interchangeable.
				/// </summary>
				public static readonly Guid ControlImagePneuArrireId = new Guid("6a9dfa84-a842-441e-a6ee-c1475e093f55");
				public static readonly Guid ControlLabelPressionrecommandeAvantvalueId = new Guid("0e9fb6b2-b782-45c4-b61c-e361c0da1793");
				/// <summary>
				/// ControlLabelPressionrecommandeAvantBartextId ends in Bartext, but
				/// ControlLabelPressionrecommandeArrireBarTextId ends in BarText. A name copied
				/// from one member of the pair and edited will not match the other.
				/// </summary>
				public static readonly Guid ControlLabelPressionrecommandeAvantBartextId = new Guid("4141fe8f-81a7-43c8-aa65-c3873a2fe3a8");
				public static readonly Guid ControlLabelPressionrecommandeArrirevalueId = new Guid("22e4f609-fa40-4e8f-8a9a-fc6a7a1958e6");
				public static readonly Guid ControlLabelPressionrecommandeArrireBarTextId = new Guid("2e56dc63-2490-48c4-9e71-104a40be9af7");
				public static readonly Guid ControlLabelPressionAvantTextId = new Guid("f79b558b-90ec-4fb9-9c08-b54f037f3733");
				public static readonly Guid ControlLabelPressionArriereTextId = new Guid("f9a2a5fe-8ae8-4d1e-8cf0-c793548ec66d");
				public static readonly Guid ControlLabelRecommandeAvantTextId = new Guid("3d2a0438-1298-4770-922f-1a98f5758259");
				public static readonly Guid ControlLabelRecommandeArriereTextId = new Guid("2ba1066f-e533-45b4-a42e-09ccd42bcffb");
				/// <summary>
				/// ControlLabelPneuAvantId and ControlLabelPneuarrireId also differ in the letter
				/// case of their second word.
				/// </summary>
				public static readonly Guid ControlLabelPneuAvantId = new Guid("31285b0a-7204-4701-8314-46e7fe4f2f65");
				public static readonly Guid ControlLabelPneuarrireId = new Guid("af112c5a-25f2-48c3-8880-5abf517a7c63");
			}
		}
	}
}
