using Android.App;
using Android.Content;

namespace DrareTra.Mobile.Droid
{
    /// <summary>
    /// Shows the app's pushes as notifications; tapping one opens MainActivity with the push's
    /// extras.
    /// </summary>
    [BroadcastReceiver]
    [IntentFilter(new[] { Tortezo.Mobile.Droid.GcmService.ACTION_RECEIVE })]
    public class GarsatraGcmBroadcastReceiver : Tortezo.Mobile.Droid.GcmBroadcastReceiver
    {
        public override Android.Graphics.Color GetNotificationColor()
        {
            return Android.Graphics.Color.Red;
        }
    }
}
