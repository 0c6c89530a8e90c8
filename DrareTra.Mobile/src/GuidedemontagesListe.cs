/*
 * Holds GuidedemontagesListe's Guid values: Id and four Control...Id fields.
 */
using System;

namespace DrareTra.Mobile
{
	public static partial class Ids
	{
		public static partial class phoneandroidios320568
		{
			public static partial class GuidedemontagesListe
			{
				public static readonly Guid Id = new Guid("aeaf7f65-65e9-40a6-86cc-73b3a1fae63c");
				public static readonly Guid ControlImageHeaderbgId = new Guid("926d1ede-e2e0-4500-a637-d369140f311a");
				public static readonly Guid ControlLabelHeaderTitleId = new Guid("acf129be-e4ee-4cd0-810c-9b75201c64a2");
				/// <summary>
				/// ControlImageHeadericoneId is the field GuideListe lacks. The remaining names
				/// here match GuideListe's, with different values.
				/// </summary>
				public static readonly Guid ControlImageHeadericoneId = new Guid("ef91f50e-5b75-4394-9bdd-bb2d798bbb75");
				public static readonly Guid ControlV2ListViewId = new Guid("183e9677-46ff-473f-8d2f-4aaac5b72799");
			}
		}
	}
}
