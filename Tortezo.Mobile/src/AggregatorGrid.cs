/*
 * Specialises the generic grid for string-keyed dictionary items. It hands the base class the
 * marked view model as its settings and that view model's reference as its item source.
 */
using System.Collections.Generic;
using Tortezo.Mobile.Attributes;

namespace Tortezo.Mobile
{
    /// <summary>
    /// Grid over the items of an aggregator data source.
    /// </summary>
    [Control("tortezo.aggregatorgrid", 1, "Grid (aggregator)", true, "#123280")]
    public class AggregatorGrid : GridView<Dictionary<string, object>>
    {
        [ViewModel]
        public AggregatorGridViewModel ViewModel { get; set; }

        public override GridViewModel GetGridViewModel()
        {
            return ViewModel;
        }

        public override DataSource<Dictionary<string, object>> GetDataSource(GridView<Dictionary<string, object>> grid)
        {
            // The grid argument is unused, and the source is looked up anew through the reference
            // each time.
            return ViewModel.DataSourceReference.GetDataSource();
        }
    }
}
