/*
 * Measures the screen in density-independent units for shared layout code: width, height, and the
 * heights of the status bar, navigation bar and action bar. Bar heights come from Android system
 * resources and the theme, are converted from pixels to dp and are cached in fields. The width and
 * height are computed last because they subtract bar heights. The constructor fills the cache;
 * InvokeOnOrientationChanged recomputes it on rotation before raising OnOrientationChanged.
 */
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Util;
using Android.Views;

using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Platform.Android;

using EventArgs = System.EventArgs;

namespace Tortezo.Mobile.Droid
{
    public class DisplayService : IDisplayService
    {
        private double _width;
        private double _height;
        private double _actionBarHeight;
        private double _statusBarHeight;
        private double _navigationBarHeight;

        private Android.App.Activity _activity;

        public event System.EventHandler OnOrientationChanged;

        public DisplayService(Android.App.Activity activity)
        {
            _activity = activity;

            // The bar heights must be ready before ComputeWidthAndHeight, which subtracts them.
            ComputeNavigationBarHeight();
            ComputeStatusBarHeight();
            ComputeActionBarHeight();
            ComputeWidthAndHeight();
        }
        public double GetWidth()
        {
            return _width;
        }

        public double GetHeight()
        {
            return _height;
        }

        public double GetNavigationBarHeight()
        {
            return _actionBarHeight;
        }

        public double GetStatusBarHeight()
        {
            return _statusBarHeight;
        }

        public void InvokeOnOrientationChanged()
        {
            ComputeNavigationBarHeight();
            ComputeStatusBarHeight();
            ComputeActionBarHeight();
            ComputeWidthAndHeight();
            

            OnOrientationChanged?.Invoke(this, new EventArgs());
        }

        private void ComputeWidthAndHeight()
        {

            var display = _activity.WindowManager.DefaultDisplay;
            var size = new Android.Graphics.Point();
            // GetRealSize reports the full physical display, system bars included, which is why
            // bar heights are subtracted below.
            display.GetRealSize(size);


            // Tablets and portrait phones lose the navigation bar from the height. Landscape
            // phones lose it from the width, together with the status bar when a navigation bar
            // exists. Example: a 2340 × 1080 px landscape phone at 480 dpi is 780 × 360 dp, and
            // with a 48 dp navigation bar and a 24 dp status bar the width becomes 780 − 48 − 24 =
            // 708.
            if (Device.Idiom == TargetIdiom.Tablet)
            {
                 _width = ConvertPixelsToDp(size.X);
                 _height = ConvertPixelsToDp(size.Y) - _navigationBarHeight;
            }
            else
            {
                if (_activity.Resources.Configuration.Orientation == Android.Content.Res.Orientation.Landscape)
                {
                    if (_navigationBarHeight > 0)
                    {
                        _width = ConvertPixelsToDp(size.X) - _navigationBarHeight - _statusBarHeight;
                        _height = ConvertPixelsToDp(size.Y);
                    }
                    else
                    {
                        _width = ConvertPixelsToDp(size.X) - _navigationBarHeight;
                        _height = ConvertPixelsToDp(size.Y);
                    }
                }
                else
                {
                     _width = ConvertPixelsToDp(size.X);
                     _height = ConvertPixelsToDp(size.Y) - _navigationBarHeight;
                }
            }
        }
        private void ComputeActionBarHeight()
        {
            _actionBarHeight = 0;
            using (TypedValue tv = new TypedValue())
            {
                if (_activity.Theme.ResolveAttribute(Resource.Attribute.actionBarSize, tv, true))
                {
                    _actionBarHeight = TypedValue.ComplexToDimensionPixelSize(tv.Data, _activity.Resources.DisplayMetrics);
                }
            }
            if (_actionBarHeight <= 0)
            {
                // Fallback when the theme yields no size: 56 dp in portrait and 48 dp in
                // landscape, converted to pixels here and back to dp below.
                _actionBarHeight = Device.Info.CurrentOrientation.IsPortrait() ?
                    (int)(_activity.ToPixels(56)) :
                    (int)(_activity.ToPixels(48));
            }

            // The int cast truncates the result to whole dp.
            _actionBarHeight = (int)ConvertPixelsToDp((float)_actionBarHeight);
        }

        public double GetTabsHeight()
        {
            // A fixed tab strip height in dp, the same on every device.
            return 48;
        }

        private void ComputeStatusBarHeight()
        {
            int resourceId = _activity.Resources.GetIdentifier("status_bar_height", "dimen", "android");

            if (resourceId > 0)
            {
                _statusBarHeight = _activity.Resources.GetDimensionPixelSize(resourceId);
            }
            _statusBarHeight = (int)ConvertPixelsToDp((float)_statusBarHeight);
        }

        private void ComputeNavigationBarHeight()
        {
            // config_showNavigationBar says whether the device draws an on-screen navigation bar;
            // devices without one get a height of zero.
            int id = _activity.Resources.GetIdentifier("config_showNavigationBar", "bool", "android");
            if (id > 0 && _activity.Resources.GetBoolean(id))
            {
                // Navigation bar is present
                int resourceId = _activity.Resources.GetIdentifier("navigation_bar_height", "dimen", "android");
                if (resourceId > 0)
                {
                    _navigationBarHeight = _activity.Resources.GetDimensionPixelSize(resourceId);
                }
                _navigationBarHeight = (int)ConvertPixelsToDp((float)_navigationBarHeight);
            }
            else
            {
                _navigationBarHeight = 0;
            }
        }

        private float ConvertPixelsToDp(float px)
        {
            // DensityDpi / 160 is the number of pixels per dp: at 480 dpi the factor is 3, so 1080
            // px becomes 360 dp.
            return px / ((int)_activity.Resources.DisplayMetrics.DensityDpi / 160f);
        }

    }
}
