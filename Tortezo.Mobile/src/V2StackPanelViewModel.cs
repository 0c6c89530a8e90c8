/*
 * Holds a stack panel's settings: a page reference, flow direction and orientation, and for each
 * axis an alignment and an expands flag that defaults to false.
 */
using Tortezo.Mobile.Attributes;
using Xamarin.Forms;

namespace Tortezo.Mobile
{
    public class V2StackPanelViewModel : ControlViewModel
    {
        [Property(Order = 1, DisplayName = "Page")]
        public PageReference PageReference { get; set; }

        [Property(Order = 2, DisplayName = "Flow Direction")]
        public FlowDirection FlowDirection { get; set; }

        [Property(Order = 3, DisplayName = "Orientation")]
        public StackOrientation Orientation { get; set; }

        /// <summary>
        /// Each alignment and the Expands flag after it mirror the two parts of a Xamarin.Forms
        /// LayoutOptions.
        /// </summary>
        [Property(Order = 4, DisplayName = "Vertical Layout Alignment")]
        public LayoutAlignment VerticalLayoutAlignment { get; set; }

        [Property(Order = 5, DisplayName = "Vertical Layout Expands", DefaultValue = false)]
        public bool VerticalLayoutExpands { get; set; }

        [Property(Order = 6, DisplayName = "Horizontal Layout Alignment")]
        public LayoutAlignment HorizontalLayoutAlignment { get; set; }

        [Property(Order = 7, DisplayName = "Horizontal Layout Expands", DefaultValue = false)]
        public bool HorizontalLayoutExpands { get; set; }
    }
}
