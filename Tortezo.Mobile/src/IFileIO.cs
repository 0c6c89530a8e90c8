/*
 * Asynchronous file system contract: reading and writing text or bytes, existence checks, deletes,
 * directory creation, and zip extraction or creation. Dump and GetCompletePath stay synchronous,
 * and DeleteDirectory takes a recursive flag.
 */
using System.IO;
using System.Threading.Tasks;

namespace Tortezo.Mobile
{
    public interface IFileIO
    {
        Task<Stream> Read(string path);
        Task WriteAllText(string path, string contents);
        Task WriteAllBytes(string path, byte[] bytes);
        Task<string> ReadAllText(string path);
        Task<byte[]> ReadAllBytes(string path);
        Task DeleteFile(string path);
        Task DeleteDirectory(string path, bool recursive);
        Task<bool> FileExists(string path);
        Task<bool> DirectoryExists(string path);
        Task ExtractZip(string zipPath, string dest);
        Task ZipFolder(string dirPath, string archivePath);
        Task CreateDirectory(string path);

        void Dump();

        string GetCompletePath(string path);
    }
}
