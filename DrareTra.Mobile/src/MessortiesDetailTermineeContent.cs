/*
 * Holds MessortiesDetailTermineeContent's Guid values: Id and forty-five Control...Id fields. Many
 * names come in PneuAvant and PneuArriere pairs, such as ControlLabelPneuAvantNameId and
 * ControlLabelPneuArriereNameId, and each member of a pair has its own value. The header fields
 * and many of the fields after them share names with MessortiesDetailAVenirContent and
 * MessortiesReponseContent.
 */
using System;

namespace DrareTra.Mobile
{
	public static partial class Ids
	{
		public static partial class phoneandroidios320568
		{
			public static partial class MessortiesDetailTermineeContent
			{
				public static readonly Guid Id = new Guid("a1bfde5f-6588-4059-830f-200b476bedce");
				public static readonly Guid ControlImageHeaderBGId = new Guid("24fa6a8c-a6bc-4b7e-9e1a-15aab5a56b8a");
				public static readonly Guid ControlImageHeadericoneId = new Guid("54482652-bed2-419b-a18f-401996bb17a9");
				public static readonly Guid ControlLabelHeaderId = new Guid("3d496dc1-6e15-416a-b304-b1bcd7d17739");
				public static readonly Guid ControlImageBGparcoursId = new Guid("5f42b4ca-93f0-4a67-a27a-5bc99c64af0b");
				public static readonly Guid ControlImageCalendrierId = new Guid("c5b59b9d-d93f-4f12-8bb3-1655885a2665");
				public static readonly Guid ControlLabelTitreId = new Guid("15546dc2-f4ff-44b8-8be3-dec6e9c154e8");
				public static readonly Guid ControlLabelDateId = new Guid("0e37cbff-5b00-455d-9380-6df53ed6a918");
				public static readonly Guid ControlLabelHeurededpartId = new Guid("4bda1f34-39b9-4676-a205-9d9907148016");
				public static readonly Guid ControlImageVloId = new Guid("d3df4628-ebb5-46a9-9360-28d59de0a569");
				public static readonly Guid ControlLabelVeloNomId = new Guid("01019a07-94a4-4886-98b7-9bcaa75a334f");
				public static readonly Guid ControlV2ClickBoxVeloId = new Guid("034d978e-c57c-415d-9509-09d5a97ffb9d");
				public static readonly Guid ControlImageOrganisateursId = new Guid("7e5bcb95-d256-4907-814c-e8ae9f1f6975");
				public static readonly Guid ControlLabelOrganisateurId = new Guid("d8caad83-e3da-4386-93d9-50ea2017e1e5");
				public static readonly Guid ControlImagehorlogeId = new Guid("6b6a100e-963b-4bca-a3d2-cdcffbab4075");
				public static readonly Guid ControlLabelDureeEstimeeId = new Guid("c7acfffd-1441-4b2b-b8c8-3815619205b3");
				/// <summary>
				/// ControlV2RatingId, ControlImageMtoId and ControlImageTerrainId are spelled
				/// differently from the ControlImagemeteoId and ControlImageTerrainsId fields in
				/// MessortiesDetailTermineeAmisCell. Copying a name from that class will not
				/// compile here.
				/// </summary>
				public static readonly Guid ControlV2RatingId = new Guid("ed7621c9-9b4a-4ca5-a75c-6bec88b73a98");
				public static readonly Guid ControlImageMtoId = new Guid("ae4386ff-851d-4662-a16a-56822961853b");
				public static readonly Guid ControlImageTerrainId = new Guid("a66af9e6-9d20-463e-bb7f-e2285e1c8a93");
				public static readonly Guid ControlV2MapId = new Guid("88e99fb8-90ff-4319-a306-a9ba3cf1be9f");
				/// <summary>
				/// The PneuAvant group runs for eight fields, from ControlLabelPneuAvantNameId to
				/// ControlLabelpneuavantpressionrecommandeeId. The PneuArriere group mirrors it
				/// from ControlLabelPneuArriereNameId to
				/// ControlLabelpneuarrierepressionrecommandeeId, with different values throughout.
				/// </summary>
				public static readonly Guid ControlLabelPneuAvantNameId = new Guid("fd1003d9-20a4-4d09-ba0d-c2d150974408");
				public static readonly Guid ControlLabelPneuAvantSectionId = new Guid("0ad00325-de7f-48f8-a789-bad7771595aa");
				public static readonly Guid ControlLabelPneuAvantTechnoId = new Guid("76b7afe1-fc7c-4a9b-86e1-a18ca23b9130");
				public static readonly Guid ControlLabelPneuAvantRenfortId = new Guid("2e0b1494-25fc-49ca-94b0-1444e2799c42");
				public static readonly Guid ControlBoxViewSeparatorInfoPneuAvantId = new Guid("d9762251-8c03-405d-916c-8bde6ff2f4db");
				public static readonly Guid ControlImagerondpressionavantId = new Guid("1b1204c7-372e-498c-9b52-a1a111476fdf");
				/// <summary>
				/// ControlLabelPressionrecommandeavantId and
				/// ControlLabelpneuavantpressionrecommandeeId are two different fields with similar
				/// words in their names. Mixing them up compiles without error, because both are
				/// Guid.
				/// </summary>
				public static readonly Guid ControlLabelPressionrecommandeavantId = new Guid("12df845a-e0a2-4777-99d7-9b950946a809");
				public static readonly Guid ControlLabelpneuavantpressionrecommandeeId = new Guid("c9235c2d-d4fa-404a-9080-e8e96a979b5b");
				public static readonly Guid ControlLabelPneuArriereNameId = new Guid("94965e34-0a42-43c6-9f61-c573bdc22d56");
				public static readonly Guid ControlLabelPneuArriereSectionId = new Guid("b837e669-980f-408d-85f3-5229140cc998");
				public static readonly Guid ControlLabelPneuArriereTechnoId = new Guid("83029eb2-2a46-401f-9c1f-28e273ca97a5");
				public static readonly Guid ControlLabelPneuArriereRenfortId = new Guid("dbcfdfdf-a2bc-4298-a1a8-29e8b5b3e3ac");
				public static readonly Guid ControlBoxViewSeparatorInfoPneuArriereId = new Guid("9c09fa43-4f34-4006-8f29-88ad1480e71a");
				public static readonly Guid ControlImagerondpressionarriereId = new Guid("cce6db50-d45e-4ff7-96b3-3e78d5170ecf");
				public static readonly Guid ControlLabelPressionrecommandearriereId = new Guid("dd81e3b5-e711-4f91-8745-e80e4901a80d");
				public static readonly Guid ControlLabelpneuarrierepressionrecommandeeId = new Guid("a1ef55e1-bb13-4c52-914b-04a175f62a04");
				/// <summary>
				/// ControlLabelCommentairetitreId is declared before ControlLabelCommentaireId
				/// here. As elsewhere, the order carries no meaning.
				/// </summary>
				public static readonly Guid ControlLabelCommentairetitreId = new Guid("f33bb9ee-00dc-4192-a6d7-3ebb6763e597");
				public static readonly Guid ControlLabelCommentaireId = new Guid("ec9c5c67-ef45-423e-ad44-d5b941bb0632");
				public static readonly Guid ControlImageSeparationId = new Guid("1295144c-6e23-4758-a52e-76202eb87e40");
				public static readonly Guid ControlImageBGboutonId = new Guid("ff307822-6d0f-4dd8-9431-cf70d429e18c");
				public static readonly Guid ControlButtonAmisId = new Guid("b303f934-26c9-414f-8d0d-04c23cb25ad4");
				public static readonly Guid ControlBoxViewEspacedelafinId = new Guid("d42a85d7-1894-428d-b09f-5103d0dffcab");
				/// <summary>
				/// ControlImagePoidsAvantId, ControlLabelpneuavantpoidsId,
				/// ControlImagePoidsArriereId and ControlLabelpneuarrierepoidsId form one more
				/// avant and arriere pair. They are declared after ControlBoxViewEspacedelafinId,
				/// and their position has no effect on their values.
				/// </summary>
				public static readonly Guid ControlImagePoidsAvantId = new Guid("802b010b-49ff-442a-bccb-91423ff7eb2c");
				public static readonly Guid ControlLabelpneuavantpoidsId = new Guid("c664abba-5d25-4fed-b008-635a8c47e462");
				public static readonly Guid ControlImagePoidsArriereId = new Guid("e26e2fd5-5c63-4baf-bd62-1d5c62f45123");
				public static readonly Guid ControlLabelpneuarrierepoidsId = new Guid("6723b36b-c794-4b83-826b-b11f09f3ec0c");
			}
		}
	}
}
