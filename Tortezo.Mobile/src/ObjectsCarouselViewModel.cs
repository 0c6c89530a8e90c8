/*
 * Carousel view model whose items come from a list of objects supplied as a setting.
 */
using System.Collections.Generic;
using Tortezo.Mobile.Attributes;

namespace Tortezo.Mobile
{
    public class ObjectsCarouselViewModel : CarouselViewViewModel
    {
        [PropertyAttribute(Order = 1, DisplayName = "Items")]
        public List<object> Items { get; set; }
    }
}
