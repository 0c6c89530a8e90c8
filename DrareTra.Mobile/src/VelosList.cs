/*
 * Holds VelosList's Guid values: Id and five Control...Id fields.
 */
using System;

namespace DrareTra.Mobile
{
	public static partial class Ids
	{
		public static partial class phoneandroidios320568
		{
			public static partial class VelosList
			{
				public static readonly Guid Id = new Guid("ba11e1d1-f2b9-483d-8251-1ba4db74bc3b");
				/// <summary>
				/// ControlImageheaderId and ControlImageheadericoneId use a lower-case header,
				/// unlike ControlImageHeaderId in most other classes. The compiler does not match
				/// names across letter case.
				/// </summary>
				public static readonly Guid ControlImageheaderId = new Guid("db00078e-b508-4e47-a776-6d36f6f1a5e8");
				public static readonly Guid ControlImageheadericoneId = new Guid("cc150761-45c3-484d-a281-7d3e8261927a");
				public static readonly Guid ControlLabelTitleId = new Guid("664cfb74-654b-48c4-9025-2aafe6961d0c");
				public static readonly Guid ControlV2ListViewId = new Guid("ac94f380-35c9-44a5-947f-7fa6a253cd06");
				public static readonly Guid ControlButtonCreateId = new Guid("b139407f-be7a-487e-bba1-252452b4918a");
			}
		}
	}
}
