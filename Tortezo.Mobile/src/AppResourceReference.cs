/*
 * Turns an app resource URI into a local file path and, when that file exists, into an image
 * source. ToImageSource returns null for a missing file, and ToImageSourceAsync runs the same
 * check on the thread pool.
 */
using System;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Tortezo.Mobile
{
    public class AppResourceReference
    {
        public string Uri { get; set; }

        public string GetPath()
        {
            return Services.Files.AppResourceFilePath(Uri);
        }

        public Task<ImageSource> ToImageSourceAsync()
        {
            return Task.Run(() => {
                return ToImageSource();
            });
        }
        public ImageSource ToImageSource()
        {
            ImageSource imageSource = null;
            var path = GetPath();
            if (Services.FileIOSync.FileExists(path))
            {
                imageSource = ImageSource.FromFile(path);
            }
            return imageSource;
        }
    }
}
