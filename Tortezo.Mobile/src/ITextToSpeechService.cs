/*
 * Speaks the given text string.
 */
namespace Tortezo.Mobile
{
    public interface ITextToSpeechService
    {
        void SayText(string text);
    }
}
