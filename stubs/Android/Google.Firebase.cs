// Stand-in for the Android host: Google.Android.Material.Tabs (the tab strip) and
// Firebase.Analytics.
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
    public sealed class FirebaseAnalytics : Java.Lang.Object
    {
        public static FirebaseAnalytics GetInstance(Context context) => default;

        public void LogEvent(string name, Bundle parameters)
        {
        }

        public void SetCurrentScreen(Activity activity, string screenName, string screenClassOverride)
        {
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
