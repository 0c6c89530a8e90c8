// Stand-in for ZXing.Net.Mobile.Forms.ZXingScannerPage (package not served here): there is no
// camera, so the host hands each picture to ScanImage, which decodes it with ZXing.Net's reader
// and raises OnScanResult once when a barcode is found.
using ZXing;

namespace ZXing.Net.Mobile.Forms
{
    public class ZXingScannerPage : Xamarin.Forms.ContentPage
    {
        public delegate void ScanResultDelegate(Result result);

        /// <summary>
        /// Raised on the thread that called ScanImage.
        /// </summary>
        public event ScanResultDelegate OnScanResult;

        /// <summary>
        /// True from the start; pictures handed over while it is false are not decoded.
        /// </summary>
        public bool IsScanning { get; set; } = true;

        readonly BarcodeReaderGeneric _reader = new BarcodeReaderGeneric { AutoRotate = true, Options = { TryHarder = true } };

        /// <summary>
        /// Decodes one picture: pixels row by row, width x height, in the given layout (Gray8 is
        /// one luminance byte per pixel, RGB24 three bytes). Returns the result raised, or null
        /// when not scanning or when no barcode is found.
        /// </summary>
        public Result ScanImage(byte[] pixels, int width, int height, RGBLuminanceSource.BitmapFormat format = RGBLuminanceSource.BitmapFormat.Gray8)
        {
            if (!IsScanning)
            {
                return null;
            }
            var result = _reader.Decode(pixels, width, height, format);
            if (result != null)
            {
                OnScanResult?.Invoke(result);
            }
            return result;
        }
    }
}
