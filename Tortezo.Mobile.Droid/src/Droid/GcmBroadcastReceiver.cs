/*
 * Turns incoming push messages into a status bar notification that reopens the app. OnReceive
 * reads the title, text and payload extras. CreateNotification builds a launch intent that carries
 * them under the title, message and payload keys the main activity reads back, and subclasses
 * supply the accent colour.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using AndroidX.Core.App;
using System;
using TortezoMobile = Tortezo.Mobile.TortezoMobile;

namespace Tortezo.Mobile.Droid
{
	public abstract class GcmBroadcastReceiver : BroadcastReceiver
	{
		public const string EXTRA_TITLE = "title";
		public const string EXTRA_MESSAGE = "message";
		public const string EXTRA_PAYLOAD = "payload";

		public abstract Android.Graphics.Color GetNotificationColor();

		public override void OnReceive(Context context, Intent intent)
		{
			switch (intent.Action)
			{
				// Only the push receive action is handled, and a message without a title posts
				// nothing.
				case "com.google.android.c2dm.intent.RECEIVE":
					string title = intent.Extras.GetString(EXTRA_TITLE, "");
					// The incoming body arrives under "text" but is forwarded under EXTRA_MESSAGE,
					// "message".
					string message = intent.Extras.GetString("text", "");
					string payload = intent.Extras.GetString(EXTRA_PAYLOAD, "");
					if (!string.IsNullOrEmpty(title))
					{
						CreateNotification(context, title, message, payload);
					}

					break;
			}
		}

		protected virtual void CreateNotification(Context context, string title, string message, string payload)
		{
			NotificationManager notificationManager = context.GetSystemService(Context.NotificationService) as NotificationManager;

			Intent resultIntent = context.PackageManager.GetLaunchIntentForPackage(context.PackageName);
			resultIntent.AddFlags(ActivityFlags.ClearTop);
			resultIntent.PutExtra(EXTRA_TITLE, title);
			resultIntent.PutExtra(EXTRA_MESSAGE, message);
			resultIntent.PutExtra(EXTRA_PAYLOAD, payload);
			// Request code 0 with UpdateCurrent makes a new notification overwrite the extras of
			// the earlier pending intent instead of adding a second one.
			PendingIntent pendingIntent = PendingIntent.GetActivity(context, 0, resultIntent, PendingIntentFlags.UpdateCurrent);

			Android.App.Notification notification;
			// API 26 and later need a channel whose id matches the builder's "chloro_channelid";
			// older versions set vibration on the notification itself.
			if ((int)Build.VERSION.SdkInt >= 26)
			{
				notificationManager.CreateNotificationChannel(GetNotificationChannel());
				notification = new Android.App.Notification.Builder(context, "chloro_channelid")
							.SetContentTitle(title)
							.SetContentText(message)
							.SetContentIntent(pendingIntent)
							.SetSmallIcon(Resource.Drawable.ic_notification)
							.SetColor((int)GetNotificationColor())
							.SetStyle(new Android.App.Notification.BigTextStyle().BigText(message))
							.Build();
				notification.Flags = NotificationFlags.AutoCancel;
				// The id is always 1, so a new notification replaces the one shown; AutoCancel
				// removes it once tapped.
				notificationManager.Notify(1, notification);
				return;
			}
			
			notification = new NotificationCompat.Builder(context)
					.SetContentTitle(title)
					.SetContentText(message)
					.SetContentIntent(pendingIntent)
					.SetSmallIcon(Resource.Drawable.ic_notification)
					.SetColor((int)GetNotificationColor())
					.SetVibrate(new long[] { 500, 500})
					.SetStyle(new NotificationCompat.BigTextStyle().BigText(message))
					.Build();
			notification.Flags = NotificationFlags.AutoCancel;
			notificationManager.Notify(1, notification);
		}

		protected virtual Android.App.NotificationChannel GetNotificationChannel()
		{
			NotificationChannel channel = new NotificationChannel("chloro_channelid", "chloro_channel", NotificationImportance.Default);
			channel.EnableVibration(true);
			// Values are milliseconds: wait 500, then vibrate 500.
			channel.SetVibrationPattern(new long[] { 500, 500 });			
			return channel;
		}
	}
}
