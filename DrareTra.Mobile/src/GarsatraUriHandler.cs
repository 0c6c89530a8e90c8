/*
 * Routes links of the app's custom URI scheme to pages. Init registers HandleUri for the scheme,
 * and HandleUri matches the full URL against fixed values or prefixes and navigates accordingly.
 * Links that carry an id parse the text after the prefix as a Guid.
 */
using Tortezo.Mobile;
using static Tortezo.Mobile.Services;
using Ids.phoneandroidios320568;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace DrareTra.Mobile
{
    public class GarsatraUriHandler
    {
        public void Init()
        {
            UriHandler.RegisterScheme("garsatra", HandleUri);
        }

        /// <summary>
        /// Always returns true, whatever the URL. An id that is not a valid Guid makes new Guid
        /// throw a FormatException before any navigation.
        /// </summary>
        public async Task<bool> HandleUri(string urlStr, object context)
        {
            if (urlStr == "garsatra://guides")
            {
                TortezoMobile.Navigate(GuideListe.Id);
            }
            else if (urlStr.StartsWith("garsatra://invitation/"))
            {
                var invitationId = urlStr.Replace("garsatra://invitation/", "");
                var userId = new Guid(invitationId);
                VMAmis.Instance.LoadAmis();
                TortezoMobile.Navigate(AmisListe.Id);
            }
            else if (urlStr.StartsWith("garsatra://sortie_participation/"))
            {
                var sortieIdStr = urlStr.Replace("garsatra://sortie_participation/", "");
                var sortieId = new Guid(sortieIdStr);
                // The loading page is shown while sorties load. Each branch below then navigates
                // with replaceCurrentScreen set, so the target page takes the place of the current
                // screen.
                TortezoMobile.ShowLoadingPageAsync();
                var vm = VMSorties.Instance;
                await vm.LoadSorties();

                // The three lists are searched in the order invitations, finished, upcoming, and
                // the first match decides the page. An id found in several lists therefore opens
                // the response page.
                var vmInvitation = vm.Invitations.FirstOrDefault(s => s.Model.SortieId == sortieId);
                var vmTerminees = vm.Terminees.FirstOrDefault(s => s.Model.SortieId == sortieId);
                var vmAvenir = vm.AVenir.FirstOrDefault(s => s.Model.SortieId == sortieId);

                if (vmInvitation != null)
                {
                    TortezoMobile.Navigate(MessortiesReponseScrollview.Id, new VMSortieReponse(vmInvitation.Model), true);
                }
                else if (vmTerminees != null)
                {
                    TortezoMobile.Navigate(MessortiesDetailTermineeScrollview.Id, new VMSortieDetailTerminee(vmTerminees.Model), true);
                }
                else if (vmAvenir != null)
                {
                    TortezoMobile.Navigate(MessortiesDetailAVenirScrollview.Id, new VMSortieDetailAVenir(vmAvenir.Model), true);
                }
                else
                {
                    // No list holds the id, so the top page is popped instead of a detail page
                    // being opened.
                    await TortezoMobile.MainPage.PopAsync();
                }
            }
            else if (urlStr == "garsatra://cgu")
            {
                TortezoMobile.Navigate(Ids.phoneandroidios320568.CGU.Id);
            }
            else if (urlStr == "garsatra://mentions_legales")
            {

            }
            else if (urlStr == "garsatra://bcr")
            {
                TortezoMobile.Navigate(Ids.phoneandroidios320568.BCR.Id);
            }
            else if (urlStr == "garsatra://protection")
            {
                TortezoMobile.Navigate(Ids.phoneandroidios320568.Protection.Id);
            }

            return true;

        }

    }
}
