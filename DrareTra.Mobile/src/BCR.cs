/*
 * Holds BCR's two Guid values, Id and ControlWebViewId, which are read-only and set once when the
 * class initializes.
 */
using System;

namespace DrareTra.Mobile
{
	public static partial class Ids
	{
		public static partial class phoneandroidios320568
		{
			public static partial class BCR
			{
				public static readonly Guid Id = new Guid("ebc44655-d7e6-495c-994e-f2107de4c81f");
				public static readonly Guid ControlWebViewId = new Guid("9a0bc707-61c1-4253-8bce-5b4e282fa1f6");
			}
		}
	}
}
