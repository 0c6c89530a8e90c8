// Stand-in for the Android host: the Android-side start-up of the third-party packages
// (Xamarin.Forms.Maps.Android, Xamarin.FormsMaps, FFImageLoading.Forms.Droid,
// ZXing.Net.Mobile.Forms.Android, Xamarin.Auth.Presenters.XamarinAndroid).
using Android.Gms.Maps;
using Xamarin.Forms.Platform.Android;
using AActivity = Android.App.Activity;
using ABundle = Android.OS.Bundle;
using AContext = Android.Content.Context;
using AView = Android.Views.View;

namespace Xamarin.Forms.Maps.Android
{
    /// <summary>
    /// Renderer of a Forms map; NativeMap is null until the map is ready.
    /// </summary>
    public class MapRenderer : ViewRenderer<Map, AView>
    {
        public MapRenderer(AContext context) : base(context)
        {
        }

        protected GoogleMap NativeMap { get; private set; }

        protected virtual void OnMapReady(GoogleMap map)
        {
            NativeMap = map;
        }
    }
}

namespace Xamarin
{
    public static class FormsMaps
    {
        public static void Init(AActivity activity, ABundle bundle)
        {
        }
    }
}

namespace FFImageLoading.Forms.Droid
{
    public static class CachedImageRenderer
    {
        public static void Init(bool? enableFastRenderer)
        {
        }
    }
}

namespace ZXing.Net.Mobile.Forms.Android
{
    public static class Platform
    {
        public static void Init()
        {
        }
    }
}

namespace Xamarin.Auth.Presenters.XamarinAndroid
{
    public static class AuthenticationConfiguration
    {
        public static void Init(AActivity activity, ABundle bundle)
        {
        }
    }
}
