/*
 * Holds VelosCreateScrollview's Guid values: Id and four Control...Id fields.
 */
using System;

namespace DrareTra.Mobile
{
	public static partial class Ids
	{
		public static partial class phoneandroidios320568
		{
			public static partial class VelosCreateScrollview
			{
				public static readonly Guid Id = new Guid("6d46af87-3b19-4626-a90a-1da7e83b0c47");
				public static readonly Guid ControlScrollId = new Guid("8a45ba14-b3e2-4dbc-9dfc-c9feb89b74c1");
				public static readonly Guid ControlBoxViewLoaderId = new Guid("69f27171-4bc4-46ea-83ca-e4a315d88ded");
				public static readonly Guid ControlActivityIndicatorId = new Guid("0e88353f-315a-4f7b-b0f7-c60a33827a7c");
				/// <summary>
				/// ControlUserControlId shares its name with
				/// AccountRegisterScrollView.ControlUserControlId, but not its value.
				/// </summary>
				public static readonly Guid ControlUserControlId = new Guid("16404038-cac2-4d6b-954b-5ba8c153954f");
			}
		}
	}
}
