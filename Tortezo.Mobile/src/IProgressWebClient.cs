/*
 * Web client for downloads into memory or to a file and for file uploads, with ProgressChanged
 * events and separate download and upload cancellation.
 */
using System;
using System.Threading.Tasks;

namespace Tortezo.Mobile
{
  public interface IProgressWebClient
  {
    event EventHandler<ProgressChangedEventArgs> ProgressChanged;

    Task<byte[]> DownloadDataAsync(string uri);

    Task<bool> DownloadFileAsync(string uri, string filePath);

    Task UploadFileAsync(string uri, string filePath);

    void CancelDownload();

    void CancelUpload();
  }
}
