using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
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
    /// Registers once per test run the small services the framework needs off a phone: file
    /// storage in a temporary folder, a logger and a hash.
    /// </summary>
    public static class TestServices
    {
        static readonly object _lock = new object();
        static TestFileIOSync _fileIO;

        /// <summary>
        /// Registers the services on the first call and returns the file storage.
        /// </summary>
        public static TestFileIOSync Register()
        {
            lock (_lock)
            {
                if (_fileIO == null)
                {
                    _fileIO = new TestFileIOSync(Path.Combine(Path.GetTempPath(), "DrareTra.Tests", Guid.NewGuid().ToString()));
                    Services.RegisterService(typeof(IFileIOSync), _fileIO);
                    Services.RegisterService(typeof(ILogger), new TestLogger());
                    Services.RegisterService(typeof(ICryptography), new TestCryptography());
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

    public class TestLogger : ILogger
    {
        public List<string> Messages { get; } = new List<string>();

        public void Log(LogLevel level, string message)
        {
            lock (Messages)
            {
                Messages.Add(level + " " + message);
            }
        }
    }

    public class TestCryptography : ICryptography
    {
        public string Hash(string text)
        {
            using (var sha = SHA1.Create())
            {
                return string.Concat(sha.ComputeHash(Encoding.UTF8.GetBytes(text)).Select(b => b.ToString("x2")));
            }
        }

        public string Encrypt(string text, string password) => throw new NotSupportedException();

        public string Decrypt(string text, string password) => throw new NotSupportedException();
    }

    /// <summary>
    /// IFileIOSync over a folder: relative paths are taken from Root, as the phone takes them
    /// from its documents folder.
    /// </summary>
    public class TestFileIOSync : IFileIOSync
    {
        public string Root { get; }

        public TestFileIOSync(string root)
        {
            Root = root;
            Directory.CreateDirectory(root);
        }

        public string GetCompletePath(string path) => Path.IsPathRooted(path) ? path : Path.Combine(Root, path);

        string ForWriting(string path)
        {
            var full = GetCompletePath(path);
            Directory.CreateDirectory(Path.GetDirectoryName(full));
            return full;
        }

        public void WriteAllText(string path, string contents) => File.WriteAllText(ForWriting(path), contents);
        public void WriteAllBytes(string path, byte[] bytes) => File.WriteAllBytes(ForWriting(path), bytes);
        public string ReadAllText(string path) => File.ReadAllText(GetCompletePath(path));
        public byte[] ReadAllBytes(string path) => File.ReadAllBytes(GetCompletePath(path));
        public void DeleteFile(string path) => File.Delete(GetCompletePath(path));
        public void DeleteDirectory(string path, bool recursive) => Directory.Delete(GetCompletePath(path), recursive);
        public bool FileExists(string path) => File.Exists(GetCompletePath(path));
        public bool DirectoryExists(string path) => Directory.Exists(GetCompletePath(path));
        public void ExtractZip(string zipPath, string dest)
        {
            Directory.CreateDirectory(GetCompletePath(dest));
            ZipFile.ExtractToDirectory(GetCompletePath(zipPath), GetCompletePath(dest));
        }

        public void ZipFolder(string dirPath, string archivePath) => ZipFile.CreateFromDirectory(GetCompletePath(dirPath), ForWriting(archivePath));
        public void CreateDirectory(string path) => Directory.CreateDirectory(GetCompletePath(path));
        public void Dump() { }
        public List<string> EnumerateFiles(string dirPath) => Directory.EnumerateFiles(GetCompletePath(dirPath)).ToList();

        public Tortezo.Mobile.FileInfo GetFileInfo(string path)
        {
            var info = new System.IO.FileInfo(path);
            return new Tortezo.Mobile.FileInfo { Name = info.Name, Size = info.Length, CreationTimeUtc = info.CreationTimeUtc };
        }
    }
}
