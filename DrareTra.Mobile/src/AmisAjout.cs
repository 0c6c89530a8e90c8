/*
 * Holds AmisAjout's Guid values, Id plus twelve Control...Id fields, as read-only statics of a
 * nested static class that has no methods or instances.
 */
using System;

namespace DrareTra.Mobile
{
	public static partial class Ids
	{
		public static partial class phoneandroidios320568
		{
			public static partial class AmisAjout
			{
				public static readonly Guid Id = new Guid("a0eb39e5-d798-4e59-8af2-8bbd998ff032");
				public static readonly Guid ControlImageHeaderId = new Guid("900f9e9d-a56d-4edc-97c5-ef35c827a171");
				public static readonly Guid ControlLabelTitleId = new Guid("d8cd94a4-6999-4a99-81eb-38010633042f");
				public static readonly Guid ControlLabelSearchInfosId = new Guid("795619ea-3aac-47f1-8661-46021f756726");
				/// <summary>
				/// ControlV2SearchBarId also exists in MessortiesList with a different value, so
				/// the two are not interchangeable even though the names match.
				/// </summary>
				public static readonly Guid ControlV2SearchBarId = new Guid("d01159f8-1d20-49c5-b6c2-a6d453185d80");
				public static readonly Guid ControlImagebgboutonId = new Guid("7bff8f17-9c54-41eb-82e9-2086be161b4d");
				public static readonly Guid ControlButtonSearchId = new Guid("9396e963-874b-40b5-bd18-752f83ce578a");
				public static readonly Guid ControlV2ListViewId = new Guid("424957b2-8411-44a5-b0ce-126c26075234");
				public static readonly Guid ControlLabelEmptySearchId = new Guid("9c9e9e36-396a-431e-b157-4047c364f839");
				public static readonly Guid ControlImageButtonInvitebgId = new Guid("fa67201e-122d-467e-881d-ad27d3307f01");
				public static readonly Guid ControlButtonInviteId = new Guid("027f179c-8389-4ba1-b532-009f15991df7");
				public static readonly Guid ControlImageSeparateurId = new Guid("5978670f-4dc2-4c9c-b4fd-d81b3b385d00");
				/// <summary>
				/// Every field in this class is static readonly. Assigning to one anywhere other
				/// than its initializer or a static constructor of AmisAjout is a compile error.
				/// </summary>
				public static readonly Guid ControlActivityIndicatorId = new Guid("0cc81f27-90f0-448c-9e5f-7fff849fde0a");
			}
		}
	}
}
