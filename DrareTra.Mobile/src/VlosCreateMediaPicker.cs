/*
 * Holds VlosCreateMediaPicker's Guid values: the same eight field names as
 * AccountRegisterMediaPicker, with different values.
 */
using System;

namespace DrareTra.Mobile
{
	public static partial class Ids
	{
		public static partial class phoneandroidios320568
		{
			public static partial class VlosCreateMediaPicker
			{
				/// <summary>
				/// Because every field in both classes is a Guid, writing
				/// AccountRegisterMediaPicker where VlosCreateMediaPicker was meant still compiles.
				/// Only the class qualifier tells the two sets apart.
				/// </summary>
				public static readonly Guid Id = new Guid("a3703d94-e569-4791-b590-a6585144407b");
				public static readonly Guid ControlBoxViewFondId = new Guid("e6aa69f5-5e01-4691-be27-9e64397d4db9");
				public static readonly Guid ControlLabelTitreId = new Guid("0a585699-4945-43cd-8b56-7e5ffc22ff34");
				public static readonly Guid ControlButtonPrendreunephotoId = new Guid("f95246a6-e445-46c8-9ad0-16cc8662f556");
				public static readonly Guid ControlButtonBibliothqueId = new Guid("f06e0807-ec28-453c-8323-e8e90a867efc");
				public static readonly Guid ControlButtonAnnulerId = new Guid("0b8724af-74f5-49fd-9385-94ec012b00e1");
				public static readonly Guid ControlBoxViewSeparateur1Id = new Guid("9e8dc53f-5642-4e5a-958c-ac6cf9c09a2b");
				public static readonly Guid ControlBoxViewSeparateur2Id = new Guid("af2bb328-3a23-428d-9073-1e9000c4113a");
			}
		}
	}
}
