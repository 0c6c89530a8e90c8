/*
 * A control whose label view is hidden on every context change, so it shows nothing. Unlike the
 * other controls here, it carries no Control attribute.
 */
using Tortezo.Mobile.Attributes;

namespace Tortezo.Mobile
{
    public class Timer : Control
    {
        private Xamarin.Forms.Label _view;

        [ViewModel]
        public TimerViewModel ViewModel { get; set; }

        protected override Xamarin.Forms.View CreateView()
        {
            this._view = new Xamarin.Forms.Label();

            return this._view;
        }

        protected override void OnContextChanged(object context)
        {
            this._view.IsVisible = false;
        }
    }
}
