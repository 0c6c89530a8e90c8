using System;
using System.Linq;
using Tortezo.Mobile.Droid;
using Xunit;

namespace DrareTra.Tests.Android
{
    /// <summary>
    /// What the BLE scanner makes of an iBeacon advertisement the radio hears.
    /// </summary>
    public class BluetoothTests
    {
        /// <summary>
        /// An iBeacon advertisement: flags, then the manufacturer block with the 02 15 marker at
        /// bytes 7-8, the UUID, major, minor and the measured power.
        /// </summary>
        static byte[] Advertisement(string uuid, int major, int minor)
        {
            return new byte[] { 0x02, 0x01, 0x06, 0x1A, 0xFF, 0x4C, 0x00, 0x02, 0x15 }
                .Concat(Convert.FromHexString(uuid.Replace("-", "")))
                .Concat(new[] { (byte)(major >> 8), (byte)major, (byte)(minor >> 8), (byte)minor, (byte)0xC5 })
                .ToArray();
        }

        /// <summary>
        /// Major and minor are big-endian: 258 is 01 02.
        /// </summary>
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
        public void AnAdvertisementWithoutTheIBeaconMarkerOrCutShortIsNoBeacon()
        {
            var record = Advertisement("E2C56DB5-DFFB-48D2-B060-D0F5A71096E0", 1, 2);
            var cut = record.Take(20).ToArray();
            record[8] = 0x16;

            Assert.Null(BLEScanner.GenerateBeaconFromBytes("b", record));
            Assert.Null(BLEScanner.GenerateBeaconFromBytes("b", cut));
        }
    }
}
