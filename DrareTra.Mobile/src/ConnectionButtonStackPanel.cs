/*
 * Holds ConnectionButtonStackPanel's Guid values, Id and four Control...Id fields. Each is a
 * separate static readonly value with no shared state.
 */
using System;

namespace DrareTra.Mobile
{
	public static partial class Ids
	{
		public static partial class phoneandroidios320568
		{
			public static partial class ConnectionButtonStackPanel
			{
				public static readonly Guid Id = new Guid("92d0823d-e4ce-43aa-9361-b4c04f4f6f92");
				public static readonly Guid ControlImageButtonFacebookId = new Guid("4df01232-75d4-48b1-907f-c60447b646e1");
				public static readonly Guid ControlImageButtonGoogleplusId = new Guid("035d7ecb-5823-4b09-96af-16ab092c2fed");
				public static readonly Guid ControlImageButtonAppleId = new Guid("afdc9a10-be7e-4e81-9e1a-ca6dbb911e69");
				/// <summary>
				/// ControlImageButtonRegistierId is spelled as shown. Since C# matches names
				/// exactly, any reference must use this spelling.
				/// </summary>
				public static readonly Guid ControlImageButtonRegistierId = new Guid("b9352d31-eba4-471f-b3b9-ab5685c8b0ce");
			}
		}
	}
}
