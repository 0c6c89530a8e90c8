/*
 * Holds BanniereScroll's two Guid values, Id and ControlScrollId, each parsed from a string
 * literal on first use of the class.
 */
using System;

namespace DrareTra.Mobile
{
	public static partial class Ids
	{
		public static partial class phoneandroidios320568
		{
			public static partial class BanniereScroll
			{
				public static readonly Guid Id = new Guid("02d6913e-c37a-4949-85a5-f2c90d73bf09");
				public static readonly Guid ControlScrollId = new Guid("ff2e5d3a-6df7-40aa-a7dc-482e82034fb6");
			}
		}
	}
}
