/*
 * Holds AmisListe's Guid values: Id and five Control...Id fields.
 */
using System;

namespace DrareTra.Mobile
{
	public static partial class Ids
	{
		public static partial class phoneandroidios320568
		{
			public static partial class AmisListe
			{
				public static readonly Guid Id = new Guid("f201cea6-2e2b-4da0-93f6-f4db3203fc95");
				public static readonly Guid ControlImageHeaderId = new Guid("7a09a6f9-03ad-40c8-affb-4c49b19655d5");
				public static readonly Guid ControlLabelTitleId = new Guid("d7186ad1-ed5e-4ee3-b689-33284e088141");
				public static readonly Guid ControlV2ListViewId = new Guid("04633504-0bf4-4c1b-b5e5-fdec975a5ef2");
				public static readonly Guid ControlImageButtonbgId = new Guid("d258bd64-0ba5-4fda-9e9e-22dbeb5e46da");
				/// <summary>
				/// ControlButtonCreateId is also declared in VelosList and VelosCreate, each time
				/// with another value.
				/// </summary>
				public static readonly Guid ControlButtonCreateId = new Guid("9ed7e130-d0e5-42a5-80e9-969c7d32c0b9");
			}
		}
	}
}
