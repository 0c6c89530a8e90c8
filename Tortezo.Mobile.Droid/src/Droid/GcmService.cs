/*
 * Registers the device for push messages and caches the token per app version. GetPushTokenAsync
 * reuses the token in android/regid.conf while android/version.conf matches the installed version
 * code. Otherwise it registers again and rewrites both files. UnregisterUser drops the
 * registration in the background.
 */
using Android.Content;
using System;
using System.Text;
using System.Threading.Tasks;
using Android.Runtime;
using Xamarin.Forms;
using Android.Gms.Common;
using Android.Gms.Gcm;

namespace Tortezo.Mobile.Droid
{
    public class GcmService : IPushNotificationsRegistrer
    {
        public const string ACTION_RECEIVE = "com.google.android.c2dm.intent.RECEIVE";
        public const string ACTION_REGISTRATION = "com.google.android.c2dm.intent.REGISTRATION";
        public const string ACTION_RETRY = "com.google.android.gcm.intent.RETRY";
        public const string EXTRA_TITLE = "title";
        public const string EXTRA_TEXT = "text";
        public const string EXTRA_PAYLOAD = "payload";

        private Context _context;
        private const string AndroidUserTokenFile = "android/regid.conf";
        private const string AndroidVersionFile = "android/version.conf";

        public GcmService(Context context)
        {
            _context = context;
        }

        public string GetDeviceId()
        {
            return Android.Provider.Settings.Secure.GetString(_context.ContentResolver, Android.Provider.Settings.Secure.AndroidId);
        }

        public async Task<string> GetPushTokenAsync()
        {
            var projectId = AndroidSettings.PushProjectId;

            // The registration intent is sent on every call, whether or not a cached token is used
            // afterwards.
            Intent registrationIntent = new Intent("com.google.android.c2dm.intent.REGISTER");
            registrationIntent.SetPackage("com.google.android.gsf");
            registrationIntent.PutExtra("app", Android.App.PendingIntent.GetBroadcast(_context, 0, new Intent(), 0));
            registrationIntent.PutExtra("sender", projectId);
            _context.StartService(registrationIntent);

            int appVersion = GetCurrentAppVersion();
            // With no version file the saved version stays -1, which forces a new registration; a
            // file whose text is not an integer makes int.Parse throw.
            int savedAppVersion = -1;
            if (Services.FileIOSync.FileExists(AndroidVersionFile))
            {
                savedAppVersion = int.Parse(Services.FileIOSync.ReadAllText(AndroidVersionFile));
            }

            string token = null;
            if (savedAppVersion == appVersion && Services.FileIOSync.FileExists(AndroidUserTokenFile))
            {
                token = Services.FileIOSync.ReadAllText(AndroidUserTokenFile);
            }
            else
            {

                var gcm = GoogleCloudMessaging.GetInstance(_context);
                // Register blocks, so it runs on a thread-pool task that is awaited.
                token = await Task.Run(() =>
                {
                    return gcm.Register(projectId);
                });

                Services.FileIOSync.WriteAllText(AndroidUserTokenFile, token);
                Services.FileIOSync.WriteAllText(AndroidVersionFile, GetCurrentAppVersion().ToString());
            }

            return token;
        }

        public void UnregisterUser()
        {
            // The task is not awaited, so callers cannot see when unregistering finishes or
            // whether it failed.
            var run = new TaskFactory().StartNew(() =>
            {
                var gcm = GoogleCloudMessaging.GetInstance(_context);
                gcm.Unregister();
            });
        }

        private int GetCurrentAppVersion()
        {
            // The installed package's version code is the key for the token cache.
            return _context.PackageManager.GetPackageInfo(_context.PackageName, 0).VersionCode;
        }

    }
}
