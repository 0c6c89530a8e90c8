// Stand-in for Xamarin.Auth.AuthenticatorCompletedEventArgs and AuthenticatorErrorEventArgs
// (package not served here).
using System;

namespace Xamarin.Auth
{
    public class AuthenticatorCompletedEventArgs : EventArgs
    {
        /// <summary>
        /// Account is null when the user cancelled.
        /// </summary>
        public AuthenticatorCompletedEventArgs(Account account)
        {
            Account = account;
        }

        public bool IsAuthenticated { get { return Account != null; } }

        public Account Account { get; }
    }

    public class AuthenticatorErrorEventArgs : EventArgs
    {
        public AuthenticatorErrorEventArgs(string message, Exception exception)
        {
            Message = message;
            Exception = exception;
        }

        public string Message { get; }

        /// <summary>
        /// May be null.
        /// </summary>
        public Exception Exception { get; }
    }
}
