// Stand-in for the Android host: Android.Locations (location manager, fixes, listeners) and
// Android.Hardware (sensors).
using System.Collections.Generic;
using Android.OS;

namespace Android.Locations
{
    /// <summary>
    /// Keeps the listeners of each provider; the host feeds fixes with SetTestProviderLocation.
    /// </summary>
    public class LocationManager : Java.Lang.Object
    {
        public const string GpsProvider = "gps";
        public const string NetworkProvider = "network";

        private readonly List<(string provider, ILocationListener listener, Looper looper)> _listeners = new List<(string, ILocationListener, Looper)>();
        private readonly Dictionary<string, Location> _lastKnown = new Dictionary<string, Location>();

        /// <summary>
        /// minTime and minDistance are ignored, so every fix reaches the listener, unlike Android,
        /// which throttles updates by them.
        /// </summary>
        public void RequestLocationUpdates(string provider, long minTime, float minDistance, ILocationListener listener, Looper looper)
        {
            lock (_listeners)
                _listeners.Add((provider, listener, looper));
        }

        public void RemoveUpdates(ILocationListener listener)
        {
            lock (_listeners)
                _listeners.RemoveAll(l => l.listener == listener);
        }

        public Location GetLastKnownLocation(string provider)
        {
            lock (_listeners)
                return _lastKnown.TryGetValue(provider, out Location location) ? location : null;
        }

        /// <summary>
        /// A fix from provider (called by the host): it becomes the last known location and goes
        /// to each listener of that provider on the listener's looper. Returns how many listeners
        /// it went to.
        /// </summary>
        public int SetTestProviderLocation(string provider, Location location)
        {
            List<(string provider, ILocationListener listener, Looper looper)> listeners;
            lock (_listeners)
            {
                _lastKnown[provider] = location;
                listeners = _listeners.FindAll(l => l.provider == provider);
            }
            foreach (var l in listeners)
                (l.looper ?? Looper.MainLooper).Post(() => l.listener.OnLocationChanged(location));
            return listeners.Count;
        }
    }

    /// <summary>
    /// One fix from a provider.
    /// </summary>
    public class Location : Java.Lang.Object
    {
        public Location(string provider)
        {
            Provider = provider;
        }

        public string Provider { get; }

        public double Latitude { get; set; }

        public double Longitude { get; set; }

        public float Accuracy { get; set; }

        public double Altitude { get; set; }

        public float Bearing { get; set; }

        public float Speed { get; set; }

        /// <summary>
        /// Both return 0, unlike Android, which computes the bearing and distance between the
        /// fixes.
        /// </summary>
        public float BearingTo(Location dest) => default;

        public float DistanceTo(Location dest) => default;
    }

    public interface ILocationListener
    {
        void OnLocationChanged(Location location);

        void OnProviderDisabled(string provider);

        void OnProviderEnabled(string provider);

        void OnStatusChanged(string provider, Availability status, Bundle extras);
    }

    public enum Availability
    {
        OutOfService = 0,
        TemporarilyUnavailable = 1,
        Available = 2
    }
}

namespace Android.Hardware
{
    public class SensorManager : Java.Lang.Object
    {
        /// <summary>
        /// GetDefaultSensor returns null and RegisterListener returns false, so no sensor event
        /// ever arrives, unlike Android with a real device sensor.
        /// </summary>
        public Sensor GetDefaultSensor(SensorType type) => default;

        public bool RegisterListener(ISensorEventListener listener, Sensor sensor, SensorDelay samplingPeriod) => default;

        public void UnregisterListener(ISensorEventListener listener, Sensor sensor)
        {
        }

        /// <summary>
        /// Returns false and leaves r untouched, and GetOrientation returns null, unlike Android,
        /// which computes them.
        /// </summary>
        public static bool GetRotationMatrix(float[] r, float[] i, float[] gravity, float[] geomagnetic) => default;

        public static float[] GetOrientation(float[] r, float[] values) => default;
    }

    public sealed class Sensor : Java.Lang.Object
    {
        public SensorType Type => default;
    }

    public class SensorEvent : Java.Lang.Object
    {
        public Sensor Sensor => default;

        public IList<float> Values => default;
    }

    public interface ISensorEventListener
    {
        void OnAccuracyChanged(Sensor sensor, SensorStatus accuracy);

        void OnSensorChanged(SensorEvent e);
    }

    public enum SensorType
    {
        Accelerometer = 1,
        MagneticField = 2
    }

    public enum SensorDelay
    {
        Ui = 2
    }

    public enum SensorStatus
    {
    }
}
