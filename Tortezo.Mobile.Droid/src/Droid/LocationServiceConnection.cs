/*
 * Service connection used by Geolocator's background mode. On connection it records the binder,
 * raises ServiceConnected with it and then starts the bound service listening with no time or
 * distance limits.
 */
using Xamarin.Essentials;
using System;
using Android.App;
using Android.Content;
using Android.Locations;
using Android.OS;
using AndroidX.Core.Content;
using AndroidX.Core.App;
using static Android.Manifest;

namespace Tortezo.Mobile.Droid
{
    public class ServiceConnectedEventArgs : EventArgs
    {
        public IBinder Binder { get; set; }
    }

    public class LocationServiceConnection : Java.Lang.Object, IServiceConnection
    {
        protected LocationServiceBinder binder;
        /// <summary>
        /// The empty default handler lets ServiceConnected be raised without a null check.
        /// </summary>
        public event EventHandler<ServiceConnectedEventArgs> ServiceConnected = delegate { };
        public LocationServiceConnection(LocationServiceBinder binder)
        {
            if (binder != null)
            {
                this.binder = binder;
            }
        }

        public LocationServiceBinder Binder
        {
            get { return binder; }
            set { binder = value; }
        }

        public void OnServiceConnected(ComponentName name, IBinder service)
        {
            var serviceBinder = service as LocationServiceBinder;
            // Only a LocationServiceBinder, which is what Geolocator.OnBind returns, is acted on;
            // any other binder is ignored.
            if (serviceBinder != null)
            {
                this.binder = serviceBinder;
                this.binder.IsBound = true;
                // Subscribers are attached before StartListening, because StartListening may raise
                // the cached fix at once.
                ServiceConnected(this, new ServiceConnectedEventArgs { Binder = service });
                serviceBinder.Service.StartListening(0, 0, false);
            }            
        }

        public void OnServiceDisconnected(ComponentName name)
        {
            binder.IsBound = false;
            Android.Util.Log.Debug("ServiceConnection", "Service unbound");
        }
    }
}
