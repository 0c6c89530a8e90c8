/*
 * Talks to a push notification service over JSON HTTP: it subscribes, updates and unsubscribes a
 * PushUser, stamping the client's app token onto the user before each request. Every request goes
 * through SendJsonAsync, which builds a versioned URL, uses a fresh HttpClient, and turns any
 * failure status into an exception. PushUser persists itself to a local file that GetCurrentUser
 * reads back. PushNotification extracts an action URI from a platform-specific payload.
 */
using Newtonsoft.Json;
using System;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using System.Runtime.Serialization;
using static Tortezo.Mobile.Services;

namespace Tortezo.Mobile
{
    public class EPNSClient
    {
        /// <summary>
        /// Only the scheme, host and port of this value are used, because SendJsonAsync replaces
        /// the whole path with /api/v1 plus the endpoint path.
        /// </summary>
        public static string API_URL = @"https://notifications.example";
        private const string API_VERSION = @"v1";
        /// <summary>
        /// This handler is optional. When given, it is shared by every per-request HttpClient and
        /// is not disposed with them.
        /// </summary>
        private readonly HttpClientHandler _httpClientHandler;

        public string AppToken { get; set; }   

        public EPNSClient(string appToken = null, HttpClientHandler handler = null)
        {
            _httpClientHandler = handler;
            AppToken = appToken;
        }

        /// <summary>
        /// Returns the server's JSON reply deserialized as a new PushUser; the passed user is
        /// changed only by having its AppToken set.
        /// </summary>
        public async Task<PushUser> SubscribeUserAsync(PushUser user, CancellationToken ct = default(CancellationToken), TimeSpan timeout = default(TimeSpan))
        {
            EnsureValidConfigurationWithUser(user);

            // SendJsonAsync throws on failure, so subscribe errors surface.
            return await SendJsonAsync<PushUser>(user, HttpMethod.Post, @"/users/subscribe", timeout, ct);
        }

        public async Task UpdateUserAsync(PushUser user, CancellationToken ct = default(CancellationToken), TimeSpan timeout = default(TimeSpan))
        {
            EnsureValidConfigurationWithUser(user);

            // The constructor default of -1 marks an unregistered user. In that case it subscribes
            // instead of updating and copies only the returned UserId back onto the user.
            if (user.UserId == -1) // If the user has not been registered yet, subscribe him
            {
                user.UserId = (await SubscribeUserAsync(user, ct, timeout)).UserId;
            }
            else
            {
                // Null properties are left out of the JSON, so the update sends only the fields
                // that are set, and the response body is discarded.
                await SendJsonAsync(user, HttpMethod.Put, string.Format(@"/users/update/{0}", user.UserId), timeout, ct, new JsonSerializerSettings
                {
                    NullValueHandling = NullValueHandling.Ignore
                });
            }
        }

        public async Task UnsubscribeUserAsync(PushUser user, CancellationToken ct = default(CancellationToken), TimeSpan timeout = default(TimeSpan))
        {
            EnsureValidConfigurationWithUser(user);

            await SendJsonAsync(user, HttpMethod.Post, @"/users/unsubscribe", timeout, ct, new JsonSerializerSettings
            {
                NullValueHandling = NullValueHandling.Ignore
            });
        }

        #region Private methods

        /// <summary>
        /// Throws before any request when the user is null or no app token is configured. It also
        /// overwrites user.AppToken, changing the caller's object.
        /// </summary>
        private void EnsureValidConfigurationWithUser(PushUser user)
        {
            if (user == null)
            {
                throw new ArgumentNullException("user");
            }

            if (string.IsNullOrWhiteSpace(AppToken))
            {
                throw new InvalidOperationException("You must provide an app token.");
            }

            user.AppToken = this.AppToken;
        }

        /// <summary>
        /// Only POST and PUT are sent; any other method leaves res null, and the resulting
        /// exception is caught. Every exception is logged and thrown again to the caller.
        /// </summary>
        private async Task<string> SendJsonAsync(object objectToSerialize, HttpMethod httpMethod, string apiPath,
                                                  TimeSpan timeout, CancellationToken ct,
                                                  JsonSerializerSettings jsonSettings = null)
        {
            try
            {
                // Serialize the object
                string rawContent = JsonConvert.SerializeObject(objectToSerialize, jsonSettings);

                // Build the URI
                UriBuilder uriBuilder = new UriBuilder(API_URL);
                // For example, "/users/subscribe" becomes the path "/api/v1/users/subscribe" on
                // the API_URL host.
                uriBuilder.Path = string.Format("/api/{0}{1}", API_VERSION, apiPath);

                var content = new StringContent(rawContent);
                content.Headers.ContentType = System.Net.Http.Headers.MediaTypeHeaderValue.Parse("application/json");

                string result = null;
                // Send the request
                using (var httpClient = NewHttpClient(timeout))
                {
                    HttpResponseMessage res = null;

                    if (httpMethod == HttpMethod.Post)
                    {
                        res = await httpClient.PostAsync(uriBuilder.ToString(), content, ct);
                    }
                    else if (httpMethod == HttpMethod.Put)
                    {
                        res = await httpClient.PutAsync(uriBuilder.ToString(), content, ct);
                    }

                    result = await res.Content.ReadAsStringAsync();
                    // HandleError always throws for a failure status, so result is returned only
                    // for a success status.
                    if (!res.IsSuccessStatusCode)
                    {
                        HandleError(result, res);
                    }
                }
                return result;
            }
            catch (Exception ex)
            {
                Logger.Log(LogLevel.Warning, "An error occured in EPNSClient : " + ex.Message + " " + ex.StackTrace);
                throw;
            }
        }

        
        /// <summary>
        /// Deserializes the raw response body into T; an empty body yields the default of T.
        /// </summary>
        private async Task<T> SendJsonAsync<T>(object objectToSerialize, HttpMethod httpMethod, string apiPath, TimeSpan timeout, CancellationToken ct , JsonSerializerSettings jsonSettings = null)
        {
            return JsonConvert.DeserializeObject<T>(await SendJsonAsync(objectToSerialize, httpMethod, apiPath, timeout, ct, jsonSettings));
        }

        /// <summary>
        /// Prefers the server's JSON "message" as the exception text. If the body is not valid JSON
        /// or parses to null, the catch calls EnsureSuccessStatusCode instead, which throws
        /// HttpRequestException because the status is a failure.
        /// </summary>
        private void HandleError(string rawContent, HttpResponseMessage res)
        {
            Exception ex = null;
            try
            {
                var errorData = JsonConvert.DeserializeObject<PushError>(rawContent);
                ex = new Exception(errorData.Message);
            }
            catch (Exception)
            {
                res.EnsureSuccessStatusCode();
            }
            throw ex;
        }

        /// <summary>
        /// A new client is created per request and disposed by the using block in SendJsonAsync. A
        /// zero timeout, the default, keeps HttpClient's own default timeout.
        /// </summary>
        private HttpClient NewHttpClient(TimeSpan timeout)
        {
            HttpClient httpClient = null;
            if (_httpClientHandler != null)
                httpClient = new HttpClient(_httpClientHandler, false);
            else
                httpClient = new HttpClient();

            if (timeout != default(TimeSpan))
            { 
                httpClient.Timeout = timeout;
            }

            return httpClient;
        }

        #endregion
    }

    /// <summary>
    /// Json.NET honors the DataContract names, so the server's "message" field maps to Message.
    /// </summary>
    [DataContract]
    public class PushError
    {
        [DataMember(Name = "message")]
        public string Message { get; set; }
    }

    public class PushNotification
    {
        public const string ANDROID_EPNS_PAYLOAD_KEY = "payload";
        public const string IOS_EPNS_PAYLOAD_KEY = "epns";
        public const string EC_ACTION_PAYLOAD_KEY = "ec_action";


        public string Title { get; set; }
        public string Message { get; set; }

        public System.Collections.Generic.Dictionary<string, object> Payload { get; set; }

        /// <summary>
        /// On iOS the action is read from the dictionary nested under "epns"; on other platforms it
        /// is read from the payload itself. A nested value that is not a Dictionary&lt;string,
        /// object&gt; yields null.
        /// </summary>
        public Uri GetActionUri()
        {
            Uri result = null;
            if (Xamarin.Forms.Device.OS == Xamarin.Forms.TargetPlatform.iOS)
            {
                if (this.Payload != null && this.Payload.ContainsKey(IOS_EPNS_PAYLOAD_KEY))
                {
                    var epnsPayload = this.Payload[IOS_EPNS_PAYLOAD_KEY] as System.Collections.Generic.Dictionary<string, object>;
                    result = ActionUriFromPayload(epnsPayload);
                }
            }
            else
            {
                result = ActionUriFromPayload(this.Payload);
            }
            return result;
        }

        /// <summary>
        /// This returns null when the key is missing, the value is not a string, or the string is
        /// not an absolute URI, since the Uri constructor throws and the catch swallows that
        /// exception.
        /// </summary>
        private Uri ActionUriFromPayload(System.Collections.Generic.Dictionary<string, object> payload)
        {
            Uri result = null;
            if (payload != null && payload.ContainsKey(EC_ACTION_PAYLOAD_KEY))
            {
                var actionUriString = payload[EC_ACTION_PAYLOAD_KEY] as string;
                if (actionUriString != null)
                {
                    try
                    {
                        result = new Uri(actionUriString);
                    }
                    catch
                    {

                    }
                }
            }
            return result;
        }

        public override string ToString()
        {
            return string.Format("[PushNotification: Title={0}, Payload={1}]", Title, Payload);
        }

    }

    [DataContract]
    public class PushUser
    {
        public const string USER_FILE = "push_user.conf";

        /// <summary>
        /// A stored user is read back from USER_FILE with IsSandbox forced to false. Otherwise a
        /// new user with UserId -1 and one empty alias is returned.
        /// </summary>
        public static PushUser GetCurrentUser()
        {
            PushUser user = null;
            if (FileIOSync.FileExists(USER_FILE))
            {
                user = JsonConvert.DeserializeObject<PushUser>(FileIOSync.ReadAllText(USER_FILE));
                user.IsSandbox = false;
            }
            else
            {
                user = new PushUser();
                user.Aliases = new System.Collections.Generic.List<string> { "" };
            }
            return user;
        }

        [DataMember(Name = "user_id")]
        public int UserId { get; set; }
        [DataMember(Name = "user_token")]
        public string UserToken { get; set; }
        [DataMember(Name = "app_token")]
        public string AppToken { get; set; }
        [DataMember(Name = "aliases")]
        public System.Collections.Generic.List<string> Aliases { get; set; }
        [DataMember(Name = "platform")]
        public DevicePlatform Platform { get; set; }
        [DataMember(Name = "language")]
        public string Language { get; set; }
        [DataMember(Name = "is_sandbox")]
        public bool IsSandbox { get; set; }
        [DataMember(Name = "device_id")]
        public string DeviceId { get; set; }

        /// <summary>
        /// This has no Name, so it is serialized under its property name, IsRegistered.
        /// </summary>
        [DataMember]
        public bool IsRegistered { get; set; }

        public PushUser()
        {
            // The -1 here is the marker UpdateUserAsync uses to decide whether to subscribe rather
            // than update.
            UserId = -1;

            // Any platform other than iOS or Android is reported as WindowsPhone.
            if (Xamarin.Forms.Device.OS == Xamarin.Forms.TargetPlatform.iOS)
                Platform = DevicePlatform.iOS;
            else if (Xamarin.Forms.Device.OS == Xamarin.Forms.TargetPlatform.Android)
                Platform = DevicePlatform.Android;
            else
                Platform = DevicePlatform.WindowsPhone;

            IsSandbox = false;
        }

        public override string ToString()
        {
            return string.Format("{0} {1} {2}", UserId, UserToken, AppToken);
        }

        /// <summary>
        /// Writes every property, nulls included, to USER_FILE, replacing the previous file;
        /// GetCurrentUser reads it back.
        /// </summary>
        public void Save()
        {
            string json = JsonConvert.SerializeObject(this);
            FileIOSync.WriteAllText(USER_FILE, json);
        }

    }
}
