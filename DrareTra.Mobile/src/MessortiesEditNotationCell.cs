/*
 * Holds MessortiesEditNotationCell's two Guid values, Id and ControlImageiconeId, set once when
 * the class initializes.
 */
using System;

namespace DrareTra.Mobile
{
	public static partial class Ids
	{
		public static partial class phoneandroidios320568
		{
			public static partial class MessortiesEditNotationCell
			{
				public static readonly Guid Id = new Guid("356e3e19-aba5-43ef-9df2-a956eb41f884");
				public static readonly Guid ControlImageiconeId = new Guid("7e3299c1-4494-4e2e-b3a2-411f64a1fe7d");
			}
		}
	}
}
