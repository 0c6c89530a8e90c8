// Stand-in for the Android host: Android.Util (log, typed values, display metrics, state sets).
using System;
using System.Collections.Generic;
using System.IO;

namespace Android.Util
{
    /// <summary>
    /// The phone's log (logcat): lines go to Logcat, which the host sets; nowhere until then.
    /// </summary>
    public static class Log
    {
        public static TextWriter Logcat { get; set; }

        public static int Debug(string tag, string msg)
        {
            var logcat = Logcat;
            if (logcat == null)
                return 0;
            var line = DateTime.Now.ToString("HH:mm:ss.fff") + " D/" + tag + ": " + msg;
            lock (logcat)
                logcat.WriteLine(line);
            return line.Length;
        }
    }

    /// <summary>
    /// A resource value. A dimension is kept in Data as Android's complex form: the whole value
    /// shifted left 8 bits, the unit in the low 4 bits.
    /// </summary>
    public class TypedValue : Java.Lang.Object
    {
        public int Data { get; set; }

        internal static int ComplexDimension(int value, ComplexUnitType unit)
        {
            return (value << 8) | (int)unit;
        }

        public static float ApplyDimension(ComplexUnitType unit, float value, DisplayMetrics metrics)
        {
            return unit == ComplexUnitType.Dip ? value * metrics.Density : value;
        }

        /// <summary>
        /// Rounded to whole pixels; a value that is not 0 gives at least 1 pixel.
        /// </summary>
        public static int ComplexToDimensionPixelSize(int data, DisplayMetrics metrics)
        {
            float value = data >> 8;
            int pixels = (int)(ApplyDimension((ComplexUnitType)(data & 0xF), value, metrics) + 0.5f);
            return pixels == 0 && value != 0 ? 1 : pixels;
        }
    }

    /// <summary>
    /// The phone's screen density: 2 (320 dpi).
    /// </summary>
    public class DisplayMetrics : Java.Lang.Object
    {
        public float Density { get; set; } = 2;

        public DisplayMetricsDensity DensityDpi { get; set; } = DisplayMetricsDensity.Xhigh;
    }

    public enum DisplayMetricsDensity
    {
        Xhigh = 320
    }

    public enum ComplexUnitType
    {
        Px = 0,
        Dip = 1
    }

    public static class StateSet
    {
        /// <summary>
        /// The empty state set, which matches every state.
        /// </summary>
        public static IList<int> WildCard => Array.Empty<int>();
    }
}
