using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Tortezo.Mobile;
using Xunit;

namespace DrareTra.Tests.Framework
{
    /// <summary>
    /// The framework keeps its services and registries in statics, so its tests run one at a time.
    /// </summary>
    [CollectionDefinition("Framework", DisableParallelization = true)]
    public class FrameworkCollection
    {
    }

    /// <summary>
    /// Registers once per test run the phone's own file storage (in a temporary folder), logger
    /// and hash, which the framework needs off a phone too.
    /// </summary>
    public static class TestServices
    {
        static readonly object _lock = new object();
        static IFileIOSync _fileIO;

        /// <summary>
        /// Registers the services on the first call and returns the file storage.
        /// </summary>
        public static IFileIOSync Register()
        {
            lock (_lock)
            {
                if (_fileIO == null)
                {
                    Tortezo.Mobile.Droid.FileIOSync.BaseFolder = Path.Combine(Path.GetTempPath(), "DrareTra.Tests", Guid.NewGuid().ToString());
                    _fileIO = new Tortezo.Mobile.Droid.FileIOSync();
                    Services.RegisterService(typeof(IFileIOSync), _fileIO);
                    Services.RegisterService(typeof(ILogger), new Tortezo.Mobile.Droid.Logger());
                    Services.RegisterService(typeof(ICryptography), new Tortezo.Mobile.Droid.Cryptography());
                }
                return _fileIO;
            }
        }

        /// <summary>
        /// A free port on the loopback address.
        /// </summary>
        public static int FreePort()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }
    }
}
