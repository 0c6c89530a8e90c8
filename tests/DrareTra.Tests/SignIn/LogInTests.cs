using System.Linq;
using DrareTra.Tests.Phone;
using Newtonsoft.Json.Linq;
using Tortezo.Authentication;
using Xunit;

namespace DrareTra.Tests.SignIn
{
    /// <summary>
    /// The login page on the phone: logging in by e-mail, the forgotten password, and the
    /// Facebook and Google sign-ins through their stand-ins.
    /// </summary>
    [Collection("Phone")]
    public sealed class LogInTests
    {
        private readonly PhoneServers _servers;

        public LogInTests(PhoneServers servers)
        {
            _servers = servers;
        }

        /// <summary>
        /// A fresh phone, past the consent banner, on the login page.
        /// </summary>
        private PhoneProcess StartOnLogin()
        {
            var phone = _servers.StartPhone();
            SignInSteps.AcceptConsent(phone);
            return phone;
        }

        [Fact]
        public void ARegisteredUserLogsInByEmail()
        {
            var email = SignInSteps.NewEmail();
            SignInSteps.RegisterOnServer(_servers, email, "secret-1");
            using var phone = StartOnLogin();

            phone.Tap("ValiderButton");
            Assert.Contains("popup: \"Connexion\" \"Veuillez saisir votre e-mail et votre mot de passe.\"", phone.Screen);
            phone.Send("answer OK");

            phone.Type("EntryEmail", email);
            phone.Type("EntryPassword", "secret-2");
            phone.Tap("ValiderButton");
            Assert.Contains("popup: \"Erreur de connexion\" \"E-mail ou mot de passe incorrect.\"", phone.Screen);
            phone.Send("answer OK");
            Assert.Contains("[login]", phone.Screen);

            phone.Type("EntryPassword", "secret-1");
            Assert.Contains("[home_title]", phone.Tap("ValiderButton"));
        }

        [Fact]
        public void AForgottenPasswordSendsAMailToAKnownAddress()
        {
            var email = SignInSteps.NewEmail();
            SignInSteps.RegisterOnServer(_servers, email);
            using var phone = StartOnLogin();

            Assert.Contains("[forget_password]", phone.Tap("mdpoublibouton"));
            phone.Tap("ButtonValider");
            Assert.Contains("popup: \"Mot de passe oublié\" \"Veuillez saisir votre adresse e-mail.\"", phone.Screen);
            phone.Send("answer OK");

            phone.Type("EntryEmail", email);
            phone.Tap("ButtonValider");
            Assert.Contains("popup: \"E-mail envoyé\"", phone.Screen);
            var store = _servers.Store;
            lock (store.Lock)
                Assert.Single(store.MailsMotDePasse, m => m.A == email);
        }

        /// <summary>
        /// The first sign-in makes an account with no e-mail; the app copies the provider's
        /// e-mail and picture into it.
        /// </summary>
        [Theory]
        [InlineData("ImageButtonFacebook", OAuth2Service.Facebook, "email")]
        [InlineData("ImageButtonGoogleplus", OAuth2Service.Google, "emails[0].value")]
        public void AFirstSocialSignInCopiesTheProvidersEmailAndPicture(string button, OAuth2Service service, string emailInProfile)
        {
            using var phone = StartOnLogin();
            Assert.Contains("[home_title]", phone.Tap(button));

            var store = _servers.Store;
            lock (store.Lock)
            {
                var compte = store.Comptes.Last(c => c.Service == service);
                Assert.Equal((string)JObject.Parse(compte.Data).SelectToken(emailInProfile), compte.Email);
                var avatar = compte.Proprietes.Single(p => p.Name == "avatar").Fichier;
                Assert.True(store.Fichiers.ContainsKey(avatar.Substring("/files/".Length)));
            }

            // The provider's e-mail passes the account form's rule.
            SignInSteps.OpenFromMenu(phone, "V2ClickBoxMoncompte");
            phone.Type("EntryPoids", "70");
            Assert.Contains("popup: \"Compte mis à jour\"", phone.Tap("ButtonRegister"));
        }

        /// <summary>
        /// Google's sign-in page answering again once the sign-in is over (the user cancels in
        /// the browser tab left open) changes nothing.
        /// </summary>
        [Fact]
        public void ALateGoogleRedirectAfterTheSignInIsIgnored()
        {
            using var phone = StartOnLogin();
            Assert.Contains("[home_title]", phone.Tap("ImageButtonGoogleplus"));

            var screen = phone.Send("open com.googleusercontent.apps.your-google-client-id:/oauth2redirect?error=access_denied");
            Assert.DoesNotContain("app error", screen);
            Assert.Contains("[home_title]", screen);
        }
    }
}
