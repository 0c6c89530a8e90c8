/*
 * Bluetooth LE scanner: StartScan, default 10 seconds, raises BLEDeviceScanned per device and then
 * ScanFinished; Bluetooth checks run asynchronously.
 */
using System;
using System.Threading.Tasks;

namespace Tortezo.Mobile
{
    public interface IBLEScanner
    {
        void StartScan(int scanTimeSecs = 10);
        void StopScan();
        Task<bool> IsBluetoothEnabled();
        Task EnableBluetoothAsync();
        event EventHandler<IBLEDevice> BLEDeviceScanned;
        event EventHandler ScanFinished;
    }
}
