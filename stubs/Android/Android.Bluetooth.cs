// Stand-in for the Android host: Android.Bluetooth and Android.Bluetooth.LE (adapter, devices,
// LE scanning).
namespace Android.Bluetooth
{
    public sealed class BluetoothManager : Java.Lang.Object
    {
        public BluetoothAdapter Adapter => default;
    }

    public sealed class BluetoothAdapter : Java.Lang.Object
    {
        public bool IsEnabled => default;

        public LE.BluetoothLeScanner BluetoothLeScanner => default;

        public bool Enable() => default;

        public bool StartLeScan(ILeScanCallback callback) => default;

        public void StopLeScan(ILeScanCallback callback)
        {
        }

        public interface ILeScanCallback
        {
            void OnLeScan(BluetoothDevice device, int rssi, byte[] scanRecord);
        }
    }

    public sealed class BluetoothDevice : Java.Lang.Object
    {
        public string Name => default;

        public string Address => default;
    }
}

namespace Android.Bluetooth.LE
{
    public sealed class BluetoothLeScanner : Java.Lang.Object
    {
        public void StartScan(ScanCallback callback)
        {
        }

        public void StopScan(ScanCallback callback)
        {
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
        public BluetoothDevice Device => default;

        public int Rssi => default;

        public ScanRecord ScanRecord => default;
    }

    public sealed class ScanRecord : Java.Lang.Object
    {
        public byte[] GetBytes() => default;
    }

    public enum ScanCallbackType
    {
        AllMatches = 1
    }
}
