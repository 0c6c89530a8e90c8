/*
 * Holds MessortiesReponseContent's Guid values: Id and twenty-eight Control...Id fields. Most
 * names match MessortiesDetailAVenirContent, from the header fields through
 * ControlButtonAmisrefuseId, but the values are this class's own, so the class qualifier picks the
 * set.
 */
using System;

namespace DrareTra.Mobile
{
	public static partial class Ids
	{
		public static partial class phoneandroidios320568
		{
			public static partial class MessortiesReponseContent
			{
				public static readonly Guid Id = new Guid("8822180f-5cb4-4832-8d28-5394ba4139b1");
				public static readonly Guid ControlImageHeaderBGId = new Guid("4b1b33ce-ede8-4a8f-9b3e-28e2ba198682");
				public static readonly Guid ControlImageHeadericoneId = new Guid("7316e497-3b70-46ae-b641-530b2e417b78");
				public static readonly Guid ControlLabelHeaderId = new Guid("2da52470-4986-436c-8b73-35cc91391f16");
				public static readonly Guid ControlImageBGparcoursId = new Guid("d75c720d-0345-4ebc-9172-7dbf168ba30e");
				public static readonly Guid ControlImageCalendrierId = new Guid("f8dfbb8e-434f-4f2e-928d-ad2c48253050");
				public static readonly Guid ControlLabelTitreId = new Guid("16bd693a-3600-4f8f-a0b9-750bee3f6356");
				public static readonly Guid ControlLabelDateId = new Guid("dc80cb24-446a-4718-a573-ee3bf372774b");
				public static readonly Guid ControlLabelHeurededpartId = new Guid("c57efe59-e994-412e-9202-1a51f76f335b");
				public static readonly Guid ControlImageVloId = new Guid("10aaec5c-185e-424b-a148-43e119f88224");
				public static readonly Guid ControlLabelVeloNomId = new Guid("babe278d-da85-4888-8a2b-95300076d045");
				/// <summary>
				/// ControlV2ComboBoxVeloId has no same-named field in
				/// MessortiesDetailAVenirContent, which declares ControlV2ClickBoxVeloId instead.
				/// </summary>
				public static readonly Guid ControlV2ComboBoxVeloId = new Guid("bbd30f19-c386-4360-bee0-220615dd8e2c");
				public static readonly Guid ControlImageOrganisateursId = new Guid("51567904-dd6e-4d1e-88e7-626217aa44b9");
				public static readonly Guid ControlLabelOrganisateurId = new Guid("ab581f41-c937-4272-93cb-913bf9341800");
				public static readonly Guid ControlImagehorlogeId = new Guid("cb307bf7-6757-46cd-bcbb-5af35d049ca1");
				public static readonly Guid ControlLabelDureeEstimeeId = new Guid("3de314b4-1b40-4f52-b722-3ae055b8bbaf");
				public static readonly Guid ControlV2MapId = new Guid("1b4a92a9-1839-4f90-a1a0-568e6d31d6eb");
				public static readonly Guid ControlLabelMessagedinvitationTitreId = new Guid("271866b6-ac17-4701-adec-0bcce1b56a3b");
				public static readonly Guid ControlLabelMessagedinvitationId = new Guid("a0f4214b-fe97-4bf7-8583-57dc12265f6f");
				public static readonly Guid ControlImageSeparationId = new Guid("ae19c14e-bf0c-45d5-b545-666959b6a04a");
				public static readonly Guid ControlLabelAmisinvitsId = new Guid("2c4fd654-d8c3-4e45-a93b-6a874123f868");
				public static readonly Guid ControlButtonAmisaccepterId = new Guid("c845946a-6059-48c7-a2c6-af4f605653a0");
				public static readonly Guid ControlButtonAmisenattenteId = new Guid("9261ec72-90af-4847-8824-c795c6b70796");
				public static readonly Guid ControlButtonAmisrefuseId = new Guid("6675b8f4-8eec-4516-ad51-4bf570a7a2d8");
				/// <summary>
				/// ControlImageBGboutonrefuserId with ControlButtonRefuserId, and
				/// ControlImageBGboutonaccepterId with ControlButtonAccepterId, form two background
				/// and button pairs. MessortiesDetailAVenirContent has the single pair
				/// ControlImageBGboutonId and ControlButtonStartId instead.
				/// </summary>
				public static readonly Guid ControlImageBGboutonrefuserId = new Guid("7961fbe6-c62d-48c3-ab53-015c613bdaf9");
				public static readonly Guid ControlButtonRefuserId = new Guid("718e1d27-01a5-42d2-8ef2-70abd7f7f385");
				public static readonly Guid ControlImageBGboutonaccepterId = new Guid("ef0d9425-51e4-4c12-a5aa-bc7a81e93308");
				public static readonly Guid ControlButtonAccepterId = new Guid("65ec7a2e-6c72-4520-8f8b-ee276c0dbbc6");
				/// <summary>
				/// ControlBoxViewEspacedelafinId is the last field here, as in the two related
				/// content classes, and each holds its own value.
				/// </summary>
				public static readonly Guid ControlBoxViewEspacedelafinId = new Guid("2f1ddf1c-9cca-4a6a-8f3c-11f7d2ae2779");
			}
		}
	}
}
