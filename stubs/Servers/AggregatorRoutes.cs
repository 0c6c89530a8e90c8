// Stand-in for the aggregator data sources that Tortezo.Mobile AggregatorCache calls:
// GET /api/v1/services/{dataSourceId}/items -> {"items":[...],"filters":[...]} and
// GET /api/v1/services/{dataSourceId}/items/{itemId} -> {"item":{...}}, from the "Aggregator"
// part of catalogue.json (coordinates as floats). Unknown source or item: 404.
using System.Linq;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Newtonsoft.Json.Linq;

namespace DrareTra.Servers
{
    internal static class AggregatorRoutes
    {
        public static void Map(WebApplication app, ServerStore store)
        {
            app.MapGet("/api/v1/services/{dataSourceId}/items", async (HttpContext ctx, string dataSourceId) =>
            {
                if (!store.Catalogue.Aggregator.TryGetValue(dataSourceId, out var source))
                {
                    ctx.Response.StatusCode = StatusCodes.Status404NotFound;
                    return;
                }
                await Ecrire(ctx, source);
            });

            app.MapGet("/api/v1/services/{dataSourceId}/items/{itemId}", async (HttpContext ctx, string dataSourceId, string itemId) =>
            {
                var item = store.Catalogue.Aggregator.TryGetValue(dataSourceId, out var source)
                    ? (source["items"] as JArray)?.OfType<JObject>().FirstOrDefault(i => (string)i["id"] == itemId)
                    : null;
                if (item == null)
                {
                    ctx.Response.StatusCode = StatusCodes.Status404NotFound;
                    return;
                }
                await Ecrire(ctx, new JObject { ["item"] = item });
            });
        }

        private static System.Threading.Tasks.Task Ecrire(HttpContext ctx, JToken json)
        {
            ctx.Response.ContentType = "application/json; charset=utf-8";
            return ctx.Response.WriteAsync(json.ToString(Newtonsoft.Json.Formatting.None));
        }
    }
}
