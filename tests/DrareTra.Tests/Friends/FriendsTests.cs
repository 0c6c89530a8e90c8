using System;
using System.Linq;
using DrareTra.Tests.Phone;
using Xunit;
using static DrareTra.Tests.Friends.FriendsSteps;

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
            return name + Guid.NewGuid().ToString("N").Substring(0, 6);
        }

        [Fact]
        public void ANewUserHasAnEmptyFriendList()
        {
            using (var phone = _servers.StartPhone())
            {
                RegisterAndLogIn(_servers, phone, "Alice", Unique("Liste"));

                var screen = OpenFriends(phone);

                Assert.Contains("[amis_title]", screen);
                Assert.Contains("list V2ListView: 0 rows", screen);
                Assert.Contains("label V2ListView: \"Aucun ami\"", screen);
            }
        }

        [Fact]
        public void SearchingFindsAUserAndAddingHimShowsTheRequestAsPending()
        {
            using (var phone = _servers.StartPhone())
            {
                var user = RegisterAndLogIn(_servers, phone, "Alice", Unique("Recherche"));
                var bob = OtherUser(_servers, user, "Bob", Unique("Durand"));
                OpenFriends(phone);
                phone.Tap("ButtonCreate");

                var nothing = Unique("personne");
                phone.Type("V2SearchBar", nothing);
                phone.Tap("ButtonSearch");
                WaitFor(phone, "label LabelEmptySearch: \"Aucun résultat pour « " + nothing + " »\"");
                Assert.DoesNotContain("ButtonInvite", phone.Screen);

                phone.Type("V2SearchBar", bob.LastName);
                phone.Tap("ButtonSearch");
                var row = Row(WaitFor(phone, "ImageButtonAdd"), 1);
                Assert.Contains(bob.NomComplet, row);
                Assert.DoesNotContain("LabelEmptySearch", phone.Screen);

                phone.Tap("ImageButtonAdd");
                row = Row(phone.Screen, 1);
                Assert.Contains("pending.png", row);
                Assert.DoesNotContain("ImageButtonAdd", row);
                Assert.True(ServerSees(_servers, s => s.Invitations.Any(i => i.UserId == user.Id && i.AmiUserId == bob.Id)));

                phone.Send("back");
                row = Row(WaitFor(phone, bob.NomComplet), 1);
                Assert.Contains("[amis_title]", phone.Screen);
                Assert.Contains("pending.png", row);
            }
        }

        [Fact]
        public void AnEMailNoUserHasCanBeInvitedAndAWrongAddressGivesTheErrorAlert()
        {
            using (var phone = _servers.StartPhone())
            {
                var user = RegisterAndLogIn(_servers, phone, "Alice", Unique("Invite"));
                OpenFriends(phone);
                phone.Tap("ButtonCreate");

                var email = Unique("carol") + "@test.fr";
                phone.Type("V2SearchBar", email);
                phone.Tap("ButtonSearch");
                WaitFor(phone, "label LabelEmptySearch: \"Aucun utilisateur trouvé pour " + email + ". Voulez-vous l'inviter ?\"");

                phone.Tap("ButtonInvite");
                WaitFor(phone, "popup: \"Invitation envoyée\"");
                lock (_servers.Store.Lock)
                {
                    var mail = Assert.Single(_servers.Store.MailsInvitation, m => m.De == user.Id);
                    Assert.Equal(email, mail.A);
                    Assert.False(string.IsNullOrEmpty(mail.Sujet) || string.IsNullOrEmpty(mail.Corps));
                }
                phone.Send("answer OK");

                // The invitation goes to the text as it is now.
                phone.Type("V2SearchBar", "carol");
                phone.Tap("ButtonInvite");
                WaitFor(phone, "popup: \"Erreur\"");
                lock (_servers.Store.Lock)
                    Assert.Single(_servers.Store.MailsInvitation, m => m.De == user.Id);
            }
        }

        [Fact]
        public void TheInvitedUserAcceptsOneRequestRefusesAnotherAndDeletesTheFriend()
        {
            using (var phone = _servers.StartPhone())
            {
                var user = RegisterAndLogIn(_servers, phone, "Bob", Unique("Reponse"));
                var anne = OtherUser(_servers, user, "Anne", Unique("Amie"));
                var zoe = OtherUser(_servers, user, "Zoe", Unique("Amie"));
                lock (_servers.Store.Lock)
                {
                    _servers.Store.Invitations.Add(new DrareTra.Web.Client.AmiInvitation { Id = Guid.NewGuid(), UserId = anne.Id, AmiUserId = user.Id });
                    _servers.Store.Invitations.Add(new DrareTra.Web.Client.AmiInvitation { Id = Guid.NewGuid(), UserId = zoe.Id, AmiUserId = user.Id });
                }

                var screen = OpenFriends(phone);
                Assert.Contains(anne.NomComplet, Row(screen, 1));
                Assert.Contains(zoe.NomComplet, Row(screen, 2));
                Assert.Contains("ImageButtonAccepter", Row(screen, 2));
                Assert.Contains("ImageButtonRefuser", Row(screen, 2));

                phone.Tap("ImageButtonAccepter");
                Assert.Contains("ImageButtonSupprimer", Row(phone.Screen, 1));
                Assert.DoesNotContain("ImageButtonAccepter", Row(phone.Screen, 1));
                phone.Tap("ImageButtonRefuser");
                Assert.Contains("list V2ListView: 1 rows", phone.Screen);
                Assert.DoesNotContain(zoe.NomComplet, phone.Screen);
                Assert.True(ServerSees(_servers, s => s.Amis.Any(a => a.User1Id == anne.Id && a.User2Id == user.Id)
                    && !s.Invitations.Any(i => i.AmiUserId == user.Id) && !s.Amis.Any(a => a.User1Id == zoe.Id)));

                phone.Tap("ImageButtonSupprimer");
                Assert.Contains("list V2ListView: 0 rows", phone.Screen);
                Assert.True(ServerSees(_servers, s => !s.Amis.Any(a => a.User1Id == anne.Id || a.User2Id == anne.Id)));
            }
        }
    }
}
