/*
 * Synchronous counterpart of FileIO: the same operations run directly on the caller's thread and
 * follow the same path rules in GetCompletePath. ExtractZip differs by walking the archive itself
 * and rejecting any entry whose resolved path lands outside the destination. Extra helpers list a
 * folder's files and copy file metadata into the app's FileInfo type.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Environment = System.Environment;

namespace Tortezo.Mobile.Droid
{
    public class FileIOSync : IFileIOSync
    {
        /// <summary>
        /// Relative paths are resolved under this folder, the user's documents folder unless the
        /// host sets another.
        /// </summary>
        public static string BaseFolder = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);

        #region IFileIO implementation

        public void WriteAllText(string path, string contents)
        {
            File.WriteAllText(GetCompletePath(path, true), contents, Encoding.UTF8);
        }

        public void WriteAllBytes(string path, byte[] bytes)
        {   
                File.WriteAllBytes(GetCompletePath(path, true), bytes);
        }

        public string ReadAllText(string path)
        {
                return File.ReadAllText(GetCompletePath(path, true), Encoding.UTF8);
        }

        public byte[] ReadAllBytes(string path)
        {
                return File.ReadAllBytes(GetCompletePath(path, true));
        }

        public void DeleteFile(string path)
        {   
                File.Delete(GetCompletePath(path));
        }

        public void DeleteDirectory(string path, bool recursive)
        {
                Directory.Delete(GetCompletePath(path), recursive);
        }

        public bool FileExists(string path)
        {
                return File.Exists(GetCompletePath(path));
        }

        public void ZipFolder(string dirPath, string archivePath)
        {
                ZipFile.CreateFromDirectory(GetCompletePath(dirPath), GetCompletePath(archivePath));
        }


        public void CreateDirectory(string path)
        {
                Directory.CreateDirectory(GetCompletePath(path));   
        }

        public bool DirectoryExists(string path)
        {
                return Directory.Exists(GetCompletePath(path));
        }

        public void ExtractZip(string zipPath, string dest)
        {
            // The destination is normalized and given one trailing separator, so the prefix test
            // cannot match a sibling folder: with root /docs/out/, an entry resolving to
            // /docs/outside/a fails, while a bare /docs/out prefix would accept it.
            string destPath = Path.GetFullPath(GetCompletePath(dest));
            string destRoot = destPath.EndsWith(Path.DirectorySeparatorChar.ToString(), StringComparison.Ordinal)
                ? destPath
                : destPath + Path.DirectorySeparatorChar;
            using ZipArchive archive = ZipFile.OpenRead(GetCompletePath(zipPath, true));
            foreach (ZipArchiveEntry entry in archive.Entries) {
                // Backslashes become '/' before combining, and GetFullPath collapses ".."
                // segments; an entry "../x.txt" resolves beside the destination and throws, which
                // stops extraction after any entries already written.
                string dirPath = Path.GetFullPath(Path.Combine(destPath, entry.FullName.Replace('\\', '/')));
                if (!dirPath.StartsWith(destRoot, StringComparison.Ordinal))
                {
                    throw new IOException("Zip entry '" + entry.FullName + "' is outside the destination folder.");
                }

				// For a folder entry such as "a/b/" the full path keeps its trailing separator, so
				// GetDirectoryName yields that folder itself and it is created.
				Directory.CreateDirectory(Path.GetDirectoryName(dirPath));
                // Entries with an empty Name are folders; zero-length files are also skipped, so
                // empty files in the archive are not written. ExtractToFile overwrites existing
                // files.
                if (entry.Length > 0 && !string.IsNullOrEmpty(entry.Name))
                {
					entry.ExtractToFile(dirPath, true);
                 }
            }
        }

        #endregion

        #region My own stuffs

        public string GetCompletePath(string path)
        {
            return GetCompletePath(path, false);
        }

        private string GetCompletePath(string path, bool autoCreateDirectory = false)
        {
            // Same rule as FileIO: a leading "/" returns the path unchanged and skips folder
            // creation.
            if (path.StartsWith("/"))
            {
                return path;
            }

            path = Path.Combine(BaseFolder, path);

            if (autoCreateDirectory)
            {
                // Reads also pass true here, so they create the parent folder of the file they
                // read.
                string dirPath = Path.GetDirectoryName(path);
                if (!Directory.Exists(dirPath))
                    Directory.CreateDirectory(dirPath);
            }

            return path;
        }

        public void Dump()
        {
            StringBuilder builder = new StringBuilder();
            DumpFolder(builder, BaseFolder);
            Services.Logger.Log(LogLevel.Debug, builder.ToString());
        }

        private void DumpFolder(StringBuilder builder, string folder)
        {
            foreach (string file in Directory.EnumerateFiles(folder))
            {
                builder.AppendLine(file);
            }
            foreach (string directory in Directory.EnumerateDirectories(folder))
            {
                DumpFolder(builder, directory);
            }
        }
        #endregion

        #region utils
        public List<string> EnumerateFiles(string dirPath) {
            // Only the folder's direct files are listed, as full paths, in a list filled at the
            // time of the call.
            return Directory.EnumerateFiles(GetCompletePath(dirPath)).ToList();
        }
        #endregion

        public FileInfo GetFileInfo(string path)
        {
            // Only name, size and UTC creation time are copied; the path goes to
            // System.IO.FileInfo as given, and reading Length throws FileNotFoundException when no
            // file is there.
            var info = new System.IO.FileInfo(path);
            return new FileInfo 
            {
                Name = info.Name,
                Size = info.Length,
                CreationTimeUtc = info.CreationTimeUtc
            };
        }
    }
}
