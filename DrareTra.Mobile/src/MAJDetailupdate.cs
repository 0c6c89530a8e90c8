/*
 * Holds MAJDetailupdate's Guid values: Id and five Control...Id fields, each parsed once and fixed
 * after that.
 */
using System;

namespace DrareTra.Mobile
{
	public static partial class Ids
	{
		public static partial class phoneandroidios320568
		{
			public static partial class MAJDetailupdate
			{
				public static readonly Guid Id = new Guid("7f22c676-48c4-48ea-a1da-5ff11ed5abc6");
				public static readonly Guid ControlImageHeaderId = new Guid("d019ddf4-d206-45b2-be24-d8ce27aa3d72");
				public static readonly Guid ControlLabelHeaderTitleId = new Guid("af532a5e-668d-4e48-a74d-5287bfb1aeb8");
				/// <summary>
				/// ControlLabelUpdateId and ControlLabelUpdatemessageId differ only by a suffix,
				/// but they hold different values.
				/// </summary>
				public static readonly Guid ControlLabelUpdateId = new Guid("60fa3cbc-4af2-4436-b90e-420cbe5840f9");
				public static readonly Guid ControlLabelUpdatemessageId = new Guid("8ba42077-098c-41cb-8a7d-3f45726d2c54");
				public static readonly Guid ControlLabelStatusId = new Guid("bb922966-371a-4d85-afe9-4de599f25c88");
			}
		}
	}
}
