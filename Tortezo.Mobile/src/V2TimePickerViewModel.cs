/*
 * Holds a time picker's time as a TimeSpan, plus its text color, whose default is a hex string,
 * and its font size, which defaults to 14.
 */
using System;
using Tortezo.Mobile.Attributes;

using Xamarin.Forms;

namespace Tortezo.Mobile
{
    public class V2TimePickerViewModel : ControlViewModel
    {
        // Properties : properties listed in the edition tool
        [Property(Order = 1, DisplayName = "TimeSpan")]
        public TimeSpan TimeSpan { get; set; }

        [Property(Order = 2, DefaultValue = "#000000", DisplayName = "Text Color")]
        public Color TextColor { get; set; }

        [Property(Order = 3, DisplayName = "Font Size", DefaultValue = 14)]
        public double FontSize { get; set; }
    }
}
