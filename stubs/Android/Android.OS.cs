// Stand-in for the Android host: Android.OS (bundles, build version, binders, loopers, strict
// mode, vibrator).
using System.Collections.Generic;

namespace Android.OS
{
    /// <summary>
    /// Values by key, as intents and activities carry them.
    /// </summary>
    public class Bundle : Java.Lang.Object, IParcelable
    {
        internal readonly Dictionary<string, object> Values = new Dictionary<string, object>();

        public bool IsEmpty => Values.Count == 0;

        public string GetString(string key)
        {
            return GetString(key, null);
        }

        /// <summary>
        /// defaultValue when the key is missing or holds no string.
        /// </summary>
        public string GetString(string key, string defaultValue)
        {
            return Values.TryGetValue(key, out object value) && value is string text ? text : defaultValue;
        }

        public int GetInt(string key, int defaultValue)
        {
            return Values.TryGetValue(key, out object value) && value is int number ? number : defaultValue;
        }

        public void PutString(string key, string value)
        {
            Values[key] = value;
        }
    }

    public interface IParcelable
    {
    }

    public static class Build
    {
        public static class VERSION
        {
            /// <summary>
            /// API level of the device; set by the host.
            /// </summary>
            public static BuildVersionCodes SdkInt { get; internal set; }
        }
    }

    public enum BuildVersionCodes
    {
        N = 24
    }

    public interface IBinder
    {
    }

    public class Binder : Java.Lang.Object, IBinder
    {
    }

    public sealed class Looper : Java.Lang.Object
    {
        public static Looper MainLooper => default;
    }

    public static class StrictMode
    {
        public static void SetVmPolicy(VmPolicy policy)
        {
        }

        public sealed class VmPolicy : Java.Lang.Object
        {
            public sealed class Builder : Java.Lang.Object
            {
                public VmPolicy Build() => new VmPolicy();
            }
        }
    }

    public class Vibrator : Java.Lang.Object
    {
        public void Vibrate(long milliseconds)
        {
        }
    }
}
