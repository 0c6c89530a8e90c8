using System;
using Android.Content;
using Android.Media;
using Tortezo.Mobile;

namespace Tortezo.Mobile.Droid
{
    public class DeviceService : IDeviceService
    {
        private Context _context;
        private ToneGenerator _beep;

        public DeviceService(Context context)
        {
            _context = context;
        }

        public void Beep()
        {
            // Volume 100 is the top of ToneGenerator's 0–100 range. The tone plays on the alarm
            // stream for 300 ms. One generator serves every beep, as each holds native audio
            // resources.
            if (_beep == null)
                _beep = new ToneGenerator(Stream.Alarm, 100);
            _beep.StartTone(Tone.DtmfC, 300);
        }

        /// <summary>
        /// async void, so callers cannot await it. Vibration starts only after the permission
        /// request completes, for 500 ms.
        /// </summary>
        public async void Vibrate()
        {
            bool granted = await (Services.PermissionsService as PermissionsService).GrantPermissions(new[] { "android.permission.VIBRATE" });

            if (granted)
            {
                var vibrator = (Android.OS.Vibrator)_context.GetSystemService(Context.VibratorService);
                vibrator.Vibrate(500);
            }
        }

        public void VibrateAndBeep()
        {
            // The beep sounds at once, and the vibration follows after the permission result.
            Beep();
            Vibrate();
        }
    }
}
