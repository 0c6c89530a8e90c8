/*
 * Factory that returns either a BLE scanner or an iBeacon service.
 */
namespace Tortezo.Mobile
{
    public interface IBLEScannerBuilder
    {
        IBLEScanner Create();
        IiBeaconService CreateBeacon();
    }
}
