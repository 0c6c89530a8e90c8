using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using DrareTra.Tests.Phone;
using DrareTra.Web.Client;
using Tortezo.Authentication;
using Xunit;

namespace DrareTra.Tests.SignIn
{
    /// <summary>
    /// Steps a user takes on the phone, for the tests of every area: a user made on the sign-in
    /// server, logging in on a fresh phone, opening the side menu of Home. Only the registration
    /// job itself registers through the app's form.
    /// </summary>
    public static class SignInSteps
    {
        /// <summary>
        /// The birth date every registration types.
        /// </summary>
        public const string BirthDate = "1990-05-17";

        /// <summary>
        /// An e-mail address no account has yet (the app takes top-level domains of 2 to 4
        /// letters only).
        /// </summary>
        public static string NewEmail()
        {
            return "rider-" + Guid.NewGuid().ToString("N").Substring(0, 12) + "@example.org";
        }

        /// <summary>
        /// From the start of a phone (consent banner or login page): makes a new user on the
        /// sign-in server with what the registration form sends (names, birth date, weight,
        /// newsletter choice and the phone's photo), logs it in and returns Home's screen.
        /// </summary>
        public static string RegisterAndLogIn(PhoneProcess phone, string email, string password = "secret-1", string firstName = "Julie", string lastName = "Martin", int weight = 62, bool newsletter = false)
        {
            Register(phone.Server, email, password, firstName, lastName, new List<WSUserProperty>
            {
                new WSUserProperty { Name = GarsatraWebClient.META_BIRTHDATE, Value = BirthDate },
                new WSUserProperty { Name = GarsatraWebClient.META_WEIGHT, Value = weight.ToString(CultureInfo.InvariantCulture) },
                new WSUserProperty { Name = GarsatraWebClient.META_NEWSLETTER, Value = newsletter ? "true" : "false" },
                new WSUserProperty { Name = GarsatraWebClient.META_AVATAR, ValueFile = new WSUserPropertyFile { Bytes = File.ReadAllBytes(Path.Combine(phone.Storage, "DCIM", "photo.png")), Ext = ".png" } }
            });
            return LogIn(phone, email, password);
        }

        /// <summary>
        /// Fills the registration form shown on the screen, the photo and the terms included,
        /// without sending it.
        /// </summary>
        public static void FillRegistration(PhoneProcess phone, string email, string password = "secret-1", string firstName = "Julie", string lastName = "Martin", int weight = 62, bool newsletter = false)
        {
            phone.Tap("ImageButtonEditAvatar");
            phone.Tap("ButtonPrendreunephoto");
            phone.Type("EntryLastName", lastName);
            phone.Type("EntryFirstName", firstName);
            phone.Type("V2DatePicker", BirthDate);
            phone.Type("EntryPoids", weight.ToString());
            phone.Type("EntryEmail", email);
            phone.Type("EntryPassword", password);
            phone.Type("EntryPasswordConfirmation", password);
            if (newsletter)
                phone.Tap("V2ClickBoxNewsletterToggle");
            phone.Tap("V2ClickBoxCGUToggle");
        }

        /// <summary>
        /// A user made straight on the sign-in server (weight in kg, none if 0), as the real
        /// client makes it; the result holds its id and session.
        /// </summary>
        public static LoginResult RegisterOnServer(PhoneServers servers, string email, string password = "secret-1", string firstName = "Léa", string lastName = "Petit", int weight = 0)
        {
            return Register(servers.BaseUrl, email, password, firstName, lastName, weight == 0 ? null : new List<WSUserProperty>
            {
                new WSUserProperty { Name = GarsatraWebClient.META_WEIGHT, Value = weight.ToString(CultureInfo.InvariantCulture) }
            });
        }

        private static LoginResult Register(string server, string email, string password, string firstName, string lastName, List<WSUserProperty> properties)
        {
            var client = new TortezoAuthenticationClient("http", new Uri(server).Authority);
            var result = client.Register(new RegisterParams { DirectoryId = global::DrareTra.Mobile.App.AuthDirectoryId, Email = email, Password = password, FirstName = firstName, LastName = lastName, Properties = properties });
            Assert.True(result.IsSuccess, result.Error?.Message);
            return result;
        }

        /// <summary>
        /// A new user made on the sign-in server (weight in kg, none if 0), logged in on a fresh
        /// phone, which shows Home.
        /// </summary>
        public static PhoneProcess StartLoggedIn(PhoneServers servers, out LoginResult user, string firstName = "Léa", string lastName = "Petit", int weight = 0)
        {
            var email = NewEmail();
            user = RegisterOnServer(servers, email, firstName: firstName, lastName: lastName, weight: weight);
            var phone = servers.StartPhone();
            try
            {
                LogIn(phone, email);
                return phone;
            }
            catch
            {
                phone.Dispose();
                throw;
            }
        }

        /// <summary>
        /// On the consent banner of a fresh phone: accepts data collection and validates the
        /// choice, which leads to the login page.
        /// </summary>
        public static string AcceptConsent(PhoneProcess phone)
        {
            phone.Tap("ButtonAccept");
            Assert.Contains("[login]", phone.Tap("ButtonValider"));
            return phone.Screen;
        }

        /// <summary>
        /// From a fresh phone (consent banner) or the login page: logs in by e-mail and returns
        /// Home's screen.
        /// </summary>
        public static string LogIn(PhoneProcess phone, string email, string password = "secret-1")
        {
            if (phone.Screen.Contains("[ask_firebase_popup_title]"))
                AcceptConsent(phone);
            phone.Type("EntryEmail", email);
            phone.Type("EntryPassword", password);
            Assert.Contains("[home_title]", phone.Tap("ValiderButton"));
            return phone.Screen;
        }

        /// <summary>
        /// Opens the side menu of Home (the screen's "menu" control).
        /// </summary>
        public static string OpenMenu(PhoneProcess phone)
        {
            return phone.TapLine("menu: closed");
        }

        /// <summary>
        /// Opens the side menu of Home unless it is open, and taps its entry named entry.
        /// </summary>
        public static string OpenFromMenu(PhoneProcess phone, string entry)
        {
            if (!phone.Screen.Contains("menu: open"))
                OpenMenu(phone);
            return phone.Tap(entry);
        }
    }
}
