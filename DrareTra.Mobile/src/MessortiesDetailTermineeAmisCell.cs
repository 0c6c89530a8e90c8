/*
 * Holds MessortiesDetailTermineeAmisCell's Guid values: Id and eight Control...Id fields.
 */
using System;

namespace DrareTra.Mobile
{
	public static partial class Ids
	{
		public static partial class phoneandroidios320568
		{
			public static partial class MessortiesDetailTermineeAmisCell
			{
				public static readonly Guid Id = new Guid("f78d78e4-1ae3-48cf-a1cb-a3f5ddeb6ff3");
				public static readonly Guid ControlImageWebAvatarId = new Guid("bc1b84e4-dd86-4690-93b4-4560efc69221");
				public static readonly Guid ControlLabelNameId = new Guid("65f4a230-75af-4813-9f32-8bf64c704cfe");
				/// <summary>
				/// ControlV2RatingId also exists in MessortiesDetailTermineeContent and
				/// MessortiesEditNotationContent, with a different value in each.
				/// </summary>
				public static readonly Guid ControlV2RatingId = new Guid("84c53087-6905-4ccb-b190-103643664c8f");
				/// <summary>
				/// ControlImagemeteoId and ControlImageTerrainsId are spelled differently from
				/// ControlImageMtoId and ControlImageTerrainId in MessortiesDetailTermineeContent,
				/// so the names do not carry over between the classes.
				/// </summary>
				public static readonly Guid ControlImagemeteoId = new Guid("ca8eff97-2ba9-41de-a046-6d1a7582d6db");
				public static readonly Guid ControlImageTerrainsId = new Guid("370ede55-0303-429e-887e-6bccf47ded04");
				/// <summary>
				/// ControlLabelCommentaireId and ControlLabelCommentairetitreId hold distinct
				/// values. MessortiesDetailTermineeContent has both names too, with its own values.
				/// </summary>
				public static readonly Guid ControlLabelCommentaireId = new Guid("e2e6400a-c4c2-47f9-891f-b9df7d625cf1");
				public static readonly Guid ControlLabelCommentairetitreId = new Guid("1a6a65b7-9b83-4f7f-ac35-4bb62e1785e9");
				public static readonly Guid ControlImageId = new Guid("d71f4bf9-1403-45aa-b32c-3ae1056f9c27");
			}
		}
	}
}
