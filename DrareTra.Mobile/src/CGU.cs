/*
 * Holds CGU's two Guid values, Id and ControlWebViewId. BCR and Protection declare the same two
 * names with different values.
 */
using System;

namespace DrareTra.Mobile
{
	public static partial class Ids
	{
		public static partial class phoneandroidios320568
		{
			public static partial class CGU
			{
				public static readonly Guid Id = new Guid("c6229383-de5b-4520-8e7b-465768f1b754");
				public static readonly Guid ControlWebViewId = new Guid("92e0d7fa-e12d-4845-ab63-036997399f79");
			}
		}
	}
}
