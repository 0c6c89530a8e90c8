/*
 * Starts the app. It sets the Forms tab and toolbar layouts, runs base setup, registers platform
 * services, and initialises Xamarin.Forms, maps, barcode scanning and the auth presenters. It then
 * loads the shared App and registers one entry customizer for several input controls. Order
 * matters: the layout resources must be set before base.OnCreate, and Forms.Init must run before
 * LoadApplication.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Xamarin.Auth.Presenters.XamarinAndroid;
using Xamarin.Forms.Platform.Android;

namespace DrareTra.Mobile.Droid
{
    /// <summary>
    /// SingleInstance with ClearTaskOnLaunch keeps one instance whose task is reset when launched
    /// from home. Handling ScreenSize and Orientation changes stops rotation from recreating the
    /// activity.
    /// </summary>
    [Activity(Label = "Connec'tires", Theme = "@style/MainTheme", MainLauncher = true, ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation, ClearTaskOnLaunch = true, LaunchMode = LaunchMode.SingleInstance)]
    public class MainActivity : Tortezo.Mobile.Droid.TortezoMainActivity
    {
        protected override void OnCreate(Bundle bundle)
        {
            FormsAppCompatActivity.TabLayoutResource = Resource.Layout.Tabbar;
            FormsAppCompatActivity.ToolbarResource = Resource.Layout.Toolbar;

            base.OnCreate(bundle);
            this.RequestedOrientation = ScreenOrientation.Portrait;

            Tortezo.Mobile.Droid.AndroidServices.RegisterAllServices(this);
            
            global::Xamarin.Forms.Forms.Init(this, bundle);
            Xamarin.FormsMaps.Init(this, bundle);
            ZXing.Net.Mobile.Forms.Android.Platform.Init();
            // To allow the correct fonction of the Auth package
            AuthenticationConfiguration.Init(this, bundle);

            Tortezo.Mobile.Droid.AndroidSettings.PushProjectId = "YOUR_PUSH_PROJECT_ID";

            LoadApplication(new App());

            // The launch intent is checked for a notification only after the app is loaded.
            SetStartupNotificationIfNeeded(this.Intent);

            // One customizer instance serves six control types, so any state it keeps is shared
            // among them.
            EntryCustomizer entryCustomizer = new EntryCustomizer();
            Tortezo.Mobile.TortezoMobile.RegisterControlCustomizer(typeof(Tortezo.Mobile.Entry), entryCustomizer);
            Tortezo.Mobile.TortezoMobile.RegisterControlCustomizer(typeof(Tortezo.Mobile.Editor), entryCustomizer);
            Tortezo.Mobile.TortezoMobile.RegisterControlCustomizer(typeof(Tortezo.Mobile.V2ComboBox), entryCustomizer);
            Tortezo.Mobile.TortezoMobile.RegisterControlCustomizer(typeof(Tortezo.Mobile.V2DatePicker), entryCustomizer);
            Tortezo.Mobile.TortezoMobile.RegisterControlCustomizer(typeof(Tortezo.Mobile.V2TimePicker), entryCustomizer);
            Tortezo.Mobile.TortezoMobile.RegisterControlCustomizer(typeof(Tortezo.Mobile.V2SearchBar), entryCustomizer);
        }
    }
}
