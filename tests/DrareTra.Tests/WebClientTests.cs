/*
 * Exercises how the web client builds requests and reads replies, using a real HTTP listener on a
 * free loopback port. CallAsync starts the client call and serves exactly one request with a fixed
 * status and body. It then returns what was sent together with what the client made of the reply.
 */
using System;
using System.IO;
using System.Net;
using System.Threading.Tasks;
using DrareTra.Web.Client;
using Newtonsoft.Json.Linq;
using Tortezo.Authentication;
using Xunit;

namespace DrareTra.Tests
{
    public class WebClientTests
    {
        // One request answered by a loopback listener; gives back the path and the JSON body it got.
        private static async Task<(string path, JObject body, T result)> CallAsync<T>(int status, string reply, Func<GarsatraWebClient, Task<T>> call)
        {
            int port = Framework.TestServices.FreePort();
            using var listener = new HttpListener();
            listener.Prefixes.Add($"http://127.0.0.1:{port}/");
            listener.Start();
            // The call is started but not awaited, because the request must be in flight before
            // the listener waits for it; otherwise neither side could proceed.
            var pending = call(new GarsatraWebClient("http", $"127.0.0.1:{port}"));
            var context = await listener.GetContextAsync();
            string body = new StreamReader(context.Request.InputStream).ReadToEnd();
            context.Response.StatusCode = status;
            // Disposing the writer closes the response stream, which ends the response so the
            // pending call can complete.
            using (var writer = new StreamWriter(context.Response.OutputStream)) writer.Write(reply);
            return (context.Request.Url.AbsolutePath, JObject.Parse(body), await pending);
        }

        [Fact]
        public async Task DeleteVeloPostsItsParamsAndReadsTheReplyWhateverTheStatus()
        {
            var veloId = Guid.NewGuid();
            var (path, body, result) = await CallAsync(500, "{\"IsSuccess\":false,\"Error\":{\"Code\":2,\"Message\":\"no bike\"}}",
                c => c.DeleteVelo(new DeleteVeloParams { VeloId = veloId, AccessParams = new AccessParams { Token = "t1" } }));

            Assert.Equal("/api/velos/delete", path);
            Assert.Equal(veloId, body["VeloId"].ToObject<Guid>());
            Assert.Equal("t1", (string)body["AccessParams"]["Token"]);
            Assert.False(result.IsSuccess);
            Assert.Equal(ExceptionCode.VeloDoesNotExist, result.Error.Code);
        }

        [Fact]
        public async Task CreateVeloThrowsOnAFailureWithoutError()
        {
            // xUnit's ThrowsAsync matches the exact type, so a subclass of Exception would fail
            // this test.
            await Assert.ThrowsAsync<Exception>(() => CallAsync(200, "{\"IsSuccess\":false}", c => c.CreateVelo(new CreateVeloParams())));
        }
    }
}
