/*
 * Holds Protection's two Guid values, Id and ControlWebViewId, which share names but not values
 * with BCR and CGU.
 */
using System;

namespace DrareTra.Mobile
{
	public static partial class Ids
	{
		public static partial class phoneandroidios320568
		{
			public static partial class Protection
			{
				public static readonly Guid Id = new Guid("7b907013-bc6e-4adc-b768-c9b2eec944d9");
				public static readonly Guid ControlWebViewId = new Guid("93111db9-a956-4d05-9407-ee92fb1b7c04");
			}
		}
	}
}
