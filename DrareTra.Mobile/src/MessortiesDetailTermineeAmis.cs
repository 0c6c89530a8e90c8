/*
 * Holds MessortiesDetailTermineeAmis's Guid values: Id and four Control...Id fields.
 */
using System;

namespace DrareTra.Mobile
{
	public static partial class Ids
	{
		public static partial class phoneandroidios320568
		{
			public static partial class MessortiesDetailTermineeAmis
			{
				public static readonly Guid Id = new Guid("63ca9aa1-8e58-4d4f-adc7-77b6fd2c4e48");
				/// <summary>
				/// ControlV2ListViewId is declared before the header fields here. With independent
				/// initializers, the order makes no difference.
				/// </summary>
				public static readonly Guid ControlV2ListViewId = new Guid("038b0c11-7b5f-44ff-a372-37415d125cce");
				public static readonly Guid ControlImageHeaderId = new Guid("0324db3b-9885-4a38-b563-295f72b96cfd");
				public static readonly Guid ControlImageHeadericoneId = new Guid("3201dada-85e0-40fb-bb33-a21fa09924b4");
				public static readonly Guid ControlLabelHeaderId = new Guid("ace3d993-393b-4a92-a135-95947f18723c");
			}
		}
	}
}
