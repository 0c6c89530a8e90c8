// Stand-in for the push registration service (EPNS) that Tortezo.Mobile EPNSClient (PushService.cs) calls:
// POST /api/v1/users/subscribe, PUT /api/v1/users/update/{user_id}, POST /api/v1/users/unsubscribe,
// with the PushUser JSON. Registrations are kept in ServerStore.PushUsers; errors answer
// {"message": ...} with a 4xx status, as EPNSClient reads them.
using System.Collections.Generic;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace DrareTra.Servers
{
    /// <summary>
    /// The registration as EPNSClient sends it (same JSON names). Platform: Android 0, iOS 1,
    /// WindowsPhone 3.
    /// </summary>
    public class PushUser
    {
        [JsonProperty("user_id")]
        public int UserId { get; set; } = -1;
        [JsonProperty("user_token")]
        public string UserToken { get; set; }
        [JsonProperty("app_token")]
        public string AppToken { get; set; }
        [JsonProperty("aliases")]
        public List<string> Aliases { get; set; }
        [JsonProperty("platform")]
        public int Platform { get; set; }
        [JsonProperty("language")]
        public string Language { get; set; }
        [JsonProperty("is_sandbox")]
        public bool IsSandbox { get; set; }
        [JsonProperty("device_id")]
        public string DeviceId { get; set; }
        public bool IsRegistered { get; set; }
    }

    internal static class PushRoutes
    {
        public static void Map(WebApplication app, ServerStore store)
        {
            app.MapPost("/api/v1/users/subscribe", async (HttpContext ctx) =>
            {
                var user = await Lire(ctx);
                if (user == null || string.IsNullOrWhiteSpace(user.AppToken))
                {
                    await Http.WriteJson(ctx, new { message = "app_token is required" }, StatusCodes.Status400BadRequest);
                    return;
                }
                lock (store.Lock)
                {
                    user.UserId = store.NextPushUserId++;
                    user.IsRegistered = true;
                    store.PushUsers[user.UserId] = user;
                }
                await Http.WriteJson(ctx, user);
            });

            app.MapPut("/api/v1/users/update/{userId:int}", async (HttpContext ctx, int userId) =>
            {
                JObject changes;
                try
                {
                    changes = JObject.Parse(await Http.ReadBody(ctx));
                }
                catch (JsonException)
                {
                    await Http.WriteJson(ctx, new { message = "invalid JSON" }, StatusCodes.Status400BadRequest);
                    return;
                }
                PushUser user;
                lock (store.Lock)
                {
                    if (!store.PushUsers.TryGetValue(userId, out var current))
                    {
                        user = null;
                    }
                    else
                    {
                        // Only the fields sent change (the client leaves nulls out).
                        var merged = JObject.FromObject(current);
                        merged.Merge(changes, new JsonMergeSettings { MergeArrayHandling = MergeArrayHandling.Replace, MergeNullValueHandling = MergeNullValueHandling.Ignore });
                        user = merged.ToObject<PushUser>();
                        user.UserId = userId;
                        store.PushUsers[userId] = user;
                    }
                }
                if (user == null)
                    await Http.WriteJson(ctx, new { message = "unknown user " + userId }, StatusCodes.Status404NotFound);
                else
                    await Http.WriteJson(ctx, user);
            });

            app.MapPost("/api/v1/users/unsubscribe", async (HttpContext ctx) =>
            {
                var user = await Lire(ctx);
                PushUser removed = null;
                lock (store.Lock)
                {
                    if (user != null && store.PushUsers.TryGetValue(user.UserId, out removed))
                        store.PushUsers.Remove(user.UserId);
                }
                if (removed == null)
                {
                    await Http.WriteJson(ctx, new { message = "unknown user" }, StatusCodes.Status404NotFound);
                    return;
                }
                removed.IsRegistered = false;
                await Http.WriteJson(ctx, removed);
            });
        }

        private static async System.Threading.Tasks.Task<PushUser> Lire(HttpContext ctx)
        {
            try
            {
                return await Http.ReadJson<PushUser>(ctx);
            }
            catch (JsonException)
            {
                return null;
            }
        }
    }
}
