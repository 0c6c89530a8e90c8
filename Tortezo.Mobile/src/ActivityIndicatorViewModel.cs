/*
 * View model for an activity indicator; its only setting, Color, raises OnPropertyChanged whenever
 * it is assigned.
 */
using Tortezo.Mobile.Attributes;
using Xamarin.Forms;

namespace Tortezo.Mobile
{
    public class ActivityIndicatorViewModel : ControlViewModel
    {
        private Color _color;

        [PropertyAttribute(Order = 1, DefaultValue = "#ffffff")]
        public Color Color { get { return _color; } set { _color = value; OnPropertyChanged("Color"); } }
    }
}
