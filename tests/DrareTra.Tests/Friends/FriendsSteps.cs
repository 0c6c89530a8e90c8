using System;
using System.Linq;
using System.Text.RegularExpressions;
using DrareTra.Servers;
using DrareTra.Tests.Phone;
using Xunit;

namespace DrareTra.Tests.Friends
{
    /// <summary>
    /// Steps the friends tests share: a new user registered and logged in through the app, the
    /// friend list opened from the menu, other accounts of the app made on the server.
    /// </summary>
    internal static class FriendsSteps
    {
        /// <summary>
        /// On a fresh phone: accepts the consent banner, registers a new account through the
        /// register button of the login page and closes the welcome alert, which leaves the user
        /// logged in on the home page. Returns the account.
        /// </summary>
        public static Compte RegisterAndLogIn(PhoneServers servers, PhoneProcess phone, string firstName, string lastName)
        {
            var email = Email(firstName);
            WaitFor(phone, "ButtonAccept");
            phone.Tap("ButtonAccept");
            phone.Tap("ButtonValider");
            phone.Tap("ImageButtonRegistier");
            phone.Type("EntryLastName", lastName);
            phone.Type("EntryFirstName", firstName);
            phone.Type("EntryPoids", "70");
            phone.Type("EntryEmail", email);
            phone.Type("EntryPassword", "secret1");
            phone.Type("EntryPasswordConfirmation", "secret1");
            phone.Tap("V2ClickBoxCGUToggle");
            phone.Tap("ButtonRegister");
            phone.Send("answer OK");
            Assert.Contains("[home_title]", phone.Screen);
            lock (servers.Store.Lock)
                return servers.Store.Comptes.Single(c => c.Email == email);
        }

        /// <summary>
        /// Another user of the app, made on the server (in the same directory as user).
        /// </summary>
        public static Compte OtherUser(PhoneServers servers, Compte user, string firstName, string lastName)
        {
            var compte = new Compte { Id = Guid.NewGuid(), DirectoryId = user.DirectoryId, Email = Email(firstName), FirstName = firstName, LastName = lastName };
            lock (servers.Store.Lock)
                servers.Store.Comptes.Add(compte);
            return compte;
        }

        /// <summary>
        /// Opens the menu and its "Mes amis" entry, and waits for the list to be loaded.
        /// </summary>
        public static string OpenFriends(PhoneProcess phone)
        {
            phone.Send("tap " + Regex.Match(phone.Screen, @"(\d+)\. menu:").Groups[1].Value);
            phone.Tap("V2ClickBoxMesamis");
            return WaitFor(phone, "list V2ListView:");
        }

        /// <summary>
        /// The screen once it shows text: the app may still be answering the last command when the
        /// phone prints its screen.
        /// </summary>
        public static string WaitFor(PhoneProcess phone, string text)
        {
            for (int i = 0; i < 20 && !phone.Screen.Contains(text); i++)
                phone.Send("screen");
            Assert.Contains(text, phone.Screen);
            return phone.Screen;
        }

        /// <summary>
        /// The lines of row number of the list on the screen.
        /// </summary>
        public static string Row(string screen, int number)
        {
            return string.Join("\n", screen.Split('\n').Where(l => Regex.IsMatch(l, @"^\s+row " + number + @":|\[row " + number + @"\]")));
        }

        /// <summary>
        /// Whether the server's store comes to satisfy check within a few seconds: a row's buttons
        /// send their call without waiting for it.
        /// </summary>
        public static bool ServerSees(PhoneServers servers, Func<ServerStore, bool> check)
        {
            for (int i = 0; i < 50; i++)
            {
                lock (servers.Store.Lock)
                    if (check(servers.Store))
                        return true;
                System.Threading.Thread.Sleep(100);
            }
            return false;
        }

        private static string Email(string firstName)
        {
            return firstName.ToLowerInvariant() + "." + Guid.NewGuid().ToString("N").Substring(0, 8) + "@test.fr";
        }
    }
}
