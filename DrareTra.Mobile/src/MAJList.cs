/*
 * Holds MAJList's Guid values: Id and five Control...Id fields.
 */
using System;

namespace DrareTra.Mobile
{
	public static partial class Ids
	{
		public static partial class phoneandroidios320568
		{
			public static partial class MAJList
			{
				public static readonly Guid Id = new Guid("6adc23c1-7a36-457e-80ee-acaa7469a450");
				public static readonly Guid ControlImageHeaderId = new Guid("2b921e9e-5aa8-45b5-8dd6-07eb61e86486");
				public static readonly Guid ControlLabelTitleId = new Guid("773a50a5-f05a-4b35-a98f-5f32eaabd082");
				public static readonly Guid ControlV2ListViewId = new Guid("64fa8aca-cea8-4395-8ad3-4859660143a9");
				/// <summary>
				/// ControlImageLoaderId here is distinct, by name and by value, from the
				/// ControlLoaderId fields in AccountLogin and AccountRegisterScrollView.
				/// </summary>
				public static readonly Guid ControlImageLoaderId = new Guid("5f542462-1783-4e76-9728-53c868137d7e");
				public static readonly Guid ControlLabelStatusId = new Guid("1de4051e-a1fa-4bee-bc9a-ccf4cb570db2");
			}
		}
	}
}
