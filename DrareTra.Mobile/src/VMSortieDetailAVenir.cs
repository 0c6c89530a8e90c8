/*
 * Backs the detail page of one ride participation, shared with the VMSortie base. Three actions
 * filter the ride's invited users by response status, accepted, waiting or refused, and open the
 * same friend-list page with that subset. Start opens the tracking view for this participation,
 * and the bike action opens the bike detail page. Edit sends the ride's author to the create and
 * edit form and every other user to the response page.
 */
using System;
using System.Collections.Generic;
using Tortezo.Mobile.Attributes;
using System.Linq;
using DrareTra.Web.Client;

namespace DrareTra.Mobile
{
    [PageViewModel]
    public class VMSortieDetailAVenir : VMSortie
    {
        public Tortezo.Mobile.Action ActionAmisAccepte { get; set; }

        public Tortezo.Mobile.Action ActionAmisEnAttente { get; set; }

        public Tortezo.Mobile.Action ActionAmisRefuse { get; set; }

        public Tortezo.Mobile.Action ActionStart { get; set; }

        public Tortezo.Mobile.Action ActionVeloDetail { get; set; }

        private bool _showStartButton;

        private SortieParticipation _participation;

        public bool ShowStartButton
        {
            get { return _showStartButton; }
            set
            {
                _showStartButton = value;
                OnPropertyChanged("ShowStartButton");
            }
        }

        public VMSortieDetailAVenir(SortieParticipation participation) : base(participation)
        {
            _participation = participation;
            // An upcoming ride can be started from its detail page.
            ShowStartButton = true;

            ActionAmisAccepte = new Tortezo.Mobile.Action((control, context) => {
                List<SortieInvitedUser> accepteUsers = _participation.Sortie.InvitedUsers.Where(u => u.Status == SortieParticipationStatus.Accepted).ToList();
                Tortezo.Mobile.TortezoMobile.Navigate(Ids.phoneandroidios320568.MessortiesAmisListe.Id, new VMSortieAmisListe(accepteUsers), false);
            });

            ActionAmisEnAttente = new Tortezo.Mobile.Action((control, context) => {
                List<SortieInvitedUser> enAttenteUsers = _participation.Sortie.InvitedUsers.Where(u => u.Status == SortieParticipationStatus.WaitingForResponse).ToList();
                Tortezo.Mobile.TortezoMobile.Navigate(Ids.phoneandroidios320568.MessortiesAmisListe.Id, new VMSortieAmisListe(enAttenteUsers), false);
            });

            ActionAmisRefuse = new Tortezo.Mobile.Action((control, context) => {
                List<SortieInvitedUser> refuseUsers = _participation.Sortie.InvitedUsers.Where(u => u.Status == SortieParticipationStatus.Refused).ToList();
                Tortezo.Mobile.TortezoMobile.Navigate(Ids.phoneandroidios320568.MessortiesAmisListe.Id, new VMSortieAmisListe(refuseUsers), false);
            });

            ActionStart = new Tortezo.Mobile.Action((control, context) => {
                Tortezo.Mobile.TortezoMobile.Navigate(Ids.phoneandroidios320568.MessortiesSuivi.Id, new VMSortieSuivi(_participation), true);
            });
            ActionVeloDetail = new Tortezo.Mobile.Action((control, context) =>
            {
                // Reuses the bike view model already held by VMVelos when its model Id matches.
                // Otherwise it wraps the participation's own Velo object.
                var velo = VMVelos.Instance.Velos.FirstOrDefault(v => v.Model.Id == _participation.VeloId);

                if (velo == null)
                {
                    velo = new VMVelo(_participation.Velo);
                }

                Tortezo.Mobile.TortezoMobile.Navigate(Ids.phoneandroidios320568.VelosDetailScrollView.Id, velo, false);
            });
        }

        /// <summary>
        /// Authorship is decided by comparing the ride's UserId with the signed-in user's Id.
        /// </summary>
        public void Edit() 
        {
            if(_participation.Sortie.UserId == AccountBusiness.UserInfos.Id)
            {
                Tortezo.Mobile.TortezoMobile.Navigate(Ids.phoneandroidios320568.MessortiesCreateEdit1.Id, new VMSortieCreateEdit(_participation), true);
            }
            else
            {
                Tortezo.Mobile.TortezoMobile.Navigate(Ids.phoneandroidios320568.MessortiesReponse2.Id, new VMSortieReponse(_participation), true);
            }    
        }
    }
}
