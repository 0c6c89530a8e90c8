using System;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using DrareTra.Mobile;
using DrareTra.Servers;
using DrareTra.Tests.Framework;
using Tortezo.Authentication;
using Tortezo.Mobile;
using Tortezo.Mobile.Auth;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace DrareTra.Tests.App
{
    /// <summary>
    /// What the app tests share: the framework's test services, a main thread that runs queued
    /// work at once, and one stand-in server that the app's addresses point at. The server is
    /// started once per run because VMSorties keeps the web client of its first use.
    /// </summary>
    public static class AppTestServer
    {
        static readonly object _lock = new object();
        static RunningServers _servers;

        public static RunningServers Start()
        {
            lock (_lock)
            {
                TestServices.Register();
                Device.PlatformServices = new InlinePlatformServices();
                if (_servers == null)
                {
                    _servers = StandInServers.Start();
                    WS.Scheme = _servers.Scheme;
                    WS.Hostname = _servers.HostName;
                    TortezoMobileAuth.Init(DrareTra.Mobile.App.AuthDirectoryId, _servers.Scheme, _servers.HostName);
                }
                return _servers;
            }
        }

        /// <summary>
        /// A new account of the sign-in service, through the app's own client; the result holds
        /// its session.
        /// </summary>
        public static LoginResult Register(string firstName)
        {
            Start();
            var result = TortezoMobileAuth.Client.Register(new RegisterParams
            {
                DirectoryId = TortezoMobileAuth.DirectoryId,
                Email = firstName.ToLowerInvariant() + "." + Guid.NewGuid().ToString("N") + "@test.example",
                Password = "secret " + firstName,
                FirstName = firstName,
                LastName = "Test"
            });
            Xunit.Assert.True(result.IsSuccess);
            return result;
        }
    }

    /// <summary>
    /// Xamarin.Forms' platform for tests: the calling thread is the main thread, so work posted
    /// to it runs at once. Nothing is drawn.
    /// </summary>
    public class InlinePlatformServices : IPlatformServices
    {
        public bool IsInvokeRequired => false;

        public OSAppTheme RequestedTheme => OSAppTheme.Unspecified;

        public string RuntimePlatform => Device.Android;

        public void BeginInvokeOnMainThread(System.Action action) => action();

        public Ticker CreateTicker() => throw new NotSupportedException();

        public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();

        public string GetHash(string input) => input.GetHashCode().ToString();

        public string GetMD5Hash(string input) => GetHash(input);

        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes) => 14;

        public Color GetNamedColor(string name) => Color.Default;

        public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => throw new NotSupportedException();

        public IIsolatedStorageFile GetUserStoreForApplication() => throw new NotSupportedException();

        public void OpenUriAction(Uri uri) => throw new NotSupportedException();

        public void StartTimer(TimeSpan interval, Func<bool> callback) => throw new NotSupportedException();

        public void QuitApplication() => throw new NotSupportedException();

        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) => new SizeRequest();
    }
}
