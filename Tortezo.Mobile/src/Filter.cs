using System.Collections.Generic;

namespace Tortezo.Mobile
{
    /// <summary>
    /// A filter offered by an IFilterable control, with its options.
    /// </summary>
    public class Filter
    {
        public string Id { get; set; }
        public string DisplayName { get; set; }
        public List<FilterOption> Options { get; set; }
    }

    public class FilterOption
    {
        public string Id { get; set; }
        public string DisplayName { get; set; }
        public bool Selected { get; set; }
    }

    /// <summary>
    /// The values an item has for one filter.
    /// </summary>
    public class FilterValues
    {
        public string FilterId { get; set; }
        public List<string> Values { get; set; }
    }

    /// <summary>
    /// An item and the filter values it carries.
    /// </summary>
    public class FilterableItem
    {
        public object Item { get; set; }
        public List<FilterValues> FiltersValues { get; set; }
    }
}
