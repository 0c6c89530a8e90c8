/*
 * Holds the settings common to every page view model. Each property carries a Property attribute
 * with a default, an order and, for some, a display name. Page reads these values for titles,
 * analytics names, bar colors and background opacity.
 */
using Xamarin.Forms;

namespace Tortezo.Mobile
{
    public class PageViewModel : BaseViewModel
    {
        public PageViewModel()
        {
        }

        [Tortezo.Mobile.Attributes.Property(DefaultValue = "", Order = 1)]
        public string Name { get; set; }

        [Tortezo.Mobile.Attributes.Property(DefaultValue = "", Order = 2, DisplayName = "Analytics Name")]
        public string AnalyticsName { get; set; }

        /// <summary>
        /// A null bar color means pages fall back to the app-wide TortezoMobile bar color when they
        /// appear.
        /// </summary>
        [Tortezo.Mobile.Attributes.Property(DefaultValue = null, Order = 3, DisplayName = "Bar Background Color")]
        public Color? BarBackgroundColor { get; set; }

        [Tortezo.Mobile.Attributes.Property(DefaultValue = null, Order = 4, DisplayName = "Bar Text Color")]
        public Color? BarTextColor { get; set; }

        /// <summary>
        /// Used both as the alpha of the page background color and as the opacity of the background
        /// image control.
        /// </summary>
        [Tortezo.Mobile.Attributes.Property(DefaultValue = 0, Order = 5)]
        public double BackgroundOpacity { get; set; }
    }
}
