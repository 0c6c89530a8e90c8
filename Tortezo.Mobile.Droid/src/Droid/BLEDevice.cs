using System;

using Android.Bluetooth;
using Android.Content;

namespace Tortezo.Mobile.Droid
{
    /// <summary>
    /// A device reported by a BLE scan. Its id is the device address and its RSSI the one measured
    /// by the scan. The host gives no GATT connection, so Connect always ends in ConnectionFailed.
    /// </summary>
    public class BLEDevice : IBLEDevice
    {
        private BluetoothDevice _device;
        private int _rssi;

        public event EventHandler Connected;

        public event EventHandler Disconnected;

        public event EventHandler ConnectionFailed;

        public BLEDevice(Context context, BluetoothDevice device, int rssi, byte[] scanRecord)
        {
            _device = device;
            _rssi = rssi;
        }

        public string GetId()
        {
            return _device.Address;
        }

        public int GetRSSI()
        {
            return _rssi;
        }

        public void Connect()
        {
            ConnectionFailed?.Invoke(this, new EventArgs());
        }

        /// <summary>
        /// Connect never succeeds, so there is no connection to close.
        /// </summary>
        public void Disconnect()
        {
        }
    }
}
