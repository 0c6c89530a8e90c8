/*
 * Wraps a standard DatePicker: the text colour is copied from the view model, the date and font
 * size are bound, and the font comes from the fonts service.
 */
using Tortezo.Mobile.Attributes;
using Xamarin.Forms;

namespace Tortezo.Mobile
{
    [Control("tortezo.v2.datepicker", 1, "V2 - DatePicker", true, "#756984")]
    public class V2DatePicker : Control
    {
        private Xamarin.Forms.DatePicker _datePicker;

        [ViewModel] public V2DatePickerViewModel ViewModel { get; set; }

        protected override View CreateView()
        {
            _datePicker = new Xamarin.Forms.DatePicker();
            return _datePicker;
        }

        protected override void OnContextChanged(object context)
        {
            // Copied rather than bound, so it keeps the value the view model had when the context
            // was set.
            _datePicker.TextColor = ViewModel.TextColor;
            SetBinding(_datePicker, Xamarin.Forms.DatePicker.DateProperty, "Date");
            SetBinding(_datePicker, Xamarin.Forms.DatePicker.FontSizeProperty, "FontSize");

            _datePicker.FontFamily = Services.FontsService.GetFont();
        }
    }
}
