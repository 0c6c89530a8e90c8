/*
 * Holds MessortiesFriendsGridCell's Guid values: Id and three Control...Id fields.
 */
using System;

namespace DrareTra.Mobile
{
	public static partial class Ids
	{
		public static partial class phoneandroidios320568
		{
			public static partial class MessortiesFriendsGridCell
			{
				public static readonly Guid Id = new Guid("380e5aac-5a3f-4691-b3b3-9073fba25b7d");
				/// <summary>
				/// ControlImageWebThumbnailId also appears in MessortiesCreateEdit3Cell with a
				/// different value.
				/// </summary>
				public static readonly Guid ControlImageWebThumbnailId = new Guid("ad1dbab5-ba4d-4a0a-a1cc-8dee975a07ce");
				public static readonly Guid ControlImageAddId = new Guid("65c6e92c-f689-48b5-90ee-55420e7f34c7");
				public static readonly Guid ControlLabelNameId = new Guid("3b553389-4779-4630-9f9e-a4d190790b15");
			}
		}
	}
}
