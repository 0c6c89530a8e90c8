/*
 * Holds MonsuividepressionDetailScrollview's two Guid values, Id and ControlScrollId, fixed at
 * type initialization.
 */
using System;

namespace DrareTra.Mobile
{
	public static partial class Ids
	{
		public static partial class phoneandroidios320568
		{
			public static partial class MonsuividepressionDetailScrollview
			{
				public static readonly Guid Id = new Guid("d9510e90-56e2-4316-833e-6c55d1c10518");
				public static readonly Guid ControlScrollId = new Guid("e7cc36b0-ce98-4187-9cd3-4a345f5dad78");
			}
		}
	}
}
