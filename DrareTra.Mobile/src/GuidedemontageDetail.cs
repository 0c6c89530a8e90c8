/*
 * Holds GuidedemontageDetail's Guid values: Id and ten Control...Id fields, shaped like
 * GuideDetail's set but with every value different.
 */
using System;

namespace DrareTra.Mobile
{
	public static partial class Ids
	{
		public static partial class phoneandroidios320568
		{
			public static partial class GuidedemontageDetail
			{
				public static readonly Guid Id = new Guid("8a33c069-67e1-4284-b609-2bf1e1ab9ff5");
				public static readonly Guid ControlImageWebVignetteId = new Guid("256a1bf1-3d93-43e3-88e3-77a788b2e59c");
				public static readonly Guid ControlImageIconeId = new Guid("e29a7d42-bba7-4285-88de-f53cc0fcaf29");
				public static readonly Guid ControlLabelTitleId = new Guid("df5ec495-11f1-4f7d-abed-b8a308df8b75");
				public static readonly Guid ControlImageSupplmentaire1Id = new Guid("e85e31d6-d083-4b1c-b9af-91b7d74d77a4");
				public static readonly Guid ControlWebViewDescriptionId = new Guid("04f9f8f5-dea5-46dd-ac9e-4735c1dae9fc");
				public static readonly Guid ControlImageSupplementaire2Id = new Guid("71707f4a-a8fd-46f0-86e9-6acb1ac545a7");
				/// <summary>
				/// ControlLabelboutonId takes the place that ControlLabelurlId has in GuideDetail.
				/// A reference to GuidedemontageDetail.ControlLabelurlId therefore does not
				/// compile.
				/// </summary>
				public static readonly Guid ControlLabelboutonId = new Guid("82bf0b58-a8ba-4c95-87b6-14386d23f24b");
				public static readonly Guid ControlV2ClickBoxId = new Guid("bd4c267f-0b59-47ad-afa7-6bdc504a75f6");
				public static readonly Guid ControlImageWebId = new Guid("f7c94499-c411-4e7a-98a1-c95f1280a026");
				public static readonly Guid ControlMediaplayerVideoId = new Guid("d0250559-f584-44fa-a244-a971eb02edae");
			}
		}
	}
}
