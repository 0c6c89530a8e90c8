using System;
using Tortezo.Mobile;
using Tortezo.Mobile.Auth;
using Xamarin.Forms;

namespace DrareTra.Mobile
{
    /// <summary>
    /// The application the platform starts (LoadApplication(new App()), once it has registered its
    /// own services). It starts the framework, registers the app's services and page customizers,
    /// and shows the startup page, which fetches the app and opens its first page.
    /// </summary>
    public class App : Xamarin.Forms.Application
    {
        /// <summary>
        /// The sign-in service: the directory holding the app's accounts, and its address.
        /// </summary>
        public static Guid AuthDirectoryId = new Guid("ae2e4dc1-87c8-4f97-a111-6f1e02351947");
        public static string AuthScheme = "https";
        public static string AuthHostName = "auth-service.example";

        public App()
        {
            var nav = new NavigationPage();
            TortezoMobile.Init(nav);

            // The app's id at the studio is 32107081-fdc5-41f9-acb3-ed61b5698ce5. The stable
            // channel with no version set takes the last stable archive.
            TortezoSettings.ApplicationId = new Guid("32107081-fdc5-41f9-acb3-ed61b5698ce5");
            TortezoSettings.Channel = Channel.Stable;

            Services.RegisterService(typeof(IStartupService), new GarsatraStartupService());
            Services.RegisterService(typeof(INavigationService), new GarsatraNavigationService());
            Services.RegisterService(typeof(IViewModelActivator), new GarsatraViewModelActivator());
            new GarsatraUriHandler().Init();

            TortezoMobileAuth.Init(AuthDirectoryId, AuthScheme, AuthHostName);
            // Placeholder ids of the social providers. The Google redirect uses the scheme that
            // the Android CustomUrlSchemeInterceptorActivity listens to (a scheme takes no "_").
            TortezoMobileAuth.InitFacebook("YOUR_FACEBOOK_APP_ID", "email", "email,picture");
            TortezoMobileAuth.InitGoogle("your-google-client-id.apps.googleusercontent.com", "com.googleusercontent.apps.your-google-client-id:/oauth2redirect", "profile email");
            TortezoMobileAuth.InitTwitter("YOUR_TWITTER_CONSUMER_KEY", "YOUR_TWITTER_CONSUMER_SECRET");

            // Each customizer under the page whose controls or context it reads.
            TortezoMobile.RegisterPageCustomizer(AccountLogin.Id, new LoginCustomizer());
            TortezoMobile.RegisterPageCustomizer(AccountRegisterScrollView.Id, new RegisterPageCustomizer());
            TortezoMobile.RegisterPageCustomizer(Home.Id, new AccueilPageCustomizer());
            TortezoMobile.RegisterPageCustomizer(VelosCreateScrollview.Id, new VeloCreatePageCustomizer());
            TortezoMobile.RegisterPageCustomizer(VelosDetailScrollView.Id, new VeloDetailPageCustomizer());
            TortezoMobile.RegisterPageCustomizer(VelosCouplage.Id, new BLECouplageCustomizer());
            TortezoMobile.RegisterPageCustomizer(MessortiesList.Id, new MesSortiesPageCustomizer());
            TortezoMobile.RegisterPageCustomizer(MessortiesDetailAVenirScrollview.Id, new MesSortiesDetailAVenirCustomizer());
            TortezoMobile.RegisterPageCustomizer(MessortiesDetailTermineeScrollview.Id, new MesSortieDetailTermineePageCustomizer());
            TortezoMobile.RegisterPageCustomizer(MessortiesCreateEdit2Scrollview.Id, new MesSortiesCreateEdit2PageCustomizer());
            TortezoMobile.RegisterPageCustomizer(MessortiesCreateEdit2Scrollviewclone.Id, new MesSortiesCreateEdit2PageCustomizer());
            TortezoMobile.RegisterPageCustomizer(MessortiesCreateEdit3.Id, new MesSortiesCreateEdit3PageCustomizer());
            // On every page: leaving a ride in progress pauses it, and the side menu closes.
            TortezoMobile.RegisterPageCustomizer(new MesSortiesSuiviPageCustomizer());
            TortezoMobile.RegisterPageCustomizer(new HomeMenuCloserCustomizer());

            // As TortezoMobile.RestartApp does: the startup page is in place before the
            // navigation page becomes the main page.
            nav.PushAsync(new StartupPage()).Wait();
            MainPage = nav;
        }
    }
}
