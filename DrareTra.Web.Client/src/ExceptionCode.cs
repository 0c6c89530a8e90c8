/*
 * Codes carried in GarsatraError.Code; Unknown is 0, the default for an unset code.
 */
namespace DrareTra.Web.Client
{
    public enum ExceptionCode
    {
        Unknown,
        AccessDenied,
        VeloDoesNotExist,
        MailNotSend,
        AddressMailNotValid,
        WeightNotValid,
        UnhandledServerError,
    }
}
