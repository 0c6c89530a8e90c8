/*
 * Typed client for the Garsatra web service. Each public method serializes its parameter object
 * with Newtonsoft.Json and POSTs it as UTF-8 application/json to a fixed path under the base URI.
 * It then reads the response body as a string and deserializes it into that method's result type.
 * The only state is the scheme and hostname fixed at construction; nothing is kept between calls.
 * Each call creates and disposes its own HttpClient. Apart from CreateVelo, the parsed result goes
 * back to the caller without any check on status or content.
 */
using Newtonsoft.Json;
using System;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace DrareTra.Web.Client
{
    public class GarsatraWebClient
    {
        /// <summary>
        /// Public metadata key strings. Because they are const, their values are copied into
        /// calling assemblies at compile time, so changing one needs those callers rebuilt to pick
        /// it up.
        /// </summary>
        public const string META_BIRTHDATE = "birthdate";
        public const string META_WEIGHT = "weight";
        public const string META_AVATAR = "avatar";
        public const string META_NEWSLETTER = "newsletter";

        /// <summary>
        /// Stored exactly as given. GetBaseUri joins them with "://", so the scheme must not
        /// include the separator, and the hostname must not end with a slash.
        /// </summary>
        private string _scheme;
        private string _hostname;

        /// <summary>
        /// No validation here: a null or malformed value only surfaces later, when PostAsync parses
        /// the built URI and throws.
        /// </summary>
        public GarsatraWebClient(string scheme, string hostname)
        {
            _scheme = scheme;
            _hostname = hostname;
        }
        
        /// <summary>
        /// Every method below repeats this shape: serialize, POST, read body, deserialize. An empty
        /// body makes DeserializeObject return null, while a body that is not JSON throws a
        /// JsonReaderException to the caller.
        /// </summary>
        public async Task<GetVelosResult> GetVelos(GarsatraWSParams p)
        {
            // A fresh HttpClient per call, disposed with its handler at the end of the using
            // block, so no connection is reused across calls.
            using (var client = new HttpClient())
            {
                var json = Newtonsoft.Json.JsonConvert.SerializeObject(p);
                var response = await client.PostAsync(GetBaseUri() + "/api/velos", new StringContent(json, Encoding.UTF8, "application/json"));
                // The body is read whatever the HTTP status; IsSuccessStatusCode is not consulted,
                // so an error page reaches the deserializer as is.
                var responseJson = await response.Content.ReadAsStringAsync();
                return JsonConvert.DeserializeObject<GetVelosResult>(responseJson);
            }
        }

        /// <summary>
        /// Same flow as GetVelos, with a dedicated parameter type, at the /api/velos/detail path.
        /// </summary>
        public async Task<GetVeloResult> GetVelo(GetVeloParams p)
        {
            using (var client = new HttpClient())
            {
                var json = Newtonsoft.Json.JsonConvert.SerializeObject(p);
                var response = await client.PostAsync(GetBaseUri() + "/api/velos/detail", new StringContent(json, Encoding.UTF8, "application/json"));
                var responseJson = await response.Content.ReadAsStringAsync();
                return JsonConvert.DeserializeObject<GetVeloResult>(responseJson);
            }
        }

        /// <summary>
        /// The body is parsed as CreateVeloResult and returned typed as its base GarsatraWSResult,
        /// so callers must cast to reach the derived members.
        /// </summary>
        public async Task<GarsatraWSResult> CreateVelo(CreateVeloParams p)
        {
            using (var client = new HttpClient())
            {
                var json = Newtonsoft.Json.JsonConvert.SerializeObject(p);
                var response = await client.PostAsync(GetBaseUri() + "/api/velos/create", new StringContent(json, Encoding.UTF8, "application/json"));
                var responseJson = await response.Content.ReadAsStringAsync();
                var result = JsonConvert.DeserializeObject<CreateVeloResult>(responseJson);

                // A failure with no Error object becomes a plain Exception whose message carries
                // the raw response body. A failure that does carry an Error is returned normally
                // for the caller to inspect.
                if (result.IsSuccess == false && result.Error == null)
                {
                    throw new Exception("ERROR : " + responseJson);
                }

                return result;
            }
        }

        /// <summary>
        /// Unlike CreateVelo, a failed result is returned as parsed, with no check.
        /// </summary>
        public async Task<GarsatraWSResult> EditVelo(EditVeloParams p)
        {
            using (var client = new HttpClient())
            {
                var json = Newtonsoft.Json.JsonConvert.SerializeObject(p);
                var response = await client.PostAsync(GetBaseUri() + "/api/velos/edit", new StringContent(json, Encoding.UTF8, "application/json"));
                var responseJson = await response.Content.ReadAsStringAsync();
                return JsonConvert.DeserializeObject<GarsatraWSResult>(responseJson);
            }
        }
        
        /// <summary>
        /// Posts the VeloId wrapper to /api/velos/delete and returns the parsed base result.
        /// </summary>
        public async Task<GarsatraWSResult> DeleteVelo(DeleteVeloParams p)
        {
            using (var client = new HttpClient())
            {
                var json = Newtonsoft.Json.JsonConvert.SerializeObject(p);
                var response = await client.PostAsync(GetBaseUri() + "/api/velos/delete", new StringContent(json, Encoding.UTF8, "application/json"));
                var responseJson = await response.Content.ReadAsStringAsync();
                return JsonConvert.DeserializeObject<GarsatraWSResult>(responseJson);
            }
        }

        /// <summary>
        /// Posts the search parameters to /api/friends/search and parses a SearchFriendsResult.
        /// </summary>
        public async Task<SearchFriendsResult> SearchFriends(SearchFriendsParams p)
        {
            using (var client = new HttpClient())
            {
                var json = Newtonsoft.Json.JsonConvert.SerializeObject(p);
                var response = await client.PostAsync(GetBaseUri() + "/api/friends/search", new StringContent(json, Encoding.UTF8, "application/json"));
                var responseJson = await response.Content.ReadAsStringAsync();
                return JsonConvert.DeserializeObject<SearchFriendsResult>(responseJson);
            }
        }

        /// <summary>
        /// Posts the AmiId to /api/friends/add; the outcome is only visible through the returned
        /// result.
        /// </summary>
        public async Task<GarsatraWSResult> AddFriend(AddFriendParams p)
        {
            using (var client = new HttpClient())
            {
                var json = Newtonsoft.Json.JsonConvert.SerializeObject(p);
                var response = await client.PostAsync(GetBaseUri() + "/api/friends/add", new StringContent(json, Encoding.UTF8, "application/json"));
                var responseJson = await response.Content.ReadAsStringAsync();
                return JsonConvert.DeserializeObject<GarsatraWSResult>(responseJson);
            }
        }

        /// <summary>
        /// Sends the invitation response to /api/friends/respond and returns the parsed base
        /// result.
        /// </summary>
        public async Task<GarsatraWSResult> RespondToFriendInvitation(RespondToFriendInvitationParams p)
        {
            using (var client = new HttpClient())
            {
                var json = Newtonsoft.Json.JsonConvert.SerializeObject(p);
                var response = await client.PostAsync(GetBaseUri() + "/api/friends/respond", new StringContent(json, Encoding.UTF8, "application/json"));
                var responseJson = await response.Content.ReadAsStringAsync();
                return JsonConvert.DeserializeObject<GarsatraWSResult>(responseJson);
            }
        }

        /// <summary>
        /// Needs only the base parameters; posts them to /api/friends itself, with no sub-path.
        /// </summary>
        public async Task<GetFriendsResult> GetFriends(GarsatraWSParams p)
        {
            using (var client = new HttpClient())
            {
                var json = Newtonsoft.Json.JsonConvert.SerializeObject(p);
                var response = await client.PostAsync(GetBaseUri() + "/api/friends", new StringContent(json, Encoding.UTF8, "application/json"));
                var responseJson = await response.Content.ReadAsStringAsync();
                return JsonConvert.DeserializeObject<GetFriendsResult>(responseJson);
            }
        }

        /// <summary>
        /// Posts the AmiId to /api/friends/delete, mirroring AddFriend.
        /// </summary>
        public async Task<GarsatraWSResult> DeleteFriend(DeleteFriendParams p)
        {
            using (var client = new HttpClient())
            {
                var json = Newtonsoft.Json.JsonConvert.SerializeObject(p);
                var response = await client.PostAsync(GetBaseUri() + "/api/friends/delete", new StringContent(json, Encoding.UTF8, "application/json"));
                var responseJson = await response.Content.ReadAsStringAsync();
                return JsonConvert.DeserializeObject<GarsatraWSResult>(responseJson);
            }
        }

        /// <summary>
        /// Sends only the base parameters and reads a GetUserIdResult from /api/user.
        /// </summary>
        public async Task<GetUserIdResult> GetUserId(GarsatraWSParams p)
        {
            using (var client = new HttpClient())
            {
                var json = Newtonsoft.Json.JsonConvert.SerializeObject(p);
                var response = await client.PostAsync(GetBaseUri() + "/api/user", new StringContent(json, Encoding.UTF8, "application/json"));
                var responseJson = await response.Content.ReadAsStringAsync();
                return JsonConvert.DeserializeObject<GetUserIdResult>(responseJson);
            }
        }

        /// <summary>
        /// Uses /api/invite, a path outside the /api/friends group used by the other friend calls.
        /// </summary>
        public async Task<GarsatraWSResult> InviteFriend(InviteFriendParams p)
        {
            using (var client = new HttpClient())
            {
                var json = Newtonsoft.Json.JsonConvert.SerializeObject(p);
                var response = await client.PostAsync(GetBaseUri() + "/api/invite", new StringContent(json, Encoding.UTF8, "application/json"));
                var responseJson = await response.Content.ReadAsStringAsync();
                return JsonConvert.DeserializeObject<GarsatraWSResult>(responseJson);
            }
        }

        /// <summary>
        /// Reads from /api/guidemontages into GetGuideMontagesResult.
        /// </summary>
        public async Task<GetGuideMontagesResult> GetGuideMontages(GarsatraWSParams p)
        {
            using (var client = new HttpClient())
            {
                var json = Newtonsoft.Json.JsonConvert.SerializeObject(p);
                var response = await client.PostAsync(GetBaseUri() + "/api/guidemontages", new StringContent(json, Encoding.UTF8, "application/json"));
                var responseJson = await response.Content.ReadAsStringAsync();
                return JsonConvert.DeserializeObject<GetGuideMontagesResult>(responseJson);
            }
        }

        /// <summary>
        /// Reads from a different path, /api/guides, into the same GetGuideMontagesResult type, so
        /// that type has to fit both responses.
        /// </summary>
        public async Task<GetGuideMontagesResult> GetGuides(GarsatraWSParams p)
        {
            using (var client = new HttpClient())
            {
                var json = Newtonsoft.Json.JsonConvert.SerializeObject(p);
                var response = await client.PostAsync(GetBaseUri() + "/api/guides", new StringContent(json, Encoding.UTF8, "application/json"));
                var responseJson = await response.Content.ReadAsStringAsync();
                return JsonConvert.DeserializeObject<GetGuideMontagesResult>(responseJson);
            }
        }

        public async Task<GetBadgesResult> GetBadges(GarsatraWSParams p)
        {
            using (var client = new HttpClient())
            {
                var json = Newtonsoft.Json.JsonConvert.SerializeObject(p);
                var response = await client.PostAsync(GetBaseUri() + "/api/badges", new StringContent(json, Encoding.UTF8, "application/json"));
                var responseJson = await response.Content.ReadAsStringAsync();
                return JsonConvert.DeserializeObject<GetBadgesResult>(responseJson);
            }
        }

        /// <summary>
        /// Sends only the base parameters; no Sortie id is part of this request.
        /// </summary>
        public async Task<GetSortieParticipationsResult> GetSortieParticipations(GarsatraWSParams p)
        {
            using (var client = new HttpClient())
            {
                var json = Newtonsoft.Json.JsonConvert.SerializeObject(p);
                var response = await client.PostAsync(GetBaseUri() + "/api/getsortieparticipations", new StringContent(json, Encoding.UTF8, "application/json"));
                var responseJson = await response.Content.ReadAsStringAsync();
                return JsonConvert.DeserializeObject<GetSortieParticipationsResult>(responseJson);
            }
        }

        /// <summary>
        /// Sends only the base parameters and parses the list response from /api/pneus.
        /// </summary>
        public async Task<GetPneusResult> GetPneus(GarsatraWSParams p)
        {
            using (var client = new HttpClient())
            {
                var json = Newtonsoft.Json.JsonConvert.SerializeObject(p);
                var response = await client.PostAsync(GetBaseUri() + "/api/pneus", new StringContent(json, Encoding.UTF8, "application/json"));
                var responseJson = await response.Content.ReadAsStringAsync();
                return JsonConvert.DeserializeObject<GetPneusResult>(responseJson);
            }
        }

        /// <summary>
        /// Sends only the base parameters and parses the response from /api/parcours.
        /// </summary>
        public async Task<GetParcoursResult> GetParcours(GarsatraWSParams p)
        {
            using (var client = new HttpClient())
            {
                var json = Newtonsoft.Json.JsonConvert.SerializeObject(p);
                var response = await client.PostAsync(GetBaseUri() + "/api/parcours", new StringContent(json, Encoding.UTF8, "application/json"));
                var responseJson = await response.Content.ReadAsStringAsync();
                return JsonConvert.DeserializeObject<GetParcoursResult>(responseJson);
            }
        }

        /// <summary>
        /// One call covers both creation and editing; what the server does depends on the nullable
        /// ids inside CreateEditSortieParams.
        /// </summary>
        public async Task<GarsatraWSResult> CreateEditSortie(CreateEditSortieParams p)
        {
            using (var client = new HttpClient())
            {
                var json = Newtonsoft.Json.JsonConvert.SerializeObject(p);
                var response = await client.PostAsync(GetBaseUri() + "/api/createeditsortie", new StringContent(json, Encoding.UTF8, "application/json"));
                var responseJson = await response.Content.ReadAsStringAsync();
                return JsonConvert.DeserializeObject<GarsatraWSResult>(responseJson);
            }
        }

        /// <summary>
        /// This path and the next are written in mixed case, unlike the lowercase paths elsewhere
        /// in this class.
        /// </summary>
        public async Task<GarsatraWSResult> SortieParticipationReponse(SortieParticipationReponseParams p)
        {
            using (var client = new HttpClient())
            {
                var json = Newtonsoft.Json.JsonConvert.SerializeObject(p);
                var response = await client.PostAsync(GetBaseUri() + "/api/SortieParticipationReponse", new StringContent(json, Encoding.UTF8, "application/json"));
                var responseJson = await response.Content.ReadAsStringAsync();
                return JsonConvert.DeserializeObject<GarsatraWSResult>(responseJson);
            }
        }

        /// <summary>
        /// Posts SortieParticipationDataParams to /api/SortieParticipationData and returns the
        /// parsed base result.
        /// </summary>
        public async Task<GarsatraWSResult> SortieParticipationData(SortieParticipationDataParams p)
        {
            using (var client = new HttpClient())
            {
                var json = Newtonsoft.Json.JsonConvert.SerializeObject(p);
                var response = await client.PostAsync(GetBaseUri() + "/api/SortieParticipationData", new StringContent(json, Encoding.UTF8, "application/json"));
                var responseJson = await response.Content.ReadAsStringAsync();
                return JsonConvert.DeserializeObject<GarsatraWSResult>(responseJson);
            }
        }

        /// <summary>
        /// Posts RemarqueParams to /api/remarque and returns the parsed base result.
        /// </summary>
        public async Task<GarsatraWSResult> PostRemarque(RemarqueParams p)
        {
            using (var client = new HttpClient())
            {
                var json = Newtonsoft.Json.JsonConvert.SerializeObject(p);
                var response = await client.PostAsync(GetBaseUri() + "/api/remarque", new StringContent(json, Encoding.UTF8, "application/json"));
                var responseJson = await response.Content.ReadAsStringAsync();
                return JsonConvert.DeserializeObject<GarsatraWSResult>(responseJson);
            }
        }

        /// <summary>
        /// Sends only the base parameters and reads a GetMAJResult from /api/lastmaj.
        /// </summary>
        public async Task<GetMAJResult> LastMAJ(GarsatraWSParams p)
        {
            using (var client = new HttpClient())
            {
                var json = Newtonsoft.Json.JsonConvert.SerializeObject(p);
                var response = await client.PostAsync(GetBaseUri() + "/api/lastmaj", new StringContent(json, Encoding.UTF8, "application/json"));
                var responseJson = await response.Content.ReadAsStringAsync();
                return JsonConvert.DeserializeObject<GetMAJResult>(responseJson);
            }
        }

        /// <summary>
        /// Posts SubscriberParams to /api/subscribe and returns the parsed base result.
        /// </summary>
        public async Task<GarsatraWSResult> Subscribe(SubscriberParams p)
        {
            using (var client = new HttpClient())
            {
                var json = Newtonsoft.Json.JsonConvert.SerializeObject(p);
                var response = await client.PostAsync(GetBaseUri() + "/api/subscribe", new StringContent(json, Encoding.UTF8, "application/json"));
                var responseJson = await response.Content.ReadAsStringAsync();
                return JsonConvert.DeserializeObject<GarsatraWSResult>(responseJson);
            }
        }

        private string GetBaseUri()
        {
            return $"{_scheme}://{_hostname}";
        }
    }
}
