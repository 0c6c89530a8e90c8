/*
 * Wraps a Xamarin.Forms TimePicker: CreateView makes the picker, and OnContextChanged binds its
 * time, text color and font size to the context's TimeSpan, TextColor and FontSize properties.
 */
using Tortezo.Mobile.Attributes;
using static Tortezo.Mobile.Services;
using Xamarin.Forms;

namespace Tortezo.Mobile
{
	/// <summary>
	/// TimePicker V2
	/// </summary>
	[ControlAttribute("tortezo.v2.timepicker", 1, "V2 - TimePicker", true, "#23ff43")]
	public class V2TimePicker : Control
	{
		/// <summary>
		/// View model of TimePicker
		/// </summary>
		[ViewModel]
		public V2TimePickerViewModel ViewModel { get; set; }

		Xamarin.Forms.TimePicker _picker;

		protected override View CreateView()
		{
			_picker = new Xamarin.Forms.TimePicker();
			return _picker;
		}

		protected override void OnContextChanged(object context)
		{
			SetBinding(_picker, Xamarin.Forms.TimePicker.TimeProperty, "TimeSpan");
			SetBinding(_picker, Xamarin.Forms.TimePicker.TextColorProperty, "TextColor");
			SetBinding(_picker, Xamarin.Forms.TimePicker.FontSizeProperty, "FontSize");

			// The font is set, not bound: the face for neither bold nor italic.
			_picker.FontFamily = FontsService.GetFont(false, false);
		}
	}
}
