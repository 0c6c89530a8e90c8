/*
 * Logging sink that takes a LogLevel and message text.
 */
namespace Tortezo.Mobile
{
    public interface ILogger
    {
        void Log(LogLevel level, string message);
    }
}
