using System;
using System.Linq;
using Android.Bluetooth;
using Tortezo.Mobile.Droid;
using Xunit;

namespace DrareTra.Tests.Android
{
    /// <summary>
    /// What the BLE side makes of what the radio hears: iBeacon advertisements, and the devices a
    /// scan reports.
    /// </summary>
    public class BluetoothTests
    {
        /// <summary>
        /// An iBeacon advertisement: flags, then the manufacturer block with the 02 15 marker at
        /// bytes 7-8, the UUID, major, minor and the measured power.
        /// </summary>
        static byte[] Advertisement(string uuid, int major, int minor)
        {
            var bytes = new byte[] { 0x02, 0x01, 0x06, 0x1A, 0xFF, 0x4C, 0x00, 0x02, 0x15 }
                .Concat(Convert.FromHexString(uuid.Replace("-", "")))
                .Concat(new[] { (byte)(major >> 8), (byte)major, (byte)(minor >> 8), (byte)minor, (byte)0xC5 })
                .ToArray();
            Assert.Equal(30, bytes.Length);
            return bytes;
        }

        [Fact]
        public void AnIBeaconAdvertisementGivesItsUuidMajorAndMinor()
        {
            var record = Advertisement("E2C56DB5-DFFB-48D2-B060-D0F5A71096E0", 258, 772);

            var beacon = BLEScanner.GenerateBeaconFromBytes("Capteur 00:11:22:33:44:55", record);

            Assert.Equal("e2c56db5-dffb-48d2-b060-d0f5a71096e0", beacon.UUID);
            Assert.Equal(258, beacon.Major);
            Assert.Equal(772, beacon.Minor);
            Assert.Equal("Capteur 00:11:22:33:44:55", beacon.MacAddress);
        }

        [Fact]
        public void MajorAndMinorAreBigEndian()
        {
            var record = Advertisement("00000000-0000-0000-0000-000000000001", 0xFF00, 0x00FF);

            var beacon = BLEScanner.GenerateBeaconFromBytes("b", record);

            Assert.Equal(65280, beacon.Major);
            Assert.Equal(255, beacon.Minor);
        }

        [Fact]
        public void AnAdvertisementWithoutTheIBeaconMarkerIsNoBeacon()
        {
            var record = Advertisement("E2C56DB5-DFFB-48D2-B060-D0F5A71096E0", 1, 2);
            record[8] = 0x16;

            Assert.Null(BLEScanner.GenerateBeaconFromBytes("b", record));
        }

        [Fact]
        public void ACutIBeaconAdvertisementIsNoBeacon()
        {
            var record = Advertisement("E2C56DB5-DFFB-48D2-B060-D0F5A71096E0", 1, 2).Take(20).ToArray();

            Assert.Null(BLEScanner.GenerateBeaconFromBytes("b", record));
        }

        [Fact]
        public void AScannedDeviceKeepsTheRssiOfTheScan()
        {
            var device = new BLEDevice(null, new BluetoothDevice(), -67, new byte[0]);

            Assert.Equal(-67, device.GetRSSI());
        }

        [Fact]
        public void ConnectEndsInConnectionFailedWithoutAGattConnection()
        {
            var device = new BLEDevice(null, new BluetoothDevice(), -67, new byte[0]);
            int failed = 0, connected = 0;
            device.ConnectionFailed += (s, e) => failed++;
            device.Connected += (s, e) => connected++;

            device.Connect();

            Assert.Equal(1, failed);
            Assert.Equal(0, connected);
        }
    }
}
