using Java.Lang;
using Java.Net;

namespace Tortezo.Mobile.Droid
{
    public class Logger : Services.ILogger
    {
        /// <summary>
        /// The level is ignored. Every message is written at Debug level under one tag.
        /// </summary>
        public void Log(Services.LogLevel level, string message)
        {
            Android.Util.Log.Debug("tortezomobile", message);
        }
        
    }
}
