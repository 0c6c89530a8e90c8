/*
 * Holds VelosCouplage's Guid values: Id and fourteen Control...Id fields, each parsed once when
 * the class is first used.
 */
using System;

namespace DrareTra.Mobile
{
	public static partial class Ids
	{
		public static partial class phoneandroidios320568
		{
			public static partial class VelosCouplage
			{
				public static readonly Guid Id = new Guid("de96b0a6-92bd-47a9-bb0c-c1e8ca5bc26e");
				public static readonly Guid ControlImageHeaderId = new Guid("61f13989-1d0f-48df-8e82-2c09d65c784b");
				public static readonly Guid ControlLabelheaderId = new Guid("1f489c71-2277-404f-9940-8af276ec488e");
				public static readonly Guid ControlV2ListViewId = new Guid("50da6e5d-473f-4182-a320-a9b6be772044");
				public static readonly Guid ControlImageId = new Guid("d3b31d8d-28a2-4280-8313-0f58c2f76d69");
				public static readonly Guid ControlLabelnumdeserieId = new Guid("1e1f86fc-6029-4a14-8d5e-9c82905a391e");
				/// <summary>
				/// ControlBoxViewFondtransparentnoirId and ControlBoxViewId are two separate
				/// BoxView fields with distinct values.
				/// </summary>
				public static readonly Guid ControlBoxViewFondtransparentnoirId = new Guid("1fc9ac93-ceb0-47ce-a65a-e914f9371dc4");
				public static readonly Guid ControlBoxViewId = new Guid("8e997de0-87de-4719-9bb7-7017343fb771");
				/// <summary>
				/// ControlImageWebLoaderId, ControlImageWebSuccessId and ControlImageWebFailedId
				/// are three distinct values. ControlLabelStatusSuccessId and
				/// ControlLabelStatusFailedId mirror the last two by name, again with their own
				/// values.
				/// </summary>
				public static readonly Guid ControlImageWebLoaderId = new Guid("bfb268d4-0713-4272-b67f-8d8fffe51159");
				public static readonly Guid ControlImageWebSuccessId = new Guid("4f24bba5-7b72-447d-b713-34b8d6d39dc6");
				public static readonly Guid ControlImageWebFailedId = new Guid("6632c8e0-1e84-4601-b90a-41af2c496976");
				public static readonly Guid ControlLabelStatusSuccessId = new Guid("3321b06a-d56e-4f73-bd3e-e2bdb88b89ad");
				public static readonly Guid ControlLabelStatusFailedId = new Guid("cea5578f-f296-48a1-8242-b11c8ba6a477");
				public static readonly Guid ControlImageBGboutonId = new Guid("e9161bad-e057-465c-96d5-463b1fef1ffe");
				public static readonly Guid ControlButtonResultId = new Guid("b6d1b540-b3cb-488a-92fd-032688b952b6");
			}
		}
	}
}
