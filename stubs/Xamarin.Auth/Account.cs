// Stand-in for Xamarin.Auth.Account (package not served here): the properties a sign-in gave.
using System.Collections.Generic;

namespace Xamarin.Auth
{
    public class Account
    {
        /// <summary>
        /// e.g. "access_token" for OAuth2, "oauth_token" and "oauth_token_secret" for OAuth1.
        /// </summary>
        public Dictionary<string, string> Properties { get; } = new Dictionary<string, string>();
    }
}
