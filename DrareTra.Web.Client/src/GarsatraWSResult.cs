/*
 * Base for the *Result classes: a success flag plus an Error holding a code and a message.
 */
namespace DrareTra.Web.Client
{
    public class GarsatraWSResult
    {
        public bool IsSuccess { get; set; }

        public GarsatraError Error { get; set; }
    }
}
