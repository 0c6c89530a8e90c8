/*
 * Holds GuidedemontageCellule's three Guid values, Id, ControlImageId and ControlLabelId, each
 * fixed when the class is first used.
 */
using System;

namespace DrareTra.Mobile
{
	public static partial class Ids
	{
		public static partial class phoneandroidios320568
		{
			public static partial class GuidedemontageCellule
			{
				public static readonly Guid Id = new Guid("04672ba7-33fb-4820-8355-b534b27a9570");
				public static readonly Guid ControlImageId = new Guid("f47fa77d-1009-4e83-9b3d-a94792e2d340");
				public static readonly Guid ControlLabelId = new Guid("5e6d5043-ffe0-4597-991d-25f5daea4b99");
			}
		}
	}
}
