/*
 * An Image subclass that adds a bindable corner radius and an optional tint color. When the tint
 * or the source changes, OnPropertyChanged swaps Source for a tinted copy made by the registered
 * IImageService. A shared flag skips the change notification raised by that swap.
 */
using System;
using System.Runtime.CompilerServices;
using Xamarin.Forms;
using Tortezo.Mobile;
using Tortezo.Mobile.Attributes;
using FFImageLoading.Forms;

namespace Tortezo.Mobile
{
    public class RoundedImageView : Xamarin.Forms.Image
    {
        private bool _ignorePropChanged = false;

        public static readonly BindableProperty CornerRadiusProperty =
            BindableProperty.Create(nameof(CornerRadius), typeof(double), typeof(RoundedImageView), 0.0,
                BindingMode.OneWay);

        public double CornerRadius
        {
            set { this.SetValue(CornerRadiusProperty, value); }
            get { return (double) this.GetValue(CornerRadiusProperty); }
        }

        /// <summary>
        /// The TintColor property.
        /// </summary>
        public static readonly BindableProperty TintColorProperty =
            BindableProperty.Create(nameof(TintColor), typeof(Color?), typeof(RoundedImageView), null,
                BindingMode.OneWay);

        /// <summary>
        /// We can tint the image.
        /// </summary>
        public Color? TintColor
        {
            get { return (Color?) GetValue(TintColorProperty); }
            set { SetValue(TintColorProperty, value); }
        }

        /// <summary>
        /// On property changed, for property TintColor, we have to recompute our source
        /// </summary>
        /// <param name="propertyName"></param>
        protected override void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);

            // When set, this notification comes from the view's own Source assignment, so it is
            // cleared and consumed without tinting again.
            if (_ignorePropChanged)
            {
                // reset it
                _ignorePropChanged = false;
                return;
            }

            if (propertyName == nameof(TintColor))
            {
                Source = RoundedImageView.TintImageIfNeeded(Source, TintColor);
            }
            else if (propertyName == nameof(Source) && TintColor != null)
            {
                // Set before assigning so that the Source change this assignment raises is skipped
                // rather than tinting the already tinted image.
                _ignorePropChanged = true;
                Source = RoundedImageView.TintImageIfNeeded(Source, TintColor);
            }
        }

        /// <summary>
        /// Returns the source unchanged when either argument is null or when tinting throws.
        /// Failures are logged as warnings and not rethrown, so callers always get a usable source.
        /// </summary>
        public static ImageSource TintImageIfNeeded(ImageSource source, Color? tintColor)
        {
            if (tintColor != null && source != null)
            {
                var imageService = Services.Get<IImageService>();
                try
                {
                    source = imageService.TintImage(source, tintColor.Value);    
                }
                catch (Exception ex)
                {
                    Services.Logger.Log(LogLevel.Warning, "Cannot tint image " + ex.Message);
                }
            }

            return source;
        }
    }
}
