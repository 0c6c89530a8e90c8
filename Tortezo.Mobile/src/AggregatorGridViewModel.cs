/*
 * Grid view model that adds an aggregator data source reference, labelled "DataSource", to the
 * inherited grid settings.
 */
using Tortezo.Mobile.Attributes;

namespace Tortezo.Mobile
{
    public class AggregatorGridViewModel : GridViewModel
    {        
        [PropertyAttribute(Order = 1, DisplayName = "DataSource")]
        public AggregatorDataSourceReference DataSourceReference { get; set; }
    }
}
