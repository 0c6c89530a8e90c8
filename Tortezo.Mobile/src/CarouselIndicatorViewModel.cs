/*
 * Settings for a bubble-style indicator that tracks a carousel. A ControlReference names the
 * carousel, and the remaining settings give the normal and selected bubble colours, the bubble
 * size in points and the horizontal bubble margins. None of these setters raise change
 * notifications.
 */
using Tortezo.Mobile.Attributes;
using Xamarin.Forms;

namespace Tortezo.Mobile
{
    public class CarouselIndicatorViewModel : ControlViewModel
    {
        [PropertyAttribute(Order = 1, DisplayName = "Carousel")]
        public ControlReference CarouselControlReference { get; set; }

        [PropertyAttribute(Order = 2, DisplayName = "Bubbles Color", DefaultValue="#000000")]
        public Color BubblesColor { get; set; }

        [PropertyAttribute(Order = 3, DisplayName = "Selected Bubble Color", DefaultValue="#800000")]
        public Color SelectedBubbleColor { get; set; }

        [PropertyAttribute(Order = 3, DisplayName="Bubble Size (pt)", DefaultValue = 10)]
        public int BubbleSize { get; set; }  

        [PropertyAttribute(Order = 4, DisplayName="Bubble Horizontal Margins", DefaultValue = 5)]
        public int BubbleHorizontalMargins { get; set; } 

    }
}
