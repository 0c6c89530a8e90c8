/*
 * Holds Parametres's Guid values: Id and fourteen Control...Id fields, each independent and fixed
 * at type initialization.
 */
using System;

namespace DrareTra.Mobile
{
	public static partial class Ids
	{
		public static partial class phoneandroidios320568
		{
			public static partial class Parametres
			{
				public static readonly Guid Id = new Guid("60ebe098-d6a9-4065-8c07-86842fdc3048");
				public static readonly Guid ControlImageheaderId = new Guid("0a7c44db-d4bf-402e-ac02-fa59cd3b3d89");
				public static readonly Guid ControlLabelparamtresheaderId = new Guid("600c96e2-5d8e-42b6-a280-4e3ea853bf94");
				public static readonly Guid ControlImageTerreId = new Guid("e70a2cf9-a3d3-488c-98c8-b52ec428d7d7");
				public static readonly Guid ControlV2ComboBoxLanguesId = new Guid("7e464c69-d789-4292-b0d1-28f9d04cc551");
				/// <summary>
				/// ControlImageBGValiderId pairs by name with ControlButtonValiderId, and
				/// ControlImageBGBOUTONSendId with ControlButtonRemarqueSendId. All four values
				/// differ.
				/// </summary>
				public static readonly Guid ControlImageBGValiderId = new Guid("a70a7b5f-9e8c-4eca-86b0-2db181c66a40");
				public static readonly Guid ControlButtonValiderId = new Guid("df2e0b7b-de32-43d0-a6ce-c32916d30fd8");
				/// <summary>
				/// ControlLabelRemarquesinfosId, ControlLabelRemarquesId and
				/// ControlEditorRemarqueId share the Remarque stem with different plural and suffix
				/// forms, so each name must be typed exactly.
				/// </summary>
				public static readonly Guid ControlLabelRemarquesinfosId = new Guid("0a73db8b-2402-4e1f-b0b1-c516a9d4e2aa");
				public static readonly Guid ControlBoxViewId = new Guid("7fcf1334-61c8-4853-9f0b-5ad67746ade6");
				public static readonly Guid ControlEditorRemarqueId = new Guid("eccd84bf-6825-4b18-afed-51758fd6b484");
				public static readonly Guid ControlImageBGBOUTONSendId = new Guid("0327dc3d-109a-4c1f-a2b8-0720608eae61");
				public static readonly Guid ControlButtonRemarqueSendId = new Guid("5de8e856-4f30-4b77-8361-691daacf760f");
				public static readonly Guid ControlVersionLabelId = new Guid("37849679-a78e-43c8-a65f-34bc5af31b73");
				/// <summary>
				/// ControlFlcheImageId also exists in MessortiesCreateEdit1, with a different
				/// value.
				/// </summary>
				public static readonly Guid ControlFlcheImageId = new Guid("c5a165f8-3cc2-4aae-910d-ab14e7b335fc");
				public static readonly Guid ControlLabelRemarquesId = new Guid("c8586b71-9c13-4f8e-9926-366e9b6fe99b");
			}
		}
	}
}
