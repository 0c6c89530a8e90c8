#region usings

using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

#endregion

namespace Tortezo.Mobile.Droid
{
    public class ProgressWebClient : IProgressWebClient
    {
        #region Fields

        private CancellationTokenSource _downloadCts;
        private CancellationTokenSource _uploadCts;

        #endregion

        #region Private methods

        private void Content_ProgressChanged( object sender, ProgressChangedEventArgs e )
        {
            // Forwards content progress with this client as the sender.
            ProgressChanged?.Invoke( this, e ); ;
        }

        private void Client_DownloadProgressChanged( object sender, DownloadProgressChangedEventArgs e )
        {
            // WebClient reports whole percents, so 45 becomes 0.45 to match the 0..1 range used
            // elsewhere.
            ProgressChanged?.Invoke( this, new ProgressChangedEventArgs
            {
                Progress = e.ProgressPercentage / 100d
            } );
        }

        #endregion

        #region Public methods

        public async Task<byte[]> DownloadDataAsync( string uri )
        {
            // Stays null when the response has an error status or no Content-Length, or when
            // reading the body fails in any way, a cancel included.
            byte[] result = null;

            CancelDownload();
            // A fresh source per download; CancelDownload cancels this token.
            var token = ( _downloadCts = new CancellationTokenSource() ).Token;

            using( var client = new HttpClient() )
            {
                // Send an HTTP GET request to the target URL
                var response = await client.GetAsync( uri, HttpCompletionOption.ResponseHeadersRead, token );

                // Null when the server sends no Content-Length; the body is then never read.
                var length = response.Content.Headers.ContentLength;

                // If the server answers with success and a content length…
                if( response.IsSuccessStatusCode && length != null )
                {
                    try
                    {
                        var currentIndex = 0;
                        // Create a stream for the result bytes
                        using( var bytes = new MemoryStream() )
                        {
                            // Read from the input stream
                            var cs = await response.Content.ReadAsStreamAsync();

                            // Create a buffer
                            var buffer = new byte[4096];
                            int read = -1;
                            while( ( read = await cs.ReadAsync( buffer, 0, buffer.Length, token ) ) > 0 )
                            {
                                // Bytes beyond the declared Content-Length raise
                                // InvalidDataException, which the catch below swallows, so the
                                // method returns null.
                                if( currentIndex + (long)read > length.Value )
                                {
                                    throw new InvalidDataException();
                                }

                                // Copy the read bytes into the result stream
                                bytes.Write( buffer, 0, read );

                                currentIndex += read;

                                // Progress is a fraction of the declared length, for example 2048
                                // of 8192 bytes gives 0.25.
                                ProgressChanged?.Invoke( this, new ProgressChangedEventArgs()
                                {
                                    Finish = false,
                                    Progress = (double)currentIndex / (double)length.Value
                                } );
                            }

                            // Sent once the stream ends, with Progress 1 even if fewer bytes than
                            // the declared length arrived.
                            ProgressChanged?.Invoke( this, new ProgressChangedEventArgs()
                            {
                                Finish = true,
                                Progress = 1
                            } );

                            result = bytes.ToArray();
                        }
                    }
                    catch( Exception e )
                    {
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Returns true only after the file is written and the finishing event is raised; false for
        /// an error status, a missing Content-Length, or a cancel or any exception while reading
        /// the body.
        /// </summary>
        public async Task<bool> DownloadFileAsync( string uri, string filePath )
        {
            CancelDownload();
            // A fresh source per download; CancelDownload cancels this token.
            var token = ( _downloadCts = new CancellationTokenSource() ).Token;

            using( var client = new HttpClient() )
            {
                // Send an HTTP GET request to the target URL
                var response = await client.GetAsync( uri, HttpCompletionOption.ResponseHeadersRead, token );

                var length = response.Content.Headers.ContentLength;

                // If the server answers with success and a content length…
                if( response.IsSuccessStatusCode && length != null )
                {
                    try
                    {
                        var currentIndex = 0;
                        // Create a stream for the result bytes
                        using( var bytes = new MemoryStream() )
                        {
                            // Read from the input stream
                            var cs = await response.Content.ReadAsStreamAsync();

                            // Create a buffer
                            var buffer = new byte[4096];
                            int read = -1;
                            while( ( read = await cs.ReadAsync( buffer, 0, buffer.Length, token ) ) > 0 )
                            {
                                if( currentIndex + (long)read > length.Value )
                                {
                                    throw new InvalidDataException();
                                }

                                // Copy the read bytes into the result stream
                                bytes.Write( buffer, 0, read );

                                currentIndex += read;

                                ProgressChanged?.Invoke( this, new ProgressChangedEventArgs()
                                {
                                    Finish = false,
                                    Progress = (double)currentIndex / (double)length.Value
                                } );
                            }

                            // Write buffer to a file
                            Services.FileIOSync.WriteAllBytes( filePath, bytes.ToArray() );
                        }

                        // Raised only after the file write succeeds, so Finish means the file
                        // exists.
                        ProgressChanged?.Invoke( this, new ProgressChangedEventArgs()
                        {
                            Finish = true,
                            Progress = 1
                        } );

                        return true;
                    }
                    catch( Exception e )
                    {
                    }
                }
            }

            return false;
        }

        public async Task UploadFileAsync( string uri, string filePath )
        {
            CancelUpload();

            filePath = Services.FileIOSync.GetCompletePath( filePath );
            // The whole file is held in memory before sending.
            var data = Services.FileIOSync.ReadAllBytes( filePath );

            using( var client = new HttpClient() )
            {
                // Replaces the HttpClient default of 100 seconds so long uploads are not cut off.
                client.Timeout = TimeSpan.FromHours( 12 );
                // A fresh source per upload; CancelUpload cancels this token, which makes
                // PostAsync throw.
                _uploadCts = new CancellationTokenSource();

                var content = new ProgressableByteArrayContent( data );
                content.ProgressChanged += Content_ProgressChanged;
                var response = await client.PostAsync( uri, content, _uploadCts.Token );

                if( !response.IsSuccessStatusCode )
                {
                    // The server's reply body becomes the exception message.
                    throw new Exception( await response.Content.ReadAsStringAsync() );
                }
            }
        }

        #endregion

        #region Public methods

        public event EventHandler<ProgressChangedEventArgs> ProgressChanged;

        public void CancelDownload()
        {
            if( _downloadCts != null )
            {
                _downloadCts.Cancel();
                _downloadCts = null;
            }
        }

        public void CancelUpload()
        {
            if( _uploadCts != null )
            {
                _uploadCts.Cancel();
                // Cleared after cancelling so a second call does nothing.
                _uploadCts = null;
            }
        }

        #endregion
    }
}
