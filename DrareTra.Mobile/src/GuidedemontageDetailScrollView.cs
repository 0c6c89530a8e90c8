/*
 * Holds GuidedemontageDetailScrollView's two Guid values, Id and ControlScrollId, as read-only
 * statics.
 */
using System;

namespace DrareTra.Mobile
{
	public static partial class Ids
	{
		public static partial class phoneandroidios320568
		{
			public static partial class GuidedemontageDetailScrollView
			{
				public static readonly Guid Id = new Guid("d71875b9-245b-47da-a692-1674ef7df40e");
				public static readonly Guid ControlScrollId = new Guid("b06c36b8-7eb3-4b07-b255-3bc52cca008c");
			}
		}
	}
}
