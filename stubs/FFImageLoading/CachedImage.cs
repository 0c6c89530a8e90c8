// Stand-in for FFImageLoading.Forms.CachedImage (package not served here): a plain Xamarin.Forms
// Image; the framework caches downloaded images itself (Files.CachedImageSource).
namespace FFImageLoading.Forms
{
    public class CachedImage : Xamarin.Forms.Image
    {
    }
}
