/*
 * Writes every message to the Android debug log under the "tortezomobile" tag and ignores the
 * level.
 */
using Java.Lang;
using Java.Net;

namespace Tortezo.Mobile.Droid
{
    public class Logger : ILogger
    {
        public void Log(LogLevel level, string message)
        {
            Android.Util.Log.Debug("tortezomobile", message);
        }
        
    }
}
