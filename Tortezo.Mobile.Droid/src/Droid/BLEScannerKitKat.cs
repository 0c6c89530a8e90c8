/*
 * Scans for Bluetooth LE devices and beacons on Android versions below API 21, through the
 * adapter's StartLeScan and StopLeScan calls with this object as the callback. It mirrors
 * BLEScanner. Results go to BLEDeviceScanned or, in beacon mode, are parsed by
 * BLEScanner.GenerateBeaconFromBytes and raised through BeaconScanned. A background task stops the
 * scan after the timeout, and StopScan cancels that task, stops the adapter scan and raises
 * ScanFinished.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

using Android.Bluetooth;
using Android.Bluetooth.LE;
using Android.Content;

namespace Tortezo.Mobile.Droid
{
    public class BLEScannerKitKat : Java.Lang.Object, IBLEScanner, BluetoothAdapter.ILeScanCallback, IiBeaconService
    {
        private BluetoothAdapter _adapter;
        private Context _context;

        private bool _isScanning;

        private CancellationTokenSource _cts;

        private bool _isScanningBeacons;

        public event EventHandler<IBLEDevice> BLEDeviceScanned;

        public event EventHandler ScanFinished;

        public event EventHandler<Beacon> BeaconScanned;

        public BLEScannerKitKat(Context context)
        {
            _context = context;

            var manager = (BluetoothManager)context.GetSystemService(Context.BluetoothService);
            _adapter = manager.Adapter;
        }

        public void StartScan(int scanTimeSecs = 10)
        {
            _isScanningBeacons = false;

            _cts = new CancellationTokenSource();

            _isScanning = true;
            // The adapter scan starts on the calling thread before the timer task; its boolean
            // result is only logged.
            bool ret = _adapter.StartLeScan(this);

            Services.Logger.Debug("StartScan<21 " + ret);

            Task.Run(async () =>
            {
                try
                {
                    // A StopScan before the timeout cancels this delay; the cancellation exception
                    // is logged and the task ends.
                    await Task.Delay(TimeSpan.FromSeconds(scanTimeSecs), _cts.Token);
                    StopScan();
                }
                catch (Exception e)
                {
                    Services.Logger.Debug(e.Message);
                }
            });
        }

        public void StopScan()
        {
            // The flag turns repeated calls into no-ops, so ScanFinished is raised once for each
            // scan that was running.
            if (!_isScanning)
                return;

            _isScanning = false;

            _cts.Cancel();
            _adapter.StopLeScan(this);

            Services.Logger.Debug("StopScan<21");

            ScanFinished?.Invoke(this, new EventArgs());
        }

        public void OnLeScan(BluetoothDevice device, int rssi, byte[] scanRecord)
        {
            if (_isScanningBeacons)
            {
                Beacon b = BLEScanner.GenerateBeaconFromBytes(device.Name + " " + device.Address, scanRecord);

                if (b != null)
                    BeaconScanned?.Invoke(this, b);
            }
            else
            {
                var bleDevice = new BLEDevice(_context, device, rssi, scanRecord);

                // Results whose BLEDevice id is blank are not reported to listeners.
                if (string.IsNullOrWhiteSpace(bleDevice.GetId()))
                        return;

                Services.Logger.Debug("SCANNED<21 " + device.Address);

                BLEDeviceScanned?.Invoke(this, bleDevice);
            }
        }

        public async Task<bool> IsBluetoothEnabled()
        {
            bool ret = _adapter.IsEnabled;

            if (ret)
            {
                ret = await Services.PermissionsService.RequestLocation(false);
            }

            return ret;
        }

        public async Task EnableBluetoothAsync()
        {
            // No location permission is requested here; the 500 ms pause only lets the adapter
            // begin switching on.
            _adapter.Enable();
            await Task.Delay(500);
        }

        public void StartScanBeacon(List<string> beacons, int scanTimeSecs)
        {
            StartScan(scanTimeSecs);
            // Set after StartScan, which clears this flag.
            _isScanningBeacons = true;
        }

        public void StopScanBeacon()
        {
            StopScan();
        }
    }
}
