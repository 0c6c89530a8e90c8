/*
 * Closes the side menu whenever a page is customized, when the app's main page is a
 * MasterDetailPage, by clearing IsPresented on the main thread.
 */
using Tortezo.Mobile.Components;
using Xamarin.Forms;

namespace Tortezo.Mobile
{
	public class HomeMenuCloserCustomizer : IPageCustomizer
	{
		public void CustomizePage(Tortezo.Mobile.Components.Page componentsPage, Page tortezoPage, Xamarin.Forms.Page xamarinPage)
		{
			var mainPage = Xamarin.Forms.Application.Current.MainPage as Xamarin.Forms.MasterDetailPage;
			if (mainPage != null)
				Device.BeginInvokeOnMainThread(() =>
				{
					mainPage.IsPresented = false;
				});
		}
	}
}
