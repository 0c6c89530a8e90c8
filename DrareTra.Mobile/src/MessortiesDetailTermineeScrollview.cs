/*
 * Holds MessortiesDetailTermineeScrollview's two Guid values, Id and ControlScrollId, set once at
 * type initialization.
 */
using System;

namespace DrareTra.Mobile
{
	public static partial class Ids
	{
		public static partial class phoneandroidios320568
		{
			public static partial class MessortiesDetailTermineeScrollview
			{
				public static readonly Guid Id = new Guid("92081a4b-c50a-4625-8924-030735ba5811");
				public static readonly Guid ControlScrollId = new Guid("637ea8d8-9473-4969-94b7-7c31747283fc");
			}
		}
	}
}
