// Stand-in for the Android host: Android.Locations (location manager, fixes, listeners) and
// Android.Hardware (sensors).
using System.Collections.Generic;
using Android.OS;

namespace Android.Locations
{
    public class LocationManager : Java.Lang.Object
    {
        public const string GpsProvider = "gps";
        public const string NetworkProvider = "network";

        public void RequestLocationUpdates(string provider, long minTime, float minDistance, ILocationListener listener, Looper looper)
        {
        }

        public void RemoveUpdates(ILocationListener listener)
        {
        }

        public Location GetLastKnownLocation(string provider) => default;
    }

    /// <summary>
    /// One fix from a provider.
    /// </summary>
    public class Location : Java.Lang.Object
    {
        public Location(string provider)
        {
        }

        public double Latitude { get; set; }

        public double Longitude { get; set; }

        public float Accuracy { get; set; }

        public double Altitude { get; set; }

        public float Bearing { get; set; }

        public float Speed { get; set; }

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
        public Sensor GetDefaultSensor(SensorType type) => default;

        public bool RegisterListener(ISensorEventListener listener, Sensor sensor, SensorDelay samplingPeriod) => default;

        public void UnregisterListener(ISensorEventListener listener, Sensor sensor)
        {
        }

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
