/*
 * Android image helpers built on Bitmap: reading an image file's dimensions, shrinking encoded
 * image bytes to fit a box, tinting a Xamarin.Forms image and making a video thumbnail. Tinting
 * converts the ImageSource to a Bitmap by blocking on its handler, paints it through a colour
 * filter and wraps the result back up as a PNG stream source.
 */
using System;
using System.IO;
using Android.Graphics;
using Android.Media;
using Android.Provider;
using Xamarin.Forms;
using System.Threading.Tasks;
using Xamarin.Forms.Platform.Android;
using static Android.Graphics.Bitmap;

namespace Tortezo.Mobile.Droid
{
    public class ImageService : IImageService
    {
        public Size GetImageSize(string filePath)
        {
            BitmapFactory.Options options = new BitmapFactory.Options();
            // Bounds-only decoding fills OutWidth and OutHeight without allocating pixels.
            options.InJustDecodeBounds = true;
            BitmapFactory.DecodeFile(Services.FileIOSync.GetCompletePath(filePath), options);
            return new Size(options.OutWidth, options.OutHeight);
        }

        public byte[] ResizeImage(byte[] imageData, double maxWidth, double maxHeight)
        {
            var originalImage = BitmapFactory.DecodeByteArray(imageData, 0, imageData.Length);
            double width = originalImage.Width;
            double height = originalImage.Height;
            double newWidth, newHeight;

            // The aspect ratios decide which side limits the size: with an 800×600 box (ratio
            // 1.33), a 1600×900 image (1.78) becomes 800×450, and a 900×1200 image (0.75) becomes
            // 450×600.
            double maxRatio = maxWidth / maxHeight;
            double ratio = width / height;
            // see if both sizes are not too large
            if (maxRatio <= ratio)
            {
                if (width > maxWidth)
                {
                    // resize basing on width
                    newWidth = maxWidth;
                    newHeight = maxWidth / ratio;
                }
                else
                {
                    // An image that already fits returns the input bytes unchanged, without
                    // re-encoding.
                    return imageData;
                }


            }
            else
            {
                if (height > maxHeight)
                {
                    // resize basing on height
                    newHeight = maxHeight;
                    newWidth = maxHeight * ratio;
                }
                else
                {
                    return imageData;
                }
            }

			// resize bitmap

			Bitmap resizedImage = Bitmap.CreateScaledBitmap(originalImage, (int)newWidth, (int)newHeight, false);
			using (MemoryStream output = new MemoryStream())
			{
				// Resized output is always JPEG at quality 100, whatever the input format, and its
				// sizes are truncated to whole pixels.
				resizedImage.Compress(CompressFormat.Jpeg, 100, output);
				imageData = output.ToArray();
			}

			originalImage.Recycle();
			originalImage = null;
			resizedImage.Recycle();
			resizedImage = null;

			return imageData;
        }

		public ImageSource TintImage(ImageSource imageSource, Xamarin.Forms.Color tintColor)
		{
			return BitmapToImageSource(TintBitmap(ImageSourceToBitmap(imageSource), tintColor.ToAndroid()));
		}

		public static ImageSource BitmapToImageSource(Bitmap bitmap)
		{
            return ImageSource.FromStream(() =>
            {
                MemoryStream ms = new MemoryStream();
                bitmap.Compress(Android.Graphics.Bitmap.CompressFormat.Png, 100, ms);
                // Each time Forms calls the factory, a fresh PNG stream is encoded from the bitmap
                // and rewound so reading starts at the first byte; the bitmap must not be recycled
                // while the source may still load.
                ms.Seek(0, System.IO.SeekOrigin.Begin);
                return ms;
            });
		}

		public static Bitmap ImageSourceToBitmap(ImageSource source)
		{
			var t = Task.Run(async () =>
			{
				return await source.GetHandler().LoadImageAsync(source, Forms.Context, new System.Threading.CancellationToken());
			});
			// The calling thread blocks until the platform handler has loaded the bitmap.
			t.Wait();
			return t.Result;
		}

		public static Bitmap TintBitmap(Bitmap bitmap, Android.Graphics.Color color)
		{
			Paint paint = new Paint();
			// SrcIn keeps each pixel's alpha and replaces its colour, giving a silhouette in the
			// tint colour on a new ARGB_8888 bitmap of the same size.
			paint.SetColorFilter(new PorterDuffColorFilter(color, PorterDuff.Mode.SrcIn));
			Bitmap bitmapResult = Bitmap.CreateBitmap(bitmap.Width, bitmap.Height, Bitmap.Config.Argb8888);
			Canvas canvasResult = new Canvas(bitmapResult);
			canvasResult.DrawBitmap(bitmap, 0, 0, paint);
			return bitmapResult;
		}

        public byte[] GetVideoThumb(string path)
        {
            // The thumbnail uses the mini size and is re-encoded as JPEG at quality 100. A video
            // with no frame to show gives null.
            Bitmap bitmap = ThumbnailUtils.CreateVideoThumbnail(path, ThumbnailKind.MiniKind);
            if (bitmap == null)
                return null;
            byte[] data;
            using (MemoryStream stream = new System.IO.MemoryStream()) {
                bitmap.Compress(Android.Graphics.Bitmap.CompressFormat.Jpeg, 100, stream);
                data = stream.ToArray();
            }
            return data;
        }
    }
}
