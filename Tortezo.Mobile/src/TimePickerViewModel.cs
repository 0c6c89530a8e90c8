using Tortezo.Mobile.Attributes;
using Xamarin.Forms;

namespace Tortezo.Mobile
{
    /// <summary>
    /// Time shown first by the time picker, as hours plus minutes.
    /// </summary>
    public class TimePickerViewModel : ControlViewModel
    {
        [PropertyAttribute(DisplayName = "Default Hours", Order = 1, DefaultValue = 0)]
        public double DefaultHours { get; set; }

        [PropertyAttribute(DisplayName = "Default Minutes", Order = 2, DefaultValue = 0)]
        public double DefaultMinutes { get; set; }

        [PropertyAttribute(DisplayName = "Text Color", Order = 3, DefaultValue = "#000000")]
        public Color TextColor { get; set; }
    }
}
