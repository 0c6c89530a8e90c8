// Stand-in for Xamarin.Auth.Presenters.OAuthLoginPresenter (package not served here): shows no
// browser and calls no provider. Login completes the authenticator at once, on the calling thread:
// as NextUser signing in (an Account made from the authenticator's input and NextUser, see
// OAuth2Authenticator / OAuth1Authenticator), or, when UserCancels is set, as a cancel
// (IsAuthenticated false).
namespace Xamarin.Auth.Presenters
{
    public class OAuthLoginPresenter
    {
        /// <summary>
        /// Who signs in at the provider on the next Login; the host sets it to tell users apart.
        /// </summary>
        public static string NextUser = "user";

        /// <summary>
        /// When true, Login completes as if the user closed the sign-in page.
        /// </summary>
        public static bool UserCancels = false;

        public void Login(Authenticator authenticator)
        {
            if (UserCancels)
            {
                authenticator.OnCancelled();
            }
            else
            {
                authenticator.OnSucceeded(authenticator.CreateAccount(NextUser));
            }
        }
    }
}
