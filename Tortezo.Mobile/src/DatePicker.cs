/*
 * Wraps a Xamarin.Forms DatePicker as a control. On each context change it copies the view model's
 * text colour onto the picker once, rather than binding it, and applies the font from
 * FontsService.GetFont(false, false).
 */
using Tortezo.Mobile.Attributes;
using static Tortezo.Mobile.Services;
using Xamarin.Forms;

namespace Tortezo.Mobile
{
	[Control ("tortezo.datepicker", Title = "DatePicker", CreatesNativeView = true, HexColor="#327878")]
	public class DatePicker : Control
	{
		private Xamarin.Forms.DatePicker _datePicker;

		[ViewModel]
		public DatePickerViewModel ViewModel { get; set; }

		protected override View CreateView (){
			_datePicker = new Xamarin.Forms.DatePicker ();
			return _datePicker;
		}

		protected override void OnContextChanged (object context){
			_datePicker.TextColor = ViewModel.TextColor;
            _datePicker.FontFamily = FontsService.GetFont(false, false);
        }
	}
}
