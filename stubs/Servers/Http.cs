// Part of the stand-in servers: reading and writing JSON bodies with Newtonsoft.Json default
// settings (as the app's clients do), and absolute URLs built from the request.
using System;
using System.IO;
using System.Text;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Http;
using Newtonsoft.Json;

namespace DrareTra.Servers
{
    internal static class Http
    {
        public static async Task<string> ReadBody(HttpContext ctx)
        {
            using (var reader = new StreamReader(ctx.Request.Body, Encoding.UTF8))
            {
                return await reader.ReadToEndAsync();
            }
        }

        public static async Task<T> ReadJson<T>(HttpContext ctx)
        {
            return JsonConvert.DeserializeObject<T>(await ReadBody(ctx));
        }

        public static Task WriteJson(HttpContext ctx, object value, int status = 200, JsonSerializerSettings settings = null)
        {
            ctx.Response.StatusCode = status;
            ctx.Response.ContentType = "application/json; charset=utf-8";
            return ctx.Response.WriteAsync(JsonConvert.SerializeObject(value, settings));
        }

        /// <summary>
        /// "scheme://host:port" of the request.
        /// </summary>
        public static string BaseUrl(HttpContext ctx)
        {
            return ctx.Request.Scheme + "://" + ctx.Request.Host.Value;
        }

        /// <summary>
        /// A path on this server ("/files/...") made absolute; anything else as it is.
        /// </summary>
        public static string Absolu(string baseUrl, string path)
        {
            if (string.IsNullOrEmpty(path) || !path.StartsWith("/"))
                return path;
            return baseUrl + path;
        }

        /// <summary>
        /// Deep copy through JSON, so replies never share objects with the store.
        /// </summary>
        public static T Copie<T>(T value)
        {
            if (value == null)
                return default(T);
            return JsonConvert.DeserializeObject<T>(JsonConvert.SerializeObject(value));
        }
    }
}
