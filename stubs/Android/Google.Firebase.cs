// Stand-in for the Android host: Google.Android.Material.Tabs (the tab strip) and
// Firebase.Analytics (which keeps the events the app logs).
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.OS;

namespace Google.Android.Material.Tabs
{
    public class TabLayout : global::Android.Views.ViewGroup
    {
        public TabLayout(Context context) : base(context)
        {
        }

        protected override void OnLayout(bool changed, int l, int t, int r, int b)
        {
        }
    }
}

namespace Firebase.Analytics
{
    /// <summary>
    /// The phone's analytics: one instance, which keeps what the app logs instead of sending it.
    /// </summary>
    public sealed class FirebaseAnalytics : Java.Lang.Object
    {
        private static readonly FirebaseAnalytics Instance = new FirebaseAnalytics();

        /// <summary>
        /// The events logged, oldest first: name and parameters.
        /// </summary>
        public List<(string Name, Bundle Parameters)> Events { get; } = new List<(string, Bundle)>();

        /// <summary>
        /// The screen name last set; null before.
        /// </summary>
        public string CurrentScreen { get; private set; }

        public static FirebaseAnalytics GetInstance(Context context) => Instance;

        public void LogEvent(string name, Bundle parameters)
        {
            lock (Events)
                Events.Add((name, parameters));
        }

        public void SetCurrentScreen(Activity activity, string screenName, string screenClassOverride)
        {
            CurrentScreen = screenName;
        }

        public static class Event
        {
            public const string AppOpen = "app_open";
            public const string SelectContent = "select_content";
            public const string ViewItem = "view_item";
        }

        public static class Param
        {
            public const string ItemCategory = "item_category";
            public const string ItemId = "item_id";
            public const string ItemName = "item_name";
        }
    }
}
