using System;
using System.IO;
using System.IO.Compression;
using System.Text;
using Tortezo.Mobile.Droid;
using Xunit;

namespace DrareTra.Tests.Android
{
    /// <summary>
    /// FileIOSync, the phone's file storage: where a path leads, and how an archive is unpacked
    /// without letting an entry out of its destination folder. Only absolute paths are written, so
    /// nothing lands in the documents folder of the machine running the tests.
    /// </summary>
    public class StorageTests : IDisposable
    {
        readonly string _root = Path.Combine(Path.GetTempPath(), "DrareTra.Tests", "Android-" + Guid.NewGuid().ToString("N"));
        readonly FileIOSync _files = new FileIOSync();

        public StorageTests()
        {
            Directory.CreateDirectory(_root);
        }

        public void Dispose()
        {
            Directory.Delete(_root, true);
        }

        string At(string relative) => Path.Combine(_root, relative);

        static void MakeZip(string zipPath, params (string name, string content)[] entries)
        {
            using (var zip = ZipFile.Open(zipPath, ZipArchiveMode.Create))
            {
                foreach (var (name, content) in entries)
                {
                    var entry = zip.CreateEntry(name);
                    if (content != null)
                    {
                        using (var writer = new StreamWriter(entry.Open()))
                            writer.Write(content);
                    }
                }
            }
        }

        #region Paths

        [Fact]
        public void AnAbsolutePathIsKeptAsItIs()
        {
            Assert.Equal("/data/app/x.json", _files.GetCompletePath("/data/app/x.json"));
        }

        [Fact]
        public void ARelativePathLeadsIntoTheDocumentsFolder()
        {
            var documents = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
            Assert.Equal(Path.Combine(documents, "App/app.json"), _files.GetCompletePath("App/app.json"));
        }

        [Fact]
        public void TextIsWrittenAndReadAsUtf8()
        {
            var path = At("c.txt");
            _files.WriteAllText(path, "Sortie à vélo");

            Assert.Equal("Sortie à vélo", _files.ReadAllText(path));
            Assert.Equal("Sortie à vélo", File.ReadAllText(path, Encoding.UTF8));
        }

        [Fact]
        public void BytesComeBackAsWrittenAndDeleteRemovesThem()
        {
            _files.CreateDirectory(At("d"));
            var path = At("d/photo.jpg");
            _files.WriteAllBytes(path, new byte[] { 1, 2, 3 });
            Assert.True(_files.FileExists(path));
            Assert.Equal(new byte[] { 1, 2, 3 }, _files.ReadAllBytes(path));

            _files.DeleteFile(path);
            Assert.False(_files.FileExists(path));
            _files.DeleteDirectory(At("d"), true);
            Assert.False(_files.DirectoryExists(At("d")));
        }

        [Fact]
        public void EnumerateFilesListsTheTopLevelFilesOnly()
        {
            _files.CreateDirectory(At("list/sub"));
            _files.WriteAllText(At("list/one.txt"), "1");
            _files.WriteAllText(At("list/sub/two.txt"), "2");

            Assert.Equal(new[] { At("list/one.txt") }, _files.EnumerateFiles(At("list")));
        }

        [Fact]
        public void FileInfoGivesNameAndSize()
        {
            _files.WriteAllBytes(At("f.bin"), new byte[10]);

            var info = _files.GetFileInfo(At("f.bin"));

            Assert.Equal("f.bin", info.Name);
            Assert.Equal(10, info.Size);
        }

        #endregion

        #region Archives

        [Fact]
        public void ExtractZipUnpacksFoldersAndOverwritesFiles()
        {
            var zip = At("app.zip");
            MakeZip(zip, ("app.json", "{}"), ("Resources/img/logo.txt", "logo"), ("Empty/", null));
            var dest = At("out");
            _files.CreateDirectory(dest);
            _files.WriteAllText(Path.Combine(dest, "app.json"), "old");

            _files.ExtractZip(zip, dest);

            Assert.Equal("{}", File.ReadAllText(Path.Combine(dest, "app.json")));
            Assert.Equal("logo", File.ReadAllText(Path.Combine(dest, "Resources/img/logo.txt")));
            Assert.True(Directory.Exists(Path.Combine(dest, "Empty")));
        }

        [Fact]
        public void ExtractZipSkipsEmptyFiles()
        {
            var zip = At("empty.zip");
            MakeZip(zip, ("nothing.txt", ""), ("something.txt", "x"));
            var dest = At("out");

            _files.ExtractZip(zip, dest);

            Assert.False(File.Exists(Path.Combine(dest, "nothing.txt")));
            Assert.True(File.Exists(Path.Combine(dest, "something.txt")));
        }

        [Theory]
        [InlineData("../evil.txt")]
        [InlineData("..\\evil.txt")]
        [InlineData("sub/../../evil.txt")]
        [InlineData("/tmp/evil.txt")]
        public void ExtractZipRefusesAnEntryOutsideTheDestination(string entryName)
        {
            var zip = At("slip.zip");
            MakeZip(zip, ("first.txt", "1"), (entryName, "evil"));
            var dest = At("out");

            Assert.Throws<IOException>(() => _files.ExtractZip(zip, dest));

            Assert.False(File.Exists(At("evil.txt")));
            // Entries before the refused one stay on disk.
            Assert.True(File.Exists(Path.Combine(dest, "first.txt")));
        }

        [Fact]
        public void ExtractZipRefusesASiblingFolderWithTheSamePrefix()
        {
            var zip = At("sibling.zip");
            MakeZip(zip, ("../out2/x.txt", "x"));

            Assert.Throws<IOException>(() => _files.ExtractZip(zip, At("out")));

            Assert.False(File.Exists(At("out2/x.txt")));
        }

        #endregion
    }
}
