// Stand-in for Xamarin.Auth.OAuth1Authenticator (package not served here): keeps only the
// consumer key and secret; no browser and no network call. The stand-in presenter completes it
// with an Account holding its own oauth_consumer_key / oauth_consumer_secret, and
// oauth_token = consumerKey + ":" + NextUser, oauth_token_secret = consumerSecret + ":" + NextUser.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Xamarin.Auth
{
    public class OAuth1Authenticator : Authenticator
    {
        public OAuth1Authenticator(string consumerKey, string consumerSecret, Uri requestTokenUrl, Uri authorizeUrl, Uri accessTokenUrl, Uri callbackUrl, Func<IDictionary<string, string>, Task<string>> getUsernameAsync, bool isUsingNativeUI)
        {
            ConsumerKey = consumerKey;
            ConsumerSecret = consumerSecret;
        }

        /// <summary>
        /// The only input the made-up account uses; the addresses are never called.
        /// </summary>
        internal string ConsumerKey { get; }
        internal string ConsumerSecret { get; }

        internal override Account CreateAccount(string user)
        {
            var account = new Account();
            account.Properties["oauth_consumer_key"] = ConsumerKey;
            account.Properties["oauth_consumer_secret"] = ConsumerSecret;
            account.Properties["oauth_token"] = ConsumerKey + ":" + user;
            account.Properties["oauth_token_secret"] = ConsumerSecret + ":" + user;
            return account;
        }
    }
}
