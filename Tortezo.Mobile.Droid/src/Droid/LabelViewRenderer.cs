/*
 * Extends label rendering for LabelView with a fixed line count, HTML text and underlining.
 * OnElementChanged applies all three once the element and control exist; later Underline and Html
 * changes re-apply only the setting that changed. Exceptions raised while handling property
 * changes are logged with the property name and not rethrown.
 */
using System;

using Android.Content;
using Xamarin.Forms.Platform.Android;
using AndroidGravity = Android.Views.GravityFlags;

using Tortezo.Mobile.Components;

using Graphics = Android.Graphics;
using Tortezo.Mobile.Droid;
using Tortezo.Mobile;
using Xamarin.Forms;
using Android.Text;
using Android.Graphics;

[assembly: ExportRenderer(typeof(LabelView), typeof(LabelViewRenderer))]
namespace Tortezo.Mobile.Droid
{
    public class LabelViewRenderer : LabelRenderer
    {
        public LabelViewRenderer(Context context) : base (context)
        {
            
        }

        protected override void OnElementChanged(ElementChangedEventArgs<Xamarin.Forms.Label> e)
        {
            base.OnElementChanged(e);

            if(e.NewElement != null && Control != null)
            {
                var lv = e.NewElement as LabelView;

                // A Lines value of zero or less leaves the native line setting untouched.
                if(lv.Lines > 0)
                {
                    Control.SetLines(lv.Lines);
                }

                SetupHtml();
                SetupUnderline();
            }
        }

        public void SetupHtml()
        {
            // Blank HTML leaves the text that the base renderer set unchanged.
            if (!String.IsNullOrWhiteSpace((Element as LabelView).Html)) {


                var text = (Element as LabelView).Html;

                // Android 7.0 (API 24) and later take a mode flag, and ModeCompact separates block
                // elements with single line breaks; older versions only have the flagless
                // overload.
                if (Android.OS.Build.VERSION.SdkInt >= Android.OS.BuildVersionCodes.N)
                {
                    Control.TextFormatted = Html.FromHtml(text, FromHtmlOptions.ModeCompact);
                }
                else
                {
                    Control.TextFormatted = Html.FromHtml(text);
                }
                
            }
        }

        protected override void OnElementPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            try
            {

                base.OnElementPropertyChanged(sender, e);

                if (e.PropertyName == "Underline")
                {
                    SetupUnderline();
                }
                else if (e.PropertyName == "Html")
                {
                    SetupHtml();
                }

            }
            catch (Exception ex)
            {
                Services.Logger.Debug("ERROR : LabelViewRenderer : OnElementPropertyChanged " + e.PropertyName);
            }
        }

        private void SetupUnderline()
        {
            var lv = Element as LabelView;

            if (lv.Underline)
            {
                // The underline flag is set or cleared with bitwise operations, so other paint
                // flags on the TextView are kept.
                Control.PaintFlags |= Android.Graphics.PaintFlags.UnderlineText;
            }
            else
            {
                Control.PaintFlags &= ~Android.Graphics.PaintFlags.UnderlineText;
            }
        }
    }
}
