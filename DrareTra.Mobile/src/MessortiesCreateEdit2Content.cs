/*
 * Holds MessortiesCreateEdit2Content's Guid values: Id and twenty-two Control...Id fields, each an
 * independent static readonly Guid parsed on first use of the class. Several names pair a Label
 * with a picker, such as ControlLabelDateId with ControlV2DatePickerId and ControlLabelTimeId with
 * ControlV2TimePickerId.
 */
using System;

namespace DrareTra.Mobile
{
	public static partial class Ids
	{
		public static partial class phoneandroidios320568
		{
			public static partial class MessortiesCreateEdit2Content
			{
				public static readonly Guid Id = new Guid("9422186c-d4c4-4e8e-986a-2c4dd70ab8a9");
				public static readonly Guid ControlImageHeaderbgId = new Guid("01241c26-3053-4d1a-b55d-9f16dfee31de");
				public static readonly Guid ControlImageHeadericoneId = new Guid("53cbe53d-a6bb-4c73-acc7-e074293e6160");
				public static readonly Guid ControlLabelHeaderId = new Guid("2dca5270-007f-4843-90f6-7a85fade4607");
				/// <summary>
				/// ControlV2ComboBoxVlosId is spelled Vlos, unlike
				/// MessortiesReponse2.ControlV2ComboBoxVelosId. They are different names with
				/// different values.
				/// </summary>
				public static readonly Guid ControlV2ComboBoxVlosId = new Guid("58a58def-2ad5-4397-a9ed-3df60ddfc683");
				public static readonly Guid ControlImageSparationId = new Guid("863ae85b-f484-490a-b1a9-8ef07e0742a9");
				public static readonly Guid ControlLabelDateId = new Guid("1e27c892-b886-4800-b48e-b1b1e0829dc6");
				public static readonly Guid ControlImageCalendrierId = new Guid("213e025e-9ebd-420e-b4ee-1a93681ea74b");
				public static readonly Guid ControlV2DatePickerId = new Guid("3f7b974c-c9fb-402e-99a1-703965b66bbe");
				/// <summary>
				/// ControlBoxViewSparationbleuId and ControlBoxViewSparationverteId are separate
				/// fields with distinct values. So are the three image separators
				/// ControlImageSparationId, ControlImageSparateurId and ControlImageSparation1Id.
				/// </summary>
				public static readonly Guid ControlBoxViewSparationbleuId = new Guid("2f474bc1-0c9e-4fd1-a3f6-df07fc1c7547");
				public static readonly Guid ControlLabelTimeId = new Guid("763a5f7d-e0a8-456c-8ff1-9170eb60434d");
				public static readonly Guid ControlV2TimePickerId = new Guid("9df55464-48be-4774-84fb-c6ce3a6c09a6");
				public static readonly Guid ControlBoxViewSparationverteId = new Guid("755555c8-a272-405d-934b-2fdc449894d5");
				public static readonly Guid ControlEntryDureeId = new Guid("298107e9-48bb-47fb-b38a-81eaceda3b91");
				public static readonly Guid ControlImageSparateurId = new Guid("f6b563c1-1368-4422-87e0-0b062a4313dd");
				/// <summary>
				/// ControlEditorMessagedinvitationId and ControlLabelMessagedinvitationId share a
				/// name stem but are declared far apart and hold different values; declaration
				/// order carries no meaning.
				/// </summary>
				public static readonly Guid ControlEditorMessagedinvitationId = new Guid("d8690723-9b41-4c09-923c-cfcb95611e5d");
				public static readonly Guid ControlImageSparation1Id = new Guid("fe2b002e-07a3-4205-b7ff-cb1186f27f9b");
				public static readonly Guid ControlV2GridId = new Guid("85ecf03b-5027-438c-9ade-012bc41ecdd7");
				public static readonly Guid ControlImagebgboutonId = new Guid("9839655f-7246-42e4-88fd-f4ab0eaafeee");
				/// <summary>
				/// ControlButtonId has no qualifier in its name, so only the enclosing class tells
				/// it apart from other button fields.
				/// </summary>
				public static readonly Guid ControlButtonId = new Guid("a7ebe1c6-28f1-44c9-bd27-92ed64f64128");
				public static readonly Guid ControlLabelMessagedinvitationId = new Guid("c4544324-909f-4a76-820c-65f46d5b733d");
				public static readonly Guid ControlLabelInviterdesamisId = new Guid("c6498808-8bb3-4835-a1d3-349bdeac2901");
				public static readonly Guid ControlBoxViewId = new Guid("0f0825e3-8260-4569-9255-3924dbd419f4");
			}
		}
	}
}
