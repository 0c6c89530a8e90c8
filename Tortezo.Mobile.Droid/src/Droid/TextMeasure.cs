/*
 * Measures text in pixels by building a throwaway Android TextView, styling it, and letting it
 * measure itself. The height methods cap the width with AtMost so text wraps, and leave the height
 * unspecified. The width method leaves both dimensions unspecified, so the text is not wrapped to
 * any limit. Font sizes are set in raw pixels, and each view is disposed once its size is read.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Text;
using Android.Widget;

namespace Tortezo.Mobile.Droid
{
    public class TextMeasure : ITextMeasure
    {
        private Context _context;
        public TextMeasure(Context context)
        {
            _context = context;
        }

        public virtual double MeasureHeight(string content, double fontSize, string fontfamily, double width, bool isBold, bool isItalic)
        {
            TextView textView = new TextView(_context) { Text = content };
            textView.SetTextSize(Android.Util.ComplexUnitType.Px, (float)fontSize);

            Typeface typeface = Typeface.Default;
            // A null family keeps the default typeface.
            if (fontfamily != null)
            {
                // Only the part before the first '#' is used as the asset path, for example
                // "fonts/x.ttf#Name" becomes "fonts/x.ttf".
                if (fontfamily.Contains("#"))
                {
                    fontfamily = fontfamily.Split('#')[0];
                }
                typeface = Typeface.CreateFromAsset(_context.Assets, fontfamily);
            }

            // The combined case is tested first, so bold plus italic gives BoldItalic rather than
            // plain Bold.
            var typeFaceStyle = TypefaceStyle.Normal;
            if (isBold && isItalic)
            {
                typeFaceStyle = TypefaceStyle.BoldItalic;
            }
            else if (isBold)
            {
                typeFaceStyle = TypefaceStyle.Bold;
            }
            else if (isItalic)
            {
                typeFaceStyle = TypefaceStyle.Italic;
            }

            textView.SetTypeface(typeface, typeFaceStyle);

            // AtMost lets the view be narrower than the width but never wider, so long text wraps
            // and the height grows. The width is truncated to an int, for example 120.7 becomes
            // 120.
            int widthMeasureSpec = Android.Views.View.MeasureSpec.MakeMeasureSpec((int)width, Android.Views.MeasureSpecMode.AtMost);
            // An unspecified height lets the view take as many lines as the wrapped text needs.
            int heightMeasureSpec = Android.Views.View.MeasureSpec.MakeMeasureSpec(0, Android.Views.MeasureSpecMode.Unspecified);
            textView.Measure(widthMeasureSpec, heightMeasureSpec);
            var height = textView.MeasuredHeight;
            textView.Dispose();
            return height;
        }

        public double MeasureHtmlHeight(string content, double width)
        {
            TextView textView = new TextView(_context);
            int currentapiVersion = (int)Android.OS.Build.VERSION.SdkInt;
            // The FromHtml overload with a mode exists only from API 24 (N), and older versions
            // use the single-argument form. Compact mode separates block elements with single line
            // breaks.
            if (currentapiVersion >= (int)BuildVersionCodes.N)
            {
                textView.TextFormatted = Html.FromHtml(content, FromHtmlOptions.ModeCompact);

            }
            else
            {
                textView.TextFormatted = Html.FromHtml(content);
            }
            // The HTML height always assumes a fixed 14 px size, whatever the content's styling.
            textView.SetTextSize(Android.Util.ComplexUnitType.Px, 14);
            int widthMeasureSpec = Android.Views.View.MeasureSpec.MakeMeasureSpec((int)width, Android.Views.MeasureSpecMode.AtMost);
            int heightMeasureSpec = Android.Views.View.MeasureSpec.MakeMeasureSpec(0, Android.Views.MeasureSpecMode.Unspecified);
            textView.Measure(widthMeasureSpec, heightMeasureSpec);
            var height = textView.MeasuredHeight;
            textView.Dispose();
            textView = null;

            return height;
        }

        public virtual double MeasureWidth(string content, double fontSize, string fontfamily)
        {
            TextView textView = new TextView(_context);
            textView.Text = content;
            textView.SetTextSize(Android.Util.ComplexUnitType.Px, (float)fontSize);
            if (fontfamily != null)
            {
                if (fontfamily.Contains("#"))
                {
                    fontfamily = fontfamily.Split('#')[0];
                }
                // Unlike MeasureHeight, the style here is always Normal, so bold or italic widths
                // are not reflected.
                textView.SetTypeface(Typeface.CreateFromAsset(_context.Assets, fontfamily), TypefaceStyle.Normal);
            }
            // With both dimensions unspecified, the view takes its natural width, so the result is
            // the unwrapped text's width.
            int widthMeasureSpec = Android.Views.View.MeasureSpec.MakeMeasureSpec(0, Android.Views.MeasureSpecMode.Unspecified);
            int heightMeasureSpec = Android.Views.View.MeasureSpec.MakeMeasureSpec(0, Android.Views.MeasureSpecMode.Unspecified);
            textView.Measure(widthMeasureSpec, heightMeasureSpec);
            var width = textView.MeasuredWidth;
            textView.Dispose();
            textView = null;
            return width;
        }
    }
}
