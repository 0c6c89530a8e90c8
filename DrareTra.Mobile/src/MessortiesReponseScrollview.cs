/*
 * Holds MessortiesReponseScrollview's Guid values: Id and three Control...Id fields that share
 * names, but not values, with other Scrollview classes.
 */
using System;

namespace DrareTra.Mobile
{
	public static partial class Ids
	{
		public static partial class phoneandroidios320568
		{
			public static partial class MessortiesReponseScrollview
			{
				public static readonly Guid Id = new Guid("1b41163f-7027-42b4-a9fa-276a28992368");
				public static readonly Guid ControlScrollId = new Guid("806db29d-a792-497c-8064-1033e07fdcd5");
				public static readonly Guid ControlBoxViewLoaderId = new Guid("fe86c414-660e-40de-bec4-214b716eced2");
				public static readonly Guid ControlActivityIndicatorId = new Guid("2b83b314-957f-4567-a7f8-25ba27515f32");
			}
		}
	}
}
