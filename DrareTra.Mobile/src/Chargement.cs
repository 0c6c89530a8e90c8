/*
 * Holds Chargement's Guid values: Id and three Control...Id fields.
 */
using System;

namespace DrareTra.Mobile
{
	public static partial class Ids
	{
		public static partial class phoneandroidios320568
		{
			public static partial class Chargement
			{
				public static readonly Guid Id = new Guid("355c58c1-b7a7-42fd-aedf-eb3c31dfeb8a");
				public static readonly Guid ControlImageId = new Guid("9e909609-5791-4451-84b8-da54d9bfa60d");
				/// <summary>
				/// Crdits declares the same four field names as Chargement, but every value differs
				/// between the two classes.
				/// </summary>
				public static readonly Guid ControlButtonMirivanId = new Guid("643f2518-a0aa-4561-9da2-ae49afcfc78a");
				public static readonly Guid ControlActivityIndicatorId = new Guid("cdc19e66-88a1-4813-96a9-168da7d3afc8");
			}
		}
	}
}
