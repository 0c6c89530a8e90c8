using System;

namespace Tortezo.Mobile
{
    /// <summary>
    /// File details returned by IFileIOSync.GetFileInfo; Size in bytes.
    /// </summary>
    public class FileInfo
    {
        public string Name { get; set; }
        public long Size { get; set; }
        public DateTime CreationTimeUtc { get; set; }
    }
}
