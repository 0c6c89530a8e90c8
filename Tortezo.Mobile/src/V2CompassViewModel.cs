/*
 * Compass view model holding the position to point at, as a TortezoPosition, and the colours for
 * the compass face and the two arrow halves, ordered 1 to 4.
 */
using Tortezo.Mobile.Attributes;
using Xamarin.Forms;
namespace Tortezo.Mobile
{
    public class V2CompassViewModel : ControlViewModel
    {
        [PropertyAttribute("Compass - Targeted Position",1, null, null)]
        public TortezoPosition Target { get; set; }

        [PropertyAttribute("Compass - Background Color", 2, null, "#00ff00")]
        public Color CompassBackgroundColor { get; set; }

        [PropertyAttribute("Compass - Arrow Top Color", 3, null, "#ff0000")]
        public Color CompassArrowTopColor { get; set; }

        [PropertyAttribute("Compass - Arrow Bottom Color", 4, null, "#808080")]
        public Color CompassArrowBottomColor { get; set; }
    }

}
