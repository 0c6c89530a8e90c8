using Android.App;
using Android.Content.PM;
using Android.OS;
using Tortezo.Mobile;

namespace DrareTra.Mobile.Droid
{
    /// <summary>
    /// Receives the app's garsatra:// links and hands them to the app (GarsatraUriHandler);
    /// NoHistory keeps this pass-through screen off the back stack.
    /// </summary>
    [Activity(Label = "GarsatraUrlSchemeInterceptorActivity", NoHistory = true, LaunchMode = LaunchMode.SingleTop)]
    [IntentFilter(new[] { Android.Content.Intent.ActionView },
    Categories = new[] { Android.Content.Intent.CategoryDefault, Android.Content.Intent.CategoryBrowsable },
    DataSchemes = new[] { "garsatra" })]
    public class GarsatraUrlSchemeInterceptorActivity : Activity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // The page the link names opens in the running app.
            UriHandler.HandleUriAsync(Intent.Data.ToString());

            // Closes at once so the user sees that page.
            this.Finish();
        }
    }
}
