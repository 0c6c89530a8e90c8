/*
 * Date picker settings, made up of a single text colour that defaults to "#ffffff".
 */
using Tortezo.Mobile.Attributes;
using Xamarin.Forms;

namespace Tortezo.Mobile
{
    public class DatePickerViewModel : ControlViewModel
    {
        [PropertyAttribute(DefaultValue = "#ffffff", DisplayName = "Text Color", Order = 0)]
        public Color TextColor { get; set; }
    }
}
