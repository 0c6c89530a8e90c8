/*
 * Settings for a list view fed by an aggregator data source, with an option to sort by distance
 * using the item properties named in LatitudeProperty and LongitudeProperty. Order 1 fills the
 * slot the base class leaves empty.
 */
using Tortezo.Mobile.Attributes;

namespace Tortezo.Mobile
{
    public class AggregatorListViewViewModel : ListViewViewModel
    {
        [PropertyAttribute(DisplayName = "DataSource", Order = 1)]
        public AggregatorDataSourceReference DataSourceReference { get; set; }

        [PropertyAttribute(DisplayName = "Order by distance", Order = 6, DefaultValue = false)]
        public bool OrderByDistance { get; set; }

        /// <summary>
        /// These hold property names to read from each item, not coordinates; they default to
        /// "latitude" and "longitude".
        /// </summary>
        [PropertyAttribute(DisplayName = "Latitude Property", Order = 7, DefaultValue = "latitude")]
        public string LatitudeProperty { get; set; }

        [PropertyAttribute(DisplayName = "Longitude Property", Order = 8, DefaultValue = "longitude")]
        public string LongitudeProperty { get; set; }
    }
}
