/*
 * Receives the browser redirect that ends a Google OAuth sign-in, passes its URI to the shared
 * Google authenticator, and then closes at once.
 */
using System;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using Tortezo.Mobile.Auth;
using Xamarin.Auth;

namespace DrareTra.Mobile.Droid
{
    [Activity(Label = "CustomUrlSchemeInterceptorActivity", NoHistory = true, LaunchMode = LaunchMode.SingleTop)]
    [IntentFilter(new[] { Android.Content.Intent.ActionView },
    Categories = new[] { Android.Content.Intent.CategoryDefault, Android.Content.Intent.CategoryBrowsable },
    DataSchemes = new[] { "com.googleusercontent.apps.your-google-client-id" },
    DataPath = "/oauth2redirect")]
    public class CustomUrlSchemeInterceptorActivity : Activity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // Intent.Data holds the redirect URI; it is turned into a System.Uri here, and a null
            // Data would throw.
            var uri_android = new Uri(Intent.Data.ToString());

            // Load redirectUrl page
            TortezoMobileAuth.GoogleAuthenticator.OnPageLoading(uri_android);

            // Finishing immediately leaves no empty screen behind.
            this.Finish();
        }
    }
}
