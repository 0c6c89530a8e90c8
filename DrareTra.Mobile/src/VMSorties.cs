/*
 * Keeps one shared view model for a list of outings split into three tabs: upcoming, finished and
 * invitations. LoadSorties fetches participations from the web service and caches the serialized
 * result in a local file. If the call throws, it falls back to that file, or to a built failure
 * result when no file exists. The three source lists are refilled from the result. UpdateSorties
 * then copies the selected tab's list, filtered by the search text, into the bound Sorties
 * collection on the main thread. Setting SelectedOnglet or SearchText re-runs UpdateSorties, and
 * tapping an item opens a page chosen by which source list holds it.
 */
using Tortezo.Mobile;
using Tortezo.Mobile.Attributes;
using DrareTra.Web.Client;
using Newtonsoft.Json;
using Xamarin.Forms;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using static Tortezo.Mobile.Services;
using Action = Tortezo.Mobile.Action;

namespace DrareTra.Mobile
{
    [PageViewModel]
    public class VMSorties : BaseViewModel
    {
        /// <summary>
        /// Created on the first read of Instance; because the constructor is private, every caller
        /// shares this object and its lists.
        /// </summary>
        private static VMSorties _instance;
        /// <summary>
        /// Relative file name passed to FileIOSync; holds the last fetched result as JSON.
        /// </summary>
        private const string FILE_SORTIES_CACHE = "sorties.conf";
        public static VMSorties Instance
        {
            get
            {
                if (_instance == null)
                    _instance = new VMSorties();
                return _instance;
            }
        }

        /// <summary>
        /// Also serves as LoadSorties' busy flag, so a second load cannot start while one is
        /// running.
        /// </summary>
        public bool ShowLoader
        {
            get => _showLoader;
            set
            {
                _showLoader = value;
                OnPropertyChanged(nameof(ShowLoader));
            }
        }

        public bool ShowStatus
        {
            get => _showStatus;
            set
            {
                _showStatus = value;
                OnPropertyChanged(nameof(ShowStatus));
            }
        }

        public string Status
        {
            get => _status;
            set
            {
                _status = value;
                OnPropertyChanged(nameof(Status));
            }
        }

        public string SearchText
        {
            get => _searchText;
            set
            {
                _searchText = value;
                OnPropertyChanged(nameof(SearchText));
            }
        }

        /// <summary>
        /// The collection the page shows; UpdateSorties clears and refills it from one of the three
        /// source lists.
        /// </summary>
        public ObservableRangeCollection<VMSortie> Sorties { get; set; }
        public Action LoadSortiesAction { get; set; }
        
        private bool _showLoader;
        private bool _showStatus;
        private string _status;
        private string _searchText;
        private VMComboBoxItem _selectedOnglet;
        public List<VMComboBoxItem> Onglets { get; set; }
        /// <summary>
        /// Stays null until LoadSorties sets it to the first tab, and UpdateSorties does nothing
        /// while it is null.
        /// </summary>
        public VMComboBoxItem SelectedOnglet
        {
            get => _selectedOnglet;
            set
            {
                _selectedOnglet = value;
                OnPropertyChanged(nameof(SelectedOnglet));
            }
        }
        public Action ActionSortieClicked { get; set; }
        
        private VMSorties()
        {
            _wsClient = WS.NewClient();
            Sorties = new ObservableRangeCollection<VMSortie>();
            // The Task returned by LoadSorties is not awaited, so the action returns as soon as
            // the load starts.
            LoadSortiesAction = new Action((control, context) => { LoadSorties(); });
            ActionSortieClicked = new Action((control, context) =>
            {
                // Expects the tapped item as context. Lists are checked in the order invitations,
                // upcoming, finished, the first match decides the page, and an item in none of
                // them does nothing.
                var vmSortie = context as VMSortie;
                var p = vmSortie.Model;
            
                if (Invitations.Contains(vmSortie))
                {
                    TortezoMobile.Navigate(Ids.phoneandroidios320568.MessortiesReponseScrollview.Id, new VMSortieReponse(p), false);
                }
                else if (AVenir.Contains(vmSortie))
                {
                    TortezoMobile.Navigate(Ids.phoneandroidios320568.MessortiesDetailAVenirScrollview.Id, new VMSortieDetailAVenir(p), false);
                }
                else if (Terminees.Contains(vmSortie))
                {
                    TortezoMobile.Navigate(Ids.phoneandroidios320568.MessortiesDetailTermineeScrollview.Id, new VMSortieDetailTerminee(p), false);
                }
            });
            
            AVenir = new List<VMSortie>();
            Terminees = new List<VMSortie>();
            Invitations = new List<VMSortie>();
            // Each Value is the tab enum cast to int so UpdateSorties can switch on it. List order
            // matters because LoadSorties picks First() as the default tab.
            Onglets = new List<VMComboBoxItem>
            {
                new VMComboBoxItem
                {
                    Title = Strings.SORTIES_ONGLETS_AVENIR,
                    Value = (int) VMWSType.SortieOngletType.AVenir,
                },
                new VMComboBoxItem
                {
                    Title = Strings.SORTIES_ONGLETS_TERMINEES,
                    Value = (int) VMWSType.SortieOngletType.Terminees,
                },
                new VMComboBoxItem
                {
                    Title = Strings.SORTIES_ONGLETS_INVITATIONS,
                    Value = (int) VMWSType.SortieOngletType.Invitations,
                }
            };
        }

        private readonly GarsatraWebClient _wsClient;
        public List<VMSortie>  AVenir { get; set; }
        public List<VMSortie>  Terminees { get; set; }
        public List<VMSortie>  Invitations { get; set; }
        
        protected override void OnPropertyChanged(string propertyName)
        {
            base.OnPropertyChanged(propertyName);

            // The base call runs first, so bindings see the new value before the list is rebuilt
            // from it.
            switch (propertyName)
            {
                case (nameof(SelectedOnglet)):
                    UpdateSorties();
                    break;
                case (nameof(SearchText)):
                    UpdateSorties();
                    break;
                default:
                    break;
            }
        }

        public async Task LoadSorties()
        {
            // Returns at once if a load is already in progress; ShowLoader is cleared only at the
            // end of this method.
            if (ShowLoader)
                return;

            ShowLoader = true;
            ShowStatus = false;
            
            GetSortieParticipationsResult res;
            try
            {
                res = await _wsClient.GetSortieParticipations(new GarsatraWSParams
                {
                    AccessParams = AccountBusiness.AccessParams
                });
                            
                // The whole result is written to the cache whenever the call returns, whatever its
                // IsSuccess says.
                var s = JsonConvert.SerializeObject(res);
                FileIOSync.WriteAllText(FILE_SORTIES_CACHE, s);
            }
            catch (Exception)
            {
                // Any exception lands here. The cached result is used if the file exists;
                // otherwise a failed result is built carrying the no-outing message.
                if (FileIOSync.FileExists(FILE_SORTIES_CACHE))
                {
                    var s = FileIOSync.ReadAllText(FILE_SORTIES_CACHE);
                    res = JsonConvert.DeserializeObject<GetSortieParticipationsResult>(s);
                }
                else
                {
                    res = new GetSortieParticipationsResult
                    {
                        IsSuccess = false,
                        Error = new GarsatraError
                        {
                            Code = ExceptionCode.UnhandledServerError,
                            Message = Strings.SORTIES_NO_SORTIE
                        }
                    };
                }
            }
                        
            // On success each list is cleared and refilled with new VMSortie wrappers before the
            // view is refreshed. On failure the lists keep their previous content and only the
            // status message is shown.
            if (res.IsSuccess)
            {
                AVenir.Clear();
                AVenir.AddRange(res.ParticipationsAVenir.Select(p => new VMSortie(p)));
                Terminees.Clear();
                Terminees.AddRange(res.ParticipationsTerminees.Select(p => new VMSortie(p)));
                Invitations.Clear();
                Invitations.AddRange(res.ParticipationsInvitations.Select(p => new VMSortie(p)));
                
                UpdateSorties();
            }
            else
            {
                ShowStatus = true;
                Status = res?.Error?.Message;
            }
            
            // On the first load this selects the upcoming tab, and setting it triggers
            // UpdateSorties again through OnPropertyChanged.
            if (SelectedOnglet == null)
                SelectedOnglet = Onglets.First();
            
            ShowLoader = false;
        }
        
        public void UpdateSorties()
        {
            if (SelectedOnglet == null)
                return;

            // Queued on the UI thread because Sorties is bound to the page. It runs later, so it
            // reads SelectedOnglet and SearchText as they are at that time.
            Device.BeginInvokeOnMainThread(() =>
            {
                var tmp = new List<VMSortie>();
                var noSortieMsg = string.Empty;
                
                Sorties.Clear();
                switch (SelectedOnglet.Value)
                {
                    case (int) VMWSType.SortieOngletType.AVenir:
                        tmp.AddRange(AVenir);
                        noSortieMsg = Strings.SORTIES_NO_AVENIR;
                        break;
                        
                    case (int) VMWSType.SortieOngletType.Terminees:
                        tmp.AddRange(Terminees);
                        noSortieMsg = Strings.SORTIES_NO_TERMINEES;
                        break;
                        
                    // Any value other than the two above, Invitations included, shows the
                    // invitations list.
                    default:
                        tmp.AddRange(Invitations);
                        noSortieMsg = Strings.SORTIES_NO_INVITATIONS;
                        break;
                }
            
                // Whitespace-only text applies no filter. Otherwise, for example, "  abc " is
                // trimmed to "abc" and each item's ValidateSearchText decides whether it stays.
                if (!String.IsNullOrWhiteSpace(SearchText))
                {
                    tmp = tmp
                        .Where(s => s.ValidateSearchText(SearchText.Trim()))
                        .ToList();
                }
            
                // When nothing remains, Sorties stays empty and the tab's own message is shown;
                // for example, an empty upcoming tab shows SORTIES_NO_AVENIR.
                if (tmp.Count == 0)
                {
                    ShowStatus = true;
                    Status = noSortieMsg;
                    return;
                }
            
                ShowStatus = false;
                Sorties.AddRange(tmp);
            });
        }
    }
}
