/*
 * Result carrying a single Velo object plus success flag and error.
 */
namespace DrareTra.Web.Client
{
    public class GetVeloResult : GarsatraWSResult
    {
        public Velo Velo { get; set; }
    }
}
