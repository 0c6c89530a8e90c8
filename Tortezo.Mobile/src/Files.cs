using System;
using System.Linq;
using System.Net.Http;
using System.IO;

using Xamarin.Forms;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

using Tortezo.Mobile.Components;

namespace Tortezo.Mobile
{
    public class Files
    {
        public static string BaseResilientDirectory = "TortezoMobileResilient";

        //Directory in the documents directory storing all the data of TortezoMobile (see TortezoMobile.DocumentsDirectory)
        public static string BaseDirectory = "TortezoMobile";
        /// <summary>
        /// These fields are built from BaseDirectory once, in declaration order, when the class is
        /// first used, so assigning BaseDirectory later does not move them.
        /// </summary>
        public static string AppDirectory = Path.Combine(BaseDirectory, "App");
        public static string AppJsonFile = Path.Combine(AppDirectory, "app.json");
        public static string AppResourcesDirectory = Path.Combine(AppDirectory, "Resources");
        public static string AppResourcesi18nFile = Path.Combine(AppResourcesDirectory, "translations.i18n");
        public static string CacheDirectory = Path.Combine(BaseDirectory, "Cache");
        public static string AggregatorCacheDirectory = Path.Combine(BaseDirectory, "AggregatorCache");
        public static string TempDirectory = Path.Combine(BaseDirectory, "Temp");

        public static string i18nLanguageFile = "i18n.lang";

        public string NewTempFile(string ext = ".tmp")
        {
            // A new GUID for each call keeps temp file names from colliding.
            string file = Path.Combine(TempDirectory, Guid.NewGuid().ToString() + ext);
            return Services.FileIOSync.GetCompletePath(file);
        }

        public bool IsAppResource(string uri)
        {
            return uri != null && uri.StartsWith("tortezo://app_resources/");
        }
        public string AppResourceFileUri(string uri)
        {
            return "file://" + AppResourceFilePath(uri);
        }
         
        public string AppResourceFilePath(string uri)
        {
            EnsureIsAppResource(uri);

            string file = uri.Replace("tortezo://app_resources/", "");
            return Services.FileIOSync.GetCompletePath(Path.Combine(AppResourcesDirectory, file));
        }
         
        public void EnsureIsAppResource(string uri)
        {
            if (!IsAppResource(uri))
            {
                throw new Exception(uri + " is not an AppResource");
            }
        }


        public bool IsFileCached(string url)
        {
            string cachePath = CachePathFromUrl(url);
            return Services.FileIOSync.FileExists(cachePath);
        }

        public bool IsDirectoryCached(string url)
        {
            string cachePath = CachePathFromUrl(url);
            return Services.FileIOSync.DirectoryExists(cachePath);
        }

        public string CachePathFromUrl(string url)
        {
            string extension = Path.GetExtension(url);
            // Path.GetExtension keeps any query string, so "photo.jpg?v=2" yields ".jpg?v=2",
            // which is trimmed here to ".jpg".
            if (extension.Contains('?')) //Query string
            {
                extension = extension.Split('?')[0];
            }

            // The name is the hash of the full URL, query included, with "//Data" collapsed to
            // "/Data" so both spellings share one cache file; only the extension stays readable.
            var sha = Services.Cryptography.Hash(url.Replace("//Data","/Data"));
            string cacheFile = sha + extension;

            return Path.Combine(CacheDirectory, cacheFile);

        }

        public string CacheUriFromUrl(string url)
        {
            string cacheUri = null;

            if (IsFileCached(url))
            {
                string path = CachePathFromUrl(url);
                cacheUri = "file://" + Services.FileIOSync.GetCompletePath(path);
            }
            else
            {
                // When the URL is not cached, the remote URL itself is returned, so callers always
                // get something to load.
                cacheUri = url;
            }

            return cacheUri;
        }

        public ImageSource CachedImageSource(string url)
        {
            ImageSource source = null;

            // Order of preference: downloaded cache, then the app resource file if it exists, else
            // the URL string through ImageSource's implicit conversion from string.
            if (IsFileCached(url))
            {
                source = ImageSource.FromFile(Services.FileIOSync.GetCompletePath(CachePathFromUrl(url)));
            }
            else
            {
                if (IsAppResource(url))
                {
                    string filePath = AppResourceFilePath(url);
                    if (Services.FileIOSync.FileExists(filePath))
                    {
                        source = ImageSource.FromFile(filePath);
                    }
                    else
                    {
                        source = url;
                    }
                }
                else
                {

                    source = url;

                }

            }
            return source;
        }
    }
}
