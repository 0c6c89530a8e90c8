/*
 * Checks the account form on the phone against what the sign-in server stores. Accounts use unique
 * addresses from SignInSteps.NewEmail, so each test finds its own Compte by email in the shared
 * store. The phone fills or edits the form, and the test then reads the stored Compte, its
 * Proprietes and the newsletter entry under Store.Lock. The edit test also logs in through the
 * authentication client to prove the new password works.
 */
using System;
using System.Linq;
using DrareTra.Servers;
using DrareTra.Tests.Phone;
using Tortezo.Authentication;
using Xunit;

namespace DrareTra.Tests.SignIn
{
    /// <summary>
    /// The account form on the phone: registering a new user, and editing the account from the
    /// side menu. The sign-in server keeps what the form sent.
    /// </summary>
    [Collection("Phone")]
    public sealed class AccountTests
    {
        private readonly PhoneServers _servers;

        public AccountTests(PhoneServers servers)
        {
            _servers = servers;
        }

        private static string Property(Compte compte, string name)
        {
            // Single throws when the property is missing or present more than once.
            return compte.Proprietes.Single(p => p.Name == name).Value;
        }

        [Fact]
        public void ANewUserRegistersWithTheFormAndAPhoto()
        {
            string taken = SignInSteps.NewEmail(), email = SignInSteps.NewEmail();
            // This address is registered first, so the form hits the existing-account error before
            // succeeding with the second one.
            SignInSteps.RegisterOnServer(_servers, taken);
            using var phone = _servers.StartPhone();
            SignInSteps.AcceptConsent(phone);
            phone.Tap("ImageButtonRegistier");
            Assert.DoesNotContain("ButtonPrendreunephoto", phone.Screen);
            // Submitting the empty form must show the required-fields popup.
            phone.Tap("ButtonRegister");
            Assert.Contains("popup: \"Inscription\" \"Veuillez remplir tous les champs obligatoires.\"", phone.Screen);
            phone.Send("answer OK");

            SignInSteps.FillRegistration(phone, taken, newsletter: true);
            Assert.Contains("image ImagePreview: (StreamImageSource)", phone.Screen);
            phone.Tap("ButtonRegister");
            Assert.Contains("\"Un compte existe déjà avec cette adresse e-mail.\"", phone.Screen);
            phone.Send("answer OK");

            // Only the email is retyped before resubmitting, so the other fields and the photo
            // stay as filled.
            phone.Type("EntryEmail", email);
            phone.Tap("ButtonRegister");
            Assert.Contains("popup: \"Bienvenue\"", phone.Screen);
            Assert.Contains("[home_title]", phone.Send("answer OK"));

            var store = _servers.Store;
            lock (store.Lock)
            {
                var compte = store.Comptes.Single(c => c.Email == email);
                Assert.Equal("Julie Martin", compte.NomComplet);
                Assert.Equal(SignInSteps.BirthDate, Property(compte, "birthdate"));
                Assert.Equal("62", Property(compte, "weight"));
                Assert.Equal("true", Property(compte, "newsletter"));
                // Fitting 1600 x 1200 into 250 x 250 scales by 250/1600. That gives 250 wide and
                // 1200 × 0.15625 = 187.5 high, stored as 187.
                var avatar = compte.Proprietes.Single(p => p.Name == "avatar").Fichier;
                // The camera's 1600 x 1200 picture, resized to fit 250 x 250.
                Assert.Equal((SkiaSharp.SKEncodedImageFormat.Jpeg, 250, 187), _servers.Picture(avatar));
                Assert.True(store.Newsletter[email].Abonne);
            }
        }

        [Fact]
        public void TheUserEditsTheAccountFromTheMenu()
        {
            var email = SignInSteps.NewEmail();
            using var phone = _servers.StartPhone();
            // The weight and birth date set here are what the account page must show prefilled.
            SignInSteps.RegisterAndLogIn(phone, email, firstName: "Hugo", lastName: "Leroy", weight: 70);
            SignInSteps.OpenMenu(phone);
            phone.Tap("V2ClickBoxMoncompte");
            Assert.Contains("== \"Mon compte\" (back arrow)", phone.Screen);
            Assert.Contains("entry EntryEmail: \"" + email + "\"", phone.Screen);
            Assert.Contains("entry EntryPoids: \"70\"", phone.Screen);
            Assert.Contains("date picker V2DatePicker: " + SignInSteps.BirthDate, phone.Screen);

            phone.Type("EntryFirstName", "Victor");
            phone.Type("EntryPoids", "74");
            phone.Type("EntryPassword", "nouveau-1");
            phone.Type("EntryPasswordConfirmation", "nouveau-1");
            phone.Tap("ButtonRegister");
            Assert.Contains("popup: \"Compte mis à jour\"", phone.Screen);
            phone.Send("answer OK");
            // The side menu's name label updates right after saving.
            Assert.Contains("label LabelUsername: \"Victor Leroy\"", phone.Screen);

            var store = _servers.Store;
            lock (store.Lock)
                Assert.Equal("74", Property(store.Comptes.Single(c => c.Email == email), "weight"));
            // The log-in goes to the servers' own authority over http and uses the new password.
            // It succeeds only if the password change reached the sign-in server.
            var login = new TortezoAuthenticationClient("http", new Uri(_servers.BaseUrl).Authority).Login(new LoginParams
            {
                DirectoryId = global::DrareTra.Mobile.App.AuthDirectoryId,
                AccessParams = new AccessParams { OAuth2Service = OAuth2Service.Tortezo, TortezoParams = new TortezoParams { Email = email, Password = "nouveau-1" } }
            });
            Assert.True(login.IsSuccess);
        }
    }
}
