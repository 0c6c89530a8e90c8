/*
 * Holds a Facebook sign-in outcome: success flag and access token.
 */
namespace Tortezo.Mobile.Auth
{
    public class FacebookAuthentication
    {
        public bool IsAuthenticated { get; set; }
        public string FacebookAccessToken { get; set; }
    }
}
