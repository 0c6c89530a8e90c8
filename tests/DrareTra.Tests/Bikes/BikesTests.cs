using System;
using System.Linq;
using DrareTra.Tests.Phone;
using DrareTra.Web.Client;
using Xunit;
using static DrareTra.Tests.Bikes.BikesSteps;

namespace DrareTra.Tests.Bikes
{
    /// <summary>
    /// The bike jobs as a new user runs them on the phone: the bike list, creating, editing and
    /// deleting a bike, the pressure guide and the sensors' update list.
    /// </summary>
    [Collection("Phone")]
    public class BikesTests
    {
        private readonly PhoneServers _servers;

        public BikesTests(PhoneServers servers)
        {
            _servers = servers;
        }

        private Velo[] VelosOf(Guid userId)
        {
            lock (_servers.Store.Lock)
                return _servers.Store.Velos.Where(v => v.UserId == userId).ToArray();
        }

        /// <summary>
        /// An empty list says so; the form refuses a missing field, then creates the bike with a
        /// catalogue front tyre and a reinforced rear tyre of another make, and the list shows it.
        /// </summary>
        [Fact]
        public void ANewUserCreatesABikeFromTheEmptyList()
        {
            using var phone = RegisterAndLogIn(_servers, out Guid userId);

            phone.Tap("V2ClickBoxMontableaudebord");
            Assert.Contains("list V2ListView: 0 rows", phone.Screen);
            Assert.Contains("label V2ListView: \"Aucun vélo\"", phone.Screen);

            phone.Tap("ButtonCreate");
            Assert.Contains("[create_velo_title]", phone.Screen);
            phone.Tap("ButtonCreate");
            Assert.Contains("popup: \"Erreur\"", phone.Screen);
            phone.Send("answer OK");

            phone.Type("EntryName", "Vélo de test");
            Pick(phone, "V2ComboBoxPratique", 1);
            Pick(phone, "V2ComboBoxType", 1);
            // The Route tyres by name, then the other make.
            Assert.Contains("(3 items: Route Course | Route Endurance | Autre marque)", Pick(phone, "V2ComboBoxPneuAvant", 1));
            Pick(phone, "V2ComboBoxPneuArriere", 3);
            phone.Type("EntryPneuArriereAutreMarque", "Pneu maison");
            Pick(phone, "V2ComboBoxPneuArriereDimension", 1);
            Pick(phone, "V2ComboBoxPneuArriereSection", 2);
            Pick(phone, "V2ComboBoxPneuArriereTechnologie", 1);
            Assert.Contains("image CochePARUnselectedImage", phone.Screen);
            Assert.Contains("image CochePARSelectedImage", phone.Tap("renfortPARV2ClickBox"));
            phone.Tap("ButtonCreate");
            Assert.Contains("popup: \"Vélo ajouté\"", phone.Screen);
            phone.Send("answer OK");

            Assert.Contains("[velos_title]", phone.Screen);
            Assert.Contains("row 1: Route.jpg | Vélo de test", phone.Screen);
            var velo = Assert.Single(VelosOf(userId));
            Assert.Equal(PNEU_ROUTE_COURSE, velo.PneuAvantId);
            var arriere = _servers.Store.PneusAutreMarque.Single(p => p.Id == velo.PneuArriereId);
            Assert.Equal(("Pneu maison", 700.0, 28.0, TechnologieEnum.Tubeless, true), (arriere.Name, arriere.Dimension, arriere.Section, arriere.Technologie, arriere.Renfort));
        }

        /// <summary>
        /// The detail shows the tyres and sensors; Edit renames the bike and keeps its sensor;
        /// Delete asks first, and a cancel keeps the bike.
        /// </summary>
        [Fact]
        public void ABikeIsShownEditedAndDeleted()
        {
            using var phone = RegisterAndLogIn(_servers, out Guid userId, new Velo
            {
                Name = "Vélo détail", PratiqueId = PRATIQUE_ROUTE, TypeId = TYPE_ROUTE,
                PneuAvantId = PNEU_ROUTE_ENDURANCE, PneuArriereId = PNEU_ROUTE_COURSE, CapteurAvant = "C0:FF:EE:00:00:01"
            });

            phone.Tap("V2ClickBoxMontableaudebord");
            Pick(phone, "V2ListView", 1);
            Assert.Contains("[velo_detail_title]", phone.Screen);
            Assert.Contains("label LabelPneuAvantName: \"Route Endurance\"", phone.Screen);
            Assert.Contains("image ImagePneuAvantRenforttrue", phone.Screen);
            Assert.Contains("image ImagePneuArriereRenfortfalse", phone.Screen);
            Assert.Contains("label NumrodesrieLabel: \"N° de série : C0:FF:EE:00:00:01\"", phone.Screen);
            Assert.Contains("label NumrodesriearrireLabel: \"Aucun capteur\"", phone.Screen);

            // The edit form opens once the catalogue is loaded and the app's fixed wait is over.
            TapLine(phone, "toolbar item: \"Modifier\"");
            WaitFor(phone, "[create_velo_title]");
            Assert.Contains("entry EntryName: \"Vélo détail\"", phone.Screen);
            Assert.Contains("combo box V2ComboBoxPneuAvant: \"Route Endurance\"", phone.Screen);
            phone.Type("EntryName", "Vélo renommé");
            phone.Tap("ButtonCreate");
            Assert.Contains("popup: \"Vélo modifié\"", phone.Screen);
            phone.Send("answer OK");
            Assert.Contains("row 1: Route.jpg | Vélo renommé", phone.Screen);
            Assert.Equal(("Vélo renommé", "C0:FF:EE:00:00:01"), (VelosOf(userId).Single().Name, VelosOf(userId).Single().CapteurAvant));

            Pick(phone, "V2ListView", 1);
            TapLine(phone, "toolbar item: \"Supprimer\"");
            Assert.Contains("popup: \"Supprimer le vélo\"", phone.Screen);
            phone.Send("answer Annuler");
            Assert.Single(VelosOf(userId));
            TapLine(phone, "toolbar item: \"Supprimer\"");
            phone.Send("answer OK");
            Assert.Contains("[velos_title]", phone.Screen);
            Assert.Contains("label V2ListView: \"Aucun vélo\"", phone.Screen);
            Assert.Empty(VelosOf(userId));
        }

        /// <summary>
        /// The pressure guide lists the user's bikes and gives the chosen one's recommended
        /// pressures: an 80 kg rider on tubeless mountain-bike tyres.
        /// </summary>
        [Fact]
        public void ThePressureGuideGivesTheChosenBikesPressures()
        {
            using var phone = RegisterAndLogIn(_servers, out _,
                new Velo { Name = "VTT", PratiqueId = PRATIQUE_VTT, TypeId = TYPE_ROUTE, PneuAvantId = PNEU_VTT_CROSS, PneuArriereId = PNEU_VTT_CROSS },
                new Velo { Name = "Route", PratiqueId = PRATIQUE_ROUTE, TypeId = TYPE_ROUTE, PneuAvantId = PNEU_ROUTE_COURSE, PneuArriereId = PNEU_ROUTE_COURSE });

            phone.Tap("V2ClickBoxMonsuividepression");
            Assert.Contains("row 1: Route.jpg | Route", phone.Screen);
            Assert.Contains("row 2: VTT.jpg | VTT", phone.Screen);

            Pick(phone, "V2ListView", 2);
            Assert.Contains("label LabelNomduvlo: \"VTT\"", phone.Screen);
            Assert.Contains("label LabelPressionrecommandeAvantvalue: \"1.8 bar\"", phone.Screen);
            Assert.Contains("label LabelPressionrecommandeArrirevalue: \"1.9 bar\"", phone.Screen);
        }

        private static void OpenUpdates(PhoneProcess phone)
        {
            if (!phone.Screen.Contains("V2ClickBoxMAJ"))
                TapLine(phone, "menu: closed");
            phone.Tap("V2ClickBoxMAJ");
            Assert.Contains("[menu_maj]", phone.Screen);
        }

        /// <summary>
        /// With Bluetooth off the list asks to turn it on (a refusal is told as the status); then
        /// the scan lists the user's sensors it hears, with the server's last update, and the
        /// detail gives the update's text.
        /// </summary>
        [Fact]
        public void TheUpdateListShowsTheSensorsTheScanFinds()
        {
            using var phone = RegisterAndLogIn(_servers, out _, new Velo
            {
                Name = "Vélo capteurs", PratiqueId = PRATIQUE_ROUTE, TypeId = TYPE_ROUTE,
                PneuAvantId = PNEU_ROUTE_COURSE, PneuArriereId = PNEU_ROUTE_COURSE, CapteurAvant = "C0:FF:EE:00:00:0A", CapteurArriere = "C0:FF:EE:00:00:0B"
            });

            phone.Send("bluetooth off");
            OpenUpdates(phone);
            Assert.Contains("popup: \"Bluetooth désactivé\"", phone.Screen);
            phone.Send("answer Annuler");
            Assert.Contains("label LabelStatus: \"Activez le Bluetooth pour communiquer avec vos capteurs de pression.\"", phone.Screen);

            phone.Send("back");
            OpenUpdates(phone);
            phone.Send("answer Activer");
            Assert.Contains("label LabelStatus: \"Recherche des capteurs...\"", phone.Screen);
            Assert.Contains("list V2ListView: 0 rows", phone.Send("ble AA:AA:AA:AA:AA:AA Autre 020106 -70"));
            phone.Send("ble C0:FF:EE:00:00:0B Capteur 020106 -60");
            Assert.Contains("row 1: Vélo capteurs - Pneu arrière | C0:FF:EE:00:00:0B | Version 3 | Capteur détecté", phone.Screen);

            Pick(phone, "V2ListView", 1);
            Assert.Contains("[maj_detail_title]", phone.Screen);
            Assert.Contains("label LabelUpdatemessage: \"La version 3 du logiciel des capteurs est disponible pour le capteur C0:FF:EE:00:00:0B.\"", phone.Screen);
        }
    }
}
