/*
 * Holds AmisCellule's Guid values, Id plus nine Control...Id fields, with no logic beyond parsing
 * each string once.
 */
using System;

namespace DrareTra.Mobile
{
	public static partial class Ids
	{
		public static partial class phoneandroidios320568
		{
			public static partial class AmisCellule
			{
				public static readonly Guid Id = new Guid("acb81e32-0b91-4cf7-9c90-61b339bc5bc3");
				public static readonly Guid ControlImagedefautId = new Guid("ccaed7a7-6e12-44fa-b631-d5695061cc32");
				public static readonly Guid ControlImageWebVignetteId = new Guid("2bc4a453-6576-4ca6-b61a-b852d93b1f64");
				public static readonly Guid ControlNomLabelId = new Guid("34708320-72c6-4387-85d6-adff4fdbb43e");
				public static readonly Guid ControlImagePendingId = new Guid("7f28fdaa-6325-450f-af33-10a95af40148");
				/// <summary>
				/// ControlImageButtonAccepterId, ControlImageButtonRefuserId,
				/// ControlImageButtonSupprimerId and ControlImageButtonSupprimerdemandeId are four
				/// separate fields with distinct values. The last one is declared after
				/// ControlImageSeparationId; declaration order does not affect any value.
				/// </summary>
				public static readonly Guid ControlImageButtonAccepterId = new Guid("7e6702da-6f7e-480a-889a-da726232e74f");
				public static readonly Guid ControlImageButtonRefuserId = new Guid("0852fdba-33a5-4034-8a34-a37ada25f1ab");
				public static readonly Guid ControlImageButtonSupprimerId = new Guid("32862b27-4f43-4e26-bd7e-a39301a4ec90");
				public static readonly Guid ControlImageSeparationId = new Guid("638bf3de-53d4-4313-99a3-cf742ed8c276");
				public static readonly Guid ControlImageButtonSupprimerdemandeId = new Guid("a10012df-91b1-4290-bf93-bcb355d68e31");
			}
		}
	}
}
