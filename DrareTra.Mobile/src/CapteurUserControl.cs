/*
 * Holds CapteurUserControl's Guid values: Id and five Control...Id fields, as static readonly
 * members that nothing in the class reads or changes.
 */
using System;

namespace DrareTra.Mobile
{
	public static partial class Ids
	{
		public static partial class phoneandroidios320568
		{
			public static partial class CapteurUserControl
			{
				public static readonly Guid Id = new Guid("a11584ac-3397-4413-a747-2ce62ef4b9ee");
				public static readonly Guid ControlBoxViewBackgroundId = new Guid("64cdb7ab-3ce4-44bc-8869-daa0da07edb2");
				public static readonly Guid ControlLabelBatterieId = new Guid("b3057529-0dfe-479f-b30c-4bae46721223");
				public static readonly Guid ControlLabelPressionId = new Guid("cddf769c-5b0d-480f-b2e2-11ca4917f036");
				public static readonly Guid ControlLabelNumerodeSerieId = new Guid("82444452-4d0e-4f08-8309-525b205b0073");
				/// <summary>
				/// ControlLabelStatusId here is distinct from the same-named fields in
				/// AccountLogin, MAJDetailupdate and MAJList.
				/// </summary>
				public static readonly Guid ControlLabelStatusId = new Guid("8f8ec130-12e5-4609-82bd-dca16779430c");
			}
		}
	}
}
