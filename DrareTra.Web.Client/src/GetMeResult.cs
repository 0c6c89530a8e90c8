/*
 * Result that adds nothing to GarsatraWSResult, only its success flag and error.
 */
namespace DrareTra.Web.Client
{
    public class GetMeResult : GarsatraWSResult
    {
    }
}
