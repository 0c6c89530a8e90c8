/*
 * Holds MessortiesDetailAVenirContent's Guid values: Id and twenty-six Control...Id fields.
 * MessortiesReponseContent and MessortiesDetailTermineeContent repeat many of these names, such as
 * ControlLabelTitreId and ControlV2MapId, with values of their own, so the class qualifier decides
 * which Guid is used.
 */
using System;

namespace DrareTra.Mobile
{
	public static partial class Ids
	{
		public static partial class phoneandroidios320568
		{
			public static partial class MessortiesDetailAVenirContent
			{
				public static readonly Guid Id = new Guid("1e677c87-c9f8-432f-b64f-ba8fcd165d0a");
				public static readonly Guid ControlImageHeaderBGId = new Guid("a1901da1-c40b-4744-8bda-e6d549ce329d");
				public static readonly Guid ControlImageHeadericoneId = new Guid("df32fe6d-7901-41c4-a807-4dbe79b4ae47");
				public static readonly Guid ControlLabelHeaderId = new Guid("dba68c3f-e24e-4aa8-bc8f-92e4909c247b");
				public static readonly Guid ControlImageBGparcoursId = new Guid("37123e92-0fce-41ed-a888-7abe35235a1f");
				public static readonly Guid ControlImageCalendrierId = new Guid("2ded9581-4e03-46bc-83df-4f695dd90121");
				public static readonly Guid ControlLabelTitreId = new Guid("4caa01fc-e909-4181-9b9f-ad73a322849b");
				public static readonly Guid ControlLabelDateId = new Guid("ca92c923-8f4d-4297-8609-dda5139d2f9b");
				public static readonly Guid ControlLabelHeurededpartId = new Guid("33660cc6-f204-4224-af1c-7ed15225788e");
				/// <summary>
				/// ControlImageVloId and ControlLabelVeloNomId spell their shared stem differently,
				/// and each must be referenced as written.
				/// </summary>
				public static readonly Guid ControlImageVloId = new Guid("d406dcb1-c394-415b-bfdd-79f1b7f5d549");
				public static readonly Guid ControlLabelVeloNomId = new Guid("cfcdab42-7749-4720-ac61-5ffa4f9e948a");
				public static readonly Guid ControlImageOrganisateursId = new Guid("5f9c2d3d-9438-448a-a438-ea8fc21bf1d5");
				public static readonly Guid ControlLabelOrganisateurId = new Guid("aebaeb06-f5b3-43fa-a5a2-24caea3d2cf7");
				public static readonly Guid ControlImagehorlogeId = new Guid("b79bb69b-aae4-4ee3-bd3b-208dbf545126");
				public static readonly Guid ControlLabelDureeEstimeeId = new Guid("3769c973-287a-4bba-9af0-624dcf8aa0dc");
				public static readonly Guid ControlV2MapId = new Guid("5c0d4790-0e1d-4453-849d-ebaedb636e28");
				public static readonly Guid ControlLabelMessagedinvitationTitreId = new Guid("a5f867d6-9a13-40f9-a1d9-b9f6f04d0268");
				public static readonly Guid ControlLabelMessagedinvitationId = new Guid("1ec71480-f341-4338-bad1-48ff5345264d");
				public static readonly Guid ControlImageSeparationId = new Guid("cfabe1b1-d4df-48be-ba8d-71df36397450");
				public static readonly Guid ControlLabelAmisinvitsId = new Guid("4418508a-a23f-40b3-999e-f1679975ea6d");
				/// <summary>
				/// ControlButtonAmisaccepterId, ControlButtonAmisenattenteId and
				/// ControlButtonAmisrefuseId are three distinct values. MessortiesReponseContent
				/// has fields with the same three names and other values.
				/// </summary>
				public static readonly Guid ControlButtonAmisaccepterId = new Guid("8f5fc3fc-3e17-4dec-b8dd-2d6ee19edb6d");
				public static readonly Guid ControlButtonAmisenattenteId = new Guid("700a6875-c1c8-4bb4-9643-8c6739a82298");
				public static readonly Guid ControlButtonAmisrefuseId = new Guid("95575c2b-f5d9-475b-9e69-3735c9255bbb");
				public static readonly Guid ControlImageBGboutonId = new Guid("a73f6f45-317b-42bb-8b75-bdf02d971060");
				public static readonly Guid ControlButtonStartId = new Guid("c00b4767-659d-46fd-977c-d095498e8983");
				/// <summary>
				/// ControlBoxViewEspacedelafinId also appears in MessortiesDetailTermineeContent
				/// and MessortiesReponseContent, with a different value in each.
				/// </summary>
				public static readonly Guid ControlBoxViewEspacedelafinId = new Guid("2a2cd977-0587-4892-af54-7b9b8e389396");
				/// <summary>
				/// ControlV2ClickBoxVeloId is declared last, away from the other Velo fields.
				/// Moving it would change nothing, since the fields here are independent.
				/// </summary>
				public static readonly Guid ControlV2ClickBoxVeloId = new Guid("0801660e-bbfb-444d-be2b-16023e341190");
			}
		}
	}
}
