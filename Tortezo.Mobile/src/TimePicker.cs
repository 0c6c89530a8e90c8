/*
 * Wraps the platform time picker. Each context change resets the shown time to the view model's
 * default and applies its text colour and the service font. GetTime reads back whatever time is
 * currently picked.
 */
using Tortezo.Mobile.Attributes;
using System;

namespace Tortezo.Mobile
{
    [Control("tortezo.timepicker", 1, "TimePicker", true, "#23ff43")]
    public class TimePicker : Control
    {
        [ViewModel]
        public TimePickerViewModel ViewModel { get; set; }

        private Xamarin.Forms.TimePicker _picker;

        protected override Xamarin.Forms.View CreateView()
        {
            this._picker = new Xamarin.Forms.TimePicker();
            return this._picker;
        }

        protected override void OnContextChanged(object context)
        {
            // Hours and minutes are added together, so 9 and 90 give 10:30. The default overwrites
            // any time picked before the context change.
            var time = TimeSpan.FromHours(this.ViewModel.DefaultHours).Add(TimeSpan.FromMinutes(this.ViewModel.DefaultMinutes));
            this._picker.Time = time;
            this._picker.TextColor = this.ViewModel.TextColor;
            this._picker.FontFamily = Tortezo.Mobile.Services.FontsService.GetFont();
        }

        public TimeSpan GetTime()
        {
            return this._picker.Time;
        }
    }
}
