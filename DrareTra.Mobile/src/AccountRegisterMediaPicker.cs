/*
 * Holds AccountRegisterMediaPicker's Guid values: Id plus seven Control...Id fields, each fixed
 * once at type initialization.
 */
using System;

namespace DrareTra.Mobile
{
	public static partial class Ids
	{
		public static partial class phoneandroidios320568
		{
			public static partial class AccountRegisterMediaPicker
			{
				/// <summary>
				/// VlosCreateMediaPicker declares the same eight field names, but none of the
				/// values repeat. The class qualifier, not the field name, picks between the two
				/// sets.
				/// </summary>
				public static readonly Guid Id = new Guid("7fe21b3a-293f-4c4e-b045-ea5d89901ce0");
				public static readonly Guid ControlBoxViewFondId = new Guid("a111429e-6d1e-4691-8750-8d24e06d08cc");
				public static readonly Guid ControlLabelTitreId = new Guid("144f403e-2af6-46c3-b254-4bc74f302351");
				public static readonly Guid ControlButtonPrendreunephotoId = new Guid("8c8fce11-b1fa-4050-aab5-81a5759aa51e");
				public static readonly Guid ControlButtonBibliothqueId = new Guid("e5fcfe79-d367-4d87-8fad-32f98e449e1b");
				public static readonly Guid ControlButtonAnnulerId = new Guid("07ed605e-2afb-4bc8-8255-11a6af8b1046");
				public static readonly Guid ControlBoxViewSeparateur1Id = new Guid("19782e48-a871-4994-9499-efc87a0a9c6c");
				public static readonly Guid ControlBoxViewSeparateur2Id = new Guid("db4de24c-ae14-429c-9038-6f32ee3d6ac1");
			}
		}
	}
}
