/*
 * Scans for Bluetooth Low Energy advertisements through the LE scanner API of Android API 21 and
 * later, for a set number of seconds. The class is its own scan callback. Each result becomes
 * either a BLEDevice raised through BLEDeviceScanned or, in beacon mode, a Beacon parsed from the
 * raw record and raised through BeaconScanned. A background task ends the scan after the timeout
 * by calling StopScan, which raises ScanFinished; an earlier StopScan cancels that task through
 * the shared token source.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

using Android.Bluetooth;
using Android.Bluetooth.LE;
using Android.Content;
using Android.Runtime;

namespace Tortezo.Mobile.Droid
{
    public class BLEScanner : ScanCallback, IBLEScanner, IiBeaconService
    {
        private BluetoothAdapter _adapter;
        private Context _context;

        /// <summary>
        /// Guards StartScan and StopScan so a running scan is not restarted and a stopped scan is
        /// not stopped again.
        /// </summary>
        private bool _isScanning;

        private CancellationTokenSource _cts;

        /// <summary>
        /// Chooses how OnScanResult treats results: false for device scans, true after
        /// StartScanBeacon.
        /// </summary>
        private bool _isScanningBeacons;

        public event EventHandler<IBLEDevice> BLEDeviceScanned;

        public event EventHandler ScanFinished;

        public event EventHandler<Beacon> BeaconScanned;

        public BLEScanner(Context context)
        {
            _context = context;
            var manager = (BluetoothManager)context.GetSystemService(Context.BluetoothService);
            _adapter = manager.Adapter;
        }

        public void StartScan(int scanTimeSecs)
        {
            if (_isScanning)
                return;

            _isScanningBeacons = false;

            // A new token source for each scan, so cancelling one scan's timer leaves the next
            // scan's timer alone.
            _cts = new CancellationTokenSource();

            _isScanning = true;

            Services.Logger.Debug("StartScan>=21");

            // The scan stops on its own after scanTimeSecs. An earlier StopScan cancels the delay,
            // and the resulting cancellation exception is only logged. While Bluetooth is off
            // there is no LE scanner: the scan hears nothing and still ends.
            Task.Run(async () =>
            {
                _adapter.BluetoothLeScanner?.StartScan(this);
                try
                {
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
            if (!_isScanning)
                return;

            _isScanning = false;

            _cts.Cancel();
            _adapter.BluetoothLeScanner?.StopScan(this);

            Services.Logger.Debug("StopScan>=21");

            // Raised however the scan ended: timeout, StopScan or StopScanBeacon.
            ScanFinished?.Invoke(this, new EventArgs());
        }

        public override void OnScanResult([GeneratedEnum] ScanCallbackType callbackType, ScanResult result)
        {
            base.OnScanResult(callbackType, result);

            if (_isScanningBeacons)
            {
                // The whole raw advertisement goes to the beacon parser; the device name and
                // address, joined by a space, become the beacon's MacAddress.
                byte[] data = result.ScanRecord.GetBytes();

                Beacon b = GenerateBeaconFromBytes(result.Device.Name + " " + result.Device.Address, data);

                if (b != null)
                    BeaconScanned?.Invoke(this, b);
            }
            else
            {
                var device = new BLEDevice(_context, result.Device, result.Rssi, result.ScanRecord.GetBytes());

                // Results whose BLEDevice id is blank are not reported, so listeners only see
                // devices they can key by id.
                if (string.IsNullOrWhiteSpace(device.GetId()))
                {
                    return;
                }

                Services.Logger.Debug("SCANNED>=21 " + device.GetId());

                BLEDeviceScanned?.Invoke(this, device);
            }
        }

        public async Task<bool> IsBluetoothEnabled()
        {
            // Bluetooth counts as usable only when the adapter is on and the location permission
            // request also returns true.
            bool ret = _adapter.IsEnabled;

            if (ret)
            {
                ret = await Services.PermissionsService.RequestLocation(false);
            }

            return ret;
        }

        public async Task EnableBluetoothAsync()
        {
            // Enable only starts switching the adapter on; the location permission is requested,
            // then the 500 ms pause gives the adapter time before the caller scans.
            _adapter.Enable();
            await Services.PermissionsService.RequestLocation(false);
            await Task.Delay(500);
        }
        public void StartScanBeacon(System.Collections.Generic.List<string> beacons, int scanTimeSecs)
        {
            // The flag is set after StartScan because StartScan clears it; setting it first would
            // be undone.
            StartScan(scanTimeSecs);
            _isScanningBeacons = true;
        }

        public void StopScanBeacon()
        {
            StopScan();
        }

        /// <summary>
        /// Parses an iBeacon-style advertisement and returns null when the record lacks that layout
        /// or fails to parse. Layout read: bytes 7 and 8 are 0x02 and 0x15 (0x15 = 21 data bytes
        /// follow), bytes 9–24 the 16-byte UUID, 25–26 the major, 27–28 the minor, each big-endian,
        /// then the power byte at 29: 16 + 2 + 2 + 1 = 21.
        /// </summary>
        public static Beacon GenerateBeaconFromBytes(string name, byte[] scanResult)
        {
            Beacon b = null;
            //ref: http://stackoverflow.com/questions/21716741/ble-data-packet-parsing-for-beacon-to-retrieve-uuid-and-minor-major-values

            if ((scanResult[7] == 0x02) && (scanResult[8] == 0x15))
            {
                try
                {
                    byte[] uuidraw = new byte[16];
                    Array.Copy(scanResult, 9, uuidraw, 0, 16);
                    // The 32 hex digits parse as a GUID in written order, so the UUID string keeps
                    // the advertised byte order instead of .NET's mixed-endian byte layout.
                    Guid ID = new Guid(Convert.ToHexString(uuidraw));

                    // Big-endian 16-bit value: bytes 0x01, 0x02 give 1 × 256 + 2 = 258.
                    int _major = ((scanResult[25] & 0xff) * 0x100) + (scanResult[26] & 0xff);
                    int _minor = ((scanResult[27] & 0xff) * 0x100) + (scanResult[28] & 0xff);
                    int _tx = scanResult[29];

                    b = new Beacon();
                    b.UUID = ID.ToString();
                    b.Major = _major;
                    b.Minor = _minor;
                    b.MacAddress = name;
                }
                catch (Exception)
                {
                    //Just ignore it, I will skip the ble package read with error parse
                }
            }

            return b;
        }

    }
}
