/*
 * Measures how much screen space text will take on Android by building a throwaway TextView,
 * configuring its text, size and font, measuring it with MeasureSpecs and reading the measured
 * size before disposing the view. Each method builds its own view, so calls share no view state.
 * MeasureHeight creates its view from the application context, while the other two use the context
 * passed to the constructor.
 */
using Android.Content;
using Android.Graphics;
using Android.Text;
using Android.Widget;
using Tortezo.Mobile;
using System;

namespace DrareTra.Mobile.Droid
{
    public class HutTextMeasure : ITextMeasure
    {
        /// <summary>
        /// Creates the views and supplies the font assets for MeasureHtmlHeight and MeasureWidth.
        /// </summary>
        private Context _context;
        public HutTextMeasure(Context context)
        {
            this._context = context;
        }

        /// <summary>
        /// Width is the maximum wrap width in pixels. Five pixels are added to the measured height,
        /// so a measured 40 returns 45.
        /// </summary>
        public virtual double MeasureHeight(string content, double fontSize, string fontfamily, double width,
            bool isBold, bool isItalic)
        {
            //build your TextView with all the parameters supplied;
            var textView = new TextView(Android.App.Application.Context);

            textView.Text = content;
            textView.SetTextSize(Android.Util.ComplexUnitType.Px, (float)fontSize);

            var typeface = Typeface.Default;
            if (fontfamily != null)
            {
                // Only the part before the first '#' is used as the asset path, so "fonts/a.ttf#A"
                // loads "fonts/a.ttf".
                if (fontfamily.Contains("#"))
                {
                    fontfamily = fontfamily.Split('#')[0];
                }
                typeface = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, fontfamily);
            }
            // Setting both flags gives BoldItalic, and clearing both gives Normal.
            TypefaceStyle style = TypefaceStyle.Normal;
            if (isBold && isItalic)
            {
                style = TypefaceStyle.BoldItalic;
            }
            else if (isBold)
            {
                style = TypefaceStyle.Bold;
            }
            else if (isItalic)
            {
                style = TypefaceStyle.Italic;
            }
            textView.SetTypeface(typeface, style);

            // The cast drops any fraction of the width. AtMost makes the text wrap within that
            // width, and the unspecified height lets the view report the full wrapped height.
            var widthMeasureSpec = Android.Views.View.MeasureSpec.MakeMeasureSpec((int)(width), Android.Views.MeasureSpecMode.AtMost);
            var heightMeasureSpec = Android.Views.View.MeasureSpec.MakeMeasureSpec(0, Android.Views.MeasureSpecMode.Unspecified);
            textView.Measure(widthMeasureSpec, heightMeasureSpec);

            var txtHeight = textView.MeasuredHeight;
            textView.Dispose();
            textView = null;
            return txtHeight + 5;
        }

        public double MeasureHtmlHeight(string content, double width)
        {
            //build your TextView with all the parameters supplied;
            var textView = new TextView(_context);
            // The overload that takes flags is available from API 24 (N). Older devices use the
            // legacy overload.
            if (Android.OS.Build.VERSION.SdkInt >= Android.OS.BuildVersionCodes.N)
            {
                textView.TextFormatted = Html.FromHtml(content, FromHtmlOptions.ModeCompact);
            }
            else
            {
                textView.TextFormatted = Html.FromHtml(content);
            }
            
            // The size is fixed at 14 px whatever the HTML contains, and unlike MeasureHeight no
            // padding is added.
            textView.SetTextSize(Android.Util.ComplexUnitType.Px, 14);

            var widthMeasureSpec = Android.Views.View.MeasureSpec.MakeMeasureSpec((int)(width), Android.Views.MeasureSpecMode.AtMost);
            var heightMeasureSpec = Android.Views.View.MeasureSpec.MakeMeasureSpec(0, Android.Views.MeasureSpecMode.Unspecified);
            textView.Measure(widthMeasureSpec, heightMeasureSpec);

            var txtHeight = textView.MeasuredHeight;
            textView.Dispose();
            textView = null;
            return txtHeight;
        }

        public virtual double MeasureWidth(string content, double fontSize, string fontfamily)
        {
            var textView = new TextView(_context);

            textView.Text = content;
            textView.SetTextSize(Android.Util.ComplexUnitType.Px, (float)fontSize);

            // A null family keeps the TextView's default typeface.
            if (fontfamily != null)
            {
                if (fontfamily.Contains("#"))
                {
                    fontfamily = fontfamily.Split('#')[0];
                }
                textView.SetTypeface(Typeface.CreateFromAsset(_context.Assets, fontfamily), TypefaceStyle.Normal);
            }

            // With both dimensions unspecified, nothing wraps the text, so the result is its
            // natural width and lines break only at explicit newlines.
            var widthMeasureSpec = Android.Views.View.MeasureSpec.MakeMeasureSpec(0, Android.Views.MeasureSpecMode.Unspecified);
            var heightMeasureSpec = Android.Views.View.MeasureSpec.MakeMeasureSpec(0, Android.Views.MeasureSpecMode.Unspecified);
            textView.Measure(widthMeasureSpec, heightMeasureSpec);

            var txtWidth = textView.MeasuredWidth;
            textView.Dispose();
            textView = null;
            return txtWidth;
        }

    }
}
