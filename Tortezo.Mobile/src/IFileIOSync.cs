/*
 * Synchronous file system contract with the same members as IFileIO apart from the
 * stream-returning Read, and it adds EnumerateFiles, which lists a directory's entries, and
 * GetFileInfo. Callers that cannot await use this one, and DeleteDirectory again takes a recursive
 * flag.
 */
using System.Collections.Generic;
using System.IO;

namespace Tortezo.Mobile
{
    public interface IFileIOSync
    {
        void WriteAllText(string path, string contents);
        void WriteAllBytes(string path, byte[] bytes);
        string ReadAllText(string path);
        byte[] ReadAllBytes(string path);
        void DeleteFile(string path);
        void DeleteDirectory(string path, bool recursive);
        bool FileExists(string path);
        bool DirectoryExists(string path);
        void ExtractZip(string zipPath, string dest);
        void ZipFolder(string dirPath, string archivePath);
        void CreateDirectory(string path);

        void Dump();

        string GetCompletePath(string path);

        List<string> EnumerateFiles(string dirPath);

        /// <summary>
        /// FileInfo here is Tortezo.Mobile.FileInfo (name, size, creation time).
        /// </summary>
        FileInfo GetFileInfo(string path);
    }
}
