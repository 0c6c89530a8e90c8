/*
 * Log severities; Info is 0, which places it below Debug at 1.
 */
namespace Tortezo.Mobile
{
    public enum LogLevel
    {
        Info,
        Debug,
        Warning,
        Critical
    }
}
