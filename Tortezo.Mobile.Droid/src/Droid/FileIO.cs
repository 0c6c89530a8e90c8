/*
 * Implements IFileIO by running each blocking System.IO or ZipFile call inside Task.Run, so disk
 * work does not hold the awaiting caller's thread. Every path first goes through GetCompletePath,
 * which leaves paths starting with "/" as they are and places all others under BaseFolder. The
 * read and write methods ask it to create a missing parent folder; deletes, existence checks and
 * zip creation do not. Dump writes a recursive listing of BaseFolder to the debug log.
 */
using System;
using System.Text;
using System.IO;
using System.Threading.Tasks;
using System.Runtime.CompilerServices;
using System.IO.Compression;
using Environment = System.Environment;

namespace Tortezo.Mobile.Droid
{
    public class FileIO : IFileIO
    {
        /// <summary>
        /// Relative paths are resolved under the user's documents folder. The value is computed
        /// once per process; the host may set another folder.
        /// </summary>
        public static string BaseFolder = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);

        #region IFileIO implementation

        public async Task WriteAllText(string path, string contents)
        {
            // Encoding.UTF8 makes File.WriteAllText write a byte order mark before the text.
            await Task.Run(() => File.WriteAllText(GetCompletePath(path, true), contents, Encoding.UTF8));
        }

        public async Task WriteAllBytes(string path, byte[] bytes)
        {
            await Task.Run(() => File.WriteAllBytes(GetCompletePath(path, true), bytes));
        }

        public async Task<string> ReadAllText(string path)
        {
            // The parent folder is created even for reads, so reading a missing file still leaves
            // its folder behind before FileNotFoundException is thrown.
            return await Task.Run(() => File.ReadAllText(GetCompletePath(path, true), Encoding.UTF8));
        }

        public async Task<byte[]> ReadAllBytes(string path)
        {
            return await Task.Run(() => File.ReadAllBytes(GetCompletePath(path, true)));
        }

        public async Task DeleteFile(string path)
        {
            await Task.Run(() => File.Delete(GetCompletePath(path)));
        }

        public async Task DeleteDirectory(string path, bool recursive)
        {
            await Task.Run(() => Directory.Delete(GetCompletePath(path), recursive));
        }

        public async Task<bool> FileExists(string path)
        {
            return await Task.Run(() => File.Exists(GetCompletePath(path)));
        }

        public async Task ZipFolder(string dirPath, string archivePath)
        {
            // Neither path gets a parent folder created, and ZipFile.CreateFromDirectory throws if
            // the archive file already exists.
            await Task.Run(() => ZipFile.CreateFromDirectory(GetCompletePath(dirPath), GetCompletePath(archivePath)));
        }

        public async Task CreateDirectory(string path)
        {
            await Task.Run (() => Directory.CreateDirectory(GetCompletePath(path)));
        }

        public async Task<bool> DirectoryExists(string path)
        {
            return await Task.Run(() => Directory.Exists(GetCompletePath(path)));
        }

        public async Task ExtractZip(string zipPath, string dest)
        {
            // The final true lets extracted files replace files already at the destination.
            await Task.Run(() => ZipFile.ExtractToDirectory(GetCompletePath(zipPath, true), GetCompletePath(dest), true));
        }

        #endregion




        public string GetCompletePath(string path)
        {
            return GetCompletePath(path, false);
        }

        private string GetCompletePath(string path, bool autoCreateDirectory = false)
        {
			// A leading "/" marks an absolute path, which is returned untouched with no folder
			// creation; "maps/a.txt" becomes BaseFolder/maps/a.txt.
			if (path.StartsWith("/"))
            {
				return path;
			}

			path = Path.Combine(BaseFolder, path);

            if (autoCreateDirectory)
            {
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

		private void DumpFolder(StringBuilder builder, string folder) {
			// Only files are appended, so empty folders never appear in the dump.
			foreach (string file in Directory.EnumerateFiles(folder)) {
				builder.AppendLine(file);
			}
            foreach (string directory in Directory.EnumerateDirectories(folder))
            {
                DumpFolder(builder, directory);
            }
		}

		public Task<Stream> Read (string path)
		{
			return null;
		}
    }
}
