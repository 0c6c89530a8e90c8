/*
 * Holds AmisAjoutCell's Guid values: Id and seven Control...Id fields.
 */
using System;

namespace DrareTra.Mobile
{
	public static partial class Ids
	{
		public static partial class phoneandroidios320568
		{
			public static partial class AmisAjoutCell
			{
				public static readonly Guid Id = new Guid("cac0118f-53a9-4308-83d9-03d85a953a20");
				public static readonly Guid ControlImagedefautId = new Guid("5e5a3d41-1bf5-4430-aa55-948d0762e91d");
				/// <summary>
				/// ControlImageWebAvatarId also appears in HomeMenu, MessortiesAmisListeCell and
				/// MessortiesDetailTermineeAmisCell, each with its own value. The class qualifier
				/// must match the intended set.
				/// </summary>
				public static readonly Guid ControlImageWebAvatarId = new Guid("f82642e2-a6eb-43e9-8f2a-c1dbf6536122");
				public static readonly Guid ControlLabelNameId = new Guid("01aa70f9-f391-4fea-aed1-3f882c817ca2");
				public static readonly Guid ControlImagePendingId = new Guid("113c3f13-be8f-4f52-9a67-de8c3984da32");
				public static readonly Guid ControlImageCheckingId = new Guid("8e409c8a-d35a-4e38-be50-12659c57feac");
				public static readonly Guid ControlImageButtonAddId = new Guid("4f688e42-7d34-4cee-835c-3e2337624ee1");
				public static readonly Guid ControlImageId = new Guid("636fb672-4a42-4c06-97a6-26995a5dc9ac");
			}
		}
	}
}
