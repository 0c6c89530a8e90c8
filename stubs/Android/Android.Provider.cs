// Stand-in for the Android host: Android.Net (URIs) and Android.Provider (secure settings,
// calendar contract).
using Android.Content;

namespace Android.Net
{
    /// <summary>
    /// A URI kept as its text.
    /// </summary>
    public class Uri : Java.Lang.Object
    {
        private readonly string _text;

        internal Uri(string text)
        {
            _text = text;
        }

        public static Uri Parse(string uriString)
        {
            return new Uri(uriString);
        }

        public override string ToString()
        {
            return _text;
        }
    }
}

namespace Android.Provider
{
    public static class Settings
    {
        public static class Secure
        {
            public const string AndroidId = "android_id";

            /// <summary>
            /// The phone's secure settings (android_id: the host's id of this phone).
            /// </summary>
            public static System.Collections.Generic.Dictionary<string, string> Values { get; } = new System.Collections.Generic.Dictionary<string, string>();

            /// <summary>
            /// Null for a setting the phone does not have.
            /// </summary>
            public static string GetString(ContentResolver resolver, string name) => Values.TryGetValue(name, out string value) ? value : null;
        }
    }

    public static class CalendarContract
    {
        public const string ExtraEventBeginTime = "beginTime";
        public const string ExtraEventEndTime = "endTime";

        public static class Events
        {
            public static Android.Net.Uri ContentUri { get; } = new Android.Net.Uri("content://com.android.calendar/events");
        }

        public static class EventsColumns
        {
            public const string Description = "description";
            public const string Title = "title";
        }
    }
}
