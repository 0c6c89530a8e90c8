/*
 * Declares a Forms view that holds a target position and three colour settings as bindable
 * properties, so bindings, styles and XAML can set them. Each CLR property wraps GetValue and
 * SetValue on its matching BindableProperty, so setting either one stores the same value and
 * raises the usual change notification.
 */
using Xamarin.Forms;

namespace Tortezo.Mobile
{
    /// <summary>
    /// Compass whose arrow points to Target; the platform renderer reads the device heading.
    /// </summary>
    public class CompassView : View
    {
        /// <summary>
        /// Defaults to null, so Target reads null until a position is bound or set.
        /// </summary>
        public static readonly BindableProperty TargetProperty =
            BindableProperty.Create(nameof(Target), typeof(TortezoPosition), typeof(CompassView), null);

        /// <summary>
        /// All three colours default to Color.Default, which means no colour was chosen rather than
        /// a specific colour.
        /// </summary>
        public static readonly BindableProperty CompassBackgroundColorProperty =
            BindableProperty.Create(nameof(CompassBackgroundColor), typeof(Color), typeof(CompassView), Color.Default);

        public static readonly BindableProperty CompassArrowTopColorProperty =
            BindableProperty.Create(nameof(CompassArrowTopColor), typeof(Color), typeof(CompassView), Color.Default);

        public static readonly BindableProperty CompassArrowBottomColorProperty =
            BindableProperty.Create(nameof(CompassArrowBottomColor), typeof(Color), typeof(CompassView), Color.Default);

        public TortezoPosition Target
        {
            get { return (TortezoPosition)GetValue(TargetProperty); }
            set { SetValue(TargetProperty, value); }
        }

        public Color CompassBackgroundColor
        {
            get { return (Color)GetValue(CompassBackgroundColorProperty); }
            set { SetValue(CompassBackgroundColorProperty, value); }
        }

        public Color CompassArrowTopColor
        {
            get { return (Color)GetValue(CompassArrowTopColorProperty); }
            set { SetValue(CompassArrowTopColorProperty, value); }
        }

        public Color CompassArrowBottomColor
        {
            get { return (Color)GetValue(CompassArrowBottomColorProperty); }
            set { SetValue(CompassArrowBottomColorProperty, value); }
        }
    }
}
