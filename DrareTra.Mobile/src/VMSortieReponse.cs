/*
 * Shows the screen where the user answers an invitation held in a SortieParticipation, after
 * loading the user's bikes from the web service. The constructor builds the actions and calls
 * Load. The bikes are fetched on a background task, and the Velos list is rebuilt on the main
 * thread with a placeholder entry first, then a bike is preselected. Accepting or refusing posts
 * SortieParticipationReponse. On success the shared VMSorties list is reloaded and the page is
 * popped. ShowLoader doubles as a busy flag that blocks a second send while a load or a send is
 * running.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Tortezo.Mobile;
using Tortezo.Mobile.Attributes;
using DrareTra.Web.Client;
using Xamarin.Forms;
using Action = Tortezo.Mobile.Action;

namespace DrareTra.Mobile
{
    [PageViewModel]
    public class VMSortieReponse : VMSortie
    {
        public Velo SelectedVelo
        {
            get { return _selectedVelo; }
            set
            {
                _selectedVelo = value;
                OnPropertyChanged(nameof(SelectedVelo));
            }
        }

        /// <summary>
        /// Also acts as the busy guard for SendResponse. It is set true in Load and before a send,
        /// and set back to false on the main thread when either one finishes.
        /// </summary>
        public bool ShowLoader
        {
            get { return _showLoader; }
            set
            {
                _showLoader = value;
                OnPropertyChanged(nameof(ShowLoader));
            }
        }

        public Action ActionRefuser { get; set; }
        public Action ActionAccepter { get; set; }
        public ObservableRangeCollection<Velo> Velos { get; set; }

        public Action ActionAmisAccepte { get; set; }
        public Action ActionAmisEnAttente { get; set; }
        public Action ActionAmisRefuse { get; set; }

        Velo _selectedVelo;
        bool _showLoader;

        /// <summary>
        /// Kept to filter the invited users by status, to preselect the bike already chosen, and to
        /// build the response request.
        /// </summary>
        SortieParticipation _participation;

        public VMSortieReponse(SortieParticipation participation) : base(participation)
        {
            _participation = participation;

            Velos = new ObservableRangeCollection<Velo>();

            // ACTIONS

            ActionAccepter = new Action((control, context) =>
            {
                Accepter();
            });

            ActionRefuser = new Action((control, context) =>
            {
                Refuser();
            });

            // The three friend actions differ only in the status they filter on. Each one opens
            // the same list page with a new VMSortieAmisListe that holds just the matching invited
            // users.
            ActionAmisAccepte = new Action((control, context) =>
            {
                List<SortieInvitedUser> users = _participation.Sortie.InvitedUsers
                    .Where(u => u.Status == SortieParticipationStatus.ACCEPTED).ToList();
                TortezoMobile.Navigate(Ids.phoneandroidios320568.MessortiesAmisListe.Id, new VMSortieAmisListe(users), false);
            });

            ActionAmisEnAttente = new Action((control, context) =>
            {
                List<SortieInvitedUser> users = _participation.Sortie.InvitedUsers
                    .Where(u => u.Status == SortieParticipationStatus.PENDING).ToList();
                TortezoMobile.Navigate(Ids.phoneandroidios320568.MessortiesAmisListe.Id, new VMSortieAmisListe(users), false);
            });

            ActionAmisRefuse = new Action((control, context) =>
            {
                List<SortieInvitedUser> users = _participation.Sortie.InvitedUsers
                    .Where(u => u.Status == SortieParticipationStatus.REFUSED).ToList();
                TortezoMobile.Navigate(Ids.phoneandroidios320568.MessortiesAmisListe.Id, new VMSortieAmisListe(users), false);
            });

            // Fetching starts as soon as the view model is built, so ShowLoader is already true
            // when the page first binds.
            Load();
        }

        public void Load()
        {
            ShowLoader = true;
            LoadVelosAsync();
        }

        /// <summary>
        /// Runs on the thread pool. Changes to Velos and SelectedVelo are queued with
        /// BeginInvokeOnMainThread because the UI is bound to them. Any exception from GetVelos is
        /// turned into a failed result, so one else branch handles both a thrown error and
        /// IsSuccess false.
        /// </summary>
        void LoadVelosAsync()
        {
            Task.Run(async () =>
            {
                var client = WS.NewClient();

                GetVelosResult rvelos = null;

                try
                {
                    rvelos = await client.GetVelos(new GarsatraWSParams
                    {
                        AccessParams = AccountBusiness.AccessParams
                    });
                }
                catch (Exception ex)
                {
                    rvelos = new GetVelosResult { IsSuccess = false };
                }

                if (rvelos.IsSuccess)
                {
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        Velos.Clear();
                        // The Guid.Empty entry at index 0 is the "select a bike" choice.
                        // CheckVeloSelected treats Guid.Empty as no selection.
                        Velos.Add(new Velo
                        {
                            Id = Guid.Empty,
                            Name = Strings.SORTIE_SELECT_VELO
                        });
                        Velos.AddRange(rvelos.Velos.OrderBy(s => s.Name));
                        if (_participation.VeloId.HasValue)
                        {
                            // If VeloId matches no loaded bike, FirstOrDefault returns null. The
                            // next check then falls back to the placeholder at index 0.
                            SelectedVelo = Velos.FirstOrDefault(v => v.Id == _participation.VeloId.Value);
                        }
                        if (SelectedVelo == null)
                        {
                            SelectedVelo = Velos.FirstOrDefault();
                        }
                        ShowLoader = false;
                    });
                }
                else
                {
                    // ShowLoader stays true on this path, so SendResponse would ignore any taps,
                    // and the page is popped anyway.
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        TortezoMobile.MainPage.DisplayAlert(Strings.SORTIE_LOAD_ERROR_TITLE, Strings.SORTIE_LOAD_ERROR_MESSAGE, Strings.OK);
                        TortezoMobile.MainPage.PopAsync();
                    });
                }
            });
        }

        public void Accepter()
        {
            SendResponse(true);
        }

        public void Refuser()
        {
            SendResponse(false);
        }

        /// <summary>
        /// The busy check comes before the bike check, and the bike check applies only when
        /// accepting, so refusing never asks for a bike. A refusal still sends SelectedVelo?.Id,
        /// which can be the placeholder's Guid.Empty.
        /// </summary>
        public void SendResponse(bool accepted)
        {
            if (ShowLoader)
            {
                return;
            }

            if (accepted && !CheckVeloSelected())
            {
                return;
            }

            ShowLoader = true;

            Task.Run(async () =>
            {
                try
                {
                    // send response
                    var client = WS.NewClient();
                    GarsatraWSResult r = await client.SortieParticipationReponse(new SortieParticipationReponseParams
                    {
                        AccessParams = AccountBusiness.AccessParams,
                        SortieId = _participation.Sortie.Id,
                        Status = accepted ? SortieParticipationStatus.ACCEPTED : SortieParticipationStatus.REFUSED,
                        VeloId = SelectedVelo?.Id
                    });

                    // LoadSorties is called from this background task before the success popup is
                    // queued.
                    if (r.IsSuccess)
                    {
                        // reload sorties after join
                        VMSorties.Instance.LoadSorties();
                        Device.BeginInvokeOnMainThread(async () =>
                        {
                            await TortezoMobile.MainPage.DisplayAlert(Strings.SORTIE_REPONSE_OK_POPUP_TITLE, Strings.SORTIE_REPONSE_OK_POPUP_MESSAGE, Strings.OK);
                            await TortezoMobile.MainPage.PopAsync();
                        });
                    }
                    else
                    {
                        // A non-success result is turned into an exception so the catch shows the
                        // same error popup as a network failure.
                        throw new Exception();
                    }
                }
                catch (Exception ex)
                {
                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        await TortezoMobile.MainPage.DisplayAlert(Strings.SORTIE_REPONSE_ERROR_POPUP_TITLE, Strings.SORTIE_REPONSE_ERROR_POPUP_MESSAGE, Strings.OK);
                    });
                }

                // Runs after both the success branch and the error branch, clearing the busy flag
                // so the user can try again.
                Device.BeginInvokeOnMainThread(() => ShowLoader = false);
            });
        }

        /// <summary>
        /// Returns true only when a real bike is selected, meaning not null and not the
        /// placeholder. Otherwise it shows an alert without awaiting it and returns false.
        /// </summary>
        bool CheckVeloSelected()
        {
            bool ret = false;

            if (SelectedVelo == null || SelectedVelo.Id == Guid.Empty)
            {
                ret = false;
                TortezoMobile.MainPage.DisplayAlert(Strings.SORTIE_SELECT_VELO_POPUP_TITLE, Strings.SORTIE_SELECT_VELO_POPUP_MESSAGE, Strings.OK);

            }
            else
            {
                ret = true;
            }

            return ret;
        }
    }


}
