/*
 * Holds MessortiesCell's Guid values: Id and twelve Control...Id fields. Image and Label fields
 * alternate by name; for example, ControlImageCalendrierId is followed by ControlLabelDateId and
 * ControlLabelHeureId.
 */
using System;

namespace DrareTra.Mobile
{
	public static partial class Ids
	{
		public static partial class phoneandroidios320568
		{
			public static partial class MessortiesCell
			{
				public static readonly Guid Id = new Guid("8cac42dd-c046-47c9-aed1-5ecd554fa18b");
				public static readonly Guid ControlImageBGId = new Guid("9f273fc3-8be4-48ad-aa2e-a6a2f132731b");
				public static readonly Guid ControlImageCalendrierId = new Guid("a6acc69e-2556-4430-8c2b-0a69be0c40c1");
				public static readonly Guid ControlLabelDateId = new Guid("b1829413-7a92-479f-b269-8da870723e5f");
				public static readonly Guid ControlLabelHeureId = new Guid("8588eec3-5bac-4af0-ab84-b850eab56d01");
				public static readonly Guid ControlLabelTitreId = new Guid("191f6a25-1a49-4fa6-b241-133c8ff0c7bc");
				/// <summary>
				/// ControlImageVeloId is spelled Velo here, while MessortiesDetailAVenirContent and
				/// other classes use ControlImageVloId. The two spellings are distinct names.
				/// </summary>
				public static readonly Guid ControlImageVeloId = new Guid("96a4e5e1-5927-4f77-8932-148d87e2cf97");
				public static readonly Guid ControlLabelVelonomId = new Guid("2e71a26d-01b3-4eb2-b300-ea4db912a705");
				public static readonly Guid ControlImageUserId = new Guid("4d175cb6-3374-4ac1-af6b-1bafad822027");
				public static readonly Guid ControlLabelOrganisateurId = new Guid("a2f8d3b1-3e67-41ef-95bf-9b2a68e3629e");
				public static readonly Guid ControlImageHorlogeId = new Guid("672e9290-146e-4f9d-94f9-9b018859d4f8");
				public static readonly Guid ControlLabelDureeId = new Guid("0f6abe07-70c3-43cb-ae17-d7d5935ccbd9");
				/// <summary>
				/// ControlImageArrowId is the last field. Appending fields after it changes no
				/// existing value.
				/// </summary>
				public static readonly Guid ControlImageArrowId = new Guid("33e4c2a0-f0f5-40ef-b396-ecad4bcc85b9");
			}
		}
	}
}
