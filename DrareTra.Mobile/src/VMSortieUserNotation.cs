/*
 * Holds one participant's rating for the ride detail list, copying name, avatar, comment and
 * rating from a SortieInvitedUser and turning its weather and terrain into text and icon
 * references.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using DrareTra.Web.Client;
using Tortezo.Mobile;
using Tortezo.Mobile.Attributes;

namespace DrareTra.Mobile
{
    [PageViewModel]
    public class VMSortieUserNotation : BaseViewModel
    {
        public string Name { get; set; }
        public string AvatarUrl { get; set; }
        public string Commentaire { get; set; }
        public int Notation { get; set; }

        public AppResourceReference MeteoAppResourceReference { get; set; }
        public string Meteo { get; set; }

        public AppResourceReference TerrainAppResourceReference { get; set; }
        public string Terrain { get; set; }

        /// <summary>
        /// Icons use the enum member name via ToString, with the same "Mes sorties" path as the
        /// detail screen, e.g. weather X gives ".../Mes sorties/X.png".
        /// </summary>
        public VMSortieUserNotation(SortieInvitedUser user)
        {
            Name = user.Name;
            AvatarUrl = user.AvatarUrl;
            Commentaire = user.Commentaire;
            Notation = user.Notation;
            Meteo = user.Meteo.ToString();
            MeteoAppResourceReference = new AppResourceReference() { Uri = "tortezo://app_resources/Mes sorties/" + Meteo + ".png" };
            Terrain = user.Terrain.ToString();
            TerrainAppResourceReference = new AppResourceReference() { Uri = "tortezo://app_resources/Mes sorties/" + Terrain + ".png" };
        }
    }
}
