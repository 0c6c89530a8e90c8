/*
 * Helpers that show a Xamarin.Forms element as a native Android view and convert pixels to dp.
 */
using Android.Content;
using Android.Views;

using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

namespace Tortezo.Mobile.Droid
{
    public static class ViewUtils
    {
        public static Android.Views.View ConvertFormsToNative(VisualElement view, int widthDP, int heightDP, Context context)
        {
            // The renderer builds the native view; Layout then gives the Forms element bounds of
            // widthDP by heightDP at the origin, and without that step the element has no size.
            var vRenderer = Xamarin.Forms.Platform.Android.Platform.CreateRendererWithContext(view, context);
            var nativeView = vRenderer.View;

            view.Layout(new Rectangle(0, 0, widthDP, heightDP));

            return nativeView;
        }

        public static float ConvertPixelsToDp(float px, Context context)
        {
            var resources = context.Resources;
            var metrics = resources.DisplayMetrics;
            // Density is pixels per dp, so at 2.0 a 200 px length becomes 100 dp.
            return px / (metrics.Density);
        }
    }
}
