/*
 * Result wrapping a single MAJ object with the inherited success flag and error.
 */
namespace DrareTra.Web.Client
{
    public class GetMAJResult : GarsatraWSResult
    {
        public MAJ MAJ { get; set; }
    }
}
