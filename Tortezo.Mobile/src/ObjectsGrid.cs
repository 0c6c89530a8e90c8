using System.Collections.Generic;
using Tortezo.Mobile.Attributes;

namespace Tortezo.Mobile
{
    /// <summary>
    /// Grid over a plain object list supplied by its view model.
    /// </summary>
    [Control("tortezo.objectsgrid", 1, "Grid (objects)", true, "#123280")]
    public class ObjectsGrid : GridView<object>
    {
        [ViewModel]
        public ObjectsGridViewModel ViewModel { get; set; }

        public override GridViewModel GetGridViewModel()
        {
            return ViewModel;
        }

        public override DataSource<object> GetDataSource(GridView<object> grid)
        {
            // A null list becomes an empty data source so the base class always has one to load.
            return new ObjectsDataSource(ViewModel.Items ?? new List<object>());
        }
    }
}
