// Stand-in for every server the app talks to: the studio (app archive), the sign-in service, the
// app backend, push registration (EPNS), the aggregator and plain files. One ASP.NET Core program
// on 127.0.0.1, all routes on one host:port, state in memory (ServerStore). Started in-process by
// StandInServers.Start / StartAsync, or on its own with
// `dotnet run --project stubs/Servers -- --urls http://127.0.0.1:5080`.
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Hosting.Server;
using Microsoft.AspNetCore.Hosting.Server.Features;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;

namespace DrareTra.Servers
{
    public static class StandInServers
    {
        /// <summary>
        /// Address used by Main when neither --urls nor ASPNETCORE_URLS gives one.
        /// </summary>
        public const string DefaultUrl = "http://127.0.0.1:5080";

        /// <summary>
        /// Folder the studio zips (the app archive content). Null: DrareTra.Mobile/App found by
        /// walking up from the current directory, then from AppContext.BaseDirectory.
        /// </summary>
        public static string AppFolder { get; set; }

        /// <summary>
        /// Catalogue data file (tyres, practices, guides, updates, ...). Null: the catalogue.json
        /// embedded in this assembly.
        /// </summary>
        public static string CatalogueFile { get; set; }

        /// <summary>
        /// State of the server started last (in-process); each start gets a fresh store.
        /// </summary>
        public static ServerStore Store { get; private set; }

        /// <summary>
        /// Starts the whole program on url ("http://127.0.0.1:0" = a free loopback port) and
        /// returns once it listens. Logs nothing (the host's console stays its own).
        /// </summary>
        public static async Task<RunningServers> StartAsync(string url = "http://127.0.0.1:0")
        {
            var builder = WebApplication.CreateBuilder(new WebApplicationOptions
            {
                Args = new string[0],
                ContentRootPath = AppContext.BaseDirectory
            });
            builder.Logging.ClearProviders();
            builder.Services.AddSingleton<IHostLifetime, HoteLifetime>();
            builder.WebHost.UseUrls(url);
            var store = new ServerStore(Catalogue.Load(CatalogueFile));
            var app = Build(builder, store);
            await app.StartAsync();

            var address = app.Services.GetRequiredService<IServer>().Features.Get<IServerAddressesFeature>().Addresses.First();
            Store = store;
            return new RunningServers(app, store, address.Replace("localhost", "127.0.0.1").TrimEnd('/'));
        }

        /// <summary>
        /// Blocking form of StartAsync.
        /// </summary>
        public static RunningServers Start(string url = "http://127.0.0.1:0")
        {
            return StartAsync(url).GetAwaiter().GetResult();
        }

        public static int Main(string[] args)
        {
            var builder = WebApplication.CreateBuilder(args);
            builder.Logging.SetMinimumLevel(LogLevel.Warning);
            builder.Logging.AddFilter("Microsoft.Hosting.Lifetime", LogLevel.Information);
            if (string.IsNullOrEmpty(builder.Configuration["urls"]))
            {
                builder.WebHost.UseUrls(DefaultUrl);
            }
            var store = new ServerStore(Catalogue.Load(CatalogueFile));
            Store = store;
            var app = Build(builder, store);
            app.Run();
            return 0;
        }

        private static WebApplication Build(WebApplicationBuilder builder, ServerStore store)
        {
            builder.Services.AddSingleton(store);
            var app = builder.Build();
            StudioRoutes.Map(app, store);
            AuthRoutes.Map(app, store);
            BackendRoutes.Map(app, store);
            PushRoutes.Map(app, store);
            AggregatorRoutes.Map(app, store);
            FilesRoutes.Map(app, store);
            return app;
        }

        /// <summary>
        /// AppFolder, or DrareTra.Mobile/App under the first parent folder that has it; null
        /// when no such folder is found.
        /// </summary>
        public static string FindAppFolder()
        {
            if (!string.IsNullOrEmpty(AppFolder))
                return AppFolder;

            foreach (var start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
            {
                var dir = new DirectoryInfo(start);
                while (dir != null)
                {
                    if (Directory.Exists(Path.Combine(dir.FullName, "DrareTra.Mobile")))
                        return Path.Combine(dir.FullName, "DrareTra.Mobile", "App");
                    dir = dir.Parent;
                }
            }
            return null;
        }
    }

    /// <summary>
    /// In-process lifetime: leaves Ctrl+C and SIGTERM to the host program (the console lifetime
    /// would catch them and keep the process alive).
    /// </summary>
    internal sealed class HoteLifetime : IHostLifetime
    {
        public Task WaitForStartAsync(System.Threading.CancellationToken cancellationToken)
        {
            return Task.CompletedTask;
        }

        public Task StopAsync(System.Threading.CancellationToken cancellationToken)
        {
            return Task.CompletedTask;
        }
    }

    /// <summary>
    /// A started program: its base URL (e.g. "http://127.0.0.1:41234"), its state, and a way to
    /// stop it.
    /// </summary>
    public sealed class RunningServers : IDisposable, IAsyncDisposable
    {
        private readonly WebApplication _app;

        internal RunningServers(WebApplication app, ServerStore store, string baseUrl)
        {
            _app = app;
            Store = store;
            BaseUrl = baseUrl;
        }

        /// <summary>
        /// "http://127.0.0.1:PORT", no trailing slash.
        /// </summary>
        public string BaseUrl { get; }

        /// <summary>
        /// "127.0.0.1:PORT": what the app's host-name settings take (scheme "http").
        /// </summary>
        public string HostName => new Uri(BaseUrl).Authority;

        public string Scheme => new Uri(BaseUrl).Scheme;

        public ServerStore Store { get; }

        public Task StopAsync()
        {
            return _app.StopAsync();
        }

        public async ValueTask DisposeAsync()
        {
            await _app.StopAsync();
            await _app.DisposeAsync();
        }

        public void Dispose()
        {
            DisposeAsync().AsTask().GetAwaiter().GetResult();
        }
    }
}
