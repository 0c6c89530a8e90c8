/*
 * Holds MessortiesCreateEdit2Scrollview's Guid values: Id and three Control...Id fields, fixed
 * once the class initializes.
 */
using System;

namespace DrareTra.Mobile
{
	public static partial class Ids
	{
		public static partial class phoneandroidios320568
		{
			public static partial class MessortiesCreateEdit2Scrollview
			{
				/// <summary>
				/// MessortiesCreateEdit2Scrollviewclone declares exactly these four names with
				/// different values, so changing the class qualifier changes every Guid read.
				/// </summary>
				public static readonly Guid Id = new Guid("0ec4e164-3b59-4683-8565-30d2af479db6");
				public static readonly Guid ControlScrollId = new Guid("e0b82fd3-dbc2-48d4-9b14-91ccdecc51c0");
				public static readonly Guid ControlBoxViewLoaderId = new Guid("aeeb6592-fee0-4e9d-9905-a226c747f70f");
				public static readonly Guid ControlActivityIndicatorId = new Guid("227b3911-2d53-4d5a-baa5-a723afb9f6b2");
			}
		}
	}
}
