using System.ComponentModel;
using System.Linq;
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
            _image.Aspect = ViewModel.Aspect;

            ImageSource source = ViewModel.SourceImageSource;
            if (source == null && ViewModel.SourceResource != null)
            {
                source = ViewModel.SourceResource.ToImageSource();
            }
            if (source == null && !string.IsNullOrWhiteSpace(ViewModel.SourceUrl))
            {
                source = Services.Files.CachedImageSource(ViewModel.SourceUrl);
            }
            if (source == null && ViewModel.ErrorPlaceholder != null)
            {
                source = ViewModel.ErrorPlaceholder.ToImageSource();
            }
            _image.Source = RoundedImageView.TintImageIfNeeded(source, ViewModel.TintColor);

            // A source bound to the context follows its changes (such as a picked photo).
            if (context is INotifyPropertyChanged notifying)
            {
                notifying.PropertyChanged -= Context_PropertyChanged;
                notifying.PropertyChanged += Context_PropertyChanged;
            }
        }

        private void Context_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (ViewModel.Bindings.Any(b => b.VMPropertyName == nameof(ViewModel.SourceImageSource) && b.ContextPropertyName == e.PropertyName))
            {
                OnContextPropertyChanged(e.PropertyName);
                Device.BeginInvokeOnMainThread(() => OnContextChanged(Context));
            }
        }
    }
}
