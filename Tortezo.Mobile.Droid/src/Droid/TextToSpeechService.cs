/*
 * Speaks text aloud through one Android TextToSpeech engine, created with this service as its init
 * listener. OnInit ignores the status, and each SayText call flushes any queued speech first.
 */
using Android.Speech.Tts;
using Java.Lang;
using Android.Runtime;



namespace Tortezo.Mobile.Droid
{
    public class TextToSpeechService : Java.Lang.Object, ITextToSpeechService, TextToSpeech.IOnInitListener
    {
        TextToSpeech _speaker;
        public TextToSpeechService(Android.Content.Context context)
        {
            _speaker = new TextToSpeech(context, this);
        }

        public void OnInit([GeneratedEnum] OperationResult status)
        {

        }

        public void SayText(string text)
        {
            _speaker.Speak(text, QueueMode.Flush, null, null);
        }
    }
}
