/*
 * Holds MessortiesEditNotationScrollview's Guid values: Id and three Control...Id fields.
 */
using System;

namespace DrareTra.Mobile
{
	public static partial class Ids
	{
		public static partial class phoneandroidios320568
		{
			public static partial class MessortiesEditNotationScrollview
			{
				public static readonly Guid Id = new Guid("b2be79d1-aff2-46eb-8b4a-236ead5ca176");
				public static readonly Guid ControlScrollId = new Guid("5be5cb28-4f01-4d4a-ae4f-990ddf31a6c8");
				/// <summary>
				/// ControlBoxViewLoaderId and ControlActivityIndicatorId repeat names from other
				/// Scrollview classes, but with values of their own.
				/// </summary>
				public static readonly Guid ControlBoxViewLoaderId = new Guid("8b6b3e74-6888-4bf3-960c-f50f68ea73f5");
				public static readonly Guid ControlActivityIndicatorId = new Guid("e0e8792c-7548-4e7f-b81c-b3fbb1780028");
			}
		}
	}
}
