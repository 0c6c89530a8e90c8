/*
 * Extension helpers. ToHexa turns a Forms color's 0–1 channels into a "#RRGGBB" string. CountExt
 * and ElementAtExt count and index a non-generic sequence, using IList directly when the sequence
 * is one and otherwise walking its enumerator.
 */
using System.Collections;
using System.Collections.Generic;
using Xamarin.Forms;

namespace Tortezo.Mobile
{
    public static class ColorExtensions
    {
        public static string ToHexa(this Color self)
        {
            // Alpha is dropped and each channel is truncated, not rounded: a channel of 0.5 gives
            // (int)127.5 = 127, written "7F".
            var r = (int)(self.R * 255);
            var g = (int)(self.G * 255);
            var b = (int)(self.B * 255);
            return $"#{r:X2}{g:X2}{b:X2}";
        }
    }
    public static class IEnumerableExtensions
    {

        public static int CountExt(this IEnumerable source)
        {
            if (source is IList)
                return (source as IList).Count;
            int res = 0;
            var e = (source).GetEnumerator();
            while (e.MoveNext())
                res++;
            return res;
        }
        public static object ElementAtExt(this IEnumerable source, int index)
        {
            if (source is IList)
                return (source as IList)[index];
            object res = null;
            int i = 0;
            var e = (source).GetEnumerator();
            // On this path an index past the end, or a negative one, ends the loop and returns
            // null instead of throwing.
            while (e.MoveNext())
                if (i == index)
                    return e.Current;
                else
                    i++;
            return res;
        }
    }
}
