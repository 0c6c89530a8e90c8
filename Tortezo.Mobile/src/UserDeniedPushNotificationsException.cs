/*
 * Exception type whose optional message and cause go straight to Exception.
 */
using System;

namespace Tortezo.Mobile
{
    public class UserDeniedPushNotificationsException : Exception
    {
        /// <summary>
        /// Both arguments default to null, allowing a bare throw.
        /// </summary>
        public UserDeniedPushNotificationsException(string message = null, Exception innerException = null) : base(message, innerException) { }
    }
}
