/*
 * Error part of a service result: an ExceptionCode plus message text.
 */
namespace DrareTra.Web.Client
{
    public class GarsatraError
    {
        public ExceptionCode Code { get; set; }

        public string Message { get; set; }
    }
}
