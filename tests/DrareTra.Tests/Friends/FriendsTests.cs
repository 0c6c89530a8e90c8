/*
 * Drives the app on a phone through PhoneProcess, which taps, types, picks, sends commands and
 * reads the screen text. The PhoneServers fixture runs the backend and its in-memory ServerStore.
 * The tests take Store.Lock to check results in the store and to cut a user's sessions, which
 * makes the phone's next backend call fail. EndSessions and Resume are used as a pair around the
 * step that should fail; without Resume the phone's session stays refused for the rest of the
 * test. Other users are registered directly on the server with unique last names, so searches and
 * rows cannot match users left by other tests on the same servers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DrareTra.Servers;
using DrareTra.Tests.Phone;
using DrareTra.Web.Client;
using Tortezo.Authentication;
using Xunit;
using static DrareTra.Tests.SignIn.SignInSteps;

namespace DrareTra.Tests.Friends
{
    /// <summary>
    /// The friends jobs on the phone, each from a new user's first start: the friend list, search
    /// and add, invitation by e-mail, and answering a request and deleting a friend. The other
    /// side of each job is an account made on the server.
    /// </summary>
    [Collection("Phone")]
    public class FriendsTests
    {
        private readonly PhoneServers _servers;

        public FriendsTests(PhoneServers servers)
        {
            _servers = servers;
        }

        private static string Unique(string name)
        {
            // Appends the first six hex digits of a new GUID, so a name is rarely repeated.
            return name + Guid.NewGuid().ToString("N").Substring(0, 6);
        }

        private static string FullName(TortezoUserInfos user)
        {
            // The text the tests look for in list rows and on screen.
            return user.FirstName + " " + user.LastName;
        }

        /// <summary>
        /// Another user of the app, made on the server.
        /// </summary>
        private TortezoUserInfos OtherUser(string firstName, out AccessParams session)
        {
            // The unique last name lets a search for it find only this user.
            var result = RegisterOnServer(_servers, NewEmail(), firstName: firstName, lastName: Unique("Ami"));
            session = result.AccessParams;
            return result.UserInfos;
        }

        /// <summary>
        /// The server forgets the user's sessions, so the backend refuses the phone's calls until
        /// the returned sessions are given back (Resume).
        /// </summary>
        private List<string> EndSessions(Guid userId)
        {
            // Holds the store's lock, so the change to Sessions does not interleave with other
            // code that takes Store.Lock.
            lock (_servers.Store.Lock)
            {
                // ToList copies the tokens first; removing entries from the dictionary while the
                // Where query is still enumerating it would throw.
                var tokens = _servers.Store.Sessions.Where(s => s.Value == userId).Select(s => s.Key).ToList();
                tokens.ForEach(t => _servers.Store.Sessions.Remove(t));
                return tokens;
            }
        }

        private void Resume(List<string> tokens, Guid userId)
        {
            // Maps each token back to the same user, so the phone's stored session works again
            // without a new sign-in.
            lock (_servers.Store.Lock)
                tokens.ForEach(t => _servers.Store.Sessions[t] = userId);
        }

        /// <summary>
        /// Opens the menu's "Mes amis" entry and waits for the list to be loaded.
        /// </summary>
        private static string OpenFriends(PhoneProcess phone)
        {
            OpenFromMenu(phone, "V2ClickBoxMesamis");
            return phone.WaitFor("list V2ListView:");
        }

        [Fact]
        public void ANewUserHasAnEmptyFriendList()
        {
            using var phone = StartLoggedIn(_servers, out _);

            var screen = OpenFriends(phone);

            Assert.Contains("[amis_title]", screen);
            // An empty list shows 0 rows, and the empty-list label takes its place.
            Assert.Contains("list V2ListView: 0 rows", screen);
            Assert.Contains("label V2ListView: \"Aucun ami\"", screen);
        }

        [Fact]
        public void SearchingFindsAUserAndAddingHimShowsTheRequestAsPending()
        {
            using var phone = StartLoggedIn(_servers, out var user);
            var bob = OtherUser("Bob", out _);
            OpenFriends(phone);
            // ButtonCreate on the friends page opens the user search.
            phone.Tap("ButtonCreate");

            // A unique name that no user has, so the search is sure to find nothing.
            var nothing = Unique("personne");
            phone.Type("V2SearchBar", nothing);
            phone.Tap("ButtonSearch");
            phone.WaitFor("label LabelEmptySearch: \"Aucun résultat pour « " + nothing + " »\"");
            // A plain name gives no invite button, unlike the e-mail search in the next test.
            Assert.DoesNotContain("ButtonInvite", phone.Screen);

            // A search the server refuses, then one it answers: its error is gone.
            var sessions = EndSessions(user.UserInfos.Id);
            phone.Type("V2SearchBar", bob.LastName);
            // This search is refused while the sessions are cut.
            phone.Tap("ButtonSearch");
            Resume(sessions, user.UserInfos.Id);
            // The same text is searched again once the sessions are back.
            phone.Tap("ButtonSearch");
            phone.WaitFor("ImageButtonAdd");
            Assert.Contains(FullName(bob), phone.Row(1));
            Assert.DoesNotContain("LabelEmptySearch", phone.Screen);
            // Neither the empty-search label nor a list message is left over from the refused
            // search.
            Assert.DoesNotContain("label V2ListView:", phone.Screen);

            phone.Tap("ImageButtonAdd");
            // Adding Bob swaps his row's add button for the pending picture and stores an
            // invitation from the user to Bob.
            Assert.Contains("pending.png", phone.Row(1));
            Assert.DoesNotContain("ImageButtonAdd", phone.Row(1));
            Assert.True(_servers.Sees(s => s.Invitations.Any(i => i.UserId == user.UserInfos.Id && i.AmiUserId == bob.Id)));

            phone.Send("back");
            // Back on the friends list, the sent request appears as pending too.
            phone.WaitFor(FullName(bob));
            Assert.Contains("[amis_title]", phone.Screen);
            Assert.Contains("pending.png", phone.Row(1));
        }

        [Fact]
        public void AnEMailNoUserHasCanBeInvitedAndAWrongAddressGivesTheErrorAlert()
        {
            using var phone = StartLoggedIn(_servers, out var user);
            OpenFriends(phone);
            phone.Tap("ButtonCreate");

            // A unique address, so no registered user has it.
            var email = Unique("carol") + "@test.fr";
            phone.Type("V2SearchBar", email);
            phone.Tap("ButtonSearch");
            phone.WaitFor("label LabelEmptySearch: \"Aucun utilisateur trouvé pour " + email + ". Voulez-vous l'inviter ?\"");

            phone.Tap("ButtonInvite");
            phone.WaitFor("popup: \"Invitation envoyée\"");
            lock (_servers.Store.Lock)
            {
                // Single with a predicate also fails if the user sent more than one invitation
                // mail.
                var mail = Assert.Single(_servers.Store.MailsInvitation, m => m.De == user.UserInfos.Id);
                Assert.Equal(email, mail.A);
                Assert.False(string.IsNullOrEmpty(mail.Sujet) || string.IsNullOrEmpty(mail.Corps));
            }
            // Closes the popup so that later taps reach the page.
            phone.Send("answer OK");

            // The invitation goes to the text as it is now.
            phone.Type("V2SearchBar", "carol");
            // The invite button is still there from the previous search, but "carol" is not an
            // address. The invite is refused, and no second mail is stored.
            phone.Tap("ButtonInvite");
            phone.WaitFor("popup: \"Erreur\"");
            lock (_servers.Store.Lock)
                Assert.Single(_servers.Store.MailsInvitation, m => m.De == user.UserInfos.Id);
        }

        [Fact]
        public void TheInvitedUserAcceptsOneRequestRefusesAnotherAndDeletesTheFriend()
        {
            // The user is registered on the server first, so Anne and Zoe can send requests before
            // the user's first start on the phone.
            var user = RegisterOnServer(_servers, NewEmail()).UserInfos;
            var anne = OtherUser("Anne", out var anneSession);
            var zoe = OtherUser("Zoe", out var zoeSession);
            // Calls the backend directly with each requester's session.
            var backend = new GarsatraWebClient(_servers.Servers.Scheme, _servers.Servers.HostName);
            foreach (var session in new[] { anneSession, zoeSession })
                Assert.True(backend.AddFriend(new AddFriendParams { AccessParams = session, AmiId = user.Id }).Result.IsSuccess);
            using var phone = _servers.StartPhone();
            LogIn(phone, user.Email);

            OpenFriends(phone);
            Assert.Contains(FullName(anne), phone.Row(1));
            Assert.Contains(FullName(zoe), phone.Row(2));
            // Requests that have not been answered show both accept and refuse buttons.
            Assert.Contains("ImageButtonAccepter", phone.Row(2));
            Assert.Contains("ImageButtonRefuser", phone.Row(2));

            // An answer the server refuses leaves the request as it was.
            var sessions = EndSessions(user.Id);
            // The sessions are cut, so the server refuses the answer and Anne's row keeps its
            // accept button.
            phone.Tap("ImageButtonAccepter");
            Assert.Contains("ImageButtonAccepter", phone.Row(1));
            Resume(sessions, user.Id);

            // With the sessions back, accepting swaps Anne's accept button for a delete button.
            phone.Tap("ImageButtonAccepter");
            Assert.Contains("ImageButtonSupprimer", phone.Row(1));
            Assert.DoesNotContain("ImageButtonAccepter", phone.Row(1));
            // The only refuse button left is Zoe's; refusing removes her row and leaves one.
            phone.Tap("ImageButtonRefuser");
            Assert.Contains("list V2ListView: 1 rows", phone.Screen);
            Assert.DoesNotContain(FullName(zoe), phone.Screen);
            // Anne is stored as friend with herself as User1, no invitation to the user is left,
            // and Zoe never became a friend.
            Assert.True(_servers.Sees(s => s.Amis.Any(a => a.User1Id == anne.Id && a.User2Id == user.Id)
                && !s.Invitations.Any(i => i.AmiUserId == user.Id) && !s.Amis.Any(a => a.User1Id == zoe.Id)));

            sessions = EndSessions(user.Id);
            // The delete is refused while the sessions are cut, so the one row stays.
            phone.Tap("ImageButtonSupprimer");
            Assert.Contains("list V2ListView: 1 rows", phone.Screen);
            Resume(sessions, user.Id);

            phone.Tap("ImageButtonSupprimer");
            Assert.Contains("list V2ListView: 0 rows", phone.Screen);
            // Anne no longer appears on either side of any friendship.
            Assert.True(_servers.Sees(s => !s.Amis.Any(a => a.User1Id == anne.Id || a.User2Id == anne.Id)));
        }
    }
}
