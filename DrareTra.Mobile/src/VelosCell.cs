/*
 * Holds VelosCell's Guid values: Id and four Control...Id fields.
 */
using System;

namespace DrareTra.Mobile
{
	public static partial class Ids
	{
		public static partial class phoneandroidios320568
		{
			public static partial class VelosCell
			{
				public static readonly Guid Id = new Guid("53d11149-6ddc-4b3c-91c8-88e7f4258f72");
				public static readonly Guid ControlImageId = new Guid("263ffe7c-086a-4923-8d36-45c356eda3d9");
				/// <summary>
				/// ControlImageId and ControlImageWebId are separate fields with different values.
				/// </summary>
				public static readonly Guid ControlImageWebId = new Guid("d758b651-273a-4247-a430-4e35851a1aae");
				public static readonly Guid ControlBoxViewId = new Guid("cb61ff0c-c1bd-4c50-aedb-bc50f8c8dea6");
				public static readonly Guid ControlLabelNameId = new Guid("bbfd1c63-93cd-4f20-90ba-672052b6ab58");
			}
		}
	}
}
