// Stand-in for the Android host: Android.App (activities, services, notifications and the manifest
// attributes).
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.OS;
using Android.Views;
using Java.Lang;

namespace Android.App
{
    public class Activity : ContextThemeWrapper
    {
        public ActionBar ActionBar => default;

        /// <summary>
        /// The intent that started the activity; never null.
        /// </summary>
        public Intent Intent { get; set; } = new Intent();

        public ScreenOrientation RequestedOrientation { get; set; }

        public IWindowManager WindowManager { get; } = new WindowManager();

        /// <summary>
        /// True once Finish has been called: the activity has left the screen.
        /// </summary>
        public bool IsFinishing { get; private set; }

        public void Finish()
        {
            IsFinishing = true;
        }

        /// <summary>
        /// The back key, when nothing on the screen takes it: the activity finishes.
        /// </summary>
        public virtual void OnBackPressed()
        {
            Finish();
        }

        /// <summary>
        /// What Android does to start the activity (called by the host): the first activity
        /// becomes the application's context and Forms' context, then OnCreate runs.
        /// </summary>
        public void PerformCreate(Bundle savedInstanceState)
        {
            if (Application.Context == null)
                Application.Context = this;
            if (Xamarin.Forms.Forms.Context == null)
                Xamarin.Forms.Forms.Context = this;
            OnCreate(savedInstanceState);
        }

        /// <summary>
        /// What Android does when an intent reaches the running activity (called by the host).
        /// </summary>
        public void PerformNewIntent(Intent intent)
        {
            OnNewIntent(intent);
        }

        protected virtual void OnCreate(Bundle savedInstanceState)
        {
        }

        protected virtual void OnNewIntent(Intent intent)
        {
        }

        public virtual void OnConfigurationChanged(Configuration newConfig)
        {
        }

        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults)
        {
        }
    }

    public class ActionBar : Java.Lang.Object
    {
        public ICharSequence TitleFormatted { get; set; }
    }

    public class Application : ContextWrapper
    {
        /// <summary>
        /// The application context; null until the host sets it.
        /// </summary>
        public static Context Context { get; internal set; }
    }

    public abstract class Service : ContextWrapper
    {
        public abstract IBinder OnBind(Intent intent);

        public virtual StartCommandResult OnStartCommand(Intent intent, StartCommandFlags flags, int startId) => default;

        public virtual void OnTaskRemoved(Intent rootIntent)
        {
        }

        public virtual void OnDestroy()
        {
        }

        public void StartForeground(int id, Notification notification)
        {
        }

        public void StopForeground(bool removeNotification)
        {
        }
    }

    /// <summary>
    /// What the notification shows and the intent its tap sends.
    /// </summary>
    public class Notification : Java.Lang.Object
    {
        public NotificationFlags Flags { get; set; }

        public string Title { get; internal set; }

        public string Text { get; internal set; }

        public PendingIntent ContentIntent { get; internal set; }

        public class Builder : Java.Lang.Object
        {
            private readonly Notification _notification = new Notification();

            public Builder(Context context, string channelId)
            {
            }

            public Builder SetContentTitle(string title)
            {
                _notification.Title = title;
                return this;
            }

            public Builder SetContentText(string text)
            {
                _notification.Text = text;
                return this;
            }

            public Builder SetContentIntent(PendingIntent intent)
            {
                _notification.ContentIntent = intent;
                return this;
            }

            public Builder SetSmallIcon(int icon) => this;

            public Builder SetColor(int argb) => this;

            public Builder SetStyle(Style style) => this;

            public Notification Build() => _notification;
        }

        public abstract class Style : Java.Lang.Object
        {
        }

        public class BigTextStyle : Style
        {
            public BigTextStyle BigText(string text) => this;
        }
    }

    public class NotificationChannel : Java.Lang.Object
    {
        public NotificationChannel(string id, string name, NotificationImportance importance)
        {
        }

        public void EnableVibration(bool vibration)
        {
        }

        public void SetVibrationPattern(long[] pattern)
        {
        }
    }

    /// <summary>
    /// The phone's notification shade: the notifications posted, by id (a new one replaces the
    /// one of its id).
    /// </summary>
    public class NotificationManager : Java.Lang.Object
    {
        public SortedDictionary<int, Notification> Shown { get; } = new SortedDictionary<int, Notification>();

        public void CreateNotificationChannel(NotificationChannel channel)
        {
        }

        public void Notify(int id, Notification notification)
        {
            Shown[id] = notification;
        }

        public void Cancel(int id)
        {
            Shown.Remove(id);
        }
    }

    /// <summary>
    /// An intent for an activity, kept for whoever sends it later (a tapped notification).
    /// </summary>
    public sealed class PendingIntent : Java.Lang.Object, IParcelable
    {
        public Intent Intent { get; private set; }

        public static PendingIntent GetActivity(Context context, int requestCode, Intent intent, PendingIntentFlags flags) => new PendingIntent { Intent = intent };

        public static PendingIntent GetBroadcast(Context context, int requestCode, Intent intent, PendingIntentFlags flags) => default;
    }

    [Flags]
    public enum NotificationFlags
    {
        AutoCancel = 16
    }

    public enum NotificationImportance
    {
        Min = 1,
        Default = 3
    }

    [Flags]
    public enum PendingIntentFlags
    {
        UpdateCurrent = 134217728,
        CancelCurrent = 268435456
    }

    public enum StartCommandResult
    {
        Sticky = 1
    }

    [Flags]
    public enum StartCommandFlags
    {
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }

        public string Theme { get; set; }

        public bool MainLauncher { get; set; }

        public ConfigChanges ConfigurationChanges { get; set; }

        public bool ClearTaskOnLaunch { get; set; }

        public LaunchMode LaunchMode { get; set; }

        public bool NoHistory { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ServiceAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class IntentFilterAttribute : Attribute
    {
        public IntentFilterAttribute(string[] actions)
        {
            Actions = actions;
        }

        public string[] Actions { get; }

        public string[] Categories { get; set; }

        public string[] DataSchemes { get; set; }

        public string DataPath { get; set; }
    }
}
