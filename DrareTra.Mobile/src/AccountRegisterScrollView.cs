/*
 * Holds AccountRegisterScrollView's Guid values, Id and six Control...Id fields. Each is created
 * once when the class initializes and is never reassigned.
 */
using System;

namespace DrareTra.Mobile
{
	public static partial class Ids
	{
		public static partial class phoneandroidios320568
		{
			public static partial class AccountRegisterScrollView
			{
				public static readonly Guid Id = new Guid("8a800615-3499-43f7-9b58-f17a890660e6");
				public static readonly Guid ControlScrollId = new Guid("bbadb06e-9fef-4c2c-ac67-5ee85b72f2ab");
				public static readonly Guid ControlBoxViewId = new Guid("cc5e7235-589c-48d4-ab77-767b87caee42");
				public static readonly Guid ControlLoaderId = new Guid("1fc73565-aacd-435d-bf2e-58d6a0c1648c");
				public static readonly Guid ControlLabelId = new Guid("5a3d33f8-666c-4504-925a-03242bb13148");
				/// <summary>
				/// ControlUserControlId is one of two fields with this name under
				/// phoneandroidios320568. VelosCreateScrollview has the other, with a different
				/// value.
				/// </summary>
				public static readonly Guid ControlUserControlId = new Guid("969596e5-3be7-4009-8975-20359b54eb10");
				public static readonly Guid ControlBoxViewfondnoirId = new Guid("8cf2236d-bc77-4a49-92c6-f687febe1f0c");
			}
		}
	}
}
