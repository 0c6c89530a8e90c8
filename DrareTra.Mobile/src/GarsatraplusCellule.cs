/*
 * Holds GarsatraplusCellule's Guid values: Id and two Control...Id fields, set once when the class
 * is first initialized.
 */
using System;

namespace DrareTra.Mobile
{
	public static partial class Ids
	{
		public static partial class phoneandroidios320568
		{
			public static partial class GarsatraplusCellule
			{
				public static readonly Guid Id = new Guid("ab2930bd-503f-48b2-a965-886ee611dafb");
				public static readonly Guid ControlImageBGId = new Guid("4cfcaecc-ec6c-464a-8318-04269f073526");
				public static readonly Guid ControlLabelNameId = new Guid("558ae48e-58c3-4d4c-b53b-6fe4fab9dcbc");
			}
		}
	}
}
