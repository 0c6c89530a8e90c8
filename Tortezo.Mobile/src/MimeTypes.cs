/*
 * Looks up a MIME type for a file extension in a fixed table of common web, text, image, font,
 * audio, video and archive types.
 */
using System.Collections.Generic;

namespace Tortezo.Mobile
{
    /// <summary>
    /// MIME type of a file extension, with or without its dot; unknown extensions give
    /// "application/octet-stream".
    /// </summary>
    public static class MimeTypes
    {
        /// <summary>
        /// Keys are lowercase and have no dot, which matches the key that GetMimeType builds.
        /// </summary>
        static readonly Dictionary<string, string> _types = new Dictionary<string, string>
        {
            { "html", "text/html" },
            { "htm", "text/html" },
            { "css", "text/css" },
            { "js", "application/javascript" },
            { "json", "application/json" },
            { "txt", "text/plain" },
            { "xml", "text/xml" },
            { "kml", "application/vnd.google-earth.kml+xml" },
            { "png", "image/png" },
            { "jpg", "image/jpeg" },
            { "jpeg", "image/jpeg" },
            { "gif", "image/gif" },
            { "svg", "image/svg+xml" },
            { "ttf", "font/ttf" },
            { "otf", "font/otf" },
            { "woff", "font/woff" },
            { "mp3", "audio/mpeg" },
            { "mp4", "video/mp4" },
            { "pdf", "application/pdf" },
            { "zip", "application/zip" },
        };

        public static string GetMimeType(string extension)
        {
            string type;
            // Null becomes an empty key, all leading dots are removed and case is folded, so
            // ".PNG" and "png" both give image/png. A whole name such as "photo.png" keeps its
            // inner dot, is not found and gives the fallback.
            var key = (extension ?? "").TrimStart('.').ToLowerInvariant();
            return _types.TryGetValue(key, out type) ? type : "application/octet-stream";
        }
    }
}
