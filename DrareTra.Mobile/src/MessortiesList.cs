/*
 * Holds MessortiesList's Guid values: Id and eight Control...Id fields, each an independent static
 * readonly Guid.
 */
using System;

namespace DrareTra.Mobile
{
	public static partial class Ids
	{
		public static partial class phoneandroidios320568
		{
			public static partial class MessortiesList
			{
				public static readonly Guid Id = new Guid("bc310ff4-6ef3-4f46-97ac-40961b50933b");
				public static readonly Guid ControlImageHeaderbgId = new Guid("11bed77a-7db4-40b8-b3cd-23e3c4bfe208");
				/// <summary>
				/// ControlImageHeadericonId ends in icon, while most other classes here use
				/// Headericone. The names are not interchangeable.
				/// </summary>
				public static readonly Guid ControlImageHeadericonId = new Guid("65aea93f-c459-444c-9cbe-5c729e38d803");
				public static readonly Guid ControlLabelHeaderlabelId = new Guid("1e2eee52-2a64-4265-9f88-073edc5cf8be");
				public static readonly Guid ControlImagebgdesongletsId = new Guid("b32d561e-5bf2-4067-bd49-174cead3315b");
				public static readonly Guid ControlV2ComboBoxButtonsId = new Guid("0dccfdf6-8ea7-4106-8de3-f733f7911f93");
				public static readonly Guid ControlV2ListViewId = new Guid("87d56b43-6b2c-45d4-a302-22f78ef71514");
				/// <summary>
				/// ControlV2SearchBarId shares its name with AmisAjout.ControlV2SearchBarId but
				/// holds another value.
				/// </summary>
				public static readonly Guid ControlV2SearchBarId = new Guid("6617837b-8d85-4d91-b5d2-78efcb6e472f");
				public static readonly Guid ControlImageSparationId = new Guid("1aa4593b-54f0-4957-9fdb-940af74b4bcf");
			}
		}
	}
}
