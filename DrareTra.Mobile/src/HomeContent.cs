/*
 * Holds HomeContent's Guid values: Id and twenty Control...Id fields in four groups of five by
 * name, for Montableaudebord, Monsuividepression, Messortiesvlo and Guidedemontage. Each group has
 * an Image, an icone Image, a Label, a fleche Image and a V2ClickBox field, all with distinct
 * values.
 */
using System;

namespace DrareTra.Mobile
{
	public static partial class Ids
	{
		public static partial class phoneandroidios320568
		{
			public static partial class HomeContent
			{
				public static readonly Guid Id = new Guid("88a82070-9634-4636-bdb5-08b76ec9215d");
				public static readonly Guid ControlImageMontableaudebordId = new Guid("af13ea76-728c-40ce-aba8-e78df7149fd0");
				public static readonly Guid ControlImageMontableaudebordiconeId = new Guid("0d9ea547-1df3-4de7-8b05-ff565be748ec");
				public static readonly Guid ControlLabelMontableaudebordId = new Guid("0a49e645-fbba-4943-85c4-f83700cae20f");
				public static readonly Guid ControlImageMontableaudebordflecheId = new Guid("e0b8c537-af89-40b3-9afc-0ad89159fd83");
				public static readonly Guid ControlV2ClickBoxMontableaudebordId = new Guid("38f6c5ae-2b44-4fde-b2ee-14aa097ee761");
				public static readonly Guid ControlImageMonsuividepressionId = new Guid("1771644e-d091-496a-a1c3-8dcea50a6f20");
				/// <summary>
				/// This icone field is spelled Monsuividedepression, unlike the other four names in
				/// its group. The compiler accepts only the exact spelling.
				/// </summary>
				public static readonly Guid ControlImageMonsuividedepressioniconeId = new Guid("3c24a9d9-6d40-470a-b32b-97e62632e384");
				public static readonly Guid ControlLabelMonsuividepressionId = new Guid("ea6c0937-0fbc-42ea-800c-4288fd1704ba");
				public static readonly Guid ControlImageMonsuividepressionflecheId = new Guid("4317550b-8d28-41e9-976b-cdc2659227c6");
				public static readonly Guid ControlV2ClickBoxMonsuividepressionId = new Guid("d089d23a-03e9-4717-99cb-ff92e37038d2");
				public static readonly Guid ControlImageMessortiesvloId = new Guid("574205c0-4f59-4ec4-a85a-f1db70b541ef");
				public static readonly Guid ControlImageMessortiesvloiconeId = new Guid("7513dda8-c348-4ece-b15c-44ee28c9f9f4");
				public static readonly Guid ControlLabelMessortiesvloId = new Guid("f380ec7f-92d9-4a87-a5fc-4a6e09b3287e");
				public static readonly Guid ControlImageMessortiesvloflecheId = new Guid("643f6bab-1e90-405b-ad16-5d5b7e7bfb9f");
				public static readonly Guid ControlV2ClickBoxMessortiesvloId = new Guid("ba0972f0-0dd3-4f2c-ac8b-9de73bd2deb0");
				public static readonly Guid ControlImageGuidedemontageId = new Guid("ab638494-4775-4a10-a6a0-f81f87435e66");
				public static readonly Guid ControlImageGuidedemontageiconeId = new Guid("1ca17b05-5459-4bda-9630-91b837143283");
				public static readonly Guid ControlLabelGuidedemontageId = new Guid("783e0b98-8bcc-44e6-9c94-825effb70ec9");
				public static readonly Guid ControlImageGuidedemontageflecheId = new Guid("eacff71f-91bf-44f2-b94f-c8c0216f01a3");
				/// <summary>
				/// A new group would need five new fields with fresh values. Reusing a value from
				/// an existing field would make two names compare equal as Guids.
				/// </summary>
				public static readonly Guid ControlV2ClickBoxGuidedemontageId = new Guid("44860074-56bb-452f-8e36-943cc08bd153");
			}
		}
	}
}
