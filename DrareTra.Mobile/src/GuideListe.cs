/*
 * Holds GuideListe's Guid values: Id and three Control...Id fields, all static readonly.
 */
using System;

namespace DrareTra.Mobile
{
	public static partial class Ids
	{
		public static partial class phoneandroidios320568
		{
			public static partial class GuideListe
			{
				public static readonly Guid Id = new Guid("78305ad4-3ab0-444f-b1fb-6e5992c87dd1");
				/// <summary>
				/// GuidedemontagesListe has these same names plus ControlImageHeadericoneId, each
				/// with its own value.
				/// </summary>
				public static readonly Guid ControlImageHeaderbgId = new Guid("1dd59a86-0088-4600-9844-bd53e7c2657e");
				public static readonly Guid ControlLabelHeaderTitleId = new Guid("9257d694-ec8c-4164-b1c6-8a8afcc9c875");
				public static readonly Guid ControlV2ListViewId = new Guid("b1035b0d-4976-4616-bb0b-0551c5c8b5a4");
			}
		}
	}
}
