/*
 * Checks that a newly registered user sees the dashboard and a side menu with their name, avatar
 * and account entry, and that all of it survives a restart. The first phone's storage is kept
 * before that phone is disposed and then handed to a second phone, so the second phase runs on the
 * saved session without logging in again.
 */
using DrareTra.Tests.Phone;
using Xunit;

namespace DrareTra.Tests.SignIn
{
    /// <summary>
    /// Home and its side menu for a signed-in user, right after registering and at the next start
    /// of the phone, which keeps the session.
    /// </summary>
    [Collection("Phone")]
    public class HomeTests
    {
        private readonly PhoneServers _servers;

        public HomeTests(PhoneServers servers)
        {
            _servers = servers;
        }

        /// <summary>
        /// Both phases use this so the menu meets the same expectations before and after the
        /// restart.
        /// </summary>
        private static void AssertMenuShowsTheUser(string screen)
        {
            Assert.Contains("label LabelUsername: \"Chloé Bernard\"", screen);
            Assert.Contains("image ImageWebAvatar: (StreamImageSource)", screen);
            Assert.Contains("click box V2ClickBoxMoncompte", screen);
        }

        [Fact]
        public void HomeAndItsMenuShowTheSignedInUser()
        {
            var email = SignInSteps.NewEmail();
            string storage;
            using (var phone = _servers.StartPhone())
            {
                storage = phone.Storage;
                var home = SignInSteps.RegisterAndLogIn(phone, email, firstName: "Chloé", lastName: "Bernard");
                Assert.Contains("label LabelMontableaudebord:", home);
                Assert.Contains("label LabelMessortiesvlo:", home);
                AssertMenuShowsTheUser(SignInSteps.OpenMenu(phone));
            }

            using (var phone = _servers.StartPhone(storage))
            {
                Assert.Contains("[home_title]", phone.Screen);
                AssertMenuShowsTheUser(SignInSteps.OpenMenu(phone));
            }
        }
    }
}
