/*
 * Android service and IGeolocator implementation that delivers location fixes through
 * PositionChanged. Direct listening registers this instance with LocationManager for GPS and
 * network updates on the main looper. Background listening instead starts the same class as a
 * service (foreground from API 26, with a notification whose STOP action reaches
 * CustomActionReceiver) and binds to it; the instance Android creates then listens, and its fixes
 * are raised again on the requesting instance. Two flags record which mode is active so
 * StopListening can undo each one, and GetPositionAsync is a separate one-shot query through
 * Xamarin.Essentials.
 */
using System;
using Android.App;
using Android.Content;
using Android.Locations;
using Android.OS;
using AndroidX.Core.Content;
using AndroidX.Core.App;
using static Android.Manifest;
using System.Threading.Tasks;
using Permission = Android.Content.PM.Permission;
using Os = Android.OS.Build;

namespace Tortezo.Mobile.Droid
{
    [Service]
	public class Geolocator : Service, IGeolocator, ILocationListener
	{
        public const int SERVICE_RUNNING_NOTIFICATION_ID = 123;
        public const string NOTIFICATION_CHANNEL_ID = "com.mirivan.geoloc.channel";
        IBinder _binder;
        LocationManager _locMan;
		bool _isListening, _isListeningBackground;
		/// <summary>
		/// When set, OnLocationChanged completes this with the next fix and then clears it.
		/// </summary>
		TaskCompletionSource<TortezoPosition> _singleRequestTcs;
        Context _context;
        /// <summary>
        /// Kept so that StopListening can unbind the same connection that was bound.
        /// </summary>
        LocationServiceConnection _locationServiceConnection;

        public event EventHandler<TortezoPosition> PositionChanged;


        /// <summary>
        /// With no context argument, the application context is used to look up the
        /// LocationManager.
        /// </summary>
        public Geolocator() : base()
		{
            _context = Application.Context;
            _locMan = _context.GetSystemService(Context.LocationService) as LocationManager;
		}

        public Geolocator(Context context) : base() {
            _context = context;
            _locMan = context.GetSystemService(Context.LocationService) as LocationManager;
        }

        public override StartCommandResult OnStartCommand(Intent intent, StartCommandFlags flags, int startId)
        {
            // From API 26 a service started with StartForegroundService has to call
            // StartForeground promptly, and that needs a notification on a registered channel;
            // below 26 the service simply runs as a started service.
            if ((int)Build.VERSION.SdkInt >= 26)
            {
                Intent stopIntent = new Intent(_context, typeof(CustomActionReceiver));
                stopIntent.SetAction("STOP");
                // The "STOP" broadcast names CustomActionReceiver, as from API 26 an implicit
                // broadcast no longer reaches a receiver declared in the manifest.
                PendingIntent pendingIntent = PendingIntent.GetBroadcast(_context, 0, stopIntent, PendingIntentFlags.CancelCurrent);

                Notification notification = new NotificationCompat.Builder(this, NOTIFICATION_CHANNEL_ID)
                    .SetContentTitle("geoloc_background")
                    .SetContentText("notification")
                    .SetOngoing(true)
                    .AddAction(Resource.Drawable.ic_soundrecorder_delete, "STOP", pendingIntent)
                    .Build();

                NotificationManager nm = GetSystemService(Context.NotificationService) as NotificationManager;
                // Creating a channel that already exists leaves the existing channel in place, so
                // repeated start commands do no harm.
                NotificationChannel channel = new NotificationChannel(NOTIFICATION_CHANNEL_ID, "On-going Notification", NotificationImportance.Min);
                nm.CreateNotificationChannel(channel);

                StartForeground(SERVICE_RUNNING_NOTIFICATION_ID, notification);
            }

            // Sticky asks Android to recreate the service after killing it, passing a null intent.
            return StartCommandResult.Sticky;
        }



        public void StartListeningInBackground() 
        {
            // The start and bind run on a thread-pool task, so the caller returns before the
            // service exists.
            new Task(() => 
            {
                LocationServiceConnection locationServiceConnection = _locationServiceConnection = new LocationServiceConnection(null);
                // The bound service listens in its own instance: its fixes go on to this
                // instance's subscribers.
                locationServiceConnection.ServiceConnected += (sender, e) => (e.Binder as LocationServiceBinder).Service.PositionChanged += (s, p) => PositionChanged?.Invoke(this, p);

                // The service is started before it is bound, so it keeps running until
                // StopListening both stops it and unbinds it.
                if ((int)Build.VERSION.SdkInt >= 26)
                {
                    Application.Context.StartForegroundService(new Intent(Application.Context, typeof(Geolocator)));
                } 
                else
                {
                    Application.Context.StartService(new Intent(Application.Context, typeof(Geolocator)));
                }

                var locationServiceIntent = new Intent(Application.Context, typeof(Geolocator));
                Application.Context.BindService(locationServiceIntent, locationServiceConnection, Bind.AutoCreate);
            }).Start();                    
        }

        [BroadcastReceiver]
        [IntentFilter(new string[] { "STOP" })]
        public class CustomActionReceiver : BroadcastReceiver
        {
            // Tracking is stopped. The notification is cancelled only when the intent carries an
            // int extra "NotificationIdKey"; -1 means absent.
            public override void OnReceive(Context context, Intent intent)
            {
                // The stop goes through Services.Geolocator, so the flags on that instance decide
                // what is stopped.
                Services.Geolocator.StopListening();
                var extras = intent.Extras;
                if (extras != null && !extras.IsEmpty)
                {
                    NotificationManager nm = context.GetSystemService(Context.NotificationService) as NotificationManager;
                    var notifId = extras.GetInt("NotificationIdKey", -1);
                    if (notifId != -1)
                    {
                        nm.Cancel(notifId);
                    }
                }
            }
        }

        /// <summary>
        /// Starts listening for changes in location
        /// </summary>
        /// <param name="minTime">Minimum interval in milliseconds</param>
        /// <param name="minDistance">Minimum distance in meters</param>
        /// <param name="allowBackgroundUpdates">Whether to keep listening in a background service</param>
        public void StartListening(int minTime, int minDistance, bool allowBackgroundUpdates = false)
		{
            // The background path only starts the service and returns. The bound service then
            // listens with zero time and distance, so minTime and minDistance are not used in this
            // path. Until StopListening clears the flag, later background requests fall through to
            // direct listening.
            if (allowBackgroundUpdates && !_isListeningBackground)
            {
                _isListeningBackground = true;
                StartListeningInBackground();
                return;
            }

			// Direct listening needs the fine-location permission and is skipped while already
			// active, so a second call with a new minTime or minDistance changes nothing until
			// StopListening runs; without permission the call returns silently.
			if (CanAccessLocation() && !_isListening)
			{
				_isListening = true;

                string fine = GetBestProviderFine(), coarse = GetBestProviderCoarse();

                

                // Both providers report to this same listener on the main looper, so
                // OnLocationChanged runs on the UI thread and one RemoveUpdates call ends both.
                if (fine != null)
					_locMan.RequestLocationUpdates(fine, minTime, minDistance, this, Looper.MainLooper);

				if (coarse != null)
					_locMan.RequestLocationUpdates(coarse, minTime, minDistance, this, Looper.MainLooper);

                // The cached GPS fix, when there is one, is raised at once so that subscribers get
                // a position before the first update arrives.
                Android.Locations.Location location = _locMan.GetLastKnownLocation(fine);

                if (location != null) { 
                    this.PositionChanged?.Invoke(this, this.LocationToTortezoPosition(location));
                }

            }
		}

        /// <summary>
        /// Stops listening for location changes
        /// </summary>
        public void StopListening()
		{
            try
            {
				// The background service is stopped and unbound (its OnDestroy removes its updates
				// and notification), then direct listening ends. Any exception is logged and
				// swallowed.
                if (_isListeningBackground) {
                    _isListeningBackground = false;
                    Application.Context.StopService(new Intent(Application.Context, typeof(Geolocator)));
                    Application.Context.UnbindService(_locationServiceConnection);
                }
				if (_isListening)
				{
					_isListening = false;
					_locMan.RemoveUpdates(this);
				}
			} catch (Exception e) {
                Services.Logger.Debug("******** Android Stop Listening " + e.Message + " " + e.StackTrace);
            }
		}

        /// <summary>
		/// Gets position async
		/// </summary>
		/// <returns>The async.</returns>
        public async Task<TortezoPosition> GetPositionAsync(bool forceRefresh = false)
		{
            // forceRefresh is not used; each call asks Xamarin.Essentials for a high-accuracy fix.
            // A missing accuracy, altitude or speed becomes 0, AltitudeAccuracy is always 0 and
            // Heading stays at its default.
            var l = await Xamarin.Essentials.Geolocation.GetLocationAsync(new Xamarin.Essentials.GeolocationRequest(Xamarin.Essentials.GeolocationAccuracy.High));
            return new TortezoPosition {
                Accuracy = l.Accuracy ?? 0.0d,
                Altitude =  l.Altitude ?? 0.0d,
                Longitude = l.Longitude,
                Latitude = l.Latitude,
                AltitudeAccuracy = 0.0d,
                Speed = l.Speed ?? 0.0d
            };
        }


        public void OnLocationChanged(Location location)
        {
            Services.Logger.Debug("************** Geolocator OnLocationChanged");
            var p = LocationToTortezoPosition(location);

			// A pending single request is completed and cleared before subscribers run, so it
			// receives exactly one fix.
			if (_singleRequestTcs != null)
			{
				_singleRequestTcs.SetResult(p);
				_singleRequestTcs = null;
			}

            // we modified this to allow subscribing for a single easy response
			PositionChanged?.Invoke(this, p);
		}


		/// <summary>
		/// Provider enable, disable and status changes are ignored; the registered updates stay as
		/// they were.
		/// </summary>
		public void OnProviderDisabled (string provider)
		{
		}

		public void OnProviderEnabled (string provider)
		{
		}

		public void OnStatusChanged (string provider, [GeneratedEnum] Availability status, Bundle extras)
		{
		}

        string GetBestProviderCoarse() {
            return LocationManager.NetworkProvider;
        }
        
        string GetBestProviderFine() {
            return LocationManager.GpsProvider;
        }

        /// <summary>
        /// Below API 21 access is assumed; from API 21 only the fine-location permission is
        /// checked, against _context or, if that is null, the application context.
        /// </summary>
        bool CanAccessLocation()
        {
            var hasPermission = false;

            //Check to see if any permission in our group is available, if one, then all are
            if ((int)Build.VERSION.SdkInt >= 21)
            {
                hasPermission = ContextCompat.CheckSelfPermission(_context ?? Application.Context, Android.Manifest.Permission.AccessFineLocation) == Permission.Granted;
            }
            else
            {
                hasPermission = true;
            }

            return hasPermission;
        }

        /// <summary>
        /// Bearing becomes Heading; AltitudeAccuracy is left at its default.
        /// </summary>
        TortezoPosition LocationToTortezoPosition(Location location) {
            return new TortezoPosition 
            {
                Accuracy = location.Accuracy,
                Altitude = location.Altitude,
                Heading = location.Bearing,
                Latitude = location.Latitude,
                Longitude = location.Longitude,
                Speed = location.Speed
            };
        }

        #region background service

        public override IBinder OnBind(Intent intent)
        {
            // Each bind gets a new binder carrying this instance, and that is how
            // LocationServiceConnection reaches the running service.
            _binder = new LocationServiceBinder(this);
            return _binder;
        }

        /// <summary>
        /// When the app's task is removed, the updates and the foreground notification are dropped,
        /// but the service itself is not stopped here; errors from StopForeground are swallowed.
        /// </summary>
        public override void OnTaskRemoved(Intent rootIntent)
        {
            base.OnTaskRemoved(rootIntent);
            _locMan.RemoveUpdates(this);
            try
            {
                StopForeground(true);
            }
            catch (Exception e) { }

        }

        public override void OnDestroy()
        {
            // Teardown works like OnTaskRemoved: updates are removed and StopForeground(true)
            // takes down the notification.
            base.OnDestroy();
            _locMan.RemoveUpdates(this);
            try
            {
                StopForeground(true);
            }
            catch (Exception e) { }
        }



        #endregion
    }
}
