/*
 * Holds AccountMDPoubli's Guid values: Id plus seven Control...Id fields, all static readonly and
 * independent of one another.
 */
using System;

namespace DrareTra.Mobile
{
	public static partial class Ids
	{
		public static partial class phoneandroidios320568
		{
			public static partial class AccountMDPoubli
			{
				public static readonly Guid Id = new Guid("8c584623-2119-4c75-9137-036c69793c89");
				public static readonly Guid ControlActivityIndicatorId = new Guid("e0347e5f-0237-4f4e-a361-b5bf3196b128");
				/// <summary>
				/// ControlImageHeaderId also exists in several other classes under
				/// phoneandroidios320568, with a different value in each. It must be reached
				/// through AccountMDPoubli to get this one.
				/// </summary>
				public static readonly Guid ControlImageHeaderId = new Guid("35fc1224-7766-4da0-8808-9ef5e4c6d826");
				public static readonly Guid ControlLabelTitreId = new Guid("22c83159-8661-4c3f-aacf-bc0ccc7605c2");
				public static readonly Guid ControlEntryEmailId = new Guid("21025845-cf7b-4131-a7ee-ace1a3fd8f57");
				public static readonly Guid ControlImageBGboutonId = new Guid("5e16ee0f-c43e-46ab-b862-7abe9f9002bf");
				public static readonly Guid ControlButtonValiderId = new Guid("91246740-bd03-47fc-a654-eed8ac775014");
				public static readonly Guid ControlImageId = new Guid("412f5309-e1a3-4b41-bff7-390c2331adb6");
			}
		}
	}
}
