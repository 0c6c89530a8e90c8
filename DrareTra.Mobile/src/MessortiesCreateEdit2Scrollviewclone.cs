/*
 * Holds MessortiesCreateEdit2Scrollviewclone's Guid values: the same four field names as
 * MessortiesCreateEdit2Scrollview, with none of its values.
 */
using System;

namespace DrareTra.Mobile
{
	public static partial class Ids
	{
		public static partial class phoneandroidios320568
		{
			public static partial class MessortiesCreateEdit2Scrollviewclone
			{
				/// <summary>
				/// This is a separate nested class, so it is initialized on its own; reading these
				/// fields does not parse the other class's strings.
				/// </summary>
				public static readonly Guid Id = new Guid("5a9a8de3-fe68-4f6c-9476-a17718af6a68");
				public static readonly Guid ControlScrollId = new Guid("98ee7609-58d3-4f54-998c-b27c697a1ecf");
				public static readonly Guid ControlBoxViewLoaderId = new Guid("785ce0fb-3e39-452e-9b92-3e0d774eb665");
				public static readonly Guid ControlActivityIndicatorId = new Guid("67449a47-f6fd-4b52-a887-836499f4aec0");
			}
		}
	}
}
