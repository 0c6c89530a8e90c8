using System;
using System.Linq;
using System.Text.RegularExpressions;
using DrareTra.Tests.Phone;
using Tortezo.Authentication;
using Xunit;

namespace DrareTra.Tests.SignIn
{
    /// <summary>
    /// Steps a new user takes on the phone, for the tests of every area: registering through the
    /// app (which signs the user in) and opening the side menu of Home.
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
        /// From the start of a phone (consent banner or login page): registers a new user with
        /// names, birth date, weight, e-mail, password twice, the phone's photo and the terms
        /// accepted (and the newsletter when asked), and returns once Home shows.
        /// </summary>
        public static string RegisterAndLogIn(PhoneProcess phone, string email, string password = "secret-1", string firstName = "Julie", string lastName = "Martin", int weight = 62, bool newsletter = false)
        {
            if (phone.Screen.Contains("[ask_firebase_popup_title]"))
            {
                phone.Tap("ButtonAccept");
                phone.Tap("ButtonValider");
            }
            phone.Tap("ImageButtonRegistier");
            FillRegistration(phone, email, password, firstName, lastName, weight, newsletter);
            phone.Tap("ButtonRegister");
            Assert.Contains("popup: \"Bienvenue\"", phone.Screen);
            phone.Send("answer OK");
            Assert.Contains("[home_title]", phone.Screen);
            return phone.Screen;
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
        /// A user made straight on the sign-in server, for a test that needs one already there.
        /// </summary>
        public static void RegisterOnServer(PhoneServers servers, string email, string password = "secret-1", string firstName = "Léa", string lastName = "Petit")
        {
            var client = new TortezoAuthenticationClient("http", new Uri(servers.BaseUrl).Authority);
            var result = client.Register(new RegisterParams { DirectoryId = global::DrareTra.Mobile.App.AuthDirectoryId, Email = email, Password = password, FirstName = firstName, LastName = lastName });
            Assert.True(result.IsSuccess, result.Error?.Message);
        }

        /// <summary>
        /// Opens the side menu of Home (the screen's "menu" control).
        /// </summary>
        public static string OpenMenu(PhoneProcess phone)
        {
            var menu = phone.Screen.Split('\n').Select(l => Regex.Match(l, @"^\s*(\d+)\. menu: closed")).FirstOrDefault(m => m.Success);
            Assert.True(menu != null, "no closed menu on the screen:\n" + phone.Screen);
            return phone.Send("tap " + menu.Groups[1].Value);
        }
    }
}
