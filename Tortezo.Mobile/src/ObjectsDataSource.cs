/*
 * Serves a fixed in-memory list. LoadAsync ignores forceRefresh and returns the very list given to
 * the constructor rather than a copy, so changes to that list show in later loads.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Tortezo.Mobile
{
    public class ObjectsDataSource : DataSource<object>
    {
        List<object> _items;

        public ObjectsDataSource(List<object> items)
        {
            _items = items;
        }

        public override Task<List<object>> LoadAsync(bool forceRefresh)
        {
            return Task.Run(() =>
            {
                return _items;
            });
        }
    }
}
