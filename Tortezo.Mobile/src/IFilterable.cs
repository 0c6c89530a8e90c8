/*
 * Filter source: it hands out all items and the filters, then receives the filtered items back.
 */
using System.Collections.Generic;

namespace Tortezo.Mobile
{
    public interface IFilterable
    {
        List<FilterableItem> GetAllItemsToFilter();
        List<Filter> GetFilters();
        void SetFilteredItems(IEnumerable<object> filteredItems);
    }
}
