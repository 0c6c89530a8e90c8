/*
 * Carousel view model that adds an aggregator data source reference, labelled "DataSource", to the
 * inherited carousel settings.
 */
using Tortezo.Mobile.Attributes;

namespace Tortezo.Mobile
{
public class AggregatorCarouselViewViewModel : CarouselViewViewModel
    {
        
        [PropertyAttribute(Order = 1, DisplayName = "DataSource")]
        public AggregatorDataSourceReference DataSourceReference { get; set; }
    }
}
