/*
 * Backs the form where a rider rates a finished ride, choosing a rating, a comment, a weather and
 * a terrain. The constructor pre-fills tyre ids and weight, taking them from the account and the
 * bike when first is true. It builds the weather and terrain choice lists and highlights the
 * current selection by opacity. Both buttons end in Send, which posts to the web service;
 * validating includes the rating fields, skipping sends only tyres, weight and data. On success
 * Send updates the open VMSortieDetailTerminee, shows an alert, pops the page and reloads the ride
 * list; ShowLoader doubles as a guard against overlapping sends.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Tortezo.Mobile;
using Tortezo.Mobile.Attributes;
using static Tortezo.Mobile.Services;
using System.Linq;
using DrareTra.Web.Client;
using Action = Tortezo.Mobile.Action;

namespace DrareTra.Mobile {
    [PageViewModel]
    public class VMSortieEditNotation : BaseViewModel {
        /// <summary>
        /// Besides driving the spinner, Send checks this flag and ignores calls made while a
        /// request is in flight.
        /// </summary>
        private bool _showLoader;
        public bool ShowLoader {
            get { return _showLoader; }
            set {
                _showLoader = value;
                OnPropertyChanged("ShowLoader");
            }
        }

        private bool _showStatus;
        public bool ShowStatus {
            get { return _showStatus; }
            set {
                _showStatus = value;
                OnPropertyChanged("ShowStatus");
            }
        }

        private string _status;
        public string Status {
            get { return _status; }
            set {
                _status = value;
                OnPropertyChanged("Status");
            }
        }

        /// <summary>
        /// True only when a SortieData was passed to the constructor.
        /// </summary>
        public bool ShowButtonPasser { get; set; }

        /// <summary>
        /// Built once in the constructor from every enum member except Erreur, in Enum.GetValues
        /// order.
        /// </summary>
        public List<VMSortieEditNotationItem> Meteos { get; set; }
        public List<VMSortieEditNotationItem> Terrains { get; set; }

        private string _commentaire;
        public string Commentaire {
            get { return _commentaire; }
            set {
                _commentaire = value;
                OnPropertyChanged("Commentaire");
            }
        }

        private int _notation;
        public int Notation {
            get { return _notation; }
            set {
                _notation = value;
                OnPropertyChanged("Notation");
            }
        }

        /// <summary>
        /// Setting a selection also rewrites MeteoLabel: the item's Name is formatted into
        /// Strings.SORTIE_METEO, or the raw string is used when null.
        /// </summary>
        private VMSortieEditNotationItem _selectedMeteo;
        public VMSortieEditNotationItem SelectedMeteo {
            get { return _selectedMeteo; }
            set {
                _selectedMeteo = value;
                OnPropertyChanged("SelectedMeteo");
                if (value != null) MeteoLabel = string.Format(Strings.SORTIE_METEO, value.Name);
                else MeteoLabel = Strings.SORTIE_METEO;
            }
        }

        private string _meteoLabel;
        public string MeteoLabel {
            get { return _meteoLabel; }
            set {
                _meteoLabel = value;
                OnPropertyChanged("MeteoLabel");
            }
        }

        private VMSortieEditNotationItem _selectedTerrain;
        public VMSortieEditNotationItem SelectedTerrain {
            get { return _selectedTerrain; }
            set {
                _selectedTerrain = value;
                OnPropertyChanged("SelectedTerrain");
                if (value != null) TerrainLabel = string.Format(Strings.SORTIE_TYPE_TERRAIN, value.Name);
                else TerrainLabel = Strings.SORTIE_TYPE_TERRAIN;
            }
        }

        private string _terrainLabel;
        public string TerrainLabel {
            get { return _terrainLabel; }
            set {
                _terrainLabel = value;
                OnPropertyChanged("TerrainLabel");
            }
        }

        public Action ActionSelectMeteo { get; set; }
        public Action ActionSelectTerrain { get; set; }
        public Action ActionValidateNotation { get; set; }
        public Action ActionPasser { get; set; }

        /// <summary>
        /// Tyre ids and weight are sent on every Send, whether the rider validates or skips.
        /// </summary>
        public Guid? PneuAvantId { get; set; }
        public Guid? PneuArriereId { get; set; }
        public int Poids { get; set; }
        bool _first = false;

        /// <summary>
        /// Set only when first is true and the participation has a bike; otherwise it keeps the
        /// field's default value, which Send still sends as VeloPratiqueId.
        /// </summary>
        private Guid _pratiqueId;
        private SortieParticipation _sortieParticipation;
        private GarsatraWebClient _wsClient;
        private SortieData _data;
        public VMSortieEditNotation(SortieParticipation sortie, SortieData data = null, bool first = false) {
            _first = first;

            // Pré-remplissage sur le premier PP issus du PG
            this.PneuAvantId = sortie.PneuAvantId;
            this.PneuArriereId = sortie.PneuArriereId;
            this.Poids = sortie.Poids;
            // On a first entry the account weight replaces the participation weight, while each
            // bike tyre id replaces the participation's only when the bike has a value for it.
            if (first)
            {
                this.Poids = AccountBusiness.GetWeight();
                if (sortie.Velo != null)
                {
                    if (sortie.Velo.PneuArriereId.HasValue)
                    {
                        this.PneuArriereId = sortie.Velo.PneuArriereId;
                    }
                }
                if (sortie.Velo != null)
                {
                    if (sortie.Velo.PneuAvantId.HasValue)
                    {
                        this.PneuAvantId = sortie.Velo.PneuAvantId;
                    }
                }
                if (sortie.Velo != null) _pratiqueId = sortie.Velo.PratiqueId;
            }
            
            _sortieParticipation = sortie;
            _wsClient = WS.NewClient();
            _data = data;
            // The skip button only appears when there is SortieData to send without a rating.
            ShowButtonPasser = _data != null;
            Commentaire = sortie.Commentaire;
            Notation = sortie.Notation;
            Meteos = Enum.GetValues(typeof(SortieParticipationMeteo)).Cast<SortieParticipationMeteo>().Where(e => e != SortieParticipationMeteo.Erreur).Select(m => { return new VMSortieEditNotationItem(m); }).ToList();
            Terrains = Enum.GetValues(typeof(SortieParticipationTerrain)).Cast<SortieParticipationTerrain>().Where(e => e != SortieParticipationTerrain.Erreur).Select(t => { return new VMSortieEditNotationItem(t); }).ToList();

            // With data present the participation's weather and terrain are not looked up, so the
            // selection falls back to the first items below.
            if (data == null) {
                SelectedMeteo = Meteos.FirstOrDefault(m => m.Value == (int)sortie.Meteo);
                SelectedTerrain = Terrains.FirstOrDefault(t => t.Value == (int)sortie.Terrain);
            }
            // First throws if a list is empty, i.e. if the enum had only Erreur.
            if (SelectedMeteo == null) SelectedMeteo = Meteos.First();
            if (SelectedTerrain == null) SelectedTerrain = Terrains.First();

            // Items are created dimmed at 0.5, so only the selected item is raised to full opacity
            // here.
            SelectedMeteo.SetSelectedOpacity();
            SelectedTerrain.SetSelectedOpacity();

            // A context that is not a VMSortieEditNotationItem is ignored; otherwise the old item
            // is dimmed before the selection moves, keeping exactly one item at full opacity.
            ActionSelectMeteo = new Action((control, context) => {
                if (context is VMSortieEditNotationItem) {
                    var meteo = context as VMSortieEditNotationItem;
                    SelectedMeteo.SetUnselectedOpacity();
                    SelectedMeteo = meteo;
                    SelectedMeteo.SetSelectedOpacity();
                }
            });

            ActionSelectTerrain = new Action((control, context) => {
                if (context is VMSortieEditNotationItem) {
                    var terrain = context as VMSortieEditNotationItem;
                    SelectedTerrain.SetUnselectedOpacity();
                    SelectedTerrain = terrain;
                    SelectedTerrain.SetSelectedOpacity();
                }
            });

            ActionValidateNotation = new Action((control, context) => {
                Send(true);
            });

            ActionPasser = new Action((control, context) => {
                Send(false);
            });
        }

        /// <summary>
        /// async void, so callers cannot await it or see its errors; every failure is caught inside
        /// and shown as an alert.
        /// </summary>
        public async void Send(bool sendNotation = false)
        {
            if (!ShowLoader)
            {
                ShowLoader = true;

                try
                {
                    GarsatraWSResult result = null;
                    var p = new SortieParticipationDataParams() { AccessParams = AccountBusiness.AccessParams, Data = _data, SortieId = _sortieParticipation.SortieId, PneuArriere = this.PneuArriereId, PneuAvant = this.PneuAvantId, Poids = this.Poids };
                    // Only a validation sends comment, rating, weather and terrain; a skip leaves
                    // those parameters unset.
                    if (sendNotation)
                    {
                        p.Commentaire = this.Commentaire;
                        p.Notation = this.Notation;
                        p.Meteo = (SortieParticipationMeteo)this.SelectedMeteo.Value;
                        p.Terrain = (SortieParticipationTerrain)this.SelectedTerrain.Value;
                    }
                    p.VeloPratiqueId = _pratiqueId;
                    

                    // A failed result is turned into an exception so it takes the same path as a
                    // network error.
                    result = await _wsClient.SortieParticipationData(p);
                    if (!result.IsSuccess)
                        throw new Exception(result.Error.Message);
                    
                    // The alert, navigation and detail-page update are queued onto the main
                    // thread.
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        // The detail page is only patched for a validated rating, and only if one
                        // has been built; a skip leaves it unchanged.
                        if (sendNotation && VMSortieDetailTerminee.Instance != null)
                        {
                            VMSortieDetailTerminee.Instance.Commentaire = this.Commentaire;
                            VMSortieDetailTerminee.Instance.Notation = this.Notation;
                            VMSortieDetailTerminee.Instance.SetMeteo((SortieParticipationMeteo)this.SelectedMeteo.Value);
                            VMSortieDetailTerminee.Instance.SetTerrain((SortieParticipationTerrain)this.SelectedTerrain.Value);
                        }

                        TortezoMobile.MainPage.DisplayAlert(Strings.SORTIE_EDIT_NOTATION_SUCCESS_TITLE, Strings.SORTIE_EDIT_NOTATION_SUCCESS_MESSAGE, Strings.OK);
                        TortezoMobile.MainPage.PopAsync();
                        VMSorties.Instance.LoadSorties();
                    });
                }
                catch (Exception ex1)
                {
                    // On failure the page stays open with its values, so the user can retry.
                    Logger.Debug("Error data sortie : " + ex1.Message + " " + ex1.StackTrace);
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        TortezoMobile.MainPage.DisplayAlert(Strings.SORTIE_EDIT_NOTATION_ERROR_TITLE, Strings.SORTIE_EDIT_NOTATION_ERROR_MESSAGE, Strings.OK);
                    });
                }

                // Reached after both success and handled failure, re-enabling Send.
                ShowLoader = false;
            }
        }
    }
}
