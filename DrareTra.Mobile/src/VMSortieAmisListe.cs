/*
 * Holds the users invited to a Sortie. When the list is empty it sets Status to Strings.NO_FRIEND
 * and ShowStatus to true; otherwise they keep their defaults, null and false.
 */
using Tortezo.Mobile.Attributes;
using DrareTra.Web.Client;
using System.Collections.Generic;

namespace DrareTra.Mobile
{
    [PageViewModel]
    public class VMSortieAmisListe : Tortezo.Mobile.BaseViewModel
    {
        public List<SortieInvitedUser> Users { get; set; }
        public string Status { get; set; }
        public bool ShowStatus { get; set; }
        public VMSortieAmisListe(List<SortieInvitedUser> users)
        {
            Users = users;
            if (users.Count == 0)
            {
                ShowStatus = true;
                Status = Strings.NO_FRIEND;
            }
        }
    }
}
