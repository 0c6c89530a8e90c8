/*
 * Picks the Bluetooth LE scanner class for the running Android version. API level 21 and above
 * gets BLEScanner, which uses the newer LE scanner API, and older versions get BLEScannerKitKat.
 * Each call returns a new scanner, and the same two classes serve both device and beacon scanning.
 */
using Android.Content;
using Android.OS;

namespace Tortezo.Mobile.Droid
{
    public class BLEScannerBuilder : IBLEScannerBuilder
    {
        private Context _context;
        public BLEScannerBuilder(Context context)
        {
            _context = context;
        }

        public IBLEScanner Create()
        {
            if ((int)Android.OS.Build.VERSION.SdkInt >= 21)
                return new BLEScanner(_context);

            return new BLEScannerKitKat(_context);
        }

        public IiBeaconService CreateBeacon()
        {
            if ((int)Android.OS.Build.VERSION.SdkInt >= 21)
                return new BLEScanner(_context);

            return new BLEScannerKitKat(_context);
        }
    }
}
