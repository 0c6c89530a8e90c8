/*
 * Holds a slider's value, its range of 0 to 100 by default, and the thumb's image and color.
 */
using Tortezo.Mobile.Attributes;
using Xamarin.Forms;

namespace Tortezo.Mobile
{
    public class V2SliderViewModel : ControlViewModel
    {
        [Property("Value", 1, "", 0d)]
        public double Value { get; set; }

        [Property("Minimum", 2, "", 0d)]
        public double Minimum { get; set; }

        [Property("Maximum", 3, "", 100d)]
        public double Maximum { get; set; }

        /// <summary>
        /// The thumb image defaults to null, meaning no resource is set.
        /// </summary>
        [Property("Thumb Image", 4, "", null)]
        public AppResourceReference ThumbImage { get; set; }

        [Property("Thumb Color", 5, "", "#0000ff")]
        public Color ThumbColor { get; set; }
    }
}
