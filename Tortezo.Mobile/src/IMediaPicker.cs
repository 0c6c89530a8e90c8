/*
 * Media picker contract: capability flags, plus asynchronous photo and video selection or capture,
 * each returning a MediaFile.
 */
using System;
using System.Threading.Tasks;

namespace Tortezo.Mobile
{
  public interface IMediaPicker
  {
    bool IsCameraAvailable { get; }

    bool IsPhotosSupported { get; }

    bool IsVideosSupported { get; }

    /// <summary>
    /// These handlers are properties rather than events, so assigning one replaces any previous
    /// handler instead of adding to it.
    /// </summary>
    EventHandler<MediaPickerArgs> OnMediaSelected { get; set; }

    EventHandler<MediaPickerErrorArgs> OnError { get; set; }

    Task<MediaFile> SelectPhotoAsync(CameraMediaStorageOptions options);

    Task<MediaFile> TakePhotoAsync(CameraMediaStorageOptions options);

    Task<MediaFile> SelectVideoAsync(VideoMediaStorageOptions options);

    Task<MediaFile> TakeVideoAsync(VideoMediaStorageOptions options);
  }
}
