/*
 * Carries a Twitter sign-in outcome; the four credentials are filled only on successful
 * authentication.
 */
namespace Tortezo.Mobile.Auth
{
    public class TwitterAuthentication
    {
        public bool IsAuthenticated { get; set; }
        public string TwitterConsumerKey { get; set; }
        public string TwitterConsumerSecret { get; set; }
        public string TwitterToken { get; set; }
        public string TwitterTokenSecret { get; set; }
    }
}
