/*
 * Converts Xamarin.Forms ImageSources into Android bitmaps and drawables by picking the platform
 * loader for the source's kind and waiting for it synchronously.
 */
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

namespace Tortezo.Mobile
{
    public static class ImageSourceExtensions
    {
        /// <summary>
        /// Uri, file and stream sources each get their matching handler; any other ImageSource type
        /// yields null, and the conversions below then throw.
        /// </summary>
        public static IImageSourceHandler GetHandler(this ImageSource source)
        {
            IImageSourceHandler returnValue = null;
            if (source is UriImageSource)
            {
                returnValue = new ImageLoaderSourceHandler();
            }
            else if (source is FileImageSource)
            {
                returnValue = new FileImageSourceHandler();
            }
            else if (source is StreamImageSource)
            {
                returnValue = new StreamImagesourceHandler();
            }
            return returnValue;
        }

        public static Bitmap ToBitmap(this ImageSource source, Context context)
        {
            var task = source.GetHandler().LoadImageAsync(source, context);
            // Blocks the calling thread until the load finishes; a failed load surfaces as an
            // exception from Result.
            return task.Result;
        }

        public static Drawable ToDrawable(this ImageSource source, Context context)
        {
            var bitmap = source.ToBitmap(context);
            var drawable = new BitmapDrawable(context.Resources, bitmap);
            // Bounds match the bitmap's own pixel size.
            drawable.SetBounds(0, 0, bitmap.Width, bitmap.Height);
            return drawable;
        }

        public static Drawable ToDrawable(this ImageSource source, Context context, int width, int height)
        {
            var bitmap = source.ToBitmap(context);
            var drawable = new BitmapDrawable(context.Resources, bitmap);
            // Bounds take the requested size instead of the bitmap's own.
            drawable.SetBounds(0, 0, width, height);
            return drawable;
        }
    }
}
