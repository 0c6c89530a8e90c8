/*
 * Holds the editable settings of a map that plots items from an aggregator data source. Each
 * PropertyAttribute supplies the label, sort position and default shown for a setting. The Order
 * values leave gaps between groups: 1 to 6 for general settings, 20 to 27 for pins and 30 to 31
 * for clusters, so a setting can be added to a group without renumbering the others.
 */
using Tortezo.Mobile.Attributes;
using Xamarin.Forms;

namespace Tortezo.Mobile
{
    /// <summary>
    /// Settings of the aggregator map: the data source whose items become pins, the Pin property
    /// names read on each item, the pin colours, and the region shown when not centred on pins.
    /// </summary>
    public class AggregatorMapViewViewModel : ControlViewModel
    {
        [PropertyAttribute(DisplayName = "Data Source", Order = 1)]
        public AggregatorDataSourceReference DataSourceReference { get; set; }

        [PropertyAttribute(DisplayName = "Enable Clustering", Order = 2, DefaultValue = true)]
        public bool EnableClustering { get; set; }

        [PropertyAttribute(DisplayName = "Auto Center On Pins", Order = 3, DefaultValue = true)]
        public bool AutoCenterOnPins { get; set; }

        /// <summary>
        /// The centre and radius carry no DefaultValue, so as doubles they start at 0 until set.
        /// </summary>
        [PropertyAttribute(DisplayName = "Center Latitude", Order = 4)]
        public double CenterLatitude { get; set; }

        [PropertyAttribute(DisplayName = "Center Longitude", Order = 5)]
        public double CenterLongitude { get; set; }

        [PropertyAttribute(DisplayName = "Center Radius (km)", Order = 6)]
        public double CenterRadiusInKm { get; set; }

        [PropertyAttribute(DisplayName = "Pin - Tapped Action", Order = 20)]
        public Action PinTappedAction { get; set; }

        /// <summary>
        /// This and the next three settings hold key names, not values. With the defaults, an
        /// item's pin title is read from its "title" entry and its position from "latitude" and
        /// "longitude".
        /// </summary>
        [PropertyAttribute(DisplayName = "Pin - Title Property", Order = 21, DefaultValue = "title")]
        public string PinTitleProperty { get; set; }

        [PropertyAttribute(DisplayName = "Pin - Latitude Property", Order = 22, DefaultValue = "latitude")]
        public string PinLatitudeProperty { get; set; }

        [PropertyAttribute(DisplayName = "Pin - Longitude Property", Order = 23, DefaultValue = "longitude")]
        public string PinLongitudeProperty { get; set; }

        [PropertyAttribute(DisplayName = "Pin - Icon Property", Order = 24, DefaultValue = "icon")]
        public string PinIconProperty { get; set; }

        /// <summary>
        /// The colour defaults are hex strings, so they must be converted to Color when applied:
        /// white fill with black stroke and text.
        /// </summary>
        [PropertyAttribute(DisplayName = "Pins - Fill Color", Order = 25, DefaultValue = "#ffffff")]
        public Color PinsFillColor { get; set; }

        [PropertyAttribute(DisplayName = "Pins - Stroke Color", Order = 26, DefaultValue = "#000000")]
        public Color PinsStrokeColor { get; set; }

        [PropertyAttribute(DisplayName = "Pins - Text Color", Order = 27, DefaultValue = "#000000")]
        public Color PinsTextColor { get; set; }

        [PropertyAttribute(DisplayName = "Cluster - Tapped Action", Order = 30)]
        public Action ClusterTappedAction { get; set; }

        /// <summary>
        /// Used as a composite format pattern. The default "{0}" yields the first format argument
        /// alone, with no surrounding text.
        /// </summary>
        [PropertyAttribute(DisplayName = "Cluster - Title Format", Order = 31, DefaultValue = "{0}")]
        public string ClusterTitleFormat { get; set; }
    }
}
