/*
 * Runs the ride screens of the app as one rider would use them. The other riders, friendships,
 * rides and answers are prepared directly through RideSteps and its Backend. Each phone command
 * returns the screen text, and the assertions check that text, so a step is usually verified from
 * the return of the command that caused it. Afterwards, Participation and direct Store reads under
 * Store.Lock confirm what reached the server. StartAndRecord is the shared opening for the live
 * follow-up tests: it starts an upcoming ride and waits for one GPS fix to be recorded. Every test
 * registers fresh riders, so lookups by rider id stay unique in the shared store.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using DrareTra.Tests.Phone;
using DrareTra.Web.Client;
using Xunit;
using static DrareTra.Tests.Rides.RideSteps;

namespace DrareTra.Tests.Rides
{
    /// <summary>
    /// The ride jobs on the phone, each as a rider runs it, with the other riders prepared through
    /// the server.
    /// </summary>
    [Collection("Phone")]
    public class RidesTests
    {
        private readonly PhoneServers _servers;
        private readonly RideSteps _steps;

        public RidesTests(PhoneServers servers)
        {
            _servers = servers;
            // RideSteps is built on the same servers, so what it prepares is what the phone later
            // loads.
            _steps = new RideSteps(servers);
        }

        /// <summary>
        /// Single throws when the rider has no participation for the ride, or more than one.
        /// </summary>
        private SortieParticipation Participation(Guid sortieId, Rider rider)
        {
            lock (_servers.Store.Lock)
                return _servers.Store.Participations.Single(p => p.SortieId == sortieId && p.UserId == rider.Id);
        }

        /// <summary>
        /// Starts the upcoming ride shown and waits until a position has been recorded on its line.
        /// </summary>
        private static string StartAndRecord(PhoneProcess phone)
        {
            Assert.Contains("[sortie_suivi_title]", phone.Tap("ButtonStart"));
            Assert.Contains("label LabelState: \"STARTED\"", phone.Screen);
            // This single fix is the point later tests look for in the cache or upload, at
            // latitude 45.21 and longitude 5.71. WaitFor blocks until the screen shows a recorded
            // line and returns that screen.
            phone.Send("gps 45.21 5.71");
            return phone.WaitFor("1 line of");
        }

        [Fact]
        public void TheListShowsItsThreeTabsFiltersBySearchAndKeepsTheLastListOffline()
        {
            // A server of its own, stopped during the test.
            using var servers = new PhoneServers();
            // It uses its own servers because disposing them mid-test would otherwise take the
            // shared fixture away from the other tests.
            var steps = new RideSteps(servers);
            var paul = steps.Register("Paul");
            var zoe = steps.Register("Zoe");
            // Expected tabs: two upcoming rides (in 5 and 6 hours) with no invitee, one finished
            // two days ago, and one invitation from another rider in 3 hours.
            steps.CreateRide(zoe, "Mont Ventoux", DateTime.Now.AddHours(5));
            steps.CreateRide(zoe, "Col de la Croix", DateTime.Now.AddHours(6));
            steps.CreateRide(zoe, "Boucle des lacs", DateTime.Now.AddDays(-2));
            steps.CreateRide(paul, "Col du Galibier", DateTime.Now.AddHours(3), zoe);

            using var phone = servers.StartPhone();
            var screen = LogInAndOpenRides(phone, zoe);
            Assert.Contains("list V2ListView: 2 rows", screen);
            Assert.Contains("| Mont Ventoux | Zoe Test |", screen);
            Assert.Contains("| Col de la Croix |", screen);
            Assert.Contains("row 1: ", Tab(phone, "Terminées"));
            Assert.Contains("| Boucle des lacs |", phone.Screen);
            Assert.Contains("| Col du Galibier | Paul Test |", Tab(phone, "Invitations"));

            Tab(phone, "À venir");
            // The lowercase query matches "Col de la Croix", so matching ignores case. The
            // Galibier ride is only under Invitations, so a search covers just the open tab.
            screen = phone.Type("V2SearchBar", "croix");
            Assert.Contains("list V2ListView: 1 rows", screen);
            Assert.Contains("| Col de la Croix |", screen);
            Assert.Contains("label V2ListView: \"Aucune sortie à venir\"", phone.Type("V2SearchBar", "galibier"));
            // The search is cleared first, so the list reopened offline is not filtered.
            phone.Type("V2SearchBar", "");

            // The server goes away: the list opened again is the last one received.
            servers.Servers.Dispose();
            phone.Send("back");
            // Reopening from the home tile must show the two cached rows, not the empty-list
            // label.
            screen = phone.Tap("V2ClickBoxMessortiesvlo");
            Assert.Contains("list V2ListView: 2 rows", screen);
            Assert.Contains("| Mont Ventoux |", screen);
            Assert.DoesNotContain("Aucune sortie", screen);
        }

        [Fact]
        public void ARideIsCreatedOnANewRouteWithAFriendInvitedAndEditedAfterTheMissingBikeAndRouteNameAlerts()
        {
            // The rider starts without a bike, so the first attempt stops at the bike alert.
            var anna = _steps.Register("Anna", bike: null);
            var bruno = _steps.Register("Bruno");
            _steps.MakeFriends(anna, bruno);
            using var phone = _servers.StartPhone();
            LogInAndOpenRides(phone, anna);
            // This fix becomes the start pin of a new route (45.75 4.85).
            phone.Send("gps 45.75 4.85");

            var screen = phone.Toolbar("ic_add");
            Assert.Contains("combo box V2ComboBoxParcours: \"Nouveau parcours\"", screen);
            Assert.Contains("pin 1: \"Départ\" at 45.75 4.85", screen);
            phone.Tap("SwitchHasarrival");
            // The drag command addresses the map by the number that Number returns, and it moves
            // pin 2, created by the arrival switch.
            Assert.Contains("pin 2: \"Arrivée\" at 45.8 4.9", phone.Send("drag " + phone.Number("V2Map") + " 2 45.8 4.9"));
            phone.Tap("ButtonNext");
            Assert.Contains("popup: \"Vélo\"", phone.Tap("Button"));
            phone.Send("answer OK");
            phone.Send("back");
            // Two backs leave the form. The bike is then added through the server, and the form is
            // started again.
            phone.Send("back");

            _steps.AddBike(anna, "Gravel d'Anna");
            phone.Toolbar("ic_add");
            phone.Tap("SwitchHasarrival");
            phone.Send("drag " + phone.Number("V2Map") + " 2 45.8 4.9");
            phone.Tap("ButtonNext");
            Assert.Contains("combo box V2ComboBoxVlos: \"Gravel d'Anna\"", phone.Screen);
            // The bike is now preselected, and the unnamed route triggers the route-name alert
            // instead.
            Assert.Contains("popup: \"Parcours\"", phone.Tap("Button"));
            phone.Send("answer OK");
            phone.Send("back");
            phone.Type("EntryParcoursnom", "Boucle nord");
            phone.Tap("ButtonNext");
            phone.Type("V2DatePicker", DateTime.Now.AddDays(1).ToString("yyyy-MM-dd"));
            phone.Type("EntryDuree", "02:30");
            phone.Type("EditorMessagedinvitation", "On roule !");
            // Item 1 of V2Grid opens the friend picker. Picking a row marks it checked, and back
            // shows the chosen friend on the form.
            Assert.Contains("[sortie_inviter_amis]", phone.Pick("V2Grid", 1));
            Assert.Contains("Bruno Test | coche.png", phone.PickRow("V2ListView", "Bruno Test"));
            Assert.Contains("row 1: avatar.png | Bruno Test", phone.Send("back"));
            Assert.Contains("popup: \"Sortie créée\"", phone.Tap("Button"));
            // The new row lists route name, creator, bike and estimated duration.
            Assert.Contains("| Boucle nord | Anna Test | Gravel d'Anna | 02:30", phone.Send("answer OK"));

            Sortie sortie;
            Parcours parcours;
            lock (_servers.Store.Lock)
            {
                // The rider owns exactly one route, the one just created, and the ride is found
                // through that route's id.
                parcours = _servers.Store.Parcours.Single(p => p.UserId == anna.Id);
                sortie = _servers.Store.Sorties.Single(s => s.ParcoursId == parcours.Id);
            }
            Assert.Equal(("Boucle nord", 45.75, 4.85, 45.8, 4.9), (parcours.Nom, parcours.DepartLatitude, parcours.DepartLongitude, parcours.ArriveeLatitude, parcours.ArriveeLongitude));
            Assert.Equal(("02:30", "On roule !"), (sortie.DureeEstimee, sortie.MessageInvitation));
            // The invited friend's participation is created pending until they answer.
            Assert.Equal(SortieParticipationStatus.EnAttente, Participation(sortie.Id, bruno).Status);

            phone.PickRow("V2ListView", "Boucle nord");
            Assert.Contains("combo box V2ComboBoxParcours: \"Boucle nord\"", phone.Toolbar("edit"));
            phone.Tap("ButtonNext");
            phone.Type("EntryDuree", "03:00");
            Assert.Contains("popup: \"Sortie modifiée\"", phone.Tap("Button"));
            // The Sortie read earlier is checked again. This relies on the store updating that
            // same object rather than replacing it.
            lock (_servers.Store.Lock)
                Assert.Equal("03:00", sortie.DureeEstimee);
        }

        [Fact]
        public void AnInvitationIsRefusedOrAcceptedWithABikeWhoseBikeIsChangedBeforeWithdrawing()
        {
            var paul = _steps.Register("Paul");
            var bruno = _steps.Register("Bruno");
            // AddBike returns the bike id that VeloId is compared with later.
            var vtt = _steps.AddBike(bruno, "VTT de Bruno");
            var colA = _steps.CreateRide(paul, "Col A", DateTime.Now.AddHours(3), bruno);
            var colB = _steps.CreateRide(paul, "Col B", DateTime.Now.AddHours(4), bruno);
            using var phone = _servers.StartPhone();
            LogInAndOpenRides(phone, bruno);

            Tab(phone, "Invitations");
            Assert.Contains("[sortie_invitation_title]", phone.PickRow("V2ListView", "Col A"));
            Assert.Contains("combo box V2ComboBoxVelo: \"Choisissez un vélo\"", phone.Screen);
            // Accepting without a bike shows the bike alert. Refusing needs no bike.
            Assert.Contains("popup: \"Vélo\"", phone.Tap("ButtonAccepter"));
            phone.Send("answer OK");
            Assert.Contains("popup: \"Réponse envoyée\"", phone.Tap("ButtonRefuser"));
            phone.Send("answer OK");
            Assert.Equal(SortieParticipationStatus.Refuse, Participation(colA, bruno).Status);

            phone.PickRow("V2ListView", "Col B");
            // "Vélo de route" is another bike the rider already has, besides the one added above.
            phone.PickItem("V2ComboBoxVelo", "Vélo de route");
            Assert.Contains("popup: \"Réponse envoyée\"", phone.Tap("ButtonAccepter"));
            phone.Send("answer OK");
            Assert.Equal(SortieParticipationStatus.Accepte, Participation(colB, bruno).Status);

            Tab(phone, "À venir");
            phone.PickRow("V2ListView", "Col B");
            // On the accepted ride, edit opens the participation page with the bike chosen at
            // acceptance. That bike is then switched and saved.
            Assert.Contains("[sortie_participation_title]", phone.Toolbar("edit"));
            Assert.Contains("combo box V2ComboBoxVelos: \"Vélo de route\"", phone.Screen);
            phone.PickItem("V2ComboBoxVelos", "VTT de Bruno");
            phone.Tap("ButtonSavevlo");
            phone.Send("answer OK");
            Assert.Equal(vtt, Participation(colB, bruno).VeloId);

            Assert.Contains("label LabelVeloNom: \"VTT de Bruno\"", phone.PickRow("V2ListView", "Col B"));
            phone.Toolbar("edit");
            phone.Tap("ButtonRefuserlasortie");
            // Withdrawing from the only upcoming ride, after the other invitation was refused,
            // leaves the tab empty.
            Assert.Contains("label V2ListView: \"Aucune sortie à venir\"", phone.Send("answer OK"));
            Assert.Equal(SortieParticipationStatus.Refuse, Participation(colB, bruno).Status);
        }

        [Fact]
        public void AnUpcomingRideShowsItsInviteesByAnswerItsBikeItsStartButtonAndItsEditForm()
        {
            var paul = _steps.Register("Paul");
            var ana = _steps.Register("Ana");
            var bob = _steps.Register("Bob");
            var cid = _steps.Register("Cid");
            // Three riders are invited. One accepts, one refuses, and one is left pending.
            var sortie = _steps.CreateRide(paul, "Col de Porte", DateTime.Now.AddHours(3), ana, bob, cid);
            foreach (var (rider, status) in new[] { (ana, SortieParticipationStatus.Accepte), (cid, SortieParticipationStatus.Refuse) })
                Assert.True(_steps.Backend.SortieParticipationReponse(new SortieParticipationReponseParams { AccessParams = rider.AccessParams, SortieId = sortie, Status = status }).Result.IsSuccess);
            using var phone = _servers.StartPhone();
            LogInAndOpenRides(phone, paul);

            // The bike, message and arrival pin come from what CreateRide set up for the creator.
            var screen = phone.PickRow("V2ListView", "Col de Porte");
            Assert.Contains("[sortie_a_venir_title]", screen);
            Assert.Contains("label LabelVeloNom: \"Vélo de route\"", screen);
            Assert.Contains("label LabelMessagedinvitation: \"Rendez-vous au parking\"", screen);
            Assert.Contains("pin 2: \"Arrivée\" at 45.25 5.75", screen);
            Assert.Contains("button ButtonStart: \"Démarrer la sortie\"", screen);

            // The accepted list includes the creator along with the rider who accepted, and
            // excludes the pending one.
            screen = phone.Tap("ButtonAmisaccepter");
            Assert.Contains("Paul Test", screen);
            Assert.Contains("Ana Test", screen);
            Assert.DoesNotContain("Bob Test", screen);
            phone.Send("back");
            screen = phone.Tap("ButtonAmisenattente");
            Assert.Contains("list V2ListView: 1 rows", screen);
            Assert.Contains("Bob Test", screen);
            phone.Send("back");
            Assert.Contains("Cid Test", phone.Tap("ButtonAmisrefuse"));
            phone.Send("back");

            screen = phone.Toolbar("edit");
            // Edit reuses the creation form, prefilled with the ride's route.
            Assert.Contains("[create_sortie_title]", screen);
            Assert.Contains("combo box V2ComboBoxParcours: \"Col de Porte\"", screen);
        }

        [Fact]
        public void TheLiveFollowUpRecordsTheGpsFixesPausesResumesAndStopsWhenLeft()
        {
            var rider = _steps.Register("Lea");
            // The rider is alone on a ride starting within the hour, so it shows as upcoming with
            // a start button.
            var sortie = _steps.CreateRide(rider, "Col de Marcieu", DateTime.Now.AddHours(1));
            using var phone = _servers.StartPhone();
            LogInAndOpenRides(phone, rider);
            phone.PickRow("V2ListView", "Col de Marcieu");
            StartAndRecord(phone);

            Assert.Contains("popup: \"Pause\"", phone.Tap("ButtonPauseorResume"));
            var screen = phone.Send("answer OK");
            Assert.Contains("label LabelState: \"PAUSED\"", screen);
            Assert.Contains("button ButtonPauseorResume: \"Reprendre\"", screen);
            // Nothing is recorded while paused (config.json's SortieRecordDelaySec is 5 s).
            var line = System.Text.RegularExpressions.Regex.Match(screen, "1 line of \\d+ points").Value;
            Thread.Sleep(6000);
            Assert.Contains(line, phone.Send("screen"));
            // The GPS is off while paused, and on again once resumed.
            Assert.Contains("gps: no listener", phone.Send("gps 45.22 5.72"));
            screen = phone.Tap("ButtonPauseorResume");
            Assert.Contains("label LabelState: \"RESUMED\"", screen);
            Assert.Contains("button ButtonPauseorResume: \"Pause\"", screen);
            Assert.Contains("gps: 1 listener", phone.Send("gps 45.21 5.71"));

            // Leaving the page stops the recording, which stays in the phone's cache.
            Assert.Contains("popup: \"Sortie en pause\"", phone.Send("back"));
            // The cache file sits under the phone's storage and is named after the participation
            // id. It holds the points recorded so far.
            var cache = Path.Combine(phone.Storage, "TortezoMobile", "Cache", "Sorties", Participation(sortie, rider).Id + ".cache");
            var data = Newtonsoft.Json.JsonConvert.DeserializeObject<SortieData>(File.ReadAllText(cache));
            Assert.Contains(data.Points, p => p.Latitude == 45.21 && p.Longitude == 5.71);
            // At least some time must have been counted before the pause.
            Assert.True(data.ElapsedTime > TimeSpan.Zero);
        }

        [Fact]
        public void AfterTheRideTheRatingAndTheRecordedDataReachTheServer()
        {
            var rider = _steps.Register("Max");
            var sortie = _steps.CreateRide(rider, "Col du Coq", DateTime.Now.AddHours(1));
            using var phone = _servers.StartPhone();
            LogInAndOpenRides(phone, rider);
            phone.PickRow("V2ListView", "Col du Coq");
            StartAndRecord(phone);

            // Ending asks for confirmation and then leads to the rating page.
            Assert.Contains("popup: \"Terminer la sortie\"", phone.Tap("ButtonEnd"));
            Assert.Contains("[sortie_notation_title]", phone.Send("answer OK"));
            // Weather item 3 is Pluie and terrain item 2 is Sec, as the labels confirm.
            Assert.Contains("label LabelMto: \"Météo : Pluie\"", phone.Pick("V2GridMeteos", 3));
            Assert.Contains("label LabelTypedeterrain: \"Terrain : Sec\"", phone.Pick("V2GridTerrains", 2));
            phone.Type("V2Rating", "8");
            phone.Type("EditorCommentaire", "Belle sortie");
            Assert.Contains("popup: \"Merci\"", phone.Tap("ButtonValider"));

            var participation = Participation(sortie, rider);
            // A weight of 72 arrives although none was typed on the rating page, so the app sends
            // the weight it already has for the rider.
            Assert.Equal((SortieParticipationMeteo.Pluie, SortieParticipationTerrain.Sec, 8, "Belle sortie", 72),
                (participation.Meteo, participation.Terrain, participation.Notation, participation.Commentaire, participation.Poids));
            Assert.NotNull(participation.PneuAvantId);
            Assert.NotNull(participation.KmlUrl);
            // ParseData reads the uploaded track, which must contain the fix sent by
            // StartAndRecord.
            Assert.Contains(participation.ParseData().Points, p => p.Latitude == 45.21 && p.Longitude == 5.71);
        }

        [Fact]
        public void AFinishedRideShowsTyresWeightRecommendedPressureTheTrackAndTheRidersRatings()
        {
            var paul = _steps.Register("Paul");
            var ana = _steps.Register("Ana");
            var sortie = _steps.CreateRide(paul, "Chamrousse", DateTime.Now.AddDays(-1), ana);
            Assert.True(_steps.Backend.SortieParticipationReponse(new SortieParticipationReponseParams { AccessParams = ana.AccessParams, SortieId = sortie, Status = SortieParticipationStatus.Accepte }).Result.IsSuccess);
            // These three points, at latitudes 45.2, 45.21 and 45.22, are what the finished page
            // counts as "1 line of 3 points".
            var points = new[] { 45.2, 45.21, 45.22 }.Select(lat => new SortieData.Point { Date = DateTime.UtcNow, Latitude = lat, Longitude = 5.7 }).ToList();
            // Both riders upload the same track, weather, terrain and tyres, but with different
            // ratings and comments. This lets the page show the viewer's own rating apart from the
            // other rider's.
            foreach (var (rider, note, comment) in new[] { (paul, 8, "Belle montée"), (ana, 6, "Un peu de boue") })
                Assert.True(_steps.Backend.SortieParticipationData(new SortieParticipationDataParams
                {
                    AccessParams = rider.AccessParams,
                    SortieId = sortie,
                    Data = new SortieData { ElapsedTime = TimeSpan.FromMinutes(90), Points = points },
                    Meteo = SortieParticipationMeteo.Soleil,
                    Terrain = SortieParticipationTerrain.Boue,
                    Notation = note,
                    Commentaire = comment,
                    Poids = 72,
                    PneuAvant = new Guid("a1b5f3c2-0d4e-4f6a-9b8c-7d1e2f3a4e01"),
                    PneuArriere = new Guid("a1b5f3c2-0d4e-4f6a-9b8c-7d1e2f3a4e02")
                }).Result.IsSuccess);
            using var phone = _servers.StartPhone();
            LogInAndOpenRides(phone, paul);

            Tab(phone, "Terminées");
            var screen = phone.PickRow("V2ListView", "Chamrousse");
            Assert.Contains("[sortie_terminee_title]", screen);
            // The tyre labels come from the tyre records behind the two Guids sent above.
            Assert.Contains("label LabelPneuAvantName: \"Route Course 700\"", screen);
            Assert.Contains("label LabelPneuArriereRenfort: \"Avec renfort\"", screen);
            Assert.Contains("label Labelpneuavantpoids: \"72 kg\"", screen);
            // Only the form of the pressure is checked (a number followed by bar), not its value.
            Assert.Matches("label Labelpneuavantpressionrecommandee: \"[0-9.]+ bar\"", screen);
            Assert.Contains("1 line of 3 points", screen);
            // The page shows the viewer's own rating and comment, not the other rider's.
            Assert.Contains("rating V2Rating: 8/10", screen);
            Assert.Contains("image ImageMto: Soleil.png", screen);
            Assert.Contains("label LabelCommentaire: \"Belle montée\"", screen);

            // An edited rating shows on the page at once.
            phone.Toolbar("edit");
            // Item 4 in both grids gives Orage and Humide, shown as soon as the popup is
            // confirmed.
            phone.Pick("V2GridMeteos", 4);
            phone.Pick("V2GridTerrains", 4);
            phone.Tap("ButtonValider");
            screen = phone.Send("answer OK");
            Assert.Contains("image ImageMto: Orage.png", screen);
            Assert.Contains("image ImageTerrain: Humide.png", screen);

            screen = phone.Tap("ButtonAmis");
            Assert.Contains("list V2ListView: 2 rows", screen);
            // The other rider's row keeps the uploaded Soleil and Boue, so the edit changed only
            // the viewer's own rating.
            Assert.Contains("Ana Test | Soleil.png | Boue.png | Commentaire | Un peu de boue", screen);
        }
    }
}
