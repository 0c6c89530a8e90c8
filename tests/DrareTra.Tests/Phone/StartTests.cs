using Xunit;

namespace DrareTra.Tests.Phone
{
    /// <summary>
    /// The start of the app on the phone: with no saved consent choice the consent banner comes
    /// first and leads to the login page; once the choice is saved, the app opens on login.
    /// </summary>
    [Collection("Phone")]
    public class StartTests
    {
        private readonly PhoneServers _servers;

        public StartTests(PhoneServers servers)
        {
            _servers = servers;
        }

        private static void AssertLoginPage(string screen)
        {
            Assert.Contains("[login]", screen);
            Assert.Matches(@"entry EntryEmail: """" \(placeholder ""[^""]+""\)", screen);
            Assert.Matches(@"entry EntryPassword: """" \(placeholder ""[^""]+""\) \(password\)", screen);
        }

        [Fact]
        public void AFreshPhoneShowsTheConsentBannerAndThenTheLoginPageWhereASecondStartWithTheChoiceSavedOpens()
        {
            string storage;
            using (var phone = _servers.StartPhone())
            {
                storage = phone.Storage;
                Assert.Contains("[ask_firebase_popup_title]", phone.Screen);
                Assert.Contains("button ButtonAccept:", phone.Screen);
                Assert.Contains("button ButtonRefuse:", phone.Screen);
                Assert.DoesNotContain("EntryEmail", phone.Screen);

                phone.Tap("ButtonAccept");
                Assert.Contains("button ButtonAcceptSelected:", phone.Screen);
                AssertLoginPage(phone.Tap("ButtonValider"));
            }

            using (var phone = _servers.StartPhone(storage))
            {
                Assert.DoesNotContain("ask_firebase_popup_title", phone.Screen);
                AssertLoginPage(phone.Screen);
            }
        }
    }
}
