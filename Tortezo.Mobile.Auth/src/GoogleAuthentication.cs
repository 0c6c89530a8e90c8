/*
 * Holds a Google sign-in outcome: success flag and access token.
 */
namespace Tortezo.Mobile.Auth
{
    public class GoogleAuthentication
    {
        public bool IsAuthenticated { get; set; }
        public string GoogleAccessToken { get; set; }
    }
}
