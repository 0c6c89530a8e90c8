/*
 * Binder handed out by Geolocator.OnBind so that an in-process client can reach the service
 * instance directly; LocationServiceConnection sets and clears IsBound.
 */
using Xamarin.Essentials;
using Android.App;
using Android.Content;
using Android.Locations;
using Android.OS;
using AndroidX.Core.Content;
using AndroidX.Core.App;
using static Android.Manifest;

namespace Tortezo.Mobile.Droid
{
    public class LocationServiceBinder : Binder
    {
        protected Geolocator service;

        public LocationServiceBinder(Geolocator service)
        {
            this.service = service;
        }

        public Geolocator Service
        {
            get { return service; }
        }

        public bool IsBound { get; set; }
    }
}
