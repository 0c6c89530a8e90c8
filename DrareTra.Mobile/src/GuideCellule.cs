/*
 * Holds GuideCellule's Guid values: Id, ControlImageId and ControlLabelId. GuidedemontageCellule
 * has the same three names with other values.
 */
using System;

namespace DrareTra.Mobile
{
	public static partial class Ids
	{
		public static partial class phoneandroidios320568
		{
			public static partial class GuideCellule
			{
				public static readonly Guid Id = new Guid("038b2151-9e04-4f2e-b5c2-0ba72dbc825e");
				public static readonly Guid ControlImageId = new Guid("0fd46eb6-c292-463c-b952-9af93851f9b6");
				public static readonly Guid ControlLabelId = new Guid("3df528a9-40a0-4105-bc9d-90ad43565764");
			}
		}
	}
}
