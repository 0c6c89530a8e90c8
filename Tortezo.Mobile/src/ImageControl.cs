/*
 * Shows an image control whose source comes from a converter bound to SourceImageSource. The
 * converter falls back in turn to the resource file, the cached URL and the error placeholder. The
 * result passes through RoundedImageView's tint helper with the view model's TintColor.
 */
using System;
using System.Globalization;
using FFImageLoading.Forms;
using Tortezo.Mobile.Attributes;
using Xamarin.Forms;

namespace Tortezo.Mobile
{
    /// <summary>
    /// Cached image: shows SourceImageSource, else the SourceResource file, else the (cached)
    /// SourceUrl, and the error placeholder when none of them gives an image.
    /// </summary>
    [Control("tortezo.imagecontrol", 1, "Image Control", true, "#58FA82")]
    public class ImageControl : Control
    {
        [ViewModel]
        public ImageControlViewModel ViewModel { get; set; }

        protected CachedImage _image;

        protected override View CreateView()
        {
            _image = new CachedImage();
            return _image;
        }

        protected override void OnContextChanged(object context)
        {
            // The aspect is copied once and is not bound.
            _image.Aspect = ViewModel.Aspect;
            // Bound, the image follows SourceImageSource as it changes.
            SetBinding(_image, Xamarin.Forms.Image.SourceProperty, nameof(ViewModel.SourceImageSource), BindingMode.OneWay, new SourceConverter(this));
        }

        /// <summary>
        /// The image shown for a SourceImageSource value.
        /// </summary>
        private sealed class SourceConverter : IValueConverter
        {
            /// <summary>
            /// Holds the control rather than its view model, so Convert reads whichever ViewModel
            /// is current at conversion time.
            /// </summary>
            private readonly ImageControl _control;

            public SourceConverter(ImageControl control)
            {
                _control = control;
            }

            /// <summary>
            /// Runs only when SourceImageSource changes. SourceResource, SourceUrl,
            /// ErrorPlaceholder and TintColor are read at that moment, and a change to them alone
            /// does not re-run it. Example: with SourceImageSource null, SourceResource null and
            /// SourceUrl set, the cached URL source is used.
            /// </summary>
            public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
            {
                var viewModel = _control.ViewModel;
                ImageSource source = value as ImageSource;
                if (source == null && viewModel.SourceResource != null)
                {
                    source = viewModel.SourceResource.ToImageSource();
                }
                // A URL that is empty or only whitespace is skipped.
                if (source == null && !string.IsNullOrWhiteSpace(viewModel.SourceUrl))
                {
                    source = Services.Files.CachedImageSource(viewModel.SourceUrl);
                }
                if (source == null && viewModel.ErrorPlaceholder != null)
                {
                    source = viewModel.ErrorPlaceholder.ToImageSource();
                }
                // Tinting is applied to whichever source was chosen, even when none was found and
                // the source is null.
                return RoundedImageView.TintImageIfNeeded(source, viewModel.TintColor);
            }

            public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
            {
                // The binding is OneWay, and this keeps the view model's SourceImageSource from
                // ever being written from the image.
                return Binding.DoNothing;
            }
        }
    }
}
