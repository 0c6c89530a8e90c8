/*
 * Wraps a platform activity spinner as a control. CreateView builds the spinner already running,
 * and each time a binding context arrives, its colour is bound to the view model's Color property.
 */
using Tortezo.Mobile.Attributes;
using Xamarin.Forms;

namespace Tortezo.Mobile
{
    /// <summary>
    /// Spinner that runs while visible, in the view model's colour.
    /// </summary>
    [Control("tortezo.activityindicator", 1, "Activity Indicator", true, "#BDBDBD")]
    public class ActivityIndicator : Control
    {
        [ViewModel]
        public ActivityIndicatorViewModel ViewModel { get; set; }

        protected Xamarin.Forms.ActivityIndicator _indicator;

        protected override View CreateView()
        {
            _indicator = new Xamarin.Forms.ActivityIndicator();
            _indicator.IsRunning = true;
            return _indicator;
        }

        protected override void OnContextChanged(object context)
        {
            // Uses the _indicator that only CreateView assigns, so CreateView must have run before
            // the first context change.
            SetBinding(_indicator, Xamarin.Forms.ActivityIndicator.ColorProperty, "Color");
        }
    }
}
