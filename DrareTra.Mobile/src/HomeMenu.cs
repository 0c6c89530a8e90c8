/*
 * Holds HomeMenu's Guid values: Id and thirty-one Control...Id fields. Most are grouped by name
 * into Image, Label and V2ClickBox triples for Moncompte, Mesamis, Hut, Paramtres, Crdits, MAJ,
 * CGU and Protection. Header, background, username and avatar fields come before the triples, and
 * a footer field comes after them.
 */
using System;

namespace DrareTra.Mobile
{
	public static partial class Ids
	{
		public static partial class phoneandroidios320568
		{
			public static partial class HomeMenu
			{
				public static readonly Guid Id = new Guid("eaef3586-f84b-4762-a591-a3a0b2a7608a");
				public static readonly Guid ControlBoxViewbgId = new Guid("05346cbb-d12a-41cb-b251-a5c0e1887147");
				public static readonly Guid ControlImageHeaderId = new Guid("f829d214-6fb9-45fd-b0c5-d6441e9c8213");
				public static readonly Guid ControlLabelUsernameId = new Guid("de41b282-2818-42d4-bd7d-03feecbf2fa7");
				public static readonly Guid ControlImageAvatardefautId = new Guid("389578d1-981b-4445-b729-636bb8b36c2e");
				public static readonly Guid ControlImageWebAvatarId = new Guid("7019347c-ca42-4563-bcd4-f72caab27b5e");
				/// <summary>
				/// ControlImageAvatardefautId, ControlImageWebAvatarId and
				/// ControlV2ClickBoxAvatarId are three distinct values that share Avatar in their
				/// names.
				/// </summary>
				public static readonly Guid ControlV2ClickBoxAvatarId = new Guid("4d43adb6-4804-4b54-a216-ba5a17da9083");
				/// <summary>
				/// In the Moncompte, MAJ, CGU and Protection groups, the Label field is declared
				/// before the Image field, unlike the other groups. Since no field depends on
				/// another, this order changes nothing.
				/// </summary>
				public static readonly Guid ControlLabelMoncompteId = new Guid("48934cb9-b7f3-475d-b281-b2991355ec64");
				public static readonly Guid ControlImageMoncompteId = new Guid("1268cd16-0299-4007-87eb-7328458020b2");
				public static readonly Guid ControlV2ClickBoxMoncompteId = new Guid("ed2c48c6-0e5e-4e8d-967e-f1490839fcde");
				public static readonly Guid ControlImageMesamisId = new Guid("a5ce37ea-026f-4c68-ad2d-c4c3f8881d68");
				public static readonly Guid ControlLabelMesamisId = new Guid("8176ec98-e4b7-4d81-b85e-e9fb00bd5025");
				public static readonly Guid ControlV2ClickBoxMesamisId = new Guid("7af7aada-3659-4e45-948f-619548873764");
				public static readonly Guid ControlImageHutId = new Guid("458cb588-d759-4bb4-95a5-4658b311e829");
				public static readonly Guid ControlLabelHutId = new Guid("6b046013-c6b2-49fe-972c-f843b10e7cd6");
				public static readonly Guid ControlV2ClickBoxHutId = new Guid("0d77392d-f27e-43ae-94a0-53163e9b0c66");
				public static readonly Guid ControlImageParamtresId = new Guid("16e39779-cff6-48e9-9ddc-f061637e28c0");
				public static readonly Guid ControlLabelParamtresId = new Guid("24319647-93ae-4e49-95fd-bed26a02ef9c");
				public static readonly Guid ControlV2ClickBoxParamtresId = new Guid("162ce846-a2db-4b32-9161-686ff155c3ef");
				/// <summary>
				/// ControlImageCrditId lacks the s that ControlLabelCrditsId and
				/// ControlV2ClickBoxCrditsId carry, so the three names in this group are not
				/// spelled alike.
				/// </summary>
				public static readonly Guid ControlImageCrditId = new Guid("04a97cbd-0c8f-49bf-8d68-618020296958");
				public static readonly Guid ControlLabelCrditsId = new Guid("f221ebab-3f24-403f-b1e3-a90035ef2685");
				public static readonly Guid ControlV2ClickBoxCrditsId = new Guid("3bcddaaa-c7b4-4f2a-830b-43a6fa1f8646");
				public static readonly Guid ControlLabelMAJId = new Guid("4595edc6-b837-472d-8c35-8d2fb656dfaa");
				public static readonly Guid ControlImageMAJId = new Guid("fb812da5-a34c-4021-b714-98c989954b7c");
				public static readonly Guid ControlV2ClickBoxMAJId = new Guid("b059ef14-1081-4ab4-b48f-941ecb277131");
				public static readonly Guid ControlLabelCGUId = new Guid("0b61c2fd-ea18-4eda-8635-7be954ae5e8c");
				public static readonly Guid ControlImageCGUId = new Guid("0c66b916-829f-411b-964f-d49e7eb283fe");
				public static readonly Guid ControlV2ClickBoxCGUId = new Guid("3ce1c771-d4b0-49f4-a2fd-369b2ce057a9");
				public static readonly Guid ControlLabelProtectionId = new Guid("735d01f4-c265-40b5-afe4-df6c2c8c9918");
				public static readonly Guid ControlImageProtectionId = new Guid("72e51f72-c158-4162-a16a-fe5aca981068");
				public static readonly Guid ControlV2ClickBoxProtectionId = new Guid("8b0112b3-234a-4f02-9718-121a1757c613");
				/// <summary>
				/// ControlImageFooterId stands outside every triple and is the last field declared.
				/// </summary>
				public static readonly Guid ControlImageFooterId = new Guid("225c9e5f-8774-4c85-b2b2-dd07c410c363");
			}
		}
	}
}
