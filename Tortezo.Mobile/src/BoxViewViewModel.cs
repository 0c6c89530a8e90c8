/*
 * View model for a box view that adds a corner radius setting, which defaults to 0.
 */
using Tortezo.Mobile.Attributes;

namespace Tortezo.Mobile
{
    public class BoxViewViewModel : ControlViewModel
    {
        [PropertyAttribute(DefaultValue = 0, Order = 1, DisplayName = "Corner Radius")]
        public double CornerRadius { get; set; }

    }
}
