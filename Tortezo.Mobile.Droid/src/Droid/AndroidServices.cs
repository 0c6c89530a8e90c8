/*
 * Fills the shared Services registry with the Android implementation of each platform interface,
 * keyed by interface type, so common code reaches platform features only through Services. It runs
 * with the main activity, which is handed to the services that need an Android context; Analytics,
 * DisplayService, DeviceService and BLEScannerBuilder keep it in a field for their whole lifetime.
 * Every service is created eagerly inside this one call.
 */
using Android.Content;

namespace Tortezo.Mobile.Droid
{
    public static class AndroidServices
    {
        public static void RegisterAllServices(TortezoMainActivity context)
        {
            // The logger is registered first; BLEScanner, BLEScannerKitKat and Analytics write
            // through Services.Logger while they run.
            Services.RegisterService(typeof(ILogger), new Logger());
            Services.RegisterService(typeof(IFileIO), new FileIO());

            Services.RegisterService(typeof(IFileIOSync), new FileIOSync());
            Services.RegisterService(typeof(IPushNotificationsRegistrer), new GcmService(context));
            Services.RegisterService(typeof(IGeolocator), new Geolocator(context));
            Services.RegisterService(typeof(ICryptography), new Cryptography());
            Services.RegisterService(typeof(IMediaPicker), new MediaPicker());
            Services.RegisterService(typeof(ITextMeasure), new TextMeasure(context));
            Services.RegisterService(typeof(IImageService), new ImageService());
            Services.RegisterService(typeof(IShare), new ShareService());
            Services.RegisterService(typeof(IProgressWebClient), new ProgressWebClient());
            Services.RegisterService(typeof(IEvent), new EventService());
            Services.RegisterService(typeof(ISoundService), new SoundService());
            Services.RegisterService(typeof(IAnalytics), new Analytics(context));
            Services.RegisterService(typeof(ILanguageService), new LanguageService());
            Services.RegisterService(typeof(IMapTileProviderService), new TortezoMapTileProviderService());
            Services.RegisterService(typeof(IPermissionsService), new PermissionsService(context));
            Services.RegisterService(typeof(IDisplayService), new DisplayService(context));
            Services.RegisterService(typeof(IDeviceService), new DeviceService(context));
            Services.RegisterService(typeof(ITextToSpeechService), new TextToSpeechService(context));
            // A builder is registered, not a scanner, so each caller of Create gets a fresh
            // scanner chosen for the device's Android version.
            Services.RegisterService(typeof(IBLEScannerBuilder), new BLEScannerBuilder(context));
        }

    }
}
