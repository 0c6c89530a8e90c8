/*
 * Base Forms activity that starts image caching and relays configuration changes and permission
 * results to app services and listeners. It also turns notification extras on a new intent into
 * the startup push notification.
 */
using Android.Content;
using Android.Content.Res;
using Android.OS;
using Android.Util;
using Android.Views;
using AndroidX.AppCompat.Widget;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Text;
using Xamarin.Forms;

namespace Tortezo.Mobile.Droid
{
	public class TortezoMainActivity : Xamarin.Forms.Platform.Android.FormsAppCompatActivity
	{	
		public class PermissionsRequestedEventArgs
		{
			public string[] Permissions { get; set; }
			public Android.Content.PM.Permission[] GrantResults { get; set; }
			public int RequestCode { get; set; }
		}
		public event EventHandler<PermissionsRequestedEventArgs> PermissionsRequested;
		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);

			FFImageLoading.Forms.Droid.CachedImageRenderer.Init(false);

			// A default-built VM policy has no detections or penalties and replaces whatever VM
			// policy was set before.
			StrictMode.VmPolicy.Builder builder = new StrictMode.VmPolicy.Builder();
			StrictMode.SetVmPolicy(builder.Build());			
		}

		public override void OnConfigurationChanged(Configuration newConfig)
		{
			// The registered IDisplayService must be a DisplayService; otherwise the cast yields
			// null and the call throws.
			base.OnConfigurationChanged(newConfig);
			(Services.Get<IDisplayService>() as DisplayService).InvokeOnOrientationChanged();
		}

		protected override void OnNewIntent(Intent intent)
		{
			base.OnNewIntent(intent);
			Services.Logger.Debug("OnNewIntent");
			// The startup notification must be stored before the push service is asked to handle
			// it.
			SetStartupNotificationIfNeeded(intent);
			Services.PushNotifications.HandleStartupPushNotificationIfNeeded();
		}

		protected virtual void SetStartupNotificationIfNeeded(Intent intent)
		{	
			Services.Logger.Debug("SetStartupNotificationIfNeeded1");
			// These keys match the ones GcmBroadcastReceiver puts on its launch intent; an intent
			// without a payload leaves the startup notification unchanged.
			if (intent.HasExtra("payload"))
			{
				Services.Logger.Debug("SetStartupNotificationIfNeeded2");
				string payloadJSON = intent.Extras.GetString("payload");
				string title = intent.Extras.GetString("title");
				string message = intent.Extras.GetString("message");
				PushNotification notification = new PushNotification();
				notification.Payload = JsonConvert.DeserializeObject<Dictionary<string, object>>(payloadJSON);
				notification.Title = title;
				notification.Message = message;
				Services.PushNotifications.SetStartupPushNotification(notification);
			}
		}

		public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [Android.Runtime.GeneratedEnum] Android.Content.PM.Permission[] grantResults)
		{
			base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
			// Listeners tell requests apart by RequestCode; PermissionsGranterCustomizer always
			// uses 0.
			PermissionsRequested?.Invoke(this, new PermissionsRequestedEventArgs { RequestCode = requestCode, Permissions = permissions, GrantResults = grantResults });
		}
	}
}
