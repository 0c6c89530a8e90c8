using System;
using System.IO;
using System.IO.Compression;
using Tortezo.Mobile.Droid;
using Xunit;

namespace DrareTra.Tests.Android
{
    /// <summary>
    /// FileIOSync, the phone's file storage, unpacks the app archive without letting an entry out
    /// of its destination folder. Only absolute paths are used, so nothing lands in the documents
    /// folder of the machine running the tests.
    /// </summary>
    public class StorageTests : IDisposable
    {
        readonly string _root = Path.Combine(Path.GetTempPath(), "DrareTra.Tests", "Android-" + Guid.NewGuid().ToString("N"));

        public StorageTests()
        {
            Directory.CreateDirectory(_root);
        }

        public void Dispose()
        {
            Directory.Delete(_root, true);
        }

        string At(string relative) => Path.Combine(_root, relative);

        /// <summary>
        /// "..\" is read as "../"; "out2" only starts like "out".
        /// </summary>
        [Theory]
        [InlineData("..\\evil.txt", "evil.txt")]
        [InlineData("../out2/evil.txt", "out2/evil.txt")]
        public void ExtractZipRefusesAnEntryOutsideTheDestination(string entryName, string outside)
        {
            var zip = At("slip.zip");
            using (var archive = ZipFile.Open(zip, ZipArchiveMode.Create))
                foreach (var name in new[] { "first.txt", entryName })
                    using (var writer = new StreamWriter(archive.CreateEntry(name).Open()))
                        writer.Write(name);
            var dest = At("out");

            Assert.Throws<IOException>(() => new FileIOSync().ExtractZip(zip, dest));

            Assert.False(File.Exists(At(outside)));
            // Entries before the refused one stay on disk.
            Assert.True(File.Exists(Path.Combine(dest, "first.txt")));
        }

        /// <summary>
        /// Once unpacked, the archive is closed: it can be opened for writing alone at once.
        /// </summary>
        [Fact]
        public void ExtractZipClosesTheArchive()
        {
            var zip = At("app.zip");
            using (var archive = ZipFile.Open(zip, ZipArchiveMode.Create))
                using (var writer = new StreamWriter(archive.CreateEntry("app.json").Open()))
                    writer.Write("{}");

            new FileIOSync().ExtractZip(zip, At("out"));

            using (File.Open(zip, FileMode.Open, FileAccess.ReadWrite, FileShare.None))
                Assert.True(File.Exists(At("out/app.json")));
        }
    }
}
