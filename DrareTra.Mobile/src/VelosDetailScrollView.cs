/*
 * Holds VelosDetailScrollView's Guid values: Id and three Control...Id fields.
 */
using System;

namespace DrareTra.Mobile
{
	public static partial class Ids
	{
		public static partial class phoneandroidios320568
		{
			public static partial class VelosDetailScrollView
			{
				public static readonly Guid Id = new Guid("9d004607-7f86-43c4-95b3-d01706f6a5a2");
				public static readonly Guid ControlScrollId = new Guid("7ad34ff9-b359-4f3b-8483-59c8902545e1");
				/// <summary>
				/// ControlBoxViewfondnoirId also exists in AccountRegisterScrollView, and
				/// ControlActivityIndicatorcloneId in ParamtresScrollview, each with a different
				/// value.
				/// </summary>
				public static readonly Guid ControlBoxViewfondnoirId = new Guid("b568cece-c50f-4d97-bd0b-15b3805eb5b4");
				public static readonly Guid ControlActivityIndicatorcloneId = new Guid("2410903b-3b15-4d15-9604-394f8ddcff95");
			}
		}
	}
}
