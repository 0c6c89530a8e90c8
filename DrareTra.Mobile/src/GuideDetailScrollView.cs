/*
 * Holds GuideDetailScrollView's two Guid values, Id and ControlScrollId, which are parsed once and
 * never reassigned.
 */
using System;

namespace DrareTra.Mobile
{
	public static partial class Ids
	{
		public static partial class phoneandroidios320568
		{
			public static partial class GuideDetailScrollView
			{
				public static readonly Guid Id = new Guid("a37e2c11-f13c-4a26-a5f4-ba9c7b8e3bd2");
				public static readonly Guid ControlScrollId = new Guid("60b3ff07-1f24-4bff-ba21-3c4a364d4260");
			}
		}
	}
}
