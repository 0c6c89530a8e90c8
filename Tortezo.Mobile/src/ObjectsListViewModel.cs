/*
 * List view whose rows come from an in-memory object list, placed in the base's free Order 1 slot.
 */
using Tortezo.Mobile.Attributes;
using System.Collections.Generic;

namespace Tortezo.Mobile
{
    public class ObjectsListViewModel : ListViewViewModel
    {
        [PropertyAttribute( DisplayName = "Items", Order = 1)]
        public List<object> Items { get; set; }
    }
}
