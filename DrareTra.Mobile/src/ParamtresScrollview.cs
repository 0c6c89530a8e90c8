/*
 * Holds ParamtresScrollview's Guid values: Id and three Control...Id fields.
 */
using System;

namespace DrareTra.Mobile
{
	public static partial class Ids
	{
		public static partial class phoneandroidios320568
		{
			public static partial class ParamtresScrollview
			{
				public static readonly Guid Id = new Guid("a7dbc7fb-e68e-41fe-b038-74743e6d284a");
				public static readonly Guid ControlScrollId = new Guid("83fe939a-ea34-47bc-a1cc-84536515e8a3");
				/// <summary>
				/// The loader fields here end in clone (ControlBoxViewLoadercloneId and
				/// ControlActivityIndicatorcloneId). Code written against the
				/// ControlBoxViewLoaderId of other Scrollview classes will not compile against this
				/// one.
				/// </summary>
				public static readonly Guid ControlBoxViewLoadercloneId = new Guid("d2f9ee56-2bb3-4a68-b339-74c8c512f285");
				public static readonly Guid ControlActivityIndicatorcloneId = new Guid("30edb454-d5e5-470f-b287-085f659f0a57");
			}
		}
	}
}
