using System;
using System.Linq;
using DrareTra.Tests.Phone;
using DrareTra.Tests.Rides;
using DrareTra.Tests.SignIn;
using DrareTra.Web.Client;
using Xunit;

namespace DrareTra.Tests.Push
{
    /// <summary>
    /// Pushes and garsatra:// links on the phone: the registration made after log-in (and sent
    /// again when the push service refused it), a push shown as a notification whose tap (app
    /// running, or starting it) opens its link, and each link the app takes.
    /// </summary>
    [Collection("Phone")]
    public class PushTests
    {
        /// <summary>
        /// The title and text appear in the notification line, and payload.ec_action is the link a
        /// tap opens. For the cold start, this same JSON is passed as intent extras with "text"
        /// renamed to "message".
        /// </summary>
        private const string GuidesPush = "{\"title\":\"Nouveau guide\",\"text\":\"Le tubeless en bref\",\"payload\":{\"ec_action\":\"garsatra://guides\"}}";

        private readonly PhoneServers _servers;

        /// <summary>
        /// xUnit injects the PhoneServers fixture, and [Collection("Phone")] keeps these tests from
        /// running in parallel with the others in that collection.
        /// </summary>
        public PushTests(PhoneServers servers)
        {
            _servers = servers;
        }

        [Fact]
        public void AfterLogInThePhoneIsRegisteredWithTheUsersIdAsAlias()
        {
            // StartLoggedIn returns a running phone that has passed log-in, and it hands back the
            // new account through the out parameter.
            using var phone = SignInSteps.StartLoggedIn(_servers, out var account);
            var userId = account.UserInfos.Id;

            // Aliases must equal exactly the one user id string, not merely contain it. phone.Log
            // is the failure message, so a failed check shows the app's own output.
            Assert.True(_servers.Sees(s => s.PushUsers.Values.Any(u => u.Aliases.SequenceEqual(new[] { userId.ToString() }))), phone.Log);
            lock (_servers.Store.Lock)
            {
                var user = _servers.Store.PushUsers.Values.Single(u => u.Aliases.Contains(userId.ToString()));
                Assert.True(user.IsRegistered);
                // The record must carry this fixed app token exactly as the app sends it.
                Assert.Equal("32107081-fdc5-41f9-acb3-ed61b5698ce5", user.AppToken);
                Assert.StartsWith("gcm-", user.UserToken);
                // DeviceId must be exactly 16 lowercase hex characters, for example
                // "0a1b2c3d4e5f6789".
                Assert.Matches("^[0-9a-f]{16}$", user.DeviceId);
                Assert.Equal(0, user.Platform);
            }
        }

        [Fact]
        public void AnUpdateThePushServiceRefusedIsSentAgainAtTheNextStart()
        {
            var email = SignInSteps.NewEmail();
            // The second account exists only on the server at this point, so its id is known
            // before the phone logs in with it.
            var next = SignInSteps.RegisterOnServer(_servers, email).UserInfos.Id.ToString();
            string storage, first;
            using (var phone = SignInSteps.StartLoggedIn(_servers, out var account))
            {
                // Storage is the phone's saved state, and every later StartPhone(storage) resumes
                // from it.
                storage = phone.Storage;
                first = account.UserInfos.Id.ToString();
                Assert.True(_servers.Sees(s => s.PushUsers.Values.Any(u => u.Aliases.Contains(first))), phone.Log);
            }

            // The first user's session ends, and the push service is without the phone's
            // registration while the next user logs in on the phone.
            int id;
            Servers.PushUser kept;
            lock (_servers.Store.Lock)
            {
                // The record's key is kept so the record can be put back under the same key later,
                // still holding the first user's alias.
                id = _servers.Store.PushUsers.Single(u => u.Value.Aliases.Contains(first)).Key;
                kept = _servers.Store.PushUsers[id];
                _servers.Store.PushUsers.Remove(id);
                // Sessions are collected with ToList before removal because removing entries from
                // the dictionary while enumerating it would throw. Ending these sessions makes the
                // next start show log-in rather than Home.
                foreach (var token in _servers.Store.Sessions.Where(s => s.Value.ToString() == first).Select(s => s.Key).ToList())
                    _servers.Store.Sessions.Remove(token);
            }
            // This log-in happens while the push record is gone, so the alias update for the
            // second user is refused.
            using (var phone = _servers.StartPhone(storage))
                SignInSteps.LogIn(phone, email);

            // Restoring the record gives the next start something to update.
            lock (_servers.Store.Lock)
                _servers.Store.PushUsers[id] = kept;
            using (var phone = _servers.StartPhone(storage))
            {
                // Home on start shows the second user is still logged in. Aliases then equal
                // exactly [next], which proves the refused update was sent again and replaced the
                // first user's alias.
                Assert.Contains("[home_title]", phone.Screen);
                Assert.True(_servers.Sees(s => s.PushUsers[id].Aliases.SequenceEqual(new[] { next })), phone.Log);
            }
        }

        [Fact]
        public void APushShowsANotificationWhoseTapOpensItsLinkInTheRunningAppOrAtTheStart()
        {
            string storage;
            using (var phone = SignInSteps.StartLoggedIn(_servers, out _))
            {
                storage = phone.Storage;
                // A push without a title must not produce any notification line.
                phone.Send("push {\"text\":\"Sans titre\",\"payload\":{\"ec_action\":\"garsatra://guides\"}}");
                Assert.DoesNotContain(". notification:", phone.Screen);

                // With the app in the foreground the screen stays on Home and only the
                // notification line is added. Tapping it opens the guides page with the push text
                // and removes the notification.
                var screen = phone.Send("push " + GuidesPush);
                Assert.Contains("[home_title]", screen);
                screen = phone.TapLine("notification: \"Nouveau guide\" \"Le tubeless en bref\"");
                Assert.Contains("[guides_title]", screen);
                Assert.Contains("Le tubeless en bref", screen);
                Assert.DoesNotContain(". notification:", screen);
            }

            // The same phone started from the notification, still logged in: Home, then the link.
            using (var phone = _servers.StartPhone(storage, "--intent-extras", GuidesPush.Replace("\"text\"", "\"message\"")))
            {
                // The link's page is opened on top of Home, so back returns to Home.
                Assert.Contains("[guides_title]", phone.Screen);
                Assert.Contains("[home_title]", phone.Send("back"));
            }
        }

        [Fact]
        public void EachGarsatraLinkOpensItsPage()
        {
            // Three rides are created by one rider with the other invited: one in 3 hours, one in
            // 2 days, and one that ended yesterday.
            var steps = new RideSteps(_servers);
            var lea = steps.Register("Lea");
            var ana = steps.Register("Ana");
            Assert.True(steps.Backend.AddFriend(new AddFriendParams { AccessParams = lea.AccessParams, AmiId = ana.Id }).Result.IsSuccess);
            var invitation = steps.CreateRide(lea, "Col de Porte", DateTime.Now.AddHours(3), ana);
            var aVenir = steps.CreateRide(lea, "Vercors", DateTime.Now.AddDays(2), ana);
            var terminee = steps.CreateRide(lea, "Chamrousse", DateTime.Now.AddDays(-1), ana);
            // Only the later two are accepted, so the first stays an invitation. The other two
            // become an upcoming ride and a finished ride.
            foreach (var sortie in new[] { aVenir, terminee })
                Assert.True(steps.Backend.SortieParticipationReponse(new SortieParticipationReponseParams { AccessParams = ana.AccessParams, SortieId = sortie, Status = SortieParticipationStatus.Accepte }).Result.IsSuccess);
            using var phone = _servers.StartPhone();
            RideSteps.LogInAndOpenRides(phone, ana);

            // Each fixed link must open its page, and back is sent before the next link so every
            // link opens from the same screen.
            foreach (var (link, page) in new[] { ("guides", "guides_title"), ("cgu", "cgu_title"), ("bcr", "bcr_title"), ("protection", "protection_title") })
            {
                Assert.Contains("[" + page + "]", phone.Send("open garsatra://" + link));
                phone.Send("back");
            }

            // The friend request's InvitationId is read from the invited rider's friends list.
            // That is the id the invitation link takes.
            var demande = steps.Backend.GetFriends(new GarsatraWSParams { AccessParams = ana.AccessParams }).Result.Friends.Single(f => f.Id == lea.Id).InvitationId;
            var screen = phone.Send("open garsatra://invitation/" + demande);
            Assert.Contains("[amis_title]", screen);
            Assert.Contains("Lea Test", screen);
            Assert.Contains("image button ImageButtonAccepter", screen);
            phone.Send("back");

            // The same sortie_participation link opens a different page depending on the rider's
            // answer. A pending answer opens the invitation page with an accept button, an
            // accepted future ride opens the upcoming page with a start button, and an accepted
            // past ride opens the finished page.
            screen = phone.Send("open garsatra://sortie_participation/" + invitation);
            Assert.Contains("[sortie_invitation_title]", screen);
            Assert.Contains("label LabelTitre: \"Col de Porte\"", screen);
            Assert.Contains("button ButtonAccepter", screen);
            phone.Send("back");

            screen = phone.Send("open garsatra://sortie_participation/" + aVenir);
            Assert.Contains("[sortie_a_venir_title]", screen);
            Assert.Contains("label LabelTitre: \"Vercors\"", screen);
            Assert.Contains("button ButtonStart", screen);
            phone.Send("back");

            screen = phone.Send("open garsatra://sortie_participation/" + terminee);
            Assert.Contains("[sortie_terminee_title]", screen);
            Assert.Contains("label LabelTitre: \"Chamrousse\"", screen);
            // On the finished page, the edit toolbar item must lead to the rating page.
            Assert.Contains("[sortie_notation_title]", phone.Toolbar("edit"));
        }
    }
}
