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
            UpdateSource();

            // A rebinding of ImageResource or ImageSource swaps the shown image.
            ViewModel.PropertyChanged -= ViewModel_PropertyChanged;
            ViewModel.PropertyChanged += ViewModel_PropertyChanged;
        }

        private void ViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(ImageViewModel.ImageResource) || e.PropertyName == nameof(ImageViewModel.ImageSource))
            {
                Device.BeginInvokeOnMainThread(UpdateSource);
            }
        }

        private void UpdateSource()
        {
            ImageSource source = ViewModel.ImageSource;
            if (source == null && ViewModel.ImageResource != null)
            {
                source = ViewModel.ImageResource.ToImageSource();
            }
            if (source == null && !string.IsNullOrWhiteSpace(ViewModel.Url))
            {
                source = Services.Files.CachedImageSource(ViewModel.Url);
            }
            _image.Source = source;
        }
    }
}
