using System;
using System.Globalization;
using System.Linq;
using Tortezo.Mobile.Attributes;
using Xamarin.Forms;

namespace Tortezo.Mobile
{
    /// <summary>
    /// Image control: shows ImageSource, else the ImageResource file, else the (cached) Url,
    /// with rounded corners and an optional tint.
    /// </summary>
    [Control("tortezo.image", 1, "Image", true, "#A9F781")]
    public class Image : Control
    {
        [ViewModel]
        public ImageViewModel ViewModel { get; set; }

        protected RoundedImageView _image;

        protected override View CreateView()
        {
            _image = new RoundedImageView();
            return _image;
        }

        protected override void OnContextChanged(object context)
        {
            _image.Aspect = ViewModel.Aspect;
            _image.CornerRadius = ViewModel.CornerRadius;
            _image.TintColor = ViewModel.TintColor;
            // Bound, the image follows the bound one of ImageSource, ImageResource and Url as it
            // changes.
            var bound = new[] { nameof(ViewModel.ImageSource), nameof(ViewModel.ImageResource), nameof(ViewModel.Url) }
                .FirstOrDefault(name => ViewModel.Bindings.Any(b => b.VMPropertyName == name)) ?? nameof(ViewModel.ImageSource);
            SetBinding(_image, Xamarin.Forms.Image.SourceProperty, bound, BindingMode.OneWay, new SourceConverter(this, bound));
        }

        /// <summary>
        /// The image shown for a value of the bound property, the others read from the view model.
        /// </summary>
        private sealed class SourceConverter : IValueConverter
        {
            private readonly Image _control;
            private readonly string _bound;

            public SourceConverter(Image control, string bound)
            {
                _control = control;
                _bound = bound;
            }

            public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
            {
                var viewModel = _control.ViewModel;
                ImageSource source = _bound == nameof(viewModel.ImageSource) ? value as ImageSource : viewModel.ImageSource;
                var resource = _bound == nameof(viewModel.ImageResource) ? value as AppResourceReference : viewModel.ImageResource;
                var url = _bound == nameof(viewModel.Url) ? value as string : viewModel.Url;
                if (source == null && resource != null)
                {
                    source = resource.ToImageSource();
                }
                if (source == null && !string.IsNullOrWhiteSpace(url))
                {
                    source = Services.Files.CachedImageSource(url);
                }
                return source;
            }

            public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
            {
                return Binding.DoNothing;
            }
        }
    }
}
