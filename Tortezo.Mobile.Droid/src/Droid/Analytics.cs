/*
 * Sends app-open, screen-view and user-action events to Firebase Analytics on Android. Init must
 * run first, because it creates the Firebase instance; until then SendScreen and SendEvent do
 * nothing. Every send, including the app-open event in Init, is skipped while
 * TortezoSettings.Firebase.NotSend is set.
 */
using Android.Content;
using Android.OS;

using Firebase.Analytics;

using Java.Lang;

namespace Tortezo.Mobile.Droid
{
    public class Analytics : IAnalytics
    {
        /// <summary>
        /// Null until Init runs; the send methods test it, so calls made before Init are dropped
        /// instead of failing.
        /// </summary>
        private FirebaseAnalytics _firebaseAnalytics;

        private Context _context;

        public Analytics(Context context)
        {
            _context = context;
        }

        public void Init(string trackingId)
        {
            _firebaseAnalytics = FirebaseAnalytics.GetInstance(_context);

            if (!TortezoSettings.Firebase.NotSend)
            {
                _firebaseAnalytics.LogEvent(FirebaseAnalytics.Event.AppOpen, new Bundle());
            }
        }

        public void SendScreen(string screen)
        {
            if (!TortezoSettings.Firebase.NotSend &&_firebaseAnalytics != null)
            {
                // SetCurrentScreen needs an Activity, and this cast gives null when the stored
                // context is not one; the screen name doubles as the screen class name.
                _firebaseAnalytics.SetCurrentScreen(_context as Android.App.Activity, screen, screen);

                var bundle = new Bundle();
                bundle.PutString(FirebaseAnalytics.Param.ItemId, screen);
                bundle.PutString(FirebaseAnalytics.Param.ItemName, screen);
                // The fixed category "screen" tells screen views apart from user actions, which
                // SendEvent logs as SelectContent under the caller's own category, with the action
                // as both id and name.
                bundle.PutString(FirebaseAnalytics.Param.ItemCategory, "screen");
                _firebaseAnalytics.LogEvent(FirebaseAnalytics.Event.ViewItem, bundle);

                Services.Logger.Debug("[Analytics] "+ screen);
            }
        }

        public void SendEvent(string category, string action)
        {
            if (!TortezoSettings.Firebase.NotSend && _firebaseAnalytics != null)
            {
                var bundle = new Bundle();
                bundle.PutString(FirebaseAnalytics.Param.ItemId, action);
                bundle.PutString(FirebaseAnalytics.Param.ItemName, action);
                bundle.PutString(FirebaseAnalytics.Param.ItemCategory, category);
                _firebaseAnalytics.LogEvent(FirebaseAnalytics.Event.SelectContent, bundle);
            }
        }
    }
}
