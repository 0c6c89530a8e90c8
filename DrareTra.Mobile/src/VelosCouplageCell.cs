/*
 * Holds VelosCouplageCell's Guid values: Id and three Control...Id fields, independent of one
 * another and fixed once initialized.
 */
using System;

namespace DrareTra.Mobile
{
	public static partial class Ids
	{
		public static partial class phoneandroidios320568
		{
			public static partial class VelosCouplageCell
			{
				public static readonly Guid Id = new Guid("ed7f58b8-2bc3-452f-a07a-41bcac0ea60c");
				public static readonly Guid ControlLabelId = new Guid("4cdce06a-80b4-405b-8c4d-14647c3cb16a");
				public static readonly Guid ControlImageId = new Guid("b274e4cb-6e2a-4ff4-9130-fcd08edeb12d");
				public static readonly Guid ControlBoxViewDisableId = new Guid("f215a07d-0df1-4ab2-9270-a2388dd1275d");
			}
		}
	}
}
