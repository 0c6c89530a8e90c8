/*
 * Holds a single Guid, Home.Id, parsed once when the class initializes.
 */
using System;

namespace DrareTra.Mobile
{
	public static partial class Ids
	{
		public static partial class phoneandroidios320568
		{
			public static partial class Home
			{
				public static readonly Guid Id = new Guid("4c55e9ba-e182-4872-bfc3-cae900289393");
			}
		}
	}
}
