using System;
using System.Linq;
using DrareTra.Tests.Phone;
using DrareTra.Web.Client;
using Xunit;
using static DrareTra.Tests.SignIn.SignInSteps;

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

        private static readonly Guid PRATIQUE_ROUTE = new Guid("a1b5f3c2-0d4e-4f6a-9b8c-7d1e2f3a4b01");
        private static readonly Guid PRATIQUE_VTT = new Guid("a1b5f3c2-0d4e-4f6a-9b8c-7d1e2f3a4b02");
        private static readonly Guid TYPE_ROUTE = new Guid("a1b5f3c2-0d4e-4f6a-9b8c-7d1e2f3a4d01");
        private static readonly Guid PNEU_ROUTE_COURSE = new Guid("a1b5f3c2-0d4e-4f6a-9b8c-7d1e2f3a4e01");
        private static readonly Guid PNEU_ROUTE_ENDURANCE = new Guid("a1b5f3c2-0d4e-4f6a-9b8c-7d1e2f3a4e02");
        private static readonly Guid PNEU_VTT_CROSS = new Guid("a1b5f3c2-0d4e-4f6a-9b8c-7d1e2f3a4e03");

        /// <summary>
        /// A new user of 80 kg made on the server, its bikes put on the server, then logged in on
        /// a fresh phone: the phone ends on Home, with the bikes loaded.
        /// </summary>
        private PhoneProcess StartWithBikes(out Guid userId, params Velo[] velos)
        {
            var email = NewEmail();
            userId = RegisterOnServer(_servers, email, weight: 80).UserInfos.Id;
            lock (_servers.Store.Lock)
            {
                foreach (var velo in velos)
                {
                    velo.Id = Guid.NewGuid();
                    velo.UserId = userId;
                    _servers.Store.Velos.Add(velo);
                }
            }
            var phone = _servers.StartPhone();
            LogIn(phone, email);
            return phone;
        }

        private Velo[] VelosOf(Guid userId)
        {
            lock (_servers.Store.Lock)
                return _servers.Store.Velos.Where(v => v.UserId == userId).ToArray();
        }

        /// <summary>
        /// An empty list says so; the form refuses a missing field, then creates the bike with a
        /// catalogue front tyre, a reinforced rear tyre of another make and a photo, and the list
        /// shows it with its photo.
        /// </summary>
        [Fact]
        public void ANewUserCreatesABikeFromTheEmptyList()
        {
            using var phone = StartWithBikes(out Guid userId);

            phone.Tap("V2ClickBoxMontableaudebord");
            Assert.Contains("list V2ListView: 0 rows", phone.Screen);
            Assert.Contains("label V2ListView: \"Aucun vélo\"", phone.Screen);

            phone.Tap("ButtonCreate");
            Assert.Contains("[create_velo_title]", phone.Screen);
            phone.Tap("ButtonCreate");
            Assert.Contains("popup: \"Erreur\"", phone.Screen);
            phone.Send("answer OK");

            phone.Type("EntryName", "Vélo de test");
            phone.Pick("V2ComboBoxPratique", 1);
            phone.Pick("V2ComboBoxType", 1);
            // The Route tyres by name, then the other make.
            Assert.Contains("(3 items: Route Course | Route Endurance | Autre marque)", phone.Pick("V2ComboBoxPneuAvant", 1));
            phone.Pick("V2ComboBoxPneuArriere", 3);
            phone.Type("EntryPneuArriereAutreMarque", "Pneu maison");
            phone.Pick("V2ComboBoxPneuArriereDimension", 1);
            phone.Pick("V2ComboBoxPneuArriereSection", 2);
            phone.Pick("V2ComboBoxPneuArriereTechnologie", 1);
            Assert.Contains("image CochePARUnselectedImage", phone.Screen);
            Assert.Contains("image CochePARSelectedImage", phone.Tap("renfortPARV2ClickBox"));
            phone.Tap("ImageButtonMediaPicker");
            phone.Tap("ButtonPrendreunephoto");
            phone.Tap("ButtonCreate");
            Assert.Contains("popup: \"Vélo ajouté\"", phone.Screen);
            phone.Send("answer OK");

            Assert.Contains("[velos_title]", phone.Screen);
            var velo = Assert.Single(VelosOf(userId));
            Assert.Contains("row 1: " + phone.Server + velo.VignetteUrl + " | Vélo de test", phone.Screen);
            Assert.Equal((SkiaSharp.SKEncodedImageFormat.Jpeg, 800, 600), _servers.Picture(velo.VignetteUrl));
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
            using var phone = StartWithBikes(out Guid userId, new Velo
            {
                Name = "Vélo détail", PratiqueId = PRATIQUE_ROUTE, TypeId = TYPE_ROUTE,
                PneuAvantId = PNEU_ROUTE_ENDURANCE, PneuArriereId = PNEU_ROUTE_COURSE, CapteurAvant = "C0:FF:EE:00:00:01"
            });

            phone.Tap("V2ClickBoxMontableaudebord");
            phone.Pick("V2ListView", 1);
            Assert.Contains("[velo_detail_title]", phone.Screen);
            Assert.Contains("label LabelPneuAvantName: \"Route Endurance\"", phone.Screen);
            Assert.Contains("image ImagePneuAvantRenforttrue", phone.Screen);
            Assert.Contains("image ImagePneuArriereRenfortfalse", phone.Screen);
            Assert.Contains("label NumrodesrieLabel: \"N° de série : C0:FF:EE:00:00:01\"", phone.Screen);
            Assert.Contains("label NumrodesriearrireLabel: \"Aucun capteur\"", phone.Screen);

            // The edit form opens once the catalogue is loaded and the app's fixed wait is over.
            phone.Toolbar("\"Modifier\"");
            phone.WaitFor("[create_velo_title]");
            Assert.Contains("entry EntryName: \"Vélo détail\"", phone.Screen);
            Assert.Contains("combo box V2ComboBoxPneuAvant: \"Route Endurance\"", phone.Screen);
            phone.Type("EntryName", "Vélo renommé");
            phone.Tap("ButtonCreate");
            Assert.Contains("popup: \"Vélo modifié\"", phone.Screen);
            phone.Send("answer OK");
            Assert.Contains("row 1: Route.jpg | Vélo renommé", phone.Screen);
            Assert.Equal(("Vélo renommé", "C0:FF:EE:00:00:01"), (VelosOf(userId).Single().Name, VelosOf(userId).Single().CapteurAvant));

            phone.Pick("V2ListView", 1);
            phone.Toolbar("\"Supprimer\"");
            Assert.Contains("popup: \"Supprimer le vélo\"", phone.Screen);
            phone.Send("answer Annuler");
            Assert.Single(VelosOf(userId));
            phone.Toolbar("\"Supprimer\"");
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
            using var phone = StartWithBikes(out _,
                new Velo { Name = "VTT", PratiqueId = PRATIQUE_VTT, TypeId = TYPE_ROUTE, PneuAvantId = PNEU_VTT_CROSS, PneuArriereId = PNEU_VTT_CROSS },
                new Velo { Name = "Route", PratiqueId = PRATIQUE_ROUTE, TypeId = TYPE_ROUTE, PneuAvantId = PNEU_ROUTE_COURSE, PneuArriereId = PNEU_ROUTE_COURSE });

            phone.Tap("V2ClickBoxMonsuividepression");
            Assert.Contains("row 1: Route.jpg | Route", phone.Screen);
            Assert.Contains("row 2: VTT.jpg | VTT", phone.Screen);

            phone.Pick("V2ListView", 2);
            Assert.Contains("label LabelNomduvlo: \"VTT\"", phone.Screen);
            Assert.Contains("label LabelPressionrecommandeAvantvalue: \"1.8 bar\"", phone.Screen);
            Assert.Contains("label LabelPressionrecommandeArrirevalue: \"1.9 bar\"", phone.Screen);
        }

        /// <summary>
        /// With Bluetooth off the list asks to turn it on (a refusal is told as the status); then
        /// the scan lists the user's sensors it hears, with the server's last update, and the
        /// detail gives the update's text.
        /// </summary>
        [Fact]
        public void TheUpdateListShowsTheSensorsTheScanFinds()
        {
            using var phone = StartWithBikes(out _, new Velo
            {
                Name = "Vélo capteurs", PratiqueId = PRATIQUE_ROUTE, TypeId = TYPE_ROUTE,
                PneuAvantId = PNEU_ROUTE_COURSE, PneuArriereId = PNEU_ROUTE_COURSE, CapteurAvant = "C0:FF:EE:00:00:0A", CapteurArriere = "C0:FF:EE:00:00:0B"
            });

            phone.Send("bluetooth off");
            Assert.Contains("[menu_maj]", OpenFromMenu(phone, "V2ClickBoxMAJ"));
            Assert.Contains("popup: \"Bluetooth désactivé\"", phone.Screen);
            phone.Send("answer Annuler");
            Assert.Contains("label LabelStatus: \"Activez le Bluetooth pour communiquer avec vos capteurs de pression.\"", phone.Screen);

            phone.Send("back");
            Assert.Contains("[menu_maj]", OpenFromMenu(phone, "V2ClickBoxMAJ"));
            phone.Send("answer Activer");
            Assert.Contains("label LabelStatus: \"Recherche des capteurs...\"", phone.Screen);
            Assert.Contains("list V2ListView: 0 rows", phone.Send("ble AA:AA:AA:AA:AA:AA Autre 020106 -70"));
            phone.Send("ble C0:FF:EE:00:00:0B Capteur 020106 -60");
            Assert.Contains("row 1: Vélo capteurs - Pneu arrière | C0:FF:EE:00:00:0B | Version 3 | Capteur détecté", phone.Screen);

            phone.Pick("V2ListView", 1);
            Assert.Contains("[maj_detail_title]", phone.Screen);
            Assert.Contains("label LabelUpdatemessage: \"La version 3 du logiciel des capteurs est disponible pour le capteur C0:FF:EE:00:00:0B.\"", phone.Screen);
        }

        /// <summary>
        /// Bluetooth switched off during the scan: the scan still ends, and tells that the sensor
        /// was not found.
        /// </summary>
        [Fact]
        public void TheUpdateScanEndsWhenBluetoothIsSwitchedOffDuringIt()
        {
            using var phone = StartWithBikes(out _, new Velo
            {
                Name = "Vélo capteur", PratiqueId = PRATIQUE_ROUTE, TypeId = TYPE_ROUTE,
                PneuAvantId = PNEU_ROUTE_COURSE, PneuArriereId = PNEU_ROUTE_COURSE, CapteurAvant = "C0:FF:EE:00:00:0C"
            });

            Assert.Contains("label LabelStatus: \"Recherche des capteurs...\"", OpenFromMenu(phone, "V2ClickBoxMAJ"));
            phone.Send("bluetooth off");
            phone.WaitFor("label LabelStatus: \"Capteur introuvable\"");
        }
    }
}
