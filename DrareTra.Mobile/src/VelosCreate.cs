/*
 * Holds VelosCreate's Guid values: Id and seventy Control...Id fields, the largest set in these
 * classes. Most are laid out by name as a Label, a V2ComboBox or Entry, a Flche image and a
 * separator image. That pattern repeats for Pratique, SousPratique and Type, then for a PA group
 * of PneuAvant fields and a PAR group of PneuArriere fields. No initializer reads another field,
 * so the long declaration order has no effect on any value.
 */
using System;

namespace DrareTra.Mobile
{
	public static partial class Ids
	{
		public static partial class phoneandroidios320568
		{
			public static partial class VelosCreate
			{
				public static readonly Guid Id = new Guid("874430bc-7022-4741-8fcf-bfc3e3679c33");
				/// <summary>
				/// ControlHeaderImageWebId and ControlheaderImageWebId differ only in the case of
				/// h. C# treats them as two names with different values, so a wrong letter case
				/// silently reads the other Guid.
				/// </summary>
				public static readonly Guid ControlHeaderImageWebId = new Guid("a9abcca7-7a64-4e01-a27b-4a931e41f8df");
				public static readonly Guid ControlMonvloLabelId = new Guid("83830135-94f8-4afc-a02f-99cbd0b22206");
				public static readonly Guid ControlheaderImageWebId = new Guid("29b5c642-43b6-4e02-b51f-973c7670d872");
				public static readonly Guid ControlEntryNameId = new Guid("e3e76691-74ab-45e7-9143-ed1c2c217158");
				public static readonly Guid ControlImageButtonMediaPickerId = new Guid("5bab92e1-5844-464f-a71b-7ddcc735971d");
				public static readonly Guid ControlImageWebVignettepreviewId = new Guid("30284402-2e3b-4c60-8b79-966fdb89ed7f");
				public static readonly Guid ControlSeparateur1ImageId = new Guid("ac36e28b-4c9d-4ca4-9f54-7e6e2de549a9");
				public static readonly Guid ControlPratiqueLabelId = new Guid("2723333c-c3a8-4978-8a74-9bfb01fb15a5");
				public static readonly Guid ControlV2ComboBoxPratiqueId = new Guid("df999180-fa82-43ae-892c-b7386baeb7bc");
				public static readonly Guid ControlFlchepratiqueImageId = new Guid("046a385d-0992-4339-9d63-d23162ce6599");
				public static readonly Guid ControlSeparateur2ImageId = new Guid("0bf89b1a-8df0-4c2c-b7e0-0b43dc57c144");
				/// <summary>
				/// ControlsouspratiqueLabelId begins in lower case after Control, unlike
				/// ControlV2ComboBoxSousPratiqueId, which capitalizes SousPratique.
				/// </summary>
				public static readonly Guid ControlsouspratiqueLabelId = new Guid("30f0d509-d765-434d-9c0f-e0f50241632c");
				public static readonly Guid ControlV2ComboBoxSousPratiqueId = new Guid("e51062bb-a54b-4710-96dc-5487547dc226");
				public static readonly Guid ControlflchesouspratiqueImageId = new Guid("5da0f51a-0c86-4fb5-9507-6f58f8be5d03");
				/// <summary>
				/// Controlseparateur3ImageId and ControlSeparateur3ImageId both exist, differ only
				/// in the case of s, and hold different values.
				/// </summary>
				public static readonly Guid Controlseparateur3ImageId = new Guid("7c694000-f647-4d65-8b49-119110c46c8f");
				public static readonly Guid ControlTypeLabelId = new Guid("8afe486c-1195-4b74-ae66-7d13cb8e98a4");
				public static readonly Guid ControlV2ComboBoxTypeId = new Guid("f813f0b8-5f7a-44f4-8293-a631269cd5f0");
				public static readonly Guid ControlFlchetypeImageId = new Guid("3cd41b72-7776-4156-85ac-1cbc47ec7807");
				public static readonly Guid ControlSeparateur3ImageId = new Guid("e768f870-4a70-4985-a3d2-2d1d7d49d818");
				public static readonly Guid ControlPneumatiqueavantLabelId = new Guid("ed105c02-bb4f-4da6-8580-c78ecdda88f9");
				public static readonly Guid ControlPneumatiquegarsatraLabelId = new Guid("0dbc1451-cf6e-4fba-a4c8-ac5e5b106692");
				public static readonly Guid ControlV2ComboBoxPneuAvantId = new Guid("d9678835-57aa-49c2-89b4-3fc7a5eec37c");
				/// <summary>
				/// ControlflchepneuavantImageId starts with a lower-case flche, as
				/// ControlflchesouspratiqueImageId does, while the remaining Flche fields use an
				/// upper-case F.
				/// </summary>
				public static readonly Guid ControlflchepneuavantImageId = new Guid("30245cc6-c14c-4924-ac20-b3b20cbc2b7c");
				public static readonly Guid ControlSeparateur4ImageId = new Guid("5cb1befe-efe5-40ac-aabd-dbab2d4ff6da");
				public static readonly Guid ControlAutremarqueLabelId = new Guid("e9d03d9c-8b84-45ab-93c1-c6e0ac532b1d");
				/// <summary>
				/// ControlEntryPneuAvantAutreMarqueId and ControlEntryPneuArriereAutreMarqueId are
				/// the two Entry fields of the PA and PAR groups. The Label fields next to them are
				/// ControlAutremarqueLabelId and ControlAutremarqueLabel1Id.
				/// </summary>
				public static readonly Guid ControlEntryPneuAvantAutreMarqueId = new Guid("d7fd3171-8a8f-43ac-8341-faa6c2fbdeae");
				public static readonly Guid ControlSeparateur5ImageId = new Guid("2e2d7231-d07f-47eb-8dbd-c24293da31e8");
				public static readonly Guid ControlPAdimensionLabelId = new Guid("ff07a3f9-2eca-4d3d-b4ff-c4fc2dc01c45");
				public static readonly Guid ControlV2ComboBoxPneuAvantDimensionId = new Guid("ad2d5656-c25d-4cc3-8636-a16b2e135da1");
				public static readonly Guid ControlFlchePAdimensionImageId = new Guid("6148ea1e-c7c8-4c0c-b567-3bff6cab9907");
				/// <summary>
				/// ControlSeprateur6ImageId and ControlSeprateur10ImageId are spelled Seprateur,
				/// and Controlseparateur12ImageId and Controlseparateur13ImageId use a lower-case
				/// s. References must copy each name exactly.
				/// </summary>
				public static readonly Guid ControlSeprateur6ImageId = new Guid("66029ffa-0af3-4e11-8cca-321f8fc321b1");
				public static readonly Guid ControlPAsectionLabelId = new Guid("479c3f3c-47e9-4415-b569-b0c9cd2e96d8");
				public static readonly Guid ControlV2ComboBoxPneuAvantSectionId = new Guid("038d7530-3db0-4673-bf7b-fec96c3b9979");
				public static readonly Guid ControlFlchePAsectionImageId = new Guid("5ae2adee-7dd9-4c75-8f00-5081e9d5606f");
				public static readonly Guid ControlSeparateur7ImageId = new Guid("f82df9ef-480b-4b40-909f-ba7b940bedde");
				public static readonly Guid ControlPATechnologieLabelId = new Guid("606dc59a-0242-4164-99de-898e50fb0540");
				public static readonly Guid ControlV2ComboBoxPneuAvantTechnologieId = new Guid("ad81c0ac-4b85-4870-b476-94a7f04c5654");
				public static readonly Guid ControlFlchePAtechnologieImageId = new Guid("3d5f9c8a-cd8b-49bb-aa64-c6f676141c6c");
				public static readonly Guid ControlSeparateur8ImageId = new Guid("e54b3222-5fa9-4d57-a364-2b99a274ee99");
				public static readonly Guid ControlPArenfortLabelId = new Guid("25f27d2f-7910-46bc-a52d-7b4cc9cc2b71");
				/// <summary>
				/// ControlCochePAunselectedImageId and ControlCochePAselectedImageId hold different
				/// values and sit beside ControlPArenfortV2ClickBoxId. The PAR group mirrors them
				/// with ControlCochePARUnselectedImageId, ControlCochePARSelectedImageId and
				/// ControlrenfortPARV2ClickBoxId, whose letter case differs from the PA names.
				/// </summary>
				public static readonly Guid ControlCochePAunselectedImageId = new Guid("b620b94d-f022-4f93-85d6-2ab6ffecad56");
				public static readonly Guid ControlCochePAselectedImageId = new Guid("0d2e5d7d-d7e5-4c77-8b34-5de27e1d7a7c");
				public static readonly Guid ControlPArenfortV2ClickBoxId = new Guid("764ca524-f318-448f-9794-ad8c60238209");
				/// <summary>
				/// ControlPARLabelId and ControlPneumatiquegarsatraarrireLabelId open the PAR
				/// group. Its ComboBox fields for PneuArriere, PneuArriereDimension,
				/// PneuArriereSection and PneuArriereTechnologie match the four PneuAvant ComboBox
				/// fields of the PA group, each with its own value.
				/// </summary>
				public static readonly Guid ControlPARLabelId = new Guid("e236354f-4d95-430e-b72a-3d4193fbb447");
				public static readonly Guid ControlPneumatiquegarsatraarrireLabelId = new Guid("03031846-322f-40e4-8938-d8d8dc4c66fa");
				public static readonly Guid ControlV2ComboBoxPneuArriereId = new Guid("1f6103e5-b8e8-4396-8d9f-a5db152f424b");
				public static readonly Guid ControlFlchePARImageId = new Guid("707b2941-b7b4-4b04-8736-cfabfab0b1f9");
				public static readonly Guid ControlSeparateur9ImageId = new Guid("7b9fefb9-4d66-4128-a1c5-3bd5c7961faa");
				public static readonly Guid ControlAutremarqueLabel1Id = new Guid("a92b9e16-103c-4eca-88f6-7bf70d3f8744");
				public static readonly Guid ControlEntryPneuArriereAutreMarqueId = new Guid("f774d5ea-aefd-4c7b-8692-d2a5c6bfc52b");
				public static readonly Guid ControlSeprateur10ImageId = new Guid("884324d3-e728-4dca-9c4a-0e32c0411a59");
				public static readonly Guid ControlDimensionPARLabelId = new Guid("9d9dc771-714b-46f3-9a3f-f21006c0928b");
				public static readonly Guid ControlV2ComboBoxPneuArriereDimensionId = new Guid("8a4a3b39-c3e1-44a6-b3b1-5d9ff90df064");
				public static readonly Guid ControlFlchePARdimensionImageId = new Guid("9605bb98-851d-4655-a624-ef7e0aedc2d5");
				public static readonly Guid ControlSeparateur11ImageId = new Guid("cbc6225f-67a9-4d5d-a0bb-6b85d1bc123f");
				public static readonly Guid ControlSectionPARLabelId = new Guid("7b861ba7-3b0e-4333-9f15-b41c57f8f8a4");
				public static readonly Guid ControlV2ComboBoxPneuArriereSectionId = new Guid("f5485e5e-702c-466a-9726-b6a19db173f0");
				public static readonly Guid ControlFlchePARsectionImageId = new Guid("526821c9-2e1f-4198-b870-feef4dc975a5");
				public static readonly Guid Controlseparateur12ImageId = new Guid("d2e8f06b-ed13-490e-9a3a-37c91726bade");
				public static readonly Guid ControlPARTechnologieLabelId = new Guid("3e22058c-b5c8-42a6-b9e2-cf19697e2f7c");
				public static readonly Guid ControlV2ComboBoxPneuArriereTechnologieId = new Guid("6500ab14-f308-466f-8423-159a346f1aa2");
				public static readonly Guid ControlFlchePARtechnologieImageId = new Guid("d224d6e6-a34b-4a9a-8bac-c01a3f1d1536");
				public static readonly Guid Controlseparateur13ImageId = new Guid("4a13f009-6d30-429d-9e75-79b8fbe3fd77");
				public static readonly Guid ControlPARRenfortLabelId = new Guid("5f12f8c0-3c4c-471a-ac52-d6de8baefc55");
				public static readonly Guid ControlCochePARUnselectedImageId = new Guid("94b3e318-84a7-4725-98ec-00a3719b77a4");
				public static readonly Guid ControlCochePARSelectedImageId = new Guid("9cca60e1-83ec-48ed-9d2f-b32b7f9f85ac");
				public static readonly Guid ControlrenfortPARV2ClickBoxId = new Guid("da3e1834-4776-41e5-989f-bd7c627f3b4d");
				/// <summary>
				/// ControlBGboutoncreerImageId and ControlButtonCreateId come near the end,
				/// followed by ControlBoxViewId. ControlButtonCreateId also exists in AmisListe and
				/// VelosList with different values.
				/// </summary>
				public static readonly Guid ControlBGboutoncreerImageId = new Guid("6fa99636-83a9-4023-9991-dc25192e6e33");
				public static readonly Guid ControlButtonCreateId = new Guid("a9509cf0-7741-47fa-bc5e-102c83bb2149");
				public static readonly Guid ControlBoxViewId = new Guid("97218779-b1b9-491a-8817-579219b0eed0");
			}
		}
	}
}
