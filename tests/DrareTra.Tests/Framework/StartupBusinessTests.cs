/*
 * Points StartupBusiness at a loopback HttpListener that acts as the studio. The listener answers
 * the single archive request with a chosen status, header and body, and the tests then check the
 * result and the app folder. Files go through the IFileIOSync that TestServices.Register returns,
 * so the tests read and write the same files the download does. Each test uses a new app id, so no
 * test sees another test's folder or saved date file. Scheme and StudioHostName are static, so
 * each DownloadAsync call sets them again before its download starts.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Tortezo.Mobile;
using Xunit;

namespace DrareTra.Tests.Framework
{
    /// <summary>
    /// Downloading the app archive from the studio: 204 keeps the app that is there, 200 replaces
    /// it with the zip's content and keeps the X-tortezo-date sent with it for the next request.
    /// </summary>
    [Collection("Framework")]
    public class StartupBusinessTests
    {
        /// <summary>
        /// Assigned per test, since xUnit builds a new instance of the class for each test.
        /// </summary>
        readonly IFileIOSync _fileIO = TestServices.Register();

        /// <summary>
        /// Builds an in-memory zip with one entry. leaveOpen true keeps the stream usable after the
        /// archive is disposed. The archive must be disposed before ToArray, because the zip's
        /// central directory is written on dispose.
        /// </summary>
        static byte[] Zip(string name, string content)
        {
            var stream = new MemoryStream();
            using (var zip = new ZipArchive(stream, ZipArchiveMode.Create, true))
            using (var writer = new StreamWriter(zip.CreateEntry(name).Open()))
                writer.Write(content);
            return stream.ToArray();
        }

        /// <summary>
        /// Runs one download against a loopback studio that answers with status, header and body;
        /// gives back the request's path and query, and the download's result.
        /// </summary>
        static async Task<(string pathAndQuery, bool result)> DownloadAsync(Guid appId, string outputDir, int status, string date = null, byte[] body = null)
        {
            int port = TestServices.FreePort();
            StartupBusiness.Scheme = "http";
            StartupBusiness.StudioHostName = $"127.0.0.1:{port}";
            using var listener = new HttpListener();
            listener.Prefixes.Add($"http://127.0.0.1:{port}/");
            listener.Start();
            // The download gives its caller back its task while it waits for the studio.
            var started = Task.Factory.StartNew(() => StartupBusiness.DownloadAppAsync(appId, Channel.Beta, 0, false, TimeSpan.FromHours(12), outputDir));
            // The listener has not answered yet at this point. If DownloadAppAsync blocked before
            // returning its task, Wait gives false after ten seconds and the assertion fails
            // instead of hanging.
            Assert.True(started.Wait(TimeSpan.FromSeconds(10)), "the download held its caller until the studio answered");
            // StartNew wraps the returned task, so Result is the download's own task, still
            // pending until the studio answers below.
            var pending = started.Result;
            var context = await listener.GetContextAsync();
            context.Response.StatusCode = status;
            if (date != null)
                context.Response.AddHeader("X-tortezo-date", date);
            if (body != null)
                context.Response.OutputStream.Write(body, 0, body.Length);
            // Closing the response sends it, and the pending download can then finish.
            context.Response.Close();
            return (context.Request.Url.PathAndQuery, await pending);
        }

        [Fact]
        public async Task NoContentKeepsTheAppAlreadyThere()
        {
            var appId = Guid.NewGuid();
            var outputDir = Path.Combine("TortezoMobile", "App-" + appId);
            // This file stands for the app already installed, which a 204 must leave untouched.
            _fileIO.WriteAllText(Path.Combine(outputDir, "app.json"), "{\"Name\":\"kept\"}");

            var (pathAndQuery, result) = await DownloadAsync(appId, outputDir, 204);

            Assert.True(result);
            // Channel.Beta becomes beta, version 0 is requested as last, and with no saved date
            // the query carries date=-1.
            Assert.Equal($"/api/v2/applications/{appId}/archives/beta/last?date=-1", pathAndQuery);
            Assert.Equal("{\"Name\":\"kept\"}", _fileIO.ReadAllText(Path.Combine(outputDir, "app.json")));
        }

        [Fact]
        public async Task AnArchiveReplacesTheAppAndItsDateIsSentNextTime()
        {
            var appId = Guid.NewGuid();
            var outputDir = Path.Combine("TortezoMobile", "App-" + appId);
            // The archive does not contain this file, so its removal shows that the folder is
            // replaced, not merged.
            _fileIO.WriteAllText(Path.Combine(outputDir, "old.json"), "{}");

            var (_, result) = await DownloadAsync(appId, outputDir, 200, "1700000000123", Zip("app.json", "{\"Name\":\"new\"}"));

            Assert.True(result);
            Assert.Equal("{\"Name\":\"new\"}", _fileIO.ReadAllText(Path.Combine(outputDir, "app.json")));
            Assert.False(_fileIO.FileExists(Path.Combine(outputDir, "old.json")));
            // The X-tortezo-date value is saved as JSON in a file named after the app id under
            // Files.AppDirectory.
            var serverDateFile = Path.Combine(Files.AppDirectory, "update_server" + appId + ".date");
            Assert.Equal(1700000000123L, JsonConvert.DeserializeObject<long>(_fileIO.ReadAllText(serverDateFile)));

            // The second download reads the saved date back, so 1700000000123 takes the place of
            // -1 in the query.
            var (nextPathAndQuery, _) = await DownloadAsync(appId, outputDir, 204);
            Assert.EndsWith("/archives/beta/last?date=1700000000123", nextPathAndQuery);
        }

        [Fact]
        public async Task AnyOtherStatusReportsThatNothingWasDownloaded()
        {
            var appId = Guid.NewGuid();
            // 500 is neither 200 nor 204, so the download reports false.
            var (_, result) = await DownloadAsync(appId, Path.Combine("TortezoMobile", "App-" + appId), 500);
            Assert.False(result);
        }
    }
}
