/*
 * Drives the create and edit form for a ride. The same form is used for a new ride, when the
 * participation is null, and for editing an existing one. The constructor starts LoadInfo, which
 * fetches the user position, routes, bikes and friends from the web client, then calls InitVM to
 * preselect values after a delay. Changing SelectedParcours rebuilds the departure and arrival map
 * pins. HasArrival adds or removes the arrival pin. CreateEditSortie validates the form, sends the
 * pin coordinates, the UTC start time and the invited friend ids, then reloads the ride list and
 * pops two pages.
 */
using System.Collections.Generic;
using Tortezo.Mobile.Attributes;
using static Tortezo.Mobile.Services;
using System;
using System.Linq;
using DrareTra.Web.Client;
using Xamarin.Forms;

namespace DrareTra.Mobile
{
    [PageViewModel]
    public class VMSortieCreateEdit : Tortezo.Mobile.BaseViewModel
    {
        private bool _showLoader;
        public bool ShowLoader
        {
            get { return _showLoader; }
            set { _showLoader = value; OnPropertyChanged("ShowLoader"); }
        }
        private bool _showStatus;
        public bool ShowStatus
        {
            get { return _showStatus; }
            set { _showStatus = value; OnPropertyChanged("ShowStatus"); }
        }
        private string _status;
        public string Status
        {
            get { return _status; }
            set { _status = value; OnPropertyChanged("Status"); }
        }

        private string _nom;
        public string Nom
        {
            get { return _nom; }
            set { _nom = value; OnPropertyChanged("Nom"); }
        }

        private DateTime _date;
        public DateTime Date
        {
            get { return _date; }
            set { _date = value; OnPropertyChanged("Date"); }
        }

        private TimeSpan _time;
        public TimeSpan Time
        {
            get { return _time; }
            set { _time = value; OnPropertyChanged("Time"); }
        }

        private string _messageInvitation;
        public string MessageInvitation
        {
            get { return _messageInvitation; }
            set { _messageInvitation = value; OnPropertyChanged("MessageInvitation"); }
        }

        private string _duree;
        public string Duree
        {
            get { return _duree; }
            set { _duree = value; OnPropertyChanged("Duree"); }
        }

        public Tortezo.Mobile.ObservableRangeCollection<Parcours> ParcoursList { get; set; }

        private Parcours _selectedParcours;
        public Parcours SelectedParcours
        {
            get { return _selectedParcours; }
            set { _selectedParcours = value; OnPropertyChanged("SelectedParcours"); }
        }

        public Tortezo.Mobile.ObservableRangeCollection<Velo> Velos { get; set; }

        /// <summary>
        /// Assigning null is ignored, so the previous bike stays selected. This is what happens
        /// when InitVM falls back to Velos.FirstOrDefault() on an empty list.
        /// </summary>
        private Velo _selectedVelo;
        public Velo SelectedVelo
        {
            get { return _selectedVelo; }
            set
            {
                if (value != null)
                {
                    _selectedVelo = value;
                    OnPropertyChanged("SelectedVelo");
                }
            }
        }

        /// <summary>
        /// This is a plain List with no change notification. Its Invited flags are the single
        /// source for both the invitation ids sent by CreateEditSortie and the InvitedFriends
        /// preview.
        /// </summary>
        public List<VMSortieFriend> Friends { get; set; }

        /// <summary>
        /// Toggling this after the pins are built shows or hides the stored _arrivalPin through
        /// OnPropertyChanged. It does not recompute any coordinates.
        /// </summary>
        private bool _hasArrival = false;
        public bool HasArrival
        {
            get { return _hasArrival; }
            set
            {
                _hasArrival = value;
                OnPropertyChanged("HasArrival");
            }
        }

        private bool _showParcoursNom;
        public bool ShowParcoursNom
        {
            get { return _showParcoursNom; }
            set
            {
                _showParcoursNom = value;
                OnPropertyChanged("ShowParcoursNom");
            }
        }

        public Tortezo.Mobile.ObservableRangeCollection<VMMapItem> MapItems { get; set; }

        public Tortezo.Mobile.ObservableRangeCollection<VMSortieFriend> InvitedFriends { get; set; }

        /// <summary>
        /// Web client created once in the constructor and shared by LoadInfo and CreateEditSortie.
        /// </summary>
        GarsatraWebClient wsClient;

        /// <summary>
        /// Null means a new ride is being created. Otherwise it supplies the ride to prefill and
        /// the SortieId sent on save.
        /// </summary>
        SortieParticipation _sortieParticipation;

        public Tortezo.Mobile.Action CreateEditSortieAction { get; set; }
        public Tortezo.Mobile.Action ActionInvitedFriendClicked { get; set; }
        public Tortezo.Mobile.Action ActionFriendClicked { get; set; }

        public VMSortieCreateEdit(SortieParticipation sortieParticipation)
        {
            wsClient = WS.NewClient();
            _sortieParticipation = sortieParticipation;
            ParcoursList = new Tortezo.Mobile.ObservableRangeCollection<Parcours>();
            Velos = new Tortezo.Mobile.ObservableRangeCollection<Velo>();
            Friends = new List<VMSortieFriend>();
            MapItems = new Tortezo.Mobile.ObservableRangeCollection<VMMapItem>();
            InvitedFriends = new Tortezo.Mobile.ObservableRangeCollection<VMSortieFriend>();
            CreateEditSortieAction = new Tortezo.Mobile.Action((control, context) => CreateEditSortie());
            // Only the trailing add-button entry reacts. It opens another page with this same view
            // model, so choices made there change this instance's Friends list.
            ActionInvitedFriendClicked = new Tortezo.Mobile.Action((control, context) =>
           {
               if ((context as VMSortieFriend).IsAddButton)
               {
                   Tortezo.Mobile.TortezoMobile.Navigate(Ids.phoneandroidios320568.MessortiesCreateEdit3.Id, this, false);
               }
           });
            // Tapping a friend flips its Invited flag. The preview list is only updated when
            // RefreshInvitedFriends runs.
            ActionFriendClicked = new Tortezo.Mobile.Action((control, context) =>
            {
                (context as VMSortieFriend).Invited = !(context as VMSortieFriend).Invited;
            });
            // Fire-and-forget: this async void call returns at its first await, so the constructor
            // finishes before any data has loaded.
            LoadInfo();
        }

        /// <summary>
        /// Remembers the route whose pins were last built, so that reassigning the same reference
        /// does not clear and rebuild MapItems.
        /// </summary>
        private Parcours _lastSelectedParcours = null;

        /// <summary>
        /// Every setter of this view model funnels through here. The switch on the property name
        /// adds side effects after notification: map pins for SelectedParcours, the arrival pin for
        /// HasArrival, and length limiting for Duree.
        /// </summary>
        protected override void OnPropertyChanged(string propertyName)
        {
            base.OnPropertyChanged(propertyName);
            if (propertyName == "SelectedParcours")
            {
                if (_lastSelectedParcours == SelectedParcours)
                {
                    return;
                }
                _lastSelectedParcours = SelectedParcours;
                // The placeholder route created in LoadInfo has an empty Id, so choosing it shows
                // the name field used to name a new route.
                if (SelectedParcours.Id != default(Guid))
                {
                    ShowParcoursNom = false;
                }
                else
                {
                    ShowParcoursNom = true;
                }
                MapItems.Clear();
                if (SelectedParcours != null)
                {

                    var pins = new List<VMMapItem>();

                    bool hasArrival = SelectedParcours.ArriveeLatitude.HasValue && SelectedParcours.ArriveeLongitude.HasValue;

                    // Both pins are stored in fields because CreateEditSortie reads their
                    // coordinates. The user may change HasArrival later.
                    _departurePin = new VMMapItem
                    {
                        Latitude = SelectedParcours.DepartLatitude,
                        Longitude = SelectedParcours.DepartLongitude,
                        Title = Strings.SORTIE_DEPART,
                        Icon = new Tortezo.Mobile.AppResourceReference { Uri = "tortezo://app_resources/Mes sorties/pin_depart.png" }
                    };
                    pins.Add(_departurePin);

                    if (hasArrival)
                    {
                        _arrivalPin = new VMMapItem
                        {
                            Latitude = SelectedParcours.ArriveeLatitude.Value,
                            Longitude = SelectedParcours.ArriveeLongitude.Value,
                            Title = Strings.SORTIE_ARRIVEE,
                            Icon = new Tortezo.Mobile.AppResourceReference { Uri = "tortezo://app_resources/Mes sorties/pin_arrivee.png" }
                        };
                        pins.Add(_arrivalPin);
                    }
                    else
                    {
                        // When the route has no arrival, a pin offset slightly from the departure
                        // is still built but not added to the map. For example, a departure at 47,
                        // 8 gives 46.9999, 8.0001. HasArrival can then show it, and its
                        // coordinates are what gets saved.
                        _arrivalPin = new VMMapItem
                        {
                            Latitude = _departurePin.Latitude - 0.0001,
                            Longitude = _departurePin.Longitude + 0.0001,
                            Title = Strings.SORTIE_ARRIVEE,
                            Icon = new Tortezo.Mobile.AppResourceReference { Uri = "tortezo://app_resources/Mes sorties/pin_arrivee.png" }
                        };
                    }

                    MapItems.AddRange(pins);

                    // If the arrival pin was just added through pins, the HasArrival handler finds
                    // it already present and skips adding it again.
                    HasArrival = hasArrival;
                }
            }
            else
            if (propertyName == "HasArrival")
            {
                // The handler is marshalled to the UI thread because MapItems is bound to the map.
                // The Contains checks keep the pin from being added twice or removed when absent.
                Device.BeginInvokeOnMainThread(() =>
                {
                    if (HasArrival)
                    {
                        if (!MapItems.Contains(_arrivalPin))
                        {
                            MapItems.Add(_arrivalPin);
                        }
                    }
                    else
                    {
                        if (MapItems.Contains(_arrivalPin))
                        {
                            MapItems.Remove(_arrivalPin);
                        }
                    }
                });
            }
            else
            if (propertyName == "Duree")
            {
                // Reassigning Duree re-enters this method once. After that the value is at most 5
                // characters long, so the recursion stops. For example, "01:30:00" becomes
                // "01:30".
                if (Duree != null && Duree.Length > 5)
                {
                    Duree = Duree.Substring(0, 5);
                }
            }
        }

        /// <summary>
        /// Flow is validate, build params, call the web service, then show an alert and navigate on
        /// the UI thread. Any exception, including the one thrown for a failed result, ends in the
        /// catch block with an error alert.
        /// </summary>
        public async void CreateEditSortie()
        {
            // ShowLoader doubles as a re-entry guard. While a save or the initial load is running,
            // taps are ignored.
            if (!ShowLoader)
            {
                if (SelectedVelo == null || SelectedVelo.Id == default(Guid))
                {
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        Tortezo.Mobile.TortezoMobile.MainPage.DisplayAlert(Strings.CREATE_SORTIE_NO_VELO_TITLE, Strings.CREATE_SORTIE_NO_VELO_MESSAGE, Strings.OK);
                    });
                    return;
                }
                // A new route is identified by an empty Id, and it must have a name before saving.
                if (SelectedParcours.Id == default(Guid) && string.IsNullOrWhiteSpace(Nom))
                {
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        Tortezo.Mobile.TortezoMobile.MainPage.DisplayAlert(Strings.CREATE_SORTIE_NO_PARCOURS_NAME_TITLE, Strings.CREATE_SORTIE_NO_PARCOURS_NAME_MESSAGE, Strings.OK);
                    });
                    return;
                }
                ShowLoader = true;
                try
                {
                    GarsatraWSResult wsResult = null;
                    // Combines the day from Date with the hours and minutes from Time, drops the
                    // seconds, and converts the result to UTC. For example, a Time of 14:30 gives
                    // 14:30:00 local time on the chosen day.
                    DateTime actualDate = new DateTime(Date.Year, Date.Month, Date.Day, Time.Hours, Time.Minutes, 0).ToUniversalTime();

                    Guid? parcoursId = null;
                    // parcoursId stays null for the placeholder route. The server then receives
                    // only ParcoursNom and the pin coordinates.
                    if (SelectedParcours.Id != default(Guid))
                    {
                        parcoursId = SelectedParcours.Id;
                    }

                    var param = new CreateEditSortieParams
                    {
                        AccessParams = AccountBusiness.AccessParams,
                        SortieDateDepart = actualDate,
                        SortieDureeEstimee = Duree,
                        ParcoursNom = Nom,
                        ParcoursId = parcoursId,
                        AuteurVeloId = SelectedVelo.Id,
                        SortieMessageInvitation = MessageInvitation,
                        ParcoursArriveeLatitude = _arrivalPin.Latitude,
                        ParcoursArriveLongitude = _arrivalPin.Longitude,
                        ParcoursDepartLatitude = _departurePin.Latitude,
                        ParcoursDepartLongitude = _departurePin.Longitude,
                        SortieId = _sortieParticipation?.Sortie?.Id,
                        SortieInvitationsIds = Friends.Where(f => f.Invited == true).Select(f => f.Id).ToList()
                    };

                    wsResult = await wsClient.CreateEditSortie(param);

                    if (!wsResult.IsSuccess)
                    {
                        // A failed result is turned into an exception so that it shares the
                        // logging and alert path of transport errors.
                        throw new Exception(wsResult.Error.Message);
                    }

                    // Reloads the shared ride list so the previous screens show the change.
                    VMSorties.Instance.LoadSorties();

                    Device.BeginInvokeOnMainThread(() =>
                    {
                        // The success message is chosen by whether an existing ride was being
                        // edited.
                        if (_sortieParticipation != null && _sortieParticipation.Sortie != null)
                        {
                            Tortezo.Mobile.TortezoMobile.MainPage.DisplayAlert(Strings.EDIT_SORTIE_SUCCESS_TITLE, Strings.EDIT_SORTIE_SUCCESS_MESSAGE, Strings.OK);
                        }
                        else
                        {
                            Tortezo.Mobile.TortezoMobile.MainPage.DisplayAlert(Strings.CREATE_SORTIE_SUCCESS_TITLE, Strings.CREATE_SORTIE_SUCCESS_MESSAGE, Strings.OK);
                        }
                        // Two pops are made, leaving the form and the page beneath it.
                        Tortezo.Mobile.TortezoMobile.MainPage.PopAsync();
                        Tortezo.Mobile.TortezoMobile.MainPage.PopAsync();
                    });

                }
                catch (Exception e)
                {
                    Logger.Debug("Error creating sortie : " + e.Message + " " + e.StackTrace);
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        Tortezo.Mobile.TortezoMobile.MainPage.DisplayAlert(Strings.CREATE_SORTIE_ERROR_TITLE, Strings.CREATE_SORTIE_ERROR_MESSAGE, Strings.OK);
                    });
                }
                // This reset runs after both success and failure, because the catch block swallows
                // every exception.
                ShowLoader = false;
            }
        }

        private Tortezo.Mobile.TortezoPosition _userPosition;
        private VMMapItem _departurePin;
        private VMMapItem _arrivalPin;

        /// <summary>
        /// Each step tolerates failure. Without a position a fixed fallback coordinate is used, and
        /// a failed web call leaves its list unchanged. The chained calls are sequential awaits,
        /// and InitVM runs only once all three have finished.
        /// </summary>
        public async void LoadInfo()
        {
            ShowLoader = true;
            try
            {
                _userPosition = await Tortezo.Mobile.Services.Geolocator.GetPositionAsync(false);
                if (_userPosition == null)
                {
                    throw new Exception();
                }
            }
            catch (Exception)
            {
                _userPosition = new Tortezo.Mobile.TortezoPosition { Latitude = 47, Longitude = 8 };
            }

            // This comment covers the route list. It is sorted by name, and the "new route"
            // placeholder with an empty Id, centred on the user position, is inserted at index 0
            // even when the request fails. InitVM relies on that first entry as its default.
            GetParcoursResult parcoursResult = null;

            var garsatraParams = new GarsatraWSParams()
            {
                AccessParams = AccountBusiness.AccessParams
            };

            try
            {
                parcoursResult = await wsClient.GetParcours(garsatraParams);
            }
            catch (Exception) { }

            if (parcoursResult != null && parcoursResult.IsSuccess)
            {
                ParcoursList.Clear();
                ParcoursList.AddRange(parcoursResult.Parcours.OrderBy(s => s.Nom));
            }
            Parcours newPar = new Parcours
            {
                Id = default(Guid),
                Nom = Strings.SORTIES_NEW_PARCOURS,
                DepartLatitude = _userPosition.Latitude,
                DepartLongitude = _userPosition.Longitude,
            };

            ParcoursList.Insert(0, newPar);

            GetVelosResult veloesResults = null;

            try
            {
                veloesResults = await wsClient.GetVelos(garsatraParams);
            }
            catch (Exception) { }

            if (veloesResults != null && veloesResults.IsSuccess)
            {
                Velos.Clear();
                // Bikes are sorted by name. The first one becomes the default selection in InitVM.
                Velos.AddRange(veloesResults.Velos.OrderBy(s => s.Name));
            }

            GetFriendsResult friendsResult = null;

            try
            {
                friendsResult = await wsClient.GetFriends(garsatraParams);
            }
            catch (Exception) { }

            if (friendsResult != null && friendsResult.IsSuccess)
            {
                Friends.Clear();
                if (_sortieParticipation == null)
                {
                    Friends.AddRange(friendsResult.Friends.Select(f => new VMSortieFriend(f, false)).ToList());

                }
                else
                {
                    // When editing, a friend starts invited if its Id matches a UserId among the
                    // ride's invited users.
                    Friends.AddRange(friendsResult.Friends.Select(f => new VMSortieFriend(f, _sortieParticipation.Sortie.InvitedUsers.Any(u => u.UserId == f.Id))).ToList());
                }
            }

            InitVM();

        }

        /// <summary>
        /// Shows at most four invited friends, followed by the add-button entry. With six invited
        /// friends, five entries appear: four friends and then the button.
        /// </summary>
        public void RefreshInvitedFriends()
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                InvitedFriends.Clear();
                InvitedFriends.AddRange(Friends.Where(f => f.Invited).Take(4));
                InvitedFriends.Add(VMSortieFriend.AddButton());
            });
        }

        public async void InitVM()
        {
            //await to solve the problem on android invisible pins on the map
            await System.Threading.Tasks.Task.Delay(1000);

            // Edit mode restores the ride's route, bike, local start date and time, duration and
            // message. If the route is not found, it falls back to the placeholder at index 0.
            if (_sortieParticipation != null)
            {
                SelectedParcours = ParcoursList.FirstOrDefault(pa => pa.Id == _sortieParticipation.Sortie.ParcoursId);
                SelectedVelo = Velos.FirstOrDefault(v => v.Id == _sortieParticipation.VeloId);

                if (SelectedParcours == null)
                {
                    SelectedParcours = ParcoursList.First();
                }
                else if (SelectedParcours.ArriveeLatitude != null && SelectedParcours.ArriveeLongitude != null)
                {
                    // The same value is already set by the SelectedParcours handler. Setting it
                    // again here is harmless, because the Contains checks keep the pin from being
                    // duplicated.
                    HasArrival = true;
                }

                if (SelectedVelo == null)
                {
                    SelectedVelo = Velos.FirstOrDefault();
                }

                var currentSortieDate = _sortieParticipation.Sortie.DateDepart;
                Date = currentSortieDate.ToLocalTime();
                // Time is rebuilt from the local date's hour and minute. For example, 18:45 gives
                // 1125 minutes.
                Time = TimeSpan.FromMinutes(Date.Hour * 60 + Date.Minute);
                Duree = _sortieParticipation.Sortie.DureeEstimee;
                MessageInvitation = _sortieParticipation.Sortie.MessageInvitation;
            }
            else
            {
                SelectedParcours = ParcoursList.First();
                SelectedVelo = Velos.FirstOrDefault();
                // A new ride defaults to today at the next full hour. For example, at 9:20 the
                // time is set to 10:00.
                var currentTime = DateTime.Now.AddHours(1);
                Time = TimeSpan.FromHours(currentTime.Hour);
                Date = DateTime.Now;
            }

            RefreshInvitedFriends();
            // Clearing ShowLoader here, at the very end, is what first enables saving.
            ShowLoader = false;
        }
    }
}
