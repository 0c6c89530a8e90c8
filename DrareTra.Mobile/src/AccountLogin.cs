/*
 * Holds the fixed Guid values for AccountLogin under Ids.phoneandroidios320568: one Id field and
 * fourteen Control...Id fields, each parsed once from its string literal when this nested static
 * class is first initialized. Nothing here computes or changes state; callers only read the
 * fields.
 */
using System;

namespace DrareTra.Mobile
{
	public static partial class Ids
	{
		public static partial class phoneandroidios320568
		{
			public static partial class AccountLogin
			{
				/// <summary>
				/// The Guid(string) constructor parses this text when AccountLogin initializes. A
				/// malformed literal would throw at that point, and every later read of any field
				/// in this class would then fail with TypeInitializationException.
				/// </summary>
				public static readonly Guid Id = new Guid("ad4d591f-ede1-41e1-b3ab-30c2214e4c9b");
				public static readonly Guid ControlImageHeaderId = new Guid("e937436f-0489-45c2-b835-82c81283aac4");
				public static readonly Guid ControlLabelSeconnecterId = new Guid("0f1abd93-8d75-462b-ae64-0f8be1bf04f2");
				public static readonly Guid ControlEntryEmailId = new Guid("1ec9e25a-632f-4f26-bc54-ed9d88a00468");
				public static readonly Guid ControlEntryPasswordId = new Guid("b6872ad9-4416-4d58-bb33-0ebbc45d31c3");
				/// <summary>
				/// Controlmdpoubliboutonid and ControlV2ClickBoxMDPoubliId are two separate fields
				/// with different values. Both are plain Guid, so using one in place of the other
				/// compiles without complaint.
				/// </summary>
				public static readonly Guid ControlmdpoubliboutonId = new Guid("07680a4a-9f85-49ad-9d7e-608176032926");
				public static readonly Guid ControlV2ClickBoxMDPoubliId = new Guid("2c123f4c-e1c8-4682-85f3-8523a5e3bc69");
				public static readonly Guid ControlbgboutonImageId = new Guid("8b1e8cf7-949b-436d-a64d-36f60675b323");
				public static readonly Guid ControlValiderButtonId = new Guid("6b90d268-3e74-4562-a720-5b7b4c4e67c5");
				public static readonly Guid ControlSeparationImageId = new Guid("eae483ac-e7cf-4b96-bf33-29fbb9e1adca");
				public static readonly Guid ControlSeparation2ImageId = new Guid("d43a4d1e-f6d3-48f3-adc5-632f3564e640");
				public static readonly Guid ControlV2StackPanelId = new Guid("ff09bced-d797-47c4-a423-361b9628096e");
				public static readonly Guid ControlBoxViewId = new Guid("e88b4e10-2367-4a5e-abf5-f358f1bbb702");
				public static readonly Guid ControlLabelStatusId = new Guid("df765296-1bbc-434b-81ee-66c3f9af453a");
				public static readonly Guid ControlLoaderId = new Guid("d763299d-a56e-4068-bd92-02ec82996bbb");
			}
		}
	}
}
