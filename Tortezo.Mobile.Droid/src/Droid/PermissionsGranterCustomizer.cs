/*
 * When a page is customized, asks the current activity for one runtime permission if it is not yet
 * granted, using request code 0. The answer arrives through the activity's
 * OnRequestPermissionsResult.
 */
using AndroidX.Core.Content;
using AndroidX.Core.App;
using Android.Content;
using Android.Content.PM;
using Xamarin.Forms;
using Application = Xamarin.Forms.Application;

namespace Tortezo.Mobile.Droid
{
	public class PermissionsGranterCustomizer : IPageCustomizer
	{
		private string _permissionName;

		public PermissionsGranterCustomizer(string permissionName)
		{
			_permissionName = permissionName;
		}


		public void CustomizePage(Components.Page componentsPage, Mobile.Page tortezoPage, Xamarin.Forms.Page xamarinPage)
		{
			if (ContextCompat.CheckSelfPermission(Forms.Context, _permissionName) != Permission.Granted)
				ActivityCompat.RequestPermissions(Forms.Context as Android.App.Activity, new string[] { _permissionName }, 0);
		}

	}
}
