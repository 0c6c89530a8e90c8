/*
 * Holds MessortiesSuivi's Guid values: Id and twenty-four Control...Id fields. Twelve of them form
 * six BoxView and Label pairs named for seconds, minutes and hours, each split into Unit and
 * Decade.
 */
using System;

namespace DrareTra.Mobile
{
	public static partial class Ids
	{
		public static partial class phoneandroidios320568
		{
			public static partial class MessortiesSuivi
			{
				public static readonly Guid Id = new Guid("98b0543e-8463-4a77-9481-d5dbac643008");
				public static readonly Guid ControlImageHeaderId = new Guid("84c2b8fc-5a0f-429f-b6d4-2bfb1039f776");
				public static readonly Guid ControlImageHeadericoneId = new Guid("5fc2070f-3c64-4989-b0fc-07395c8e3e64");
				public static readonly Guid ControlLabelHeaderId = new Guid("4b6dadf2-62d2-4bb7-b6c6-e1738a5f9beb");
				public static readonly Guid ControlLabelStateId = new Guid("45248613-8151-44a3-a8e3-c06746310b66");
				public static readonly Guid ControlImageChronoId = new Guid("55c2b717-11fc-4148-b1ad-c5a484003836");
				public static readonly Guid ControlV2MapId = new Guid("732de072-4e86-4b82-abef-55559eba69ae");
				/// <summary>
				/// ControlImageBoutonpauseorresumeId and ControlButtonPauseorResumeId differ in
				/// letter case as well as in prefix, and they hold distinct values.
				/// </summary>
				public static readonly Guid ControlImageBoutonpauseorresumeId = new Guid("8ef7bf74-fb05-4390-a18a-7cf23f8c419b");
				public static readonly Guid ControlButtonPauseorResumeId = new Guid("5343f53a-5443-4850-a056-5ea8ed7ee66c");
				public static readonly Guid ControlImageEndId = new Guid("d1830fa5-c9a2-47c8-8362-989f0e897d78");
				public static readonly Guid ControlButtonEndId = new Guid("2e47f907-0af2-470d-90b6-ecf5fce6b1a7");
				/// <summary>
				/// The BoxView names are spelled inconsistently (Second, Seconde, Minute, Minutes),
				/// while the Label names use Seconds and Minutes throughout. Each must be
				/// referenced exactly as declared.
				/// </summary>
				public static readonly Guid ControlBoxViewSecondUnitId = new Guid("f196efdd-e40f-4250-b995-5568c0eb6c71");
				public static readonly Guid ControlLabelSecondsUnitId = new Guid("399dad5d-26a4-4f8f-be1b-d4dc1b79a8fa");
				public static readonly Guid ControlBoxViewSecondeDecadeId = new Guid("17997529-7e44-4bc3-af91-97d216e409c9");
				public static readonly Guid ControlLabelSecondsDecadeId = new Guid("4ccae764-580b-42d0-a136-299cb80fce80");
				public static readonly Guid ControlBoxViewMinuteUnitId = new Guid("b2793eb9-07ac-4636-b77c-2df5e67c56e9");
				public static readonly Guid ControlLabelMinutesUnitId = new Guid("dc1b05b2-a273-453b-967f-cb86a9f8fc4e");
				public static readonly Guid ControlBoxViewMinutesDecadeId = new Guid("78021bb7-0c2a-4362-b702-effe1e2fd5df");
				public static readonly Guid ControlLabelMinutesDecadeId = new Guid("c81c74c4-5aa2-4bfb-b111-0bd892b1876b");
				public static readonly Guid ControlBoxViewHoursUnitId = new Guid("b86ef5d2-939b-487e-9d23-76b79f1b7729");
				public static readonly Guid ControlLabelHoursUnitId = new Guid("def3293f-94f8-4e7a-9440-25f0ada6a1b6");
				public static readonly Guid ControlBoxViewHoursDecadeId = new Guid("9764bf2b-6de2-440e-9fdf-c8ae86350e10");
				public static readonly Guid ControlLabelHoursDecadeId = new Guid("3d393739-86d8-414d-9244-ffc3e0938a0b");
				/// <summary>
				/// ControlLabelId and ControlLabel2Id carry no descriptive part. Only the trailing
				/// 2 and their values tell them apart.
				/// </summary>
				public static readonly Guid ControlLabelId = new Guid("02150e82-4fa9-4e98-a37e-992500d8768f");
				public static readonly Guid ControlLabel2Id = new Guid("487960a2-92bd-4283-aee5-f4aba70d0c13");
			}
		}
	}
}
