// Stand-in for the Android host: Android.Text (HTML and spannable text) and Android.Text.Style.
using Android.Graphics;
using Java.Lang;

namespace Android.Text
{
    public interface ISpanned : ICharSequence
    {
    }

    public static class Html
    {
        /// <summary>
        /// Both overloads return null, unlike Android, which returns the parsed text.
        /// </summary>
        public static ISpanned FromHtml(string source) => default;

        public static ISpanned FromHtml(string source, FromHtmlOptions flags) => default;
    }

    public enum FromHtmlOptions
    {
        ModeCompact = 63
    }

    public class SpannableString : Java.Lang.Object, ISpanned
    {
        public SpannableString(string source)
        {
        }

        public void SetSpan(Java.Lang.Object what, int start, int end, SpanTypes flags)
        {
        }

        public int Length() => default;
    }

    public enum SpanTypes
    {
        ExclusiveExclusive = 33
    }
}

namespace Android.Text.Style
{
    public class ForegroundColorSpan : Java.Lang.Object
    {
        public ForegroundColorSpan(Color color)
        {
        }
    }
}
