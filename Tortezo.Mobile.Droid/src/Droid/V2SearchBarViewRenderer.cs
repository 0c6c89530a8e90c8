/*
 * Android renderer for V2SearchBarView that tints the search field's magnifier icon with the
 * element's IconColor once the native SearchView exists.
 */
using Android.Content;
using Android.Graphics;
using Android.Widget;

using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

namespace Tortezo.Mobile.Droid
{
    public class V2SearchBarViewRenderer : SearchBarRenderer
    {
        public V2SearchBarViewRenderer(Context context) : base(context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<Xamarin.Forms.SearchBar> e)
        {
            base.OnElementChanged(e);

            var element = Element as V2SearchBarView;

            var control = Control as global::Android.Widget.SearchView;
            // GetIdentifier returns 0 when the platform has no such view id; the icon then keeps
            // its default color.
            int searchPlateId = control.Resources.GetIdentifier("android:id/search_mag_icon", null, null);
            if (searchPlateId > 0)
            {
                var icon = control.FindViewById(searchPlateId) as ImageView;
                // SrcIn replaces the icon's colors with IconColor and keeps its shape from the
                // alpha channel.
                icon.SetColorFilter(element.IconColor.ToAndroid(),
                                         PorterDuff.Mode.SrcIn);
            }
        }
    }
}
