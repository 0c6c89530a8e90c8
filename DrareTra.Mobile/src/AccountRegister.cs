/*
 * Holds AccountRegister's Guid values, Id plus forty-one Control...Id fields, as static readonly
 * members parsed from string literals when the nested class is first used. No field reads another,
 * so the order in which they are declared has no effect on any value.
 */
using System;

namespace DrareTra.Mobile
{
	public static partial class Ids
	{
		public static partial class phoneandroidios320568
		{
			public static partial class AccountRegister
			{
				/// <summary>
				/// Guid cannot be a const in C#, so these fields are static readonly. As a result
				/// they cannot serve as switch case labels or attribute arguments, and other
				/// assemblies read the value at run time instead of copying it in at build time.
				/// </summary>
				public static readonly Guid Id = new Guid("42e76e20-f07e-4fba-a4f8-78c381bc1c0b");
				public static readonly Guid ControlImageHeaderId = new Guid("04cb1832-aa5a-451b-bbe6-08598581e5ab");
				public static readonly Guid ControlLabelTitleId = new Guid("5f3d01c9-4380-4412-8972-d989761415b5");
				public static readonly Guid ControlEntryLastNameId = new Guid("e0887174-6230-4a75-a733-9d5bbb28062c");
				public static readonly Guid ControlImageroundId = new Guid("3cecc1a5-76b3-4de0-8092-5f7df8cea7ed");
				public static readonly Guid ControlImageButtonEditAvatarId = new Guid("d1cc76bf-0db6-4917-a9df-9cf40e48ec5e");
				public static readonly Guid ControlImagePreviewId = new Guid("b8eeb09a-7b7e-49a4-b738-2e5d91037e31");
				public static readonly Guid ControlEntryFirstNameId = new Guid("38e8f39c-bbae-4018-999d-fc0c790c62c6");
				public static readonly Guid ControlV2DatePickerId = new Guid("7c27f63d-9b2f-4d20-bc63-6ee0e1db34d5");
				public static readonly Guid ControlEntryPoidsId = new Guid("fb275bae-fa61-43dc-b4d4-2b4a9d7fb3f5");
				public static readonly Guid ControlEntryEmailId = new Guid("c242743a-540f-4477-9a1e-9c1bf0e5b2e0");
				/// <summary>
				/// ControlImageNewsletterOFFId and ControlImageNewsletterONId sit next to each
				/// other and hold different values. The same OFF and ON naming recurs below for CGU
				/// and for Firebase, and each of those pairs also has two distinct values.
				/// </summary>
				public static readonly Guid ControlImageNewsletterOFFId = new Guid("6769bb35-4f3c-48ed-894a-63fd5fcfae11");
				public static readonly Guid ControlImageNewsletterONId = new Guid("50301b91-44c0-404b-a3c2-24848b0dd8f1");
				public static readonly Guid ControlV2ClickBoxNewsletterToggleId = new Guid("5a6f2404-c74b-4666-967f-139d79f0a7bf");
				public static readonly Guid ControlNewsletterLabelId = new Guid("8eee227e-6ab5-4728-a434-f9a8868d2f5f");
				public static readonly Guid ControlSeparateurNewsletterImageId = new Guid("db46cad7-cf18-472c-bd22-b7cff1b511cb");
				public static readonly Guid ControlLabelChangerdemotdepasseId = new Guid("b65a3316-04c8-407a-a353-3e50f14b1662");
				public static readonly Guid ControlEntryPasswordId = new Guid("c8dee539-1926-475c-80b5-5b501cb25a73");
				/// <summary>
				/// ControlEntryPasswordConfirmationId and ControlEntryPasswordId are both Guid.
				/// Swapping the two field references compiles cleanly and silently yields the other
				/// value.
				/// </summary>
				public static readonly Guid ControlEntryPasswordConfirmationId = new Guid("b054df39-31de-4332-af5f-fddd3617ead1");
				public static readonly Guid ControlImageCGUOFFId = new Guid("380f07c7-8388-417a-b094-c558a3418b89");
				public static readonly Guid ControlImageCGUONId = new Guid("062bea12-9dd6-4cf3-a78e-065c523637e4");
				public static readonly Guid ControlV2ClickBoxCGUToggleId = new Guid("cfe7c39b-d376-4bf4-83a6-5aa63f779971");
				public static readonly Guid ControlCGULabelId = new Guid("6010f5ea-5f30-47ee-ae37-a0f439974e36");
				public static readonly Guid ControlImageButtonbgId = new Guid("2e275456-e6e7-4149-9dbb-0e5b4954f5eb");
				public static readonly Guid ControlButtonRegisterId = new Guid("7613ae9e-3244-498f-a878-8aba09b21742");
				/// <summary>
				/// Controlseparateur1ImageId starts with a lower-case s, while the later separator
				/// fields use Separateur. C# names are case-sensitive, so references must use this
				/// exact spelling.
				/// </summary>
				public static readonly Guid Controlseparateur1ImageId = new Guid("b248af0a-48b1-4ef9-afe2-680cb9b45a14");
				public static readonly Guid ControlSeparateur2ImageId = new Guid("d7a11978-9d69-4eaf-9134-d91d4a9c97e5");
				public static readonly Guid ControlCalendrierImageId = new Guid("d7a1d512-d423-4a4d-a35d-33ee7c7c20e8");
				public static readonly Guid ControlSeparateur3ImageId = new Guid("2fccc9c2-dd3c-49a3-a300-b20426b96bf3");
				public static readonly Guid ControlSeparateur4ImageId = new Guid("6bc928ec-f10a-453d-9fc4-1ef7cd64a443");
				public static readonly Guid ControlSeparateur5ImageId = new Guid("5c76033a-cb14-4708-9a42-ca8eb0d46667");
				public static readonly Guid ControlSeparateur6ImageId = new Guid("3d2786af-475d-482e-938f-39917bc9a5e7");
				public static readonly Guid ControlSeparateur7ImageId = new Guid("bf3583af-4776-421b-a63f-ffae43dcd3a9");
				public static readonly Guid ControlImageId = new Guid("c0974224-b9d4-4706-85fa-228e82ebb87b");
				public static readonly Guid ControlLabelkgId = new Guid("47e9f41e-5a68-4720-87eb-80d469bc4389");
				/// <summary>
				/// The Firebase fields, from ControlSeparateurFirebaseImageId through
				/// ControlNewsletterFirebaseId, follow the same layout of names as the newsletter
				/// group above, each with its own value.
				/// </summary>
				public static readonly Guid ControlSeparateurFirebaseImageId = new Guid("804d4e34-d92f-4261-b0bb-bbea89b7eab9");
				public static readonly Guid ControlImageFirebaseOFFId = new Guid("2a94abe9-0db4-40d0-b9fc-43ff4e0844f1");
				public static readonly Guid ControlImageFirebaseONId = new Guid("a75e2c7c-ce0c-4545-b392-8913aa0b116b");
				public static readonly Guid ControlV2ClickBoxFirebaseToggleId = new Guid("51a8fe01-46d2-4299-93ac-e510fd597689");
				public static readonly Guid ControlNewsletterFirebaseId = new Guid("74e09377-c8db-4551-b310-f97154a23fa5");
				public static readonly Guid ControlWebViewMentionslgalesId = new Guid("ddbda0c9-faeb-4b22-a01e-348fb8d65588");
				/// <summary>
				/// ControlBoxViewId also appears in AccountLogin, AccountRegisterScrollView,
				/// BannireContent and other classes here, with a different value in each. The
				/// enclosing class name decides which Guid is read.
				/// </summary>
				public static readonly Guid ControlBoxViewId = new Guid("8d70e1e3-2258-4ad0-898b-baf6292c67a2");
			}
		}
	}
}
