/*
 * Holds MessortiesAmisListeCell's Guid values: Id and three Control...Id fields.
 */
using System;

namespace DrareTra.Mobile
{
	public static partial class Ids
	{
		public static partial class phoneandroidios320568
		{
			public static partial class MessortiesAmisListeCell
			{
				public static readonly Guid Id = new Guid("0c00091b-77ec-43d8-8760-b77fcf37e4d4");
				public static readonly Guid ControlImageWebAvatarId = new Guid("b1eeabcd-2256-45c3-8622-1007b6176d45");
				/// <summary>
				/// ControlLabelNomId uses Nom where MessortiesDetailTermineeAmisCell uses
				/// ControlLabelNameId. The two names are not interchangeable.
				/// </summary>
				public static readonly Guid ControlLabelNomId = new Guid("bc117d5a-097e-483a-a555-e5381fdf2968");
				public static readonly Guid ControlImageId = new Guid("25324d05-ea25-4656-9c10-ff88ebc80d56");
			}
		}
	}
}
