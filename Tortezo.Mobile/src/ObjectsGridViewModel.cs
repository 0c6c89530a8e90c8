/*
 * Grid view model whose items come from a list of objects supplied as a setting.
 */
using System.Collections.Generic;
using Tortezo.Mobile.Attributes;

namespace Tortezo.Mobile
{
    public class ObjectsGridViewModel : GridViewModel
    {
        [PropertyAttribute(DisplayName = "Items", Order = 1)]
        public List<object> Items { get; set; }
    }
}
