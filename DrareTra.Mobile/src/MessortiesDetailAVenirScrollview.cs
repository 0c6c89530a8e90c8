/*
 * Holds MessortiesDetailAVenirScrollview's two Guid values, Id and ControlScrollId, as read-only
 * statics.
 */
using System;

namespace DrareTra.Mobile
{
	public static partial class Ids
	{
		public static partial class phoneandroidios320568
		{
			public static partial class MessortiesDetailAVenirScrollview
			{
				public static readonly Guid Id = new Guid("c1f56c39-2ad3-477b-8575-0abf87dea2fa");
				public static readonly Guid ControlScrollId = new Guid("c3a730d0-0a35-41c0-a0c5-0f0d0ca2f4bf");
			}
		}
	}
}
