/*
 * Image helpers: resize raw image bytes, tint an ImageSource, read an image file's size, and
 * produce thumbnail bytes for a video.
 */
using Xamarin.Forms;

namespace Tortezo.Mobile
{
    public interface IImageService
    {
        byte[] ResizeImage(byte[] imageData, double width, double height);

        ImageSource TintImage(ImageSource imageSource, Color tintColor);

        Size GetImageSize(string filePath);

        byte[] GetVideoThumb(string path);
    }
}
