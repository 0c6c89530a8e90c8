/*
 * Walks the guides, settings and static pages on the phone, each test from a fresh logged-in
 * start, and checks the screen text the phone reports. Screens are matched by fragments of that
 * text. These include a bracketed page title, list rows, labels, images and media players with
 * full URLs built on the server's BaseUrl, and lines starting with "! opened:" for addresses
 * handed to the phone. The remark test also cuts the user's sessions in the store, so that the
 * backend refuses its last call.
 */
using System.Linq;
using DrareTra.Tests.Phone;
using Xunit;
using static DrareTra.Tests.SignIn.SignInSteps;

namespace DrareTra.Tests.Guides
{
    /// <summary>
    /// Guides, mounting guides, extra services, settings and the static pages, run from the phone
    /// by a new user.
    /// </summary>
    [Collection("Phone")]
    public class GuidesTests
    {
        private readonly PhoneServers _servers;

        public GuidesTests(PhoneServers servers)
        {
            _servers = servers;
        }

        [Fact]
        public void TheGuidesOfTheExtraServicesOpenOnTheirDetail()
        {
            using var phone = StartLoggedIn(_servers, out _);
            OpenFromMenu(phone, "V2ClickBoxHut");
            // Row 1 of the extra services is Nos guides, which opens the guides list.
            phone.Pick("V2ListView", 1);
            Assert.Contains("[guides_title]", phone.Screen);
            Assert.Contains("3 rows", phone.Screen);
            // Each row shows the picture path and the title, separated by a bar.
            Assert.Contains("/files/guides/pression.png | Bien choisir sa pression", phone.Screen);

            phone.Pick("V2ListView", 1);
            Assert.Contains("== \"Bien choisir sa pression\"", phone.Screen);
            Assert.Contains("web view WebViewDescription: \"La bonne pression dépend", phone.Screen);
            Assert.Contains("image ImageSupplmentaire1: " + _servers.BaseUrl + "/files/guides/pression_route.png", phone.Screen);
            Assert.Contains("image ImageSupplementaire2: " + _servers.BaseUrl + "/files/guides/pression_vtt.png", phone.Screen);
            Assert.Contains("media player MediaplayerVideo: " + _servers.BaseUrl + "/files/guides/pression_fr.mp4", phone.Screen);
            Assert.Contains("label Labelurl: \"Le tableau des pressions\"", phone.Screen);

            // Tapping the link box hands the PDF address to the phone rather than opening it
            // inside the app.
            phone.Tap("V2ClickBox");
            Assert.Contains("! opened: " + _servers.BaseUrl + "/files/guides/pressions_fr.pdf", phone.Screen);
        }

        [Fact]
        public void TheMountingGuidesOfHomeOpenOnTheirDetail()
        {
            using var phone = StartLoggedIn(_servers, out _);
            // The mounting guides open straight from the home page, not from the menu.
            phone.Tap("V2ClickBoxGuidedemontage");
            Assert.Contains("[guidemontages_title]", phone.Screen);
            Assert.Contains("3 rows", phone.Screen);

            phone.Pick("V2ListView", 1);
            Assert.Contains("== \"Monter un capteur sur la valve\"", phone.Screen);
            Assert.Contains("label Labelbouton: \"La notice du capteur\"", phone.Screen);
            Assert.Contains("media player MediaplayerVideo: " + _servers.BaseUrl + "/files/montages/capteur_fr.mp4", phone.Screen);

            // A guide without link, extra picture or video shows none of them.
            phone.Send("back");
            phone.Pick("V2ListView", 2);
            Assert.Contains("== \"Monter un pneu tubeless\"", phone.Screen);
            // Missing fields hide their controls entirely rather than showing them empty.
            Assert.DoesNotContain("Labelbouton", phone.Screen);
            Assert.DoesNotContain("ImageSupplmentaire1", phone.Screen);
            Assert.DoesNotContain("MediaplayerVideo", phone.Screen);
        }

        [Fact]
        public void AnExtraServiceWithAWebAddressIsHandedToThePhone()
        {
            using var phone = StartLoggedIn(_servers, out _);
            OpenFromMenu(phone, "V2ClickBoxHut");
            Assert.Contains("row 1: Nos guides", phone.Screen);
            Assert.Contains("row 2: Trouver un revendeur", phone.Screen);

            // This service has a web address, so choosing it opens that address on the phone while
            // the services page stays shown.
            phone.Pick("V2ListView", 2);
            Assert.Contains("! opened: https://services.example/fr/revendeurs", phone.Screen);
            Assert.Contains("[garsatraplus_title]", phone.Screen);
        }

        [Fact]
        public void TheLanguageChosenInTheSettingsChangesTheTexts()
        {
            using var phone = StartLoggedIn(_servers, out _);
            OpenFromMenu(phone, "V2ClickBoxParamtres");
            Assert.Contains("combo box V2ComboBoxLangues: \"Français\" (2 items: Français | Anglais)", phone.Screen);
            // Shows version 0 on the Stable channel.
            Assert.Contains("label VersionLabel: \"Version : 0 (Stable)\"", phone.Screen);

            // Item 2 is Anglais; the choice takes effect only after ButtonValider.
            phone.Pick("V2ComboBoxLangues", 2);
            phone.Tap("ButtonValider");
            // Validating returns to the home page, now in English.
            Assert.Contains("== \"Home\"", phone.Screen);
            Assert.Contains("label LabelGuidedemontage: \"Mounting guides\"", phone.Screen);

            OpenFromMenu(phone, "V2ClickBoxParamtres");
            Assert.Contains("== \"Settings\"", phone.Screen);
            // The language names in the list are translated as well.
            Assert.Contains("combo box V2ComboBoxLangues: \"English\" (2 items: French | English)", phone.Screen);
            // The restarted app still shows its alerts.
            phone.Tap("ButtonRemarqueSend");
            Assert.Contains("popup: \"Thank you\"", phone.Screen);
        }

        /// <summary>
        /// A remark is sent as typed, an empty one too; a refused call shows the error alert.
        /// </summary>
        [Fact]
        public void ARemarkIsSentFromTheSettings()
        {
            using var phone = StartLoggedIn(_servers, out var user);
            var userId = user.UserInfos.Id;
            OpenFromMenu(phone, "V2ClickBoxParamtres");
            phone.Type("EditorRemarque", "Les guides sont clairs");
            phone.Tap("ButtonRemarqueSend");
            Assert.Contains("popup: \"Merci\" \"Votre remarque a bien été envoyée.\"", phone.Screen);
            phone.Send("answer OK");
            // After a remark is sent, the editor is cleared.
            Assert.Contains("editor EditorRemarque: \"\"", phone.Screen);

            // The editor is empty now, and an empty remark is still sent and thanked.
            phone.Tap("ButtonRemarqueSend");
            Assert.Contains("popup: \"Merci\"", phone.Screen);
            phone.Send("answer OK");
            lock (_servers.Store.Lock)
                Assert.Equal(new[] { "Les guides sont clairs", "" }, _servers.Store.Remarques.Where(r => r.UserId == userId).Select(r => r.Texte));

            // The session ends on the server: the backend refuses the call.
            lock (_servers.Store.Lock)
                foreach (var token in _servers.Store.Sessions.Where(s => s.Value == userId).Select(s => s.Key).ToList())
                    _servers.Store.Sessions.Remove(token);
            // Unlike the remarks that were sent, this refused one stays in the editor.
            phone.Type("EditorRemarque", "Encore une");
            phone.Tap("ButtonRemarqueSend");
            Assert.Contains("popup: \"Erreur\" \"Impossible d'envoyer votre remarque. Veuillez réessayer.\"", phone.Screen);
            Assert.Contains("editor EditorRemarque: \"Encore une\"", phone.Screen);
        }

        [Fact]
        public void TheCreditsDataProtectionAndBcrPagesOpen()
        {
            using var phone = StartLoggedIn(_servers, out _);
            OpenFromMenu(phone, "V2ClickBoxCrdits");
            Assert.Contains("[credits_title]", phone.Screen);
            Assert.Contains("button ButtonMirivan: \"Application conçue et développée par notre équipe.", phone.Screen);
            phone.Send("back");

            OpenFromMenu(phone, "V2ClickBoxProtection");
            Assert.Contains("[protection_title]", phone.Screen);
            Assert.Contains("web view WebView: \"Protection des données Nous gardons les données", phone.Screen);
            phone.Send("back");

            // The rules open from their link (garsatra://bcr), here from a notification.
            phone.Send("push {\"title\":\"BCR\",\"payload\":{\"ec_action\":\"garsatra://bcr\"}}");
            phone.TapLine("notification: \"BCR\"");
            Assert.Contains("[bcr_title]", phone.Screen);
            Assert.Contains("web view WebView: \"Règles d'entreprise contraignantes Les données personnelles", phone.Screen);
        }
    }
}
