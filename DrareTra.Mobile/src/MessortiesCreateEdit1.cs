/*
 * Holds MessortiesCreateEdit1's Guid values: Id and twelve Control...Id fields, as independent
 * static readonly members.
 */
using System;

namespace DrareTra.Mobile
{
	public static partial class Ids
	{
		public static partial class phoneandroidios320568
		{
			public static partial class MessortiesCreateEdit1
			{
				public static readonly Guid Id = new Guid("4f074939-d5cc-4f44-8cfe-e3ab7d4d03a8");
				public static readonly Guid ControlImageHeaderbgId = new Guid("b3ddce03-89ce-4143-a3e9-fd5222d5e4f3");
				public static readonly Guid ControlImageHeadericoneId = new Guid("dadc8a93-ea3a-4d24-a773-1418e6fc0da9");
				public static readonly Guid ControlLabelHeaderlabelId = new Guid("771c1797-f9da-4f45-a100-6f72f4f6dd5f");
				public static readonly Guid ControlV2ComboBoxParcoursId = new Guid("2f358620-2660-4ee5-a96c-7813a99fa41e");
				public static readonly Guid ControlImageSparationId = new Guid("79488c0e-058c-4615-b3cf-00364de67395");
				public static readonly Guid ControlEntryParcoursnomId = new Guid("5f5c4de3-9ac7-4856-8367-f7edd8a4bf09");
				public static readonly Guid ControlV2MapId = new Guid("14707862-54dd-4f3b-90cb-ba7906038c4e");
				/// <summary>
				/// ControlSwitchHasarrivalId and ControlLabelHasArrivalId differ in the letter case
				/// of arrival. C# names are case-sensitive, so each must be typed as declared.
				/// </summary>
				public static readonly Guid ControlSwitchHasarrivalId = new Guid("7bd54bde-6b61-4357-9671-78f52d5141b4");
				public static readonly Guid ControlLabelHasArrivalId = new Guid("b7c6f2a1-1d5c-4e96-9300-0bf690c79c1e");
				public static readonly Guid ControlImageBGboutonId = new Guid("c452a69e-2af7-4b5b-86d9-13e47640dbc3");
				public static readonly Guid ControlButtonNextId = new Guid("e29d2cf6-afb8-4f1e-879a-60434bfce443");
				/// <summary>
				/// ControlFlcheImageId also exists in Parametres, with a different value.
				/// </summary>
				public static readonly Guid ControlFlcheImageId = new Guid("5deb7cd8-c5a5-46c5-95a9-90442d16d164");
			}
		}
	}
}
