using System.IO;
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

        /// <summary>
        /// Accepts data collection on the consent banner and validates the choice.
        /// </summary>
        private static string AcceptConsent(PhoneProcess phone)
        {
            phone.Tap("ButtonAccept");
            Assert.Contains("button ButtonAcceptSelected:", phone.Screen);
            return phone.Tap("ButtonValider");
        }

        private static void AssertLoginPage(string screen)
        {
            Assert.Contains("[login]", screen);
            Assert.Matches(@"entry EntryEmail: """" \(placeholder ""[^""]+""\)", screen);
            Assert.Matches(@"entry EntryPassword: """" \(placeholder ""[^""]+""\) \(password\)", screen);
        }

        [Fact]
        public void AFreshPhoneShowsTheConsentBannerAndThenTheLoginPage()
        {
            string storage;
            using (var phone = _servers.StartPhone())
            {
                Assert.Contains("[ask_firebase_popup_title]", phone.Screen);
                Assert.Contains("button ButtonAccept:", phone.Screen);
                Assert.Contains("button ButtonRefuse:", phone.Screen);
                Assert.Contains("button ButtonValider:", phone.Screen);
                Assert.DoesNotContain("EntryEmail", phone.Screen);

                AssertLoginPage(AcceptConsent(phone));
                storage = phone.Storage;
            }
            Directory.Delete(storage, true);
        }

        [Fact]
        public void ASecondStartWithTheChoiceSavedOpensOnTheLoginPage()
        {
            string storage;
            using (var phone = _servers.StartPhone())
            {
                storage = phone.Storage;
                AssertLoginPage(AcceptConsent(phone));
            }

            using (var phone = _servers.StartPhone(storage))
            {
                Assert.DoesNotContain("ask_firebase_popup_title", phone.Screen);
                AssertLoginPage(phone.Screen);
            }
            Directory.Delete(storage, true);
        }
    }
}
