/*
 * Holds MessortiesCreateEdit1Scrollview's Guid values: Id and three Control...Id fields. The same
 * three control names recur in several other Scrollview classes with different values.
 */
using System;

namespace DrareTra.Mobile
{
	public static partial class Ids
	{
		public static partial class phoneandroidios320568
		{
			public static partial class MessortiesCreateEdit1Scrollview
			{
				public static readonly Guid Id = new Guid("f37206f0-a61e-4b37-bbe8-0f4b8e71efe7");
				public static readonly Guid ControlScrollId = new Guid("f042411a-508f-4cef-953f-ef5143b923ae");
				public static readonly Guid ControlBoxViewLoaderId = new Guid("e9e9068d-9262-4a7a-8e3b-8636c835c81e");
				public static readonly Guid ControlActivityIndicatorId = new Guid("dcf5f61b-7312-4e01-b705-520078614f7b");
			}
		}
	}
}
