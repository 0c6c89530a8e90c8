/*
 * Holds VelosDetail's Guid values: Id and fifty-six Control...Id fields. Many pair a Label with a
 * matching Value Label, such as ControlLabelPratiqueId with ControlLabelPratiqueValueId.
 * Separateur images numbered 1 to 15 sit between these pairs, first for Name, Pratique,
 * Souspratique and Type, then for a PneuAvant group and a PneuArriere group of the same shape.
 */
using System;

namespace DrareTra.Mobile
{
	public static partial class Ids
	{
		public static partial class phoneandroidios320568
		{
			public static partial class VelosDetail
			{
				public static readonly Guid Id = new Guid("89450b29-a442-4e92-bef3-45f3e47f6420");
				public static readonly Guid ControlImageHeaderId = new Guid("273bce9c-7764-47fe-99b6-e43b0f10d6a4");
				public static readonly Guid ControlLabelHeadertitleId = new Guid("175532f2-92ff-41d3-9771-4f6867800e28");
				public static readonly Guid ControlImageHeadericoneId = new Guid("a87a255b-a6c3-46b3-a08a-f36e07b146da");
				/// <summary>
				/// ControliconenameImageId, the Separateur fields and ControlVignetteImageWebId put
				/// the control kind after the description, while ControlImageHeaderId puts it
				/// first. Both orders occur, so names cannot be inferred from one pattern.
				/// </summary>
				public static readonly Guid ControliconenameImageId = new Guid("f23c5452-298c-4b90-b648-71a7b36b80eb");
				public static readonly Guid ControlLabelNameId = new Guid("76e16d6f-93ac-427c-b6bd-57898323834f");
				public static readonly Guid ControlSeparateur1ImageId = new Guid("ad5a38ae-4693-4660-9bca-2bdd03d33ed8");
				public static readonly Guid ControlVignetteImageWebId = new Guid("cfcf3e91-a6fa-4b40-8ac0-2ba818199dc8");
				public static readonly Guid ControlLabelPratiqueId = new Guid("ece24694-c1d5-49b4-85dd-cc3281e5b62c");
				public static readonly Guid ControlLabelPratiqueValueId = new Guid("e907e837-ae77-4777-baf4-6fa3d2d27d51");
				public static readonly Guid ControlSeparateur2ImageId = new Guid("6c19a4b0-d2ba-4f1a-965e-7bc8e8b9ab47");
				public static readonly Guid ControlLabelSouspratiqueId = new Guid("810c91a0-3dc7-4345-a12d-8709d6c14109");
				public static readonly Guid ControlLabelSouspratiqueValueId = new Guid("9c23bcd1-275a-42e7-9d91-70346ad87ae6");
				public static readonly Guid ControlSeparateur3ImageId = new Guid("82cfaae6-6b84-4dd8-83ce-f0b8409b2483");
				public static readonly Guid ControlLabelTypeId = new Guid("fab54f1e-e0e9-40ce-bed3-126a6c3e1d14");
				public static readonly Guid ControlLabelTypeValueId = new Guid("44a9b7ad-6b61-43f4-8952-d336d37dab6f");
				public static readonly Guid ControlSeparateur4ImageId = new Guid("1253ddab-c3c0-4139-bae4-d7e2a2d221fc");
				/// <summary>
				/// ControlLabelPneuavantId uses a lower-case avant, while its group's other names
				/// use PneuAvant. ControlLabelPneuarriereId below follows the same pattern for its
				/// own group.
				/// </summary>
				public static readonly Guid ControlLabelPneuavantId = new Guid("71190159-9aca-48c8-97b9-c670d246da80");
				public static readonly Guid ControlLabelPneuAvantNameId = new Guid("38709c04-d6d5-4906-9190-36be8033054a");
				public static readonly Guid ControlSeparateur5ImageId = new Guid("27bbeb5f-7c2e-4c0a-94e6-7691bc4c2b4a");
				public static readonly Guid ControlLabelPneuAvantDimensionId = new Guid("9e245ac2-8a5a-4e20-80b8-22799a1de72e");
				public static readonly Guid ControlLabelPneuAvantDimensionValueId = new Guid("5e8a8075-087a-42cf-b445-1020bd4e7f4d");
				public static readonly Guid ControlSeparateur6ImageId = new Guid("e2e20281-6b7f-49b2-946a-bfa6e2ccbcac");
				public static readonly Guid ControlLabelPneuAvantSectionId = new Guid("fd7ebf83-04d3-486e-8da0-3fb4f49dc4a3");
				public static readonly Guid ControlLabelPneuAvantSectionValueId = new Guid("c6739481-0ac1-47f2-b18f-e0f4849ae3e1");
				public static readonly Guid ControlSeparateur7ImageId = new Guid("9f78d038-43b4-49d2-b5c3-5002c5cdc346");
				public static readonly Guid ControlLabelPneuAvantTechnologieId = new Guid("a4ccd502-e204-47b2-a381-8f8e24b95b47");
				public static readonly Guid ControlLabelPneuAvantTechnologieValueId = new Guid("3cad2cee-d48d-4e3f-8465-cd1652fae2f6");
				public static readonly Guid ControlSeparateur8ImageId = new Guid("558c8f09-fec4-4ae0-97fa-65ff13edf7df");
				public static readonly Guid ControlLabelPneuAvantRenfortId = new Guid("223b0c06-551f-476a-aada-559555eb528d");
				/// <summary>
				/// ControlImagePneuAvantRenfortfalseId and ControlImagePneuAvantRenforttrueId hold
				/// different values. The PneuArriere group has the matching false and true pair,
				/// again with distinct values.
				/// </summary>
				public static readonly Guid ControlImagePneuAvantRenfortfalseId = new Guid("d745ce7d-78b0-4080-b431-2a3226c9f395");
				public static readonly Guid ControlImagePneuAvantRenforttrueId = new Guid("e687a341-8483-4ff3-a4a2-6d699d8fb08f");
				public static readonly Guid ControlSeparateur9ImageId = new Guid("3711d736-037b-445f-ba0a-3167537db58f");
				/// <summary>
				/// ControlCapteurpneumatiqueavantLabelId, ControlDectectionLabelId and
				/// ControlNumrodesrieLabelId close the PneuAvant group. Their PneuArriere
				/// counterparts are ControlCapteurpneumatiquearrireLabelId,
				/// ControlDectetionarrireLabelId and ControlNumrodesriearrireLabelId, spelled
				/// Dectetion rather than Dectection.
				/// </summary>
				public static readonly Guid ControlCapteurpneumatiqueavantLabelId = new Guid("7c43ae9d-b71c-4bcb-8610-fd66362244b2");
				public static readonly Guid ControlDectectionLabelId = new Guid("239dfc0d-4695-469c-ab28-0384deaef5aa");
				public static readonly Guid ControlNumrodesrieLabelId = new Guid("481133a0-83e1-457b-b277-0a4403758240");
				public static readonly Guid ControlSeparateur10ImageId = new Guid("623e9925-4f56-4d7b-bac4-c02bbf2e66b1");
				public static readonly Guid ControlLabelPneuarriereId = new Guid("3a627999-795e-4cdd-a5bf-dafa4918a1df");
				public static readonly Guid ControlLabelPneuArriereNameId = new Guid("26f48638-c497-44d0-a20d-7bc0ea6ed18e");
				public static readonly Guid ControlSeparateur11ImageId = new Guid("e7c73819-b75b-4281-87be-4414418fb243");
				public static readonly Guid ControlLabelPneuArriereDimensionId = new Guid("8d14abbe-e580-4340-896b-52238f1acf43");
				public static readonly Guid ControlLabelPneuArriereDimensionValueId = new Guid("b265e93a-ad35-423e-bfe1-617e803a2ad0");
				public static readonly Guid ControlSeparateur12ImageId = new Guid("eefbd92c-0bb4-4989-955a-448b602d1b4c");
				public static readonly Guid ControlLabelPneuArriereSectionId = new Guid("83086108-9e00-41b8-9766-d7abdefdbfe1");
				public static readonly Guid ControlLabelPneuArriereSectionValueId = new Guid("a3761b33-b8ae-48cc-988a-fc28e39e200b");
				public static readonly Guid ControlSeparateur13ImageId = new Guid("d8fe9ee1-034e-47f2-b189-027415b80afe");
				public static readonly Guid ControlLabelPneuArriereTechnologieId = new Guid("32b76f76-4684-434d-8dc0-574c1c6c42ad");
				public static readonly Guid ControlLabelPneuArriereTechnologieValueId = new Guid("a5798ea5-46f0-4c9c-a485-661aafda75dc");
				public static readonly Guid ControlSeparateur14ImageId = new Guid("14b48b40-9f59-4547-9f50-2d14f199637b");
				public static readonly Guid ControlLabelPneuArriereRenfortId = new Guid("a47ee4f7-d0c1-45fa-b57a-b4eb09565e70");
				public static readonly Guid ControlImagePneuArriereRenfortfalseId = new Guid("3f0f644e-d794-4f96-b4cc-34c05c3fb084");
				public static readonly Guid ControlImagePneuArriereRenforttrueId = new Guid("ac228af4-1ed6-47b4-ad33-c6a969bdef2a");
				public static readonly Guid ControlSeparateur15ImageId = new Guid("b5b05e4c-6747-42ff-b373-ffd050d3eea4");
				public static readonly Guid ControlCapteurpneumatiquearrireLabelId = new Guid("2975dff5-344f-4a69-a8e2-95df8b1540c4");
				public static readonly Guid ControlDectetionarrireLabelId = new Guid("fc74a9e5-74c1-475d-b209-e61bfff39d19");
				public static readonly Guid ControlNumrodesriearrireLabelId = new Guid("9f247fb6-cf5c-4632-a298-411a12be07c4");
				/// <summary>
				/// ControlBoxViewId ends the list. It also appears, with other values, in several
				/// other classes such as VelosCreate and VelosCouplage.
				/// </summary>
				public static readonly Guid ControlBoxViewId = new Guid("a5131173-4155-4a86-9a18-635a433ffb2a");
			}
		}
	}
}
