using System;
using System.Linq;
using DrareTra.Tests.Phone;
using DrareTra.Tests.SignIn;
using DrareTra.Web.Client;
using Tortezo.Authentication;
using Xunit;

namespace DrareTra.Tests.Rides
{
    /// <summary>
    /// What the ride tests prepare through the server, as the real clients would (accounts, bikes,
    /// friendships, rides), and the steps a rider takes on the phone to reach the rides.
    /// </summary>
    public class RideSteps
    {
        /// <summary>
        /// A rider: the account's e-mail, its session and its id.
        /// </summary>
        public class Rider
        {
            public string Email;
            public AccessParams AccessParams;
            public Guid Id;
        }

        private readonly PhoneServers _servers;

        public RideSteps(PhoneServers servers)
        {
            _servers = servers;
        }

        public GarsatraWebClient Backend => new GarsatraWebClient(_servers.Servers.Scheme, _servers.Servers.HostName);

        /// <summary>
        /// A new account (72 kg), with a road bike unless bike is null.
        /// </summary>
        public Rider Register(string firstName, string bike = "Vélo de route")
        {
            var email = SignInSteps.NewEmail();
            var result = SignInSteps.RegisterOnServer(_servers, email, firstName: firstName, lastName: "Test", weight: 72);
            var rider = new Rider { Email = email, AccessParams = result.AccessParams, Id = result.UserInfos.Id };
            if (bike != null)
                AddBike(rider, bike);
            return rider;
        }

        /// <summary>
        /// A road bike with the catalogue's first two road tyres (700x25 tube type, 700x28
        /// tubeless with reinforcement); returns its id.
        /// </summary>
        public Guid AddBike(Rider rider, string name)
        {
            var result = (CreateVeloResult)Backend.CreateVelo(new CreateVeloParams
            {
                AccessParams = rider.AccessParams,
                Name = name,
                PratiqueId = new Guid("a1b5f3c2-0d4e-4f6a-9b8c-7d1e2f3a4b01"),
                SousPratiqueId = new Guid("a1b5f3c2-0d4e-4f6a-9b8c-7d1e2f3a4c01"),
                VeloTypeId = new Guid("a1b5f3c2-0d4e-4f6a-9b8c-7d1e2f3a4d01"),
                PneuAvantId = new Guid("a1b5f3c2-0d4e-4f6a-9b8c-7d1e2f3a4e01"),
                PneuArriereId = new Guid("a1b5f3c2-0d4e-4f6a-9b8c-7d1e2f3a4e02")
            }).Result;
            Assert.True(result.IsSuccess);
            return result.VeloId;
        }

        public void MakeFriends(Rider a, Rider b)
        {
            Assert.True(Backend.AddFriend(new AddFriendParams { AccessParams = a.AccessParams, AmiId = b.Id }).Result.IsSuccess);
            var invitation = Backend.GetFriends(new GarsatraWSParams { AccessParams = b.AccessParams }).Result.Friends.Single(f => f.Id == a.Id);
            Assert.True(Backend.RespondToFriendInvitation(new RespondToFriendInvitationParams { AccessParams = b.AccessParams, InvitationId = invitation.InvitationId.Value, Accept = true }).Result.IsSuccess);
        }

        /// <summary>
        /// The organiser's ride on a new route (45.2 5.7 to 45.25 5.75), with the organiser's first
        /// bike; returns the ride's id.
        /// </summary>
        public Guid CreateRide(Rider organiser, string route, DateTime depart, params Rider[] invitees)
        {
            var velo = Backend.GetVelos(new GarsatraWSParams { AccessParams = organiser.AccessParams }).Result.Velos.First();
            Assert.True(Backend.CreateEditSortie(new CreateEditSortieParams
            {
                AccessParams = organiser.AccessParams,
                ParcoursNom = route,
                ParcoursDepartLatitude = 45.2,
                ParcoursDepartLongitude = 5.7,
                ParcoursArriveeLatitude = 45.25,
                ParcoursArriveLongitude = 5.75,
                SortieDateDepart = depart.ToUniversalTime(),
                SortieDureeEstimee = "01:30",
                SortieMessageInvitation = "Rendez-vous au parking",
                AuteurVeloId = velo.Id,
                SortieInvitationsIds = invitees.Select(i => i.Id).ToList()
            }).Result.IsSuccess);
            var participations = Backend.GetSortieParticipations(new GarsatraWSParams { AccessParams = organiser.AccessParams }).Result;
            return participations.ParticipationsAVenir.Concat(participations.ParticipationsTerminees).First(p => p.Sortie.Parcours.Nom == route).SortieId;
        }

        /// <summary>
        /// On a fresh phone: logs the rider in and opens the rides list. Returns the list's screen.
        /// </summary>
        public static string LogInAndOpenRides(PhoneProcess phone, Rider rider)
        {
            SignInSteps.LogIn(phone, rider.Email);
            var screen = phone.Tap("V2ClickBoxMessortiesvlo");
            Assert.Contains("[sorties_title]", screen);
            return screen;
        }

        /// <summary>
        /// Shows the tab of that title in the rides list.
        /// </summary>
        public static string Tab(PhoneProcess phone, string title)
        {
            return phone.TapLine("button V2ComboBoxButtons: \"" + title + "\"");
        }
    }
}
