/*
 * Date picker view model with a date, a text colour and a font size.
 */
using Tortezo.Mobile.Attributes;
using Xamarin.Forms;
using System;

namespace Tortezo.Mobile
{
    public class V2DatePickerViewModel : ControlViewModel
    {
        [PropertyAttribute(DefaultValue ="#000000",DisplayName="Text Color",Order = 1)]
        public Color TextColor { get; set; }

        /// <summary>
        /// Order 2 and default 14 are also passed by name; Date takes Order 0 though it is declared
        /// last.
        /// </summary>
        [PropertyAttribute("Font Size", -1, null, null, Order = 2, DefaultValue = 14)]
        public double FontSize { get; set; }

        [PropertyAttribute(DisplayName = "Date", Order = 0)]
        public DateTime Date { get; set; }
    }
}
