/*
 * Renders an ImageButtonView as an Android image whose picture follows the pressed, disabled and
 * normal states. BuildBackground loads each of the element's three ImageSources into a
 * StateListDrawable, sets it on the native control and wires the native Click to the element's
 * Clicked. It runs when a new element arrives and again when any of the three image properties
 * changes. Failures while building are logged rather than thrown.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using Android.Content;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Util;
using Tortezo.Mobile;
using Tortezo.Mobile.Droid;
using Xamarin.Forms.Platform.Android;
using Color = Android.Graphics.Color;

namespace Tortezo.Mobile
{
    [Preserve(AllMembers = true)]
    public class ImageButtonViewRenderer : Xamarin.Forms.Platform.Android.ImageRenderer
    {
        public static async void Init()
        {
            var now = DateTime.Now;
        }

        public ImageButtonViewRenderer(Context context) : base(context)
        {
        }

        /// <summary>
        /// On disposal the control's background drawable is disposed too, with any exception from
        /// that ignored, before the base renderer disposes.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && Control != null)
                if (Control.Background != null)
                {
                    try
                    {
                        Control.Background.Dispose();
                    }
                    catch (Exception)
                    {
                    }
                }

            base.Dispose(disposing);
        }
      
        /// <summary>
        /// Null when the element is not an ImageButtonView; BuildBackground then throws inside its
        /// try and only logs.
        /// </summary>
        private ImageButtonView BaseElement => this.Element as ImageButtonView;

        protected override async void OnElementChanged(ElementChangedEventArgs<Xamarin.Forms.Image> e)
        {
            base.OnElementChanged(e);

            if (e.NewElement != null)
            {
                await this.BuildBackground();
            }
        }

        private async Task BuildBackground()
        {
            try
            {
                // StateListDrawable uses the first entry whose states match, so order matters.
                // Pressed comes first, then disabled (the negated StateEnabled attribute means not
                // enabled), then the wildcard, which matches any state and must be last as the
                // fallback.
                using (var statesBackground = new StateListDrawable())
                {
                    if (BaseElement.PressedImage != null)
                        using (var bitmap = await BaseElement.PressedImage.GetHandler().LoadImageAsync(BaseElement.PressedImage, this.Context))
                            statesBackground.AddState(new []{Android.Resource.Attribute.StatePressed}, new BitmapDrawable(bitmap));

                    if (BaseElement.DisableImage != null)
                        using (var bitmap = await BaseElement.DisableImage.GetHandler().LoadImageAsync(BaseElement.DisableImage, this.Context))
                            statesBackground.AddState(new []{-Android.Resource.Attribute.StateEnabled}, new BitmapDrawable(bitmap));

                    if (BaseElement.NormalImage != null)
                        using (var bitmap = await BaseElement.NormalImage.GetHandler().LoadImageAsync(BaseElement.NormalImage, this.Context))
                            statesBackground.AddState(StateSet.WildCard.ToArray(), new BitmapDrawable(bitmap));

                    if (Control != null)
                    {
                        Control.SetImageDrawable(statesBackground);

                        Control.Clickable = true;

                        // Removing before adding keeps a single Click subscription when
                        // BuildBackground runs again after a property change.
                        Control.Click -= Control_Click;
                        Control.Click += Control_Click;
                    }
                }
            }
            catch (Exception ex)
            {
                Services.Logger.Debug("BuildBackground error " + ex.Message + " " + ex.StackTrace);
            }
        }

        private void Control_Click(object sender, EventArgs e)
        {
            this.BaseElement?.Clicked();
        }

        protected override async void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);

            // A change to any of the three image properties rebuilds the whole drawable, reloading
            // every image that is set.
            if (e.PropertyName == ImageButtonView.NormalImageProperty.PropertyName)
                await this.BuildBackground();
            else if (e.PropertyName == ImageButtonView.DisableImageProperty.PropertyName)
                await this.BuildBackground();
            else if (e.PropertyName == ImageButtonView.PressedImageProperty.PropertyName)
                await this.BuildBackground();
        }
    }
}
