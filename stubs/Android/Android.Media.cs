// Stand-in for the Android host: Android.Media (tones, recording, playback, thumbnails) and
// Android.Speech.Tts.
using System;
using Android.Graphics;
using Android.OS;

namespace Android.Media
{
    public class ToneGenerator : Java.Lang.Object
    {
        public ToneGenerator(Stream streamType, int volume)
        {
        }

        /// <summary>
        /// Plays nothing and returns false, unlike Android.
        /// </summary>
        public bool StartTone(Tone toneType, int durationMs) => default;
    }

    /// <summary>
    /// Nothing is recorded and no file is written; MediaPlayer plays nothing and never raises
    /// Completion.
    /// </summary>
    public class MediaRecorder : Java.Lang.Object
    {
        public void SetAudioSource(AudioSource audioSource)
        {
        }

        public void SetOutputFormat(OutputFormat outputFormat)
        {
        }

        public void SetOutputFile(string path)
        {
        }

        public void SetAudioEncoder(AudioEncoder audioEncoder)
        {
        }

        public void Prepare()
        {
        }

        public void Start()
        {
        }

        public void Stop()
        {
        }

        public void Release()
        {
        }
    }

    public class MediaPlayer : Java.Lang.Object
    {
        public event EventHandler Completion;

        public void SetDataSource(string path)
        {
        }

        public void Prepare()
        {
        }

        public void Start()
        {
        }

        public void Release()
        {
        }
    }

    public static class ThumbnailUtils
    {
        public static Bitmap CreateVideoThumbnail(string filePath, ThumbnailKind kind) => default;
    }

    public enum Stream
    {
        Alarm = 4
    }

    public enum Tone
    {
        DtmfC = 12
    }

    public enum AudioSource
    {
        Mic = 1
    }

    public enum OutputFormat
    {
        ThreeGpp = 1
    }

    public enum AudioEncoder
    {
        AmrNb = 1
    }

    public enum ThumbnailKind
    {
        MiniKind = 1
    }
}

namespace Android.Speech.Tts
{
    public class TextToSpeech : Java.Lang.Object
    {
        public TextToSpeech(Android.Content.Context context, IOnInitListener listener)
        {
        }

        public OperationResult Speak(string text, QueueMode queueMode, Bundle @params, string utteranceId) => default;

        public interface IOnInitListener
        {
            void OnInit(OperationResult status);
        }
    }

    public enum OperationResult
    {
        Error = -1,
        Success = 0
    }

    public enum QueueMode
    {
        Flush = 0
    }
}
