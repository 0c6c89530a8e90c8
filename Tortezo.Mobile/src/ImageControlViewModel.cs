/*
 * Settings for an image control whose picture can come from a URL, an app resource or a ready
 * ImageSource, plus placeholders, loading options, transformations and tint. Every member is a
 * plain auto-property that raises no change notification, so these values act as settings read
 * when the control is built, unlike the notifying properties of ImageViewModel. Each
 * PropertyAttribute gives a display name, a sort order from 0 to 10 and sometimes a default.
 */
using Tortezo.Mobile.Attributes;
using Xamarin.Forms;

namespace Tortezo.Mobile
{
    public class ImageControlViewModel : ControlViewModel
    {
        [PropertyAttribute(DisplayName = "Source Url", Order = 0)]
        public string SourceUrl { get; set; }

        [PropertyAttribute(DisplayName = "Source Resource", Order = 1)]
        public AppResourceReference SourceResource { get; set; }

        [PropertyAttribute(DisplayName = "Source ImageSource", Order = 2)]
        public ImageSource SourceImageSource { get; set; }

        /// <summary>
        /// AspectFill scales the image to cover the whole view and crops what overflows.
        /// </summary>
        [PropertyAttribute(DisplayName = "Aspect", Order = 3, DefaultValue = Aspect.AspectFill)]
        public Aspect Aspect { get; set; }

        /// <summary>
        /// LoadingPlaceholder and ErrorPlaceholder are app resources, not URLs.
        /// </summary>
        [PropertyAttribute(DisplayName = "Loading Placeholder", Order = 4)]
        public AppResourceReference LoadingPlaceholder { get; set; }

        [PropertyAttribute(DisplayName = "Error Placeholder", Order = 5)]
        public AppResourceReference ErrorPlaceholder { get; set; }

        /// <summary>
        /// This flag and the next two default to true, so turning any of them off must be done
        /// explicitly.
        /// </summary>
        [PropertyAttribute(DisplayName = "Downsample To View Size", Order = 6, DefaultValue = true)]
        public bool DownsampleToViewSize { get; set; }

        [PropertyAttribute(DisplayName = "Bitmap Optimizations", Order = 7, DefaultValue = true)]
        public bool BitmapOptimizations { get; set; }

        [PropertyAttribute(DisplayName = "Fade Animation Enabled", Order = 8, DefaultValue = true)]
        public bool FadeAnimationEnabled { get; set; }

        [PropertyAttribute(DisplayName = "Transformations", Order = 9)]
        public string Transformations { get; set; }

        /// <summary>
        /// Nullable, so null means no tint is applied, which is different from tinting with any
        /// color.
        /// </summary>
        [PropertyAttribute(DisplayName = "Tint Color", Order = 10)]
        public Color? TintColor { get; set; }
    }
}
