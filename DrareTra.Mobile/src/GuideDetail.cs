/*
 * Holds GuideDetail's Guid values, Id and ten Control...Id fields. GuidedemontageDetail declares a
 * nearly identical set of names with different values.
 */
using System;

namespace DrareTra.Mobile
{
	public static partial class Ids
	{
		public static partial class phoneandroidios320568
		{
			public static partial class GuideDetail
			{
				public static readonly Guid Id = new Guid("851a51c2-e800-47f2-b3ad-08bfb6bc0dad");
				public static readonly Guid ControlImageWebVignetteId = new Guid("c83291b6-84a7-41cb-a59c-27dd53dde570");
				public static readonly Guid ControlImageIconeId = new Guid("e2ee303e-387e-41fd-beac-fdca66ce2068");
				public static readonly Guid ControlLabelTitleId = new Guid("8eb11ae5-d072-4e3d-b7d2-6c3d81ebeec0");
				/// <summary>
				/// ControlImageSupplmentaire1Id and ControlImageSupplementaire2Id spell their
				/// shared word differently. References must match each spelling exactly or they
				/// will not compile.
				/// </summary>
				public static readonly Guid ControlImageSupplmentaire1Id = new Guid("2b873f27-b628-472c-a9ea-4a4e5ca1376b");
				public static readonly Guid ControlWebViewDescriptionId = new Guid("90b93f64-8ca4-40f2-9dee-d3c2551dbccf");
				public static readonly Guid ControlImageSupplementaire2Id = new Guid("209d6b7e-e738-4941-8c66-ca8e09d33b97");
				/// <summary>
				/// ControlLabelurlId is the one name here that GuidedemontageDetail does not share;
				/// that class has ControlLabelboutonId in the same position.
				/// </summary>
				public static readonly Guid ControlLabelurlId = new Guid("3d4d393d-b053-46fc-8d89-c30bcfb349b8");
				public static readonly Guid ControlV2ClickBoxId = new Guid("188bc1d9-2e09-4caf-9db3-3a246920241e");
				public static readonly Guid ControlImageWebId = new Guid("9814d403-af12-4500-a9b2-2f9cc6ab63ca");
				public static readonly Guid ControlMediaplayerVideoId = new Guid("6d991695-bff7-49be-9fda-40bc1be0b33b");
			}
		}
	}
}
