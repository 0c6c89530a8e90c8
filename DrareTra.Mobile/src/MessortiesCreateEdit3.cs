/*
 * Holds MessortiesCreateEdit3's Guid values: Id and four Control...Id fields.
 */
using System;

namespace DrareTra.Mobile
{
	public static partial class Ids
	{
		public static partial class phoneandroidios320568
		{
			public static partial class MessortiesCreateEdit3
			{
				public static readonly Guid Id = new Guid("aa33b3d1-7ee0-443a-ae86-9dd9e8d9daa1");
				/// <summary>
				/// ControlImageHeaderBGId ends in upper-case BG, unlike ControlImageHeaderbgId in
				/// MessortiesCreateEdit1. The compiler treats them as different names.
				/// </summary>
				public static readonly Guid ControlImageHeaderBGId = new Guid("f8b88361-6a43-4a3b-96a4-568cc904940c");
				public static readonly Guid ControlImageHeadericoneId = new Guid("94c59985-d849-4aa6-877c-4355b6acafd3");
				public static readonly Guid ControlLabelHeaderId = new Guid("2982eba4-3d07-4c91-a9d9-a777b97ed5f9");
				public static readonly Guid ControlV2ListViewId = new Guid("5af7c993-2b47-4815-a790-ae6a142349f9");
			}
		}
	}
}
