// Stand-in for Xamarin.Auth.OAuth2Authenticator (package not served here): keeps only the client
// id; no browser and no network call. The stand-in presenter completes it with an Account whose
// "access_token" is clientId + ":" + the presenter's NextUser.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Auth.Presenters;

namespace Xamarin.Auth
{
    public class OAuth2Authenticator : Authenticator
    {
        /// <summary>
        /// Implicit flow (token in the redirect).
        /// </summary>
        public OAuth2Authenticator(string clientId, string scope, Uri authorizeUrl, Uri redirectUrl)
        {
            ClientId = clientId;
        }

        /// <summary>
        /// Code flow (code exchanged at accessTokenUrl).
        /// </summary>
        public OAuth2Authenticator(string clientId, string clientSecret, string scope, Uri authorizeUrl, Uri redirectUri, Uri accessTokenUrl, Func<IDictionary<string, string>, Task<string>> getUsernameAsync, bool isUsingNativeUI)
            : this(clientId, scope, authorizeUrl, redirectUri)
        {
        }

        /// <summary>
        /// The only input the made-up account uses; the addresses are never called.
        /// </summary>
        internal string ClientId { get; }

        internal override Account CreateAccount(string user)
        {
            var account = new Account();
            account.Properties["access_token"] = ClientId + ":" + user;
            return account;
        }

        /// <summary>
        /// The redirect reached the app: its query and fragment parameters complete the sign-in.
        /// "error" raises Error; "access_token" completes with those parameters; anything else (a
        /// code) completes as the presenter does, for its NextUser.
        /// </summary>
        public void OnPageLoading(Uri url)
        {
            var parameters = new Dictionary<string, string>();
            foreach (var part in (url.Query.TrimStart('?') + "&" + url.Fragment.TrimStart('#')).Split('&').Where(p => p.Length > 0))
            {
                var pair = part.Split(new[] { '=' }, 2);
                parameters[Uri.UnescapeDataString(pair[0])] = pair.Length > 1 ? Uri.UnescapeDataString(pair[1].Replace('+', ' ')) : "";
            }

            if (parameters.ContainsKey("error"))
            {
                OnError(parameters.ContainsKey("error_description") ? parameters["error_description"] : parameters["error"]);
            }
            else if (parameters.ContainsKey("access_token"))
            {
                var account = new Account();
                foreach (var parameter in parameters)
                {
                    account.Properties[parameter.Key] = parameter.Value;
                }
                OnSucceeded(account);
            }
            else
            {
                OnSucceeded(CreateAccount(OAuthLoginPresenter.NextUser));
            }
        }
    }
}
