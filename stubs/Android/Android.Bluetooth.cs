// Stand-in for the Android host: Android.Bluetooth and Android.Bluetooth.LE (adapter, devices,
// LE scanning). The host brings in advertisements with BluetoothAdapter.ReceiveAdvertisement.
using System.Collections.Generic;
using Android.OS;

namespace Android.Bluetooth
{
    public sealed class BluetoothManager : Java.Lang.Object
    {
        public BluetoothAdapter Adapter { get; } = new BluetoothAdapter();
    }

    /// <summary>
    /// The phone's Bluetooth, switched on until the host disables it. It keeps the callbacks of the
    /// running scans. As on Android, there is no LE scanner while Bluetooth is off, and nothing is
    /// heard then.
    /// </summary>
    public sealed class BluetoothAdapter : Java.Lang.Object
    {
        private readonly List<ILeScanCallback> _leScans = new List<ILeScanCallback>();
        private readonly LE.BluetoothLeScanner _leScanner = new LE.BluetoothLeScanner();

        public bool IsEnabled { get; private set; } = true;

        public LE.BluetoothLeScanner BluetoothLeScanner => IsEnabled ? _leScanner : null;

        public bool Enable()
        {
            IsEnabled = true;
            return true;
        }

        public bool Disable()
        {
            IsEnabled = false;
            return true;
        }

        public bool StartLeScan(ILeScanCallback callback)
        {
            lock (_leScans)
                _leScans.Add(callback);
            return true;
        }

        public void StopLeScan(ILeScanCallback callback)
        {
            lock (_leScans)
                _leScans.Remove(callback);
        }

        /// <summary>
        /// An advertisement heard by the phone (called by the host): it goes to every running
        /// scan on the main looper. Returns how many scans it went to.
        /// </summary>
        public int ReceiveAdvertisement(string address, string name, byte[] scanRecord, int rssi)
        {
            if (!IsEnabled)
                return 0;
            var device = new BluetoothDevice(address, name);
            List<ILeScanCallback> leScans;
            lock (_leScans)
                leScans = new List<ILeScanCallback>(_leScans);
            foreach (var callback in leScans)
                Looper.MainLooper.Post(() => callback.OnLeScan(device, rssi, scanRecord));
            return leScans.Count + _leScanner.Deliver(new LE.ScanResult(device, rssi, new LE.ScanRecord(scanRecord)));
        }

        public interface ILeScanCallback
        {
            void OnLeScan(BluetoothDevice device, int rssi, byte[] scanRecord);
        }
    }

    public sealed class BluetoothDevice : Java.Lang.Object
    {
        public BluetoothDevice()
        {
        }

        internal BluetoothDevice(string address, string name)
        {
            Address = address;
            Name = name;
        }

        public string Name { get; }

        public string Address { get; }
    }
}

namespace Android.Bluetooth.LE
{
    public sealed class BluetoothLeScanner : Java.Lang.Object
    {
        private readonly List<ScanCallback> _scans = new List<ScanCallback>();

        public void StartScan(ScanCallback callback)
        {
            lock (_scans)
                _scans.Add(callback);
        }

        public void StopScan(ScanCallback callback)
        {
            lock (_scans)
                _scans.Remove(callback);
        }

        internal int Deliver(ScanResult result)
        {
            List<ScanCallback> scans;
            lock (_scans)
                scans = new List<ScanCallback>(_scans);
            foreach (var callback in scans)
                Looper.MainLooper.Post(() => callback.OnScanResult(ScanCallbackType.AllMatches, result));
            return scans.Count;
        }
    }

    public abstract class ScanCallback : Java.Lang.Object
    {
        public virtual void OnScanResult(ScanCallbackType callbackType, ScanResult result)
        {
        }
    }

    public sealed class ScanResult : Java.Lang.Object
    {
        internal ScanResult(BluetoothDevice device, int rssi, ScanRecord scanRecord)
        {
            Device = device;
            Rssi = rssi;
            ScanRecord = scanRecord;
        }

        public BluetoothDevice Device { get; }

        public int Rssi { get; }

        public ScanRecord ScanRecord { get; }
    }

    public sealed class ScanRecord : Java.Lang.Object
    {
        private readonly byte[] _bytes;

        internal ScanRecord(byte[] bytes)
        {
            _bytes = bytes;
        }

        public byte[] GetBytes() => _bytes;
    }

    public enum ScanCallbackType
    {
        AllMatches = 1
    }
}
