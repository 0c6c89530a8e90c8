/*
 * Holds MessortiesCreateEdit3Cell's Guid values: Id and five Control...Id fields.
 */
using System;

namespace DrareTra.Mobile
{
	public static partial class Ids
	{
		public static partial class phoneandroidios320568
		{
			public static partial class MessortiesCreateEdit3Cell
			{
				public static readonly Guid Id = new Guid("0676e11a-0819-4761-8e2f-7e930c3109e1");
				public static readonly Guid ControlImageWebThumbnailId = new Guid("f0e2f01e-8d87-4f01-bc8f-a088afcb3036");
				public static readonly Guid ControlLabelNameId = new Guid("4c51dd3f-f3aa-48b5-95d2-f527ea91bbad");
				/// <summary>
				/// ControlImageUnselectedId and ControlImageSelectedId hold different values. Code
				/// that tells the two apart by Guid relies on them staying different.
				/// </summary>
				public static readonly Guid ControlImageUnselectedId = new Guid("8acc50b6-c426-4702-b6f7-d49e76a8a1dd");
				public static readonly Guid ControlImageSelectedId = new Guid("1a46d17e-1df8-454d-9576-17b62b6308d7");
				public static readonly Guid ControlImageSparationId = new Guid("4bd17a5a-a27d-4d5b-aa58-ff7e4cfb975e");
			}
		}
	}
}
