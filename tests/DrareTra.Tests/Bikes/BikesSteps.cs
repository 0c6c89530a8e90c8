using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Net.Http;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using DrareTra.Tests.Phone;
using DrareTra.Web.Client;
using Newtonsoft.Json;
using Tortezo.Authentication;
using Xunit;

namespace DrareTra.Tests.Bikes
{
    /// <summary>
    /// The steps the bike tests share: a new user signed in on a fresh phone, bikes put on the
    /// server for it, and the phone's controls that have no app.json name.
    /// </summary>
    internal static class BikesSteps
    {
        public static readonly Guid PRATIQUE_ROUTE = new Guid("a1b5f3c2-0d4e-4f6a-9b8c-7d1e2f3a4b01");
        public static readonly Guid PRATIQUE_VTT = new Guid("a1b5f3c2-0d4e-4f6a-9b8c-7d1e2f3a4b02");
        public static readonly Guid TYPE_ROUTE = new Guid("a1b5f3c2-0d4e-4f6a-9b8c-7d1e2f3a4d01");
        public static readonly Guid PNEU_ROUTE_COURSE = new Guid("a1b5f3c2-0d4e-4f6a-9b8c-7d1e2f3a4e01");
        public static readonly Guid PNEU_ROUTE_ENDURANCE = new Guid("a1b5f3c2-0d4e-4f6a-9b8c-7d1e2f3a4e02");
        public static readonly Guid PNEU_VTT_CROSS = new Guid("a1b5f3c2-0d4e-4f6a-9b8c-7d1e2f3a4e03");

        /// <summary>
        /// Registers a user with the sign-in service (weight 80 kg), puts its bikes on the server,
        /// then starts a fresh phone, accepts the consent banner and logs in: the phone ends on
        /// Home, with the bikes loaded.
        /// </summary>
        public static PhoneProcess RegisterAndLogIn(PhoneServers servers, out Guid userId, params Velo[] velos)
        {
            var email = "cycliste." + Guid.NewGuid().ToString("N") + "@test.example";
            using (var http = new HttpClient())
            {
                var body = JsonConvert.SerializeObject(new RegisterParams
                {
                    DirectoryId = DrareTra.Mobile.App.AuthDirectoryId,
                    Email = email,
                    Password = "secret12",
                    FirstName = "Rita",
                    LastName = "Rider",
                    Properties = new List<WSUserProperty> { new WSUserProperty { Name = GarsatraWebClient.META_WEIGHT, Value = "80" } }
                });
                var reply = http.PostAsync(servers.BaseUrl + "/auth/register", new StringContent(body, Encoding.UTF8, "application/json")).Result;
                var result = JsonConvert.DeserializeObject<LoginResult>(reply.Content.ReadAsStringAsync().Result);
                Assert.True(result.IsSuccess);
                userId = result.UserInfos.Id;
            }

            lock (servers.Store.Lock)
            {
                foreach (var velo in velos)
                {
                    velo.Id = Guid.NewGuid();
                    velo.UserId = userId;
                    servers.Store.Velos.Add(velo);
                }
            }

            var phone = servers.StartPhone();
            phone.Tap("ButtonAccept");
            phone.Tap("ButtonValider");
            phone.Type("EntryEmail", email);
            phone.Type("EntryPassword", "secret12");
            phone.Tap("ValiderButton");
            Assert.Contains("[home_title]", phone.Screen);
            return phone;
        }

        /// <summary>
        /// Taps the control whose screen line matches pattern (after its number), e.g. a toolbar
        /// item or the menu.
        /// </summary>
        public static string TapLine(PhoneProcess phone, string pattern)
        {
            var match = Regex.Match(phone.Screen, @"^\s*(\d+)\. " + pattern, RegexOptions.Multiline);
            Assert.True(match.Success, "no " + pattern + " on the screen:\n" + phone.Screen);
            return phone.Send("tap " + match.Groups[1].Value);
        }

        public static string Pick(PhoneProcess phone, string name, int row)
        {
            return phone.Send("pick " + phone.Number(name) + " " + row);
        }

        /// <summary>
        /// Shows the screen again until it holds text: for work the app does after a delay.
        /// </summary>
        public static string WaitFor(PhoneProcess phone, string text)
        {
            var waited = Stopwatch.StartNew();
            while (!phone.Screen.Contains(text) && waited.Elapsed < TimeSpan.FromSeconds(20))
            {
                Thread.Sleep(500);
                phone.Send("screen");
            }
            Assert.Contains(text, phone.Screen);
            return phone.Screen;
        }
    }
}
