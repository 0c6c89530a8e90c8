using System;
using System.Threading.Tasks;

namespace Tortezo.Mobile.Droid
{
    /// <summary>
    /// Photo picker. On a phone the picture comes from the camera or the gallery; here it is the
    /// file at PicturePath, which the phone sets. Without a picture the pick is canceled, and
    /// videos are not supported.
    /// </summary>
    public class MediaPicker : IMediaPicker
    {
        /// <summary>
        /// Full path of the picture the next pick returns; null means the user cancels.
        /// </summary>
        public static string PicturePath;

        private int _requestId;

        public bool IsCameraAvailable => true;

        public bool IsPhotosSupported => true;

        public bool IsVideosSupported => false;

        public EventHandler<MediaPickerArgs> OnMediaSelected { get; set; }

        public EventHandler<MediaPickerErrorArgs> OnError { get; set; }

        public Task<MediaFile> SelectPhotoAsync(CameraMediaStorageOptions options)
        {
            return PickPhoto();
        }

        public Task<MediaFile> TakePhotoAsync(CameraMediaStorageOptions options)
        {
            return PickPhoto();
        }

        public Task<MediaFile> SelectVideoAsync(VideoMediaStorageOptions options)
        {
            return PickVideo();
        }

        public Task<MediaFile> TakeVideoAsync(VideoMediaStorageOptions options)
        {
            return PickVideo();
        }

        /// <summary>
        /// A picked photo is also passed to OnMediaSelected; a cancel gives a canceled task.
        /// </summary>
        private Task<MediaFile> PickPhoto()
        {
            var path = PicturePath;
            MediaPickedEventArgs args;
            if (path == null)
            {
                args = new MediaPickedEventArgs(++_requestId, true);
            }
            else
            {
                args = new MediaPickedEventArgs(++_requestId, false, new MediaFile { Path = path });
                OnMediaSelected?.Invoke(this, new MediaPickerArgs { MediaFile = args.Media });
            }

            return args.ToTask();
        }

        private Task<MediaFile> PickVideo()
        {
            var args = new MediaPickedEventArgs(++_requestId, new NotSupportedException("Videos are not supported"));
            OnError?.Invoke(this, new MediaPickerErrorArgs { Error = args.Error });
            return args.ToTask();
        }
    }
}
