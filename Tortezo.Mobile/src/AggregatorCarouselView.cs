/*
 * Specialises the generic carousel for items that are string-keyed dictionaries. Both its settings
 * object and its data source come from the one view model marked by the attribute.
 */
using System.Collections.Generic;
using Tortezo.Mobile.Attributes;

namespace Tortezo.Mobile
{
    /// <summary>
    /// Carousel over the items of an aggregator data source.
    /// </summary>
    [Control("tortezo.aggregatorcarouselview", 1, "Carousel (aggregator)", true, "#FD9CF9")]
    public class AggregatorCarouselView : CarouselView<Dictionary<string, object>>
    {
        [ViewModel]
        public AggregatorCarouselViewViewModel ViewModel { get; set; }

        public override DataSource<Dictionary<string, object>> GetDataSource(CarouselView<Dictionary<string, object>> carousel)
        {
            // Ignores the carousel argument and resolves the source through the view model's
            // reference on every call. A null ViewModel or DataSourceReference throws here.
            return ViewModel.DataSourceReference.GetDataSource();
        }

        public override CarouselViewViewModel GetCarouselViewModel()
        {
            return this.ViewModel;
        }
    }
}
