/*
 * Sends a byte array as an HttpClient request body in fixed-size chunks, raising ProgressChanged
 * after each write so a caller can follow the upload.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;

namespace Tortezo.Mobile
{
    /// <summary>
    /// Byte array request body that reports upload progress as it is written, in chunks of
    /// ChunkSize bytes.
    /// </summary>
    public class ProgressableByteArrayContent : HttpContent
    {
        public const int ChunkSize = 4096;

        private readonly byte[] _content;

        public event EventHandler<ProgressChangedEventArgs> ProgressChanged;

        public ProgressableByteArrayContent(byte[] content)
        {
            _content = content;
        }

        protected override async Task SerializeToStreamAsync(Stream stream, TransportContext context)
        {
            int sent = 0;
            while (sent < _content.Length)
            {
                // For 10000 bytes the writes are 4096, 4096 and 1808 bytes, which report progress
                // of 0.4096, 0.8192 and 1.
                int count = Math.Min(ChunkSize, _content.Length - sent);
                await stream.WriteAsync(_content, sent, count);
                sent += count;
                ProgressChanged?.Invoke(this, new ProgressChangedEventArgs { Progress = (double)sent / _content.Length });
            }
            // This event is always raised once at the end with Finish set, even for an empty
            // array, where the loop never runs and no fraction is computed.
            ProgressChanged?.Invoke(this, new ProgressChangedEventArgs { Progress = 1, Finish = true });
        }

        protected override bool TryComputeLength(out long length)
        {
            // Because the length is known up front, HttpClient can send a Content-Length header
            // instead of a chunked body.
            length = _content.Length;
            return true;
        }
    }
}
