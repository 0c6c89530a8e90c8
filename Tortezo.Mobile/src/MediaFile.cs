using System;

namespace Tortezo.Mobile
{
    /// <summary>
    /// A picked or captured media file, stored at Path.
    /// </summary>
    public class MediaFile
    {
        public string Path { get; set; }
    }

    /// <summary>
    /// Raised through IMediaPicker.OnMediaSelected with the picked file.
    /// </summary>
    public class MediaPickerArgs : EventArgs
    {
        public MediaFile MediaFile { get; set; }
    }

    /// <summary>
    /// Raised through IMediaPicker.OnError with what went wrong.
    /// </summary>
    public class MediaPickerErrorArgs : EventArgs
    {
        public Exception Error { get; set; }
    }

    /// <summary>
    /// Photo options: which camera to open first.
    /// </summary>
    public class CameraMediaStorageOptions
    {
        public CameraDevice DefaultCamera { get; set; }
    }

    /// <summary>
    /// Video options: which camera to open first and the recording quality.
    /// </summary>
    public class VideoMediaStorageOptions
    {
        public CameraDevice DefaultCamera { get; set; }
        public VideoQuality Quality { get; set; }
    }
}
