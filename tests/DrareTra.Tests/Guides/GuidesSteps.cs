using System;
using DrareTra.Tests.Phone;
using Tortezo.Authentication;
using Xunit;

namespace DrareTra.Tests.Guides
{
    /// <summary>
    /// The steps the guide and settings tests share.
    /// </summary>
    internal static class GuidesSteps
    {
        /// <summary>
        /// Registers a new user on the sign-in service, then, on a fresh phone, accepts the
        /// consent banner and logs in with it: the phone shows Home.
        /// </summary>
        public static PhoneProcess RegisterAndLogIn(PhoneServers servers, out Guid userId)
        {
            var email = "guides." + Guid.NewGuid().ToString("N") + "@test.example";
            var result = new TortezoAuthenticationClient(servers.Servers.Scheme, servers.Servers.HostName).Register(new RegisterParams
            {
                DirectoryId = DrareTra.Mobile.App.AuthDirectoryId,
                Email = email,
                Password = "secret12",
                FirstName = "Anne",
                LastName = "Martin"
            });
            Assert.True(result.IsSuccess);
            userId = result.UserInfos.Id;

            var phone = servers.StartPhone();
            try
            {
                phone.Tap("ButtonAccept");
                phone.Tap("ButtonValider");
                phone.Type("EntryEmail", email);
                phone.Type("EntryPassword", "secret12");
                phone.Tap("ValiderButton");
                Assert.Contains("[home_title]", phone.Screen);
                return phone;
            }
            catch
            {
                phone.Dispose();
                throw;
            }
        }

        /// <summary>
        /// Opens the side menu of Home (its first control) and taps the entry clickBox.
        /// </summary>
        public static string OpenFromMenu(PhoneProcess phone, string clickBox)
        {
            if (!phone.Screen.Contains("menu: open"))
            {
                Assert.Contains("1. menu: closed", phone.Screen);
                phone.Send("tap 1");
            }
            return phone.Tap(clickBox);
        }

        /// <summary>
        /// Taps row of the list named list.
        /// </summary>
        public static string Pick(PhoneProcess phone, string list, int row)
        {
            return phone.Send("pick " + phone.Number(list) + " " + row);
        }
    }
}
