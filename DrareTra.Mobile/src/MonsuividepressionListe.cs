/*
 * Holds MonsuividepressionListe's Guid values: Id and four Control...Id fields.
 */
using System;

namespace DrareTra.Mobile
{
	public static partial class Ids
	{
		public static partial class phoneandroidios320568
		{
			public static partial class MonsuividepressionListe
			{
				public static readonly Guid Id = new Guid("1bdaf36d-c1c6-4d41-8d67-594b67c6780e");
				/// <summary>
				/// ControlHeaderImageId puts Header before Image, unlike the ControlImageHeaderId
				/// names in most classes here.
				/// </summary>
				public static readonly Guid ControlHeaderImageId = new Guid("22e84bb5-f724-4ef8-b429-bc225915c850");
				public static readonly Guid ControlV2ListViewId = new Guid("eefcd9e1-0be2-42a1-8b42-35afd45e8d2e");
				public static readonly Guid ControlLabelId = new Guid("de3b2858-5205-40a1-8660-2569b4b14f0f");
				public static readonly Guid ControlImageId = new Guid("23d4165c-778b-4ef0-abc2-41da0a48241b");
			}
		}
	}
}
