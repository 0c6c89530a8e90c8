// Stand-in for the plain file hosting behind the app's URLs: GET /files/{path} answers what the
// servers kept (avatars/, proprietes/, velos/, kml/) and a blank placeholder PNG for any missing
// image (social/ pictures, guide art); anything else missing is 404.
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;

namespace DrareTra.Servers
{
    internal static class FilesRoutes
    {
        public static void Map(WebApplication app, ServerStore store)
        {
            app.MapGet("/files/{**path}", async (HttpContext ctx, string path) =>
            {
                Fichier fichier;
                lock (store.Lock)
                {
                    store.Fichiers.TryGetValue(path ?? "", out fichier);
                }
                if (fichier == null && Fichier.EstImage(path ?? ""))
                    fichier = new Fichier { Bytes = Fichier.Placeholder, ContentType = "image/png" };
                if (fichier == null)
                {
                    ctx.Response.StatusCode = StatusCodes.Status404NotFound;
                    return;
                }
                ctx.Response.ContentType = fichier.ContentType;
                await ctx.Response.Body.WriteAsync(fichier.Bytes, 0, fichier.Bytes.Length);
            });
        }
    }
}
