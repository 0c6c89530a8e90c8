/*
 * Renders CustomScrollView as an Android scroll view that passes on child focus requests unless
 * the focused view is a VideoView.
 */
using Android.Content;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

using WebView = Android.Webkit.WebView;
using Android.Webkit;
using Newtonsoft.Json;
using System.Net.Http;
using Android.Widget;
using Android.Views;

using Tortezo.Mobile.Droid;
using Tortezo.Mobile;

[assembly: ExportRenderer(typeof(CustomScrollView), typeof(CustomScrollViewRenderer))]
namespace Tortezo.Mobile.Droid
{
    public class CustomScrollViewRenderer : ScrollViewRenderer
    {
       

        public CustomScrollViewRenderer(Context context) : base(context) { }

        protected override void OnElementChanged(VisualElementChangedEventArgs e)
        {

            base.OnElementChanged(e);
        }

        /// <summary>
        /// ScrollView scrolls a newly focused child into view; skipping the base call for a
        /// VideoView keeps the scroll position unchanged when a video takes focus.
        /// </summary>
        public override void RequestChildFocus(Android.Views.View child, Android.Views.View focused)
        {
            if (!(focused is Android.Widget.VideoView))
                base.RequestChildFocus(child, focused);
        }

    }
}
