/*
 * Holds HomeMenuScrollContainer's two Guid values, Id and ControlScrollId, both static readonly.
 */
using System;

namespace DrareTra.Mobile
{
	public static partial class Ids
	{
		public static partial class phoneandroidios320568
		{
			public static partial class HomeMenuScrollContainer
			{
				public static readonly Guid Id = new Guid("329f2394-91be-4afe-84a7-df2fa0605ca0");
				public static readonly Guid ControlScrollId = new Guid("b953d403-a1f8-43c0-aa8a-1a76eff5bde1");
			}
		}
	}
}
