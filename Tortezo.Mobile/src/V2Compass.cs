/*
 * Wraps a CompassView: CreateView creates it, and OnContextChanged binds its target and three
 * colours to paths on the context.
 */
using Tortezo.Mobile.Attributes;
using Xamarin.Forms;

namespace Tortezo.Mobile
{
    [Control("tortezo.v2.compass", 1, "V2 - Compass", true, "#A01212")]
    public class V2Compass : Control
    {
        private CompassView _compass;

        [ViewModel] public V2CompassViewModel ViewModel { get; set; }

        protected override View CreateView()
        {
            _compass = new CompassView();
            return _compass;
        }

        protected override void OnContextChanged(object context)
        {
            // These bindings are reapplied on every context change to the same CompassView, which
            // is created only once in CreateView.
            SetBinding(_compass, CompassView.TargetProperty, "Target");
            SetBinding(_compass, CompassView.CompassBackgroundColorProperty, "CompassBackgroundColor");
            SetBinding(_compass, CompassView.CompassArrowTopColorProperty, "CompassArrowTopColor");
            SetBinding(_compass, CompassView.CompassArrowBottomColorProperty, "CompassArrowBottomColor");
        }
    }
}
