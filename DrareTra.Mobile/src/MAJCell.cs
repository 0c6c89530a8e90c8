/*
 * Holds MAJCell's Guid values: Id and seven Control...Id fields.
 */
using System;

namespace DrareTra.Mobile
{
	public static partial class Ids
	{
		public static partial class phoneandroidios320568
		{
			public static partial class MAJCell
			{
				public static readonly Guid Id = new Guid("f5a5aa94-98f1-49bc-a72f-7928bcabe2d5");
				/// <summary>
				/// ControlLabelIdId is a separate field from Id and holds a different value. The
				/// doubled suffix is part of its name.
				/// </summary>
				public static readonly Guid ControlLabelIdId = new Guid("193461ef-56b5-4f56-9105-286d8a6ad1d5");
				public static readonly Guid ControlLabelVeloNameId = new Guid("7ed1db54-4bc7-43a9-8919-3b84eb8d18ac");
				public static readonly Guid ControlLabelVersionId = new Guid("0dfd0825-c45f-4560-b4ff-ecf95a033578");
				public static readonly Guid ControlLabelUpdateinfoId = new Guid("fe8e410d-5893-4572-a7bc-fe6fbdaa6d3f");
				/// <summary>
				/// ControlImageUpdateId and ControlImageUptodateId have similar names but hold
				/// different values.
				/// </summary>
				public static readonly Guid ControlImageUpdateId = new Guid("5efeacad-d794-4360-a7e1-b974204eec23");
				public static readonly Guid ControlImageUptodateId = new Guid("1d30e514-6933-4642-8b7e-dcf3fd606653");
				public static readonly Guid ControlBoxViewSeparatorId = new Guid("e58672e1-71a6-4a66-9533-f00e188ea31b");
			}
		}
	}
}
