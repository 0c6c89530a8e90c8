/*
 * Holds Garsatraplus's Guid values: Id and three Control...Id fields.
 */
using System;

namespace DrareTra.Mobile
{
	public static partial class Ids
	{
		public static partial class phoneandroidios320568
		{
			public static partial class Garsatraplus
			{
				/// <summary>
				/// List screen whose rows use GarsatraplusCellule.
				/// </summary>
				public static readonly Guid Id = new Guid("848af798-c61b-4759-bff7-a2cee9cc3694");
				public static readonly Guid ControlImageHeaderId = new Guid("6926c2b3-e4d8-4847-91e0-8e4148e9321a");
				public static readonly Guid ControlLabelTitleId = new Guid("086f5486-978e-4df4-8ac3-10f9cd25de15");
				/// <summary>
				/// ControlV2ListViewId is declared in many classes under phoneandroidios320568,
				/// with a different value each time.
				/// </summary>
				public static readonly Guid ControlV2ListViewId = new Guid("6b93b107-aff6-4619-913e-a0be2bc44830");
			}
		}
	}
}
