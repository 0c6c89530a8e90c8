/*
 * Holds MessortiesAmisListe's two Guid values, Id and ControlV2ListViewId, which are set once at
 * type initialization.
 */
using System;

namespace DrareTra.Mobile
{
	public static partial class Ids
	{
		public static partial class phoneandroidios320568
		{
			public static partial class MessortiesAmisListe
			{
				public static readonly Guid Id = new Guid("ffaf45d5-159c-475a-a1c5-f7a523d2f1b5");
				public static readonly Guid ControlV2ListViewId = new Guid("b2bc8931-3c35-43ea-af56-2d7aa350298f");
			}
		}
	}
}
