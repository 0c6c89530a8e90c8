/*
 * Signs a user into the Tortezo directory, either with direct credentials or through Apple,
 * Facebook, Google or Twitter. Init must run first to set the directory id and the client, and
 * each social provider also needs its own Init call to store the settings its authenticator is
 * built from. Each Facebook, Google or Twitter login builds a fresh authenticator, creates a
 * completion source and shows the login UI on the main thread. It then awaits that authenticator's
 * Completed or Error event and passes the resulting tokens to Client.Login. All state is static,
 * so each provider tracks one pending login at a time.
 */
using System;
using Tortezo.Authentication;
using Xamarin.Auth;
using Xamarin.Auth.Presenters;
using Xamarin.Forms;
using System.Threading.Tasks;

namespace Tortezo.Mobile.Auth
{
    public static class TortezoMobileAuth
    {

        /// <summary>
        /// Sent as LoginParams.DirectoryId with every provider login built here.
        /// </summary>
        public static Guid DirectoryId { get; set; }
        /// <summary>
        /// Null until Init runs; every login path calls Login on it.
        /// </summary>
        public static TortezoAuthenticationClient Client { get; set; }

        /// <summary>
        /// Must be called before any login; calling it again replaces the client for later logins.
        /// </summary>
        public static void Init(Guid directoryId, string scheme, string hostname)
        {
            DirectoryId = directoryId;
            Client = new TortezoAuthenticationClient(scheme, hostname);
        }

        /// <summary>
        /// Passes caller-built parameters straight to the client with no catch, so its exceptions
        /// reach the caller.
        /// </summary>
        public static LoginResult LoginTortezo(LoginParams login)
        {
            return Client.Login(login);
        }



        /// <summary>
        /// Rebuilt by every LoginFacebook call from the values stored by InitFacebook.
        /// </summary>
        private static OAuth2Authenticator _facebookAuthenticator;
        /// <summary>
        /// The pending Facebook login's completion source; the event handlers read this field when
        /// they fire, not when they are attached.
        /// </summary>
        private static TaskCompletionSource<FacebookAuthentication> _facebookTcs;
        /// <summary>
        /// Forwarded unchanged as FacebookParams.Fields on the server login.
        /// </summary>
        private static string _facebookFields;
        private static string _facebookClientId;
        private static string _facebookScope;

        /// <summary>
        /// Must run before LoginFacebook; values are read only when the authenticator is built, so
        /// changes apply from the next login on.
        /// </summary>
        public static void InitFacebook(string clientId, string scope, string fields)
        {
            _facebookFields = fields;
            _facebookClientId = clientId;
            _facebookScope = scope;
        }

     


        /// <summary>
        /// Uses the provider's mobile dialog and login_success redirect, and lets the user cancel;
        /// cancelling arrives as a Completed event that is not authenticated.
        /// </summary>
        private static void InitFacebookAuthenticator()
        {
            _facebookAuthenticator = new OAuth2Authenticator(_facebookClientId, _facebookScope,
                new Uri("https://m.facebook.com/dialog/oauth/"),
                new Uri("https://www.facebook.com/connect/login_success.html"));
            _facebookAuthenticator.Title = "Facebook";
            _facebookAuthenticator.AllowCancel = true;
            _facebookAuthenticator.Completed += (sender, eventArgs) =>
            {
             
                // The account is read only on success, because the account is not read on cancel;
                // the token is then null.
                string accessToken = eventArgs.IsAuthenticated ? eventArgs.Account.Properties["access_token"] : null;

              
                var auth = new FacebookAuthentication
                {
                    IsAuthenticated = eventArgs.IsAuthenticated,
                    FacebookAccessToken = accessToken
                };
                // A Completed after an Error, or a second event, for the same login is ignored.
                _facebookTcs.TrySetResult(auth);
            };
            // Any error ends the wait as unauthenticated, without logging the cause.
            _facebookAuthenticator.Error += (sender, e) =>
            {
               _facebookTcs.TrySetResult(new FacebookAuthentication() {IsAuthenticated = false });
            };
        }

        /// <summary>
        /// Returns null when no IAppleSignInService is registered or when sign-in yields no
        /// parameters; otherwise it returns the client's result. There is no catch here, so
        /// exceptions from SignInAsync or Client.Login reach the caller.
        /// </summary>
        public static async Task<LoginResult> LoginApple()
        {
            LoginResult result = null;

            var appleSignInService = Services.Get<IAppleSignInService>();
            if (appleSignInService != null)
            {
                var p = await appleSignInService.SignInAsync();
                if (p != null)
                {
                    result = Client.Login(new LoginParams()
                    {
                        DirectoryId = DirectoryId,
                        AccessParams = new AccessParams
                        {
                            OAuth2Service = OAuth2Service.Apple,
                            AppleParams = p
                        }
                    });
                }
            }

          
            return result;
        }


        /// <summary>
        /// Returns an IsSuccess false result when the user cancels or an error fires, and null when
        /// Client.Login throws. Otherwise it returns the server's result.
        /// </summary>
        public static async Task<LoginResult> LoginFacebook()
        {
            LoginResult result = null;

            // Built before the completion source and the presenter, so the UI always uses the
            // current InitFacebook settings.
            InitFacebookAuthenticator();

            // Must be assigned before the UI starts, because the handlers complete whatever this
            // field holds when they fire.
            _facebookTcs = new TaskCompletionSource<FacebookAuthentication>();

            // The presenter's UI has to start on the main thread; this call only queues it, and
            // the method waits on the completion source instead.
            Device.BeginInvokeOnMainThread(() =>
            {
                new OAuthLoginPresenter().Login(_facebookAuthenticator);
            });

            // No timeout: this resumes only when Completed or Error sets a result.
            var tcsResult = await _facebookTcs.Task;
            Services.Logger.Debug("FACEBOOK login tcs :" + tcsResult.IsAuthenticated.ToString());
            try
            {
                // An unauthenticated outcome skips the server call and reports an explicit
                // failure.
                if(tcsResult.IsAuthenticated)
                { 

                // Exchanges the provider token for a Tortezo login, adding the configured fields.
                result = Client.Login(new LoginParams()
                {
                    DirectoryId = DirectoryId,
                    AccessParams = new AccessParams
                    {
                        OAuth2Service = OAuth2Service.Facebook,
                        FacebookParams = new FacebookParams
                        {
                            AccessToken = tcsResult.FacebookAccessToken,
                            Fields = _facebookFields
                        }
                    }
                });
                }
                else
                {
                    result = new LoginResult
                    {
                        IsSuccess = false                       
                    };
                }
            }
            catch(Exception ex)
            {
                // The exception is logged and swallowed, leaving result null.
                Services.Logger.Log(ex);
            }

            
            return result;
        }
    


        /// <summary>
        /// Google settings stored by InitGoogle and read when the authenticator is built.
        /// </summary>
        private static string _googleClientId;
        private static string _googleRedirectUri;
        private static string _googleScope;

        /// <summary>
        /// Replaced by every LoginGoogle call; its public setter also lets other code read or swap
        /// it.
        /// </summary>
        public static OAuth2Authenticator GoogleAuthenticator { get; set; }

        private static TaskCompletionSource<GoogleAuthentication> _googleTcs;

        /// <summary>
        /// Must run before LoginGoogle: a null redirectUri makes new Uri throw when the
        /// authenticator is built.
        /// </summary>
        public static void InitGoogle(string clientId, string redirectUri, string scope)
        {
            _googleClientId = clientId;
            _googleRedirectUri = redirectUri;
            _googleScope = scope;
        }
        private static void InitGoogleAuthenticator()
        {
            // No client secret, native UI, and both authorize and token endpoints; the scope comes
            // from InitGoogle.
            GoogleAuthenticator = new OAuth2Authenticator(
                clientId: _googleClientId, clientSecret: null,
                scope: _googleScope, // e.g. "profile"
                authorizeUrl: new Uri("https://accounts.google.com/o/oauth2/auth"),
                redirectUri: new Uri(_googleRedirectUri),
                accessTokenUrl: new Uri("https://accounts.google.com/o/oauth2/token"),
                getUsernameAsync: null,
                isUsingNativeUI : true);

            GoogleAuthenticator.Completed += (sender, eventArgs) =>
            {
                // The token is taken from the account only when authentication succeeded.
                string accessToken = eventArgs.IsAuthenticated ? eventArgs.Account.Properties["access_token"] : null;       

                var auth = new GoogleAuthentication
                {
                    IsAuthenticated = eventArgs.IsAuthenticated,
                    GoogleAccessToken = accessToken
                };
                // Ignored if this login's completion source has already completed.
                _googleTcs.TrySetResult(auth);
            };
            GoogleAuthenticator.Error += (sender, e) =>
            {
                // An error completes the login as unauthenticated; a later Completed for the same
                // login is then ignored.
                _googleTcs.TrySetResult(new GoogleAuthentication() { IsAuthenticated = false });
            };
        }

        /// <summary>
        /// Behaves like LoginFacebook, but sends only the access token: IsSuccess false on cancel
        /// or error, null if Client.Login throws.
        /// </summary>
        public static async Task<LoginResult> LoginGoogle()
        {
            InitGoogleAuthenticator();

            LoginResult result = null;

            _googleTcs = new TaskCompletionSource<GoogleAuthentication>();

            Device.BeginInvokeOnMainThread(() =>
            {
                new OAuthLoginPresenter().Login(GoogleAuthenticator);
            });

            // Suspends until one of the Google handlers sets the completion source.
            var tcsResult = await _googleTcs.Task;

            Services.Logger.Debug("Google login tcs :" + tcsResult.IsAuthenticated.ToString());

            try
            {
                if (tcsResult.IsAuthenticated)
                {
                    // Exchanges the Google access token for a Tortezo login.
                    result = Client.Login(new LoginParams()
                    {
                        DirectoryId = DirectoryId,
                        AccessParams = new AccessParams
                        {
                            OAuth2Service = OAuth2Service.Google,
                            GoogleParams = new GoogleParams
                            {
                                AccessToken = tcsResult.GoogleAccessToken                              
                            }
                        }
                    });
                }
                else
                {
                    result = new LoginResult
                    {
                        IsSuccess = false
                    };
                }
            }
            catch (Exception ex)
            {
                // Swallowed after logging, so the caller gets null instead of an exception.
                Services.Logger.Log(ex);
            }

        
            return result;
        }







        /// <summary>
        /// Twitter uses OAuth 1, so it needs a consumer key and secret instead of a client id.
        /// </summary>
        private static OAuth1Authenticator _twitterAuthenticator;
        private static TaskCompletionSource<TwitterAuthentication> _twitterTcs;
        private static string _twitterConsumerKey;
        private static string _twitterConsumerSecret;

        private static void InitTwitterAuthenticator()
        {
            // Uses the embedded web view rather than native UI, with Twitter's request, authorize
            // and access token endpoints.
            _twitterAuthenticator = new OAuth1Authenticator(
               consumerKey: _twitterConsumerKey,
               consumerSecret: _twitterConsumerSecret,
               requestTokenUrl: new Uri("https://api.twitter.com/oauth/request_token"),
               authorizeUrl: new Uri("https://api.twitter.com/oauth/authorize"),
               accessTokenUrl: new Uri("https://api.twitter.com/oauth/access_token"),
                callbackUrl: new Uri("https://mobile.twitter.com/home"),
                getUsernameAsync: null,
                isUsingNativeUI: false);

            _twitterAuthenticator.AllowCancel = true;
            _twitterAuthenticator.Title = "Twitter";
            _twitterAuthenticator.Completed += (sender, eventArgs) =>
            {
                // The four credential fields stay null unless authentication succeeded.
                var auth = new TwitterAuthentication
                {
                    IsAuthenticated = eventArgs.IsAuthenticated,
                };
                if(eventArgs.IsAuthenticated)
                {
                    // All four OAuth 1 values are copied from the account so the server can sign
                    // requests on the user's behalf.
                    auth.TwitterConsumerKey = eventArgs.Account.Properties["oauth_consumer_key"];
                    auth.TwitterConsumerSecret = eventArgs.Account.Properties["oauth_consumer_secret"];
                    auth.TwitterToken = eventArgs.Account.Properties["oauth_token"];
                    auth.TwitterTokenSecret = eventArgs.Account.Properties["oauth_token_secret"];
                }

                _twitterTcs.TrySetResult(auth);
            };
            _twitterAuthenticator.Error += (sender, e) =>
            {
                // Unlike the other providers, the error is logged before failing; the
                // null-conditional prints nothing when no exception is attached.
                Services.Logger.Debug(e.Message + " " + e.Exception?.ToString());

                _twitterTcs.TrySetResult(new TwitterAuthentication() { IsAuthenticated = false });
            };
        }

        /// <summary>
        /// Follows the same steps as the other social logins and returns the same kinds of result:
        /// IsSuccess false on cancel or error, null when Client.Login throws.
        /// </summary>
        public static async Task<LoginResult> LoginTwitter()
        {
            InitTwitterAuthenticator();

            LoginResult result = null;

            _twitterTcs = new TaskCompletionSource<TwitterAuthentication>();

            Device.BeginInvokeOnMainThread(() =>
            {
                new OAuthLoginPresenter().Login(_twitterAuthenticator);
            });

            var tcsResult = await _twitterTcs.Task;

            Services.Logger.Debug("Twitter login tcs :" + tcsResult.IsAuthenticated.ToString());
            try
            {
                if (tcsResult.IsAuthenticated)
                {
                    // Twitter is tagged through the same OAuth2Service enum as the OAuth 2
                    // providers, with all four credentials sent.
                    result = Client.Login(new LoginParams()
                    {
                        DirectoryId = DirectoryId,
                        AccessParams = new AccessParams
                        {
                            OAuth2Service = OAuth2Service.Twitter,
                            TwitterParams = new TwitterParams
                            {
                                ConsumerKey = tcsResult.TwitterConsumerKey,
                                ConsumerSecret = tcsResult.TwitterConsumerSecret,
                                Token = tcsResult.TwitterToken,
                                TokenSecret = tcsResult.TwitterTokenSecret
                            }
                        }
                    });
                }
                else
                {
                    result = new LoginResult
                    {
                        IsSuccess = false
                    };
                }
            }
            catch (Exception ex)
            {
                Services.Logger.Log(ex);
            }


            return result;
        }

        /// <summary>
        /// Must run before LoginTwitter; the key and secret are read when the authenticator is
        /// built.
        /// </summary>
        public static void InitTwitter(string consumerKey, string consumerSecret)
        {
            _twitterConsumerKey = consumerKey;
            _twitterConsumerSecret = consumerSecret;
        }

        public static GetUserInfosResult GetUserInfos(GetUserInfosParams p)
        {

            return null;
        }


    }
}
