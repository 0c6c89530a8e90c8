/*
 * Image settings where only ImageResource and ImageSource raise PropertyChanged, so just those two
 * can be swapped after binding and have a bound view update. Url, Aspect, CornerRadius and
 * TintColor are plain auto-properties that notify nobody when changed.
 */
using Tortezo.Mobile.Attributes;
using Xamarin.Forms;
using xForms = Xamarin.Forms;

namespace Tortezo.Mobile
{
    public class ImageViewModel : ControlViewModel
    {
        private AppResourceReference _imageResource;
        private xForms.ImageSource _imageSource;

        [PropertyAttribute(Order = 1)]
        public string Url { get; set; }

        [PropertyAttribute(DisplayName = "Aspect", Order = 2, DefaultValue = xForms.Aspect.AspectFill)]
        public xForms.Aspect Aspect { get; set; }

        [PropertyAttribute(DisplayName = "Image Resource", Order = 3)]
        public AppResourceReference ImageResource
        {
            get
            {
                return _imageResource;
            }
            set
            {
                _imageResource = value;
                // The string passed must match the property name exactly, or bindings on
                // ImageResource will not refresh.
                OnPropertyChanged("ImageResource");
            }
        }

        /// <summary>
        /// The default of 0 gives square corners.
        /// </summary>
        [PropertyAttribute(DisplayName = "Corner Radius", Order = 4, DefaultValue = 0)]
        public double CornerRadius { get; set; }


        [PropertyAttribute(DisplayName = "Image Source", Order = 5)]
        public xForms.ImageSource ImageSource
        {
            get
            {
                return _imageSource;
            }
            set
            {
                _imageSource = value;
                OnPropertyChanged("ImageSource");
            }
        }

        [PropertyAttribute(DisplayName = "Tint Color", Order = 6)]
        public Color? TintColor { get; set; }
    }
}
