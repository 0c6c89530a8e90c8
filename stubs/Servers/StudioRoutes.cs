// Stand-in for the studio (app builder) archive service that Tortezo.Mobile StartupBusiness.DownloadAppAsync
// calls: GET /api/v2/applications/{appId}/archives/{channel}/{version}?date={long} answers a zip of
// DrareTra.Mobile/App with header X-tortezo-date (newest file time, unix ms), 204 when nothing
// changed since date, 404 while the folder does not exist. Every app id, channel and version gets
// the same folder.
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;

namespace DrareTra.Servers
{
    internal static class StudioRoutes
    {
        public static void Map(WebApplication app, ServerStore store)
        {
            app.MapGet("/api/v2/applications/{appId}/archives/{channel}/{version}", async (HttpContext ctx) =>
            {
                var folder = StandInServers.FindAppFolder();
                if (folder == null || !Directory.Exists(folder))
                {
                    ctx.Response.StatusCode = StatusCodes.Status404NotFound;
                    return;
                }

                long date = -1;
                long.TryParse(ctx.Request.Query["date"], out date);

                var dir = new DirectoryInfo(folder);
                var newest = dir.EnumerateFileSystemInfos("*", SearchOption.AllDirectories)
                    .Select(f => f.LastWriteTimeUtc)
                    .Append(dir.LastWriteTimeUtc)
                    .Max();
                var serverDate = new DateTimeOffset(newest, TimeSpan.Zero).ToUnixTimeMilliseconds();

                if (date >= serverDate)
                {
                    ctx.Response.StatusCode = StatusCodes.Status204NoContent;
                    return;
                }

                byte[] zip;
                using (var ms = new MemoryStream())
                {
                    using (var archive = new ZipArchive(ms, ZipArchiveMode.Create, true))
                    {
                        foreach (var file in dir.EnumerateFiles("*", SearchOption.AllDirectories))
                        {
                            var name = Path.GetRelativePath(dir.FullName, file.FullName).Replace(Path.DirectorySeparatorChar, '/');
                            archive.CreateEntryFromFile(file.FullName, name);
                        }
                    }
                    zip = ms.ToArray();
                }

                ctx.Response.StatusCode = StatusCodes.Status200OK;
                ctx.Response.Headers["X-tortezo-date"] = serverDate.ToString();
                ctx.Response.ContentType = "application/zip";
                await ctx.Response.Body.WriteAsync(zip, 0, zip.Length);
            });
        }
    }
}
