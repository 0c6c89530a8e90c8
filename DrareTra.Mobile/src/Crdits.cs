/*
 * Holds Crdits' Guid values: Id and three Control...Id fields, with the same field names as
 * Chargement but different values.
 */
using System;

namespace DrareTra.Mobile
{
	public static partial class Ids
	{
		public static partial class phoneandroidios320568
		{
			public static partial class Crdits
			{
				public static readonly Guid Id = new Guid("d3e0b4c0-7634-41d3-a174-a5569505738c");
				public static readonly Guid ControlImageId = new Guid("9b86f63f-97f4-43a6-8547-1e8a6ddd8948");
				/// <summary>
				/// Each static readonly Guid here is initialized once per application domain and
				/// cannot be reassigned after that.
				/// </summary>
				public static readonly Guid ControlButtonMirivanId = new Guid("3c9f0c41-6b51-480f-b056-1e7eb301c5ae");
				public static readonly Guid ControlActivityIndicatorId = new Guid("7ce1bb93-a75b-402a-b621-ea2a59658cf3");
			}
		}
	}
}
