// Stand-in for Xamarin.Auth.Authenticator (package not served here): what every sign-in flow
// shares; the stand-in presenter completes it (Presenters/OAuthLoginPresenter.cs).
using System;

namespace Xamarin.Auth
{
    public abstract class Authenticator
    {
        public string Title { get; set; }

        public bool AllowCancel { get; set; }

        public event EventHandler<AuthenticatorCompletedEventArgs> Completed;

        public event EventHandler<AuthenticatorErrorEventArgs> Error;

        /// <summary>
        /// The account the provider would give for this user, made from the authenticator's input.
        /// </summary>
        internal abstract Account CreateAccount(string user);

        internal void OnSucceeded(Account account)
        {
            Completed?.Invoke(this, new AuthenticatorCompletedEventArgs(account));
        }

        internal void OnCancelled()
        {
            Completed?.Invoke(this, new AuthenticatorCompletedEventArgs(null));
        }

        internal void OnError(string message, Exception exception = null)
        {
            Error?.Invoke(this, new AuthenticatorErrorEventArgs(message, exception));
        }
    }
}
