// Stand-in for the Android host: Android.Util (log, typed values, display metrics, state sets).
using System;
using System.Collections.Generic;

namespace Android.Util
{
    public static class Log
    {
        public static int Debug(string tag, string msg) => default;
    }

    public class TypedValue : Java.Lang.Object
    {
        public int Data { get; set; }

        public static float ApplyDimension(ComplexUnitType unit, float value, DisplayMetrics metrics) => default;

        public static int ComplexToDimensionPixelSize(int data, DisplayMetrics metrics) => default;
    }

    public class DisplayMetrics : Java.Lang.Object
    {
        public float Density { get; set; }

        public DisplayMetricsDensity DensityDpi { get; set; }
    }

    public enum DisplayMetricsDensity
    {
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
