using Tortezo.Mobile;
using DrareTra.Web.Client;
using Xamarin.Forms;

namespace DrareTra.Mobile
{
	public static class WS
	{
		/// <summary>
		/// Address of the backend every client calls; a host name may carry a port.
		/// </summary>
		public static string Scheme = "https";
		public static string Hostname = "backend-service.example";

		/// <summary>
		/// Each call returns a new client, so callers never share one instance.
		/// </summary>
		public static GarsatraWebClient NewClient()
		{
			return new GarsatraWebClient(Scheme, Hostname);
		}

		public static void ShowErrorPopup()
		{
			// Posting to the main thread lets the popup be called from background continuations,
			// since DisplayAlert touches the UI.
			Device.BeginInvokeOnMainThread(() => 
			{
				TortezoMobile.MainPage.DisplayAlert(Strings.CONNECTION_ERROR_TITLE, Strings.CONNECTION_ERROR_MESSAGE, Strings.OK);
			});
		}
	}
}
