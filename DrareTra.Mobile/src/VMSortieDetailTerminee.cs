/*
 * Builds the view model for the detail screen of a finished ride from one SortieParticipation. The
 * constructor copies weight and both tyres, turns them into display strings with UpdateInfos, and
 * wires the bike-detail action. It then calls Load, which gets recommended pressures from
 * VMGuidePression, copies the KML and graph URLs, sets the weather and terrain icons, and lists
 * the confirmed participants' ratings. The most recently built instance is kept in a static so
 * that VMSortieEditNotation can push an edited comment, rating, weather and terrain back into the
 * open screen.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using DrareTra.Web.Client;
using Tortezo.Mobile;
using Tortezo.Mobile.Attributes;
using static Tortezo.Mobile.Services;
using System.Linq;
using Action = Tortezo.Mobile.Action;

namespace DrareTra.Mobile
{
    [PageViewModel]
    public class VMSortieDetailTerminee : VMSortie
    {
        /// <summary>
        /// Assigned as the constructor's last step, so it holds the latest instance that finished
        /// loading; it stays null until one does and is never cleared here.
        /// </summary>
        private static VMSortieDetailTerminee _instance;
        public static VMSortieDetailTerminee Instance { get { return _instance; } }
        /// <summary>
        /// Filled only in Load, from invited users whose status is Confirmed; being an
        /// auto-property it raises no change notification.
        /// </summary>
        public List<VMSortieUserNotation> UsersNotation { get; set; }
        public string KMLUrl { get; set; }
        public SortieParticipation Participation { get; set; }
        public string GraphUrl { get; set; }
        /// <summary>
        /// ShowGraph and ShowRecommendedPressure are always set to opposite values in Load, so the
        /// screen shows either the graph or the pressure guide.
        /// </summary>
        public bool ShowGraph { get; set; }
        public bool ShowRecommendedPressure { get; set; }

        /// <summary>
        /// Notifies on change because SetMeteo can be called again after construction, from
        /// VMSortieEditNotation.Send, while the page is displayed.
        /// </summary>
        private AppResourceReference _meteoAppResourceReference;
        public AppResourceReference MeteoAppResourceReference
        {
            get
            {
                return _meteoAppResourceReference;
            }
            set
            {
                _meteoAppResourceReference = value;
                OnPropertyChanged("MeteoAppResourceReference");
            }
        }

        private AppResourceReference _terrainAppResourceReference;
        public AppResourceReference TerrainAppResourceReference
        {
            get
            {
                return _terrainAppResourceReference;
            }
            set
            {
                _terrainAppResourceReference = value;
                OnPropertyChanged("TerrainAppResourceReference");
            }
        }

        /// <summary>
        /// Both pressure strings are copied as-is from VMGuidePression in Load; this class does no
        /// pressure arithmetic itself.
        /// </summary>
        private string _pressionRecArriereDisplay;
        public string PressionRecArriereDisplay
        {
            get { return _pressionRecArriereDisplay; }
            set
            {
                _pressionRecArriereDisplay = value;
                OnPropertyChanged("PressionRecArriereDisplay");
            }
        }

        private string _pressionRecAvantDisplay;
        public string PressionRecAvantDisplay
        {
            get { return _pressionRecAvantDisplay; }
            set
            {
                _pressionRecAvantDisplay = value;
                OnPropertyChanged("PressionRecAvantDisplay");
            }
        }

        /// <summary>
        /// Set by UpdateInfos: true when PneuAvant is non-null, false otherwise.
        /// </summary>
        private bool _showPneuAvant;
        public bool ShowPneuAvant
        {
            get { return _showPneuAvant; }
            set
            {
                _showPneuAvant = value;
                OnPropertyChanged("ShowPneuAvant");
            }
        }

        private bool _showPneuArriere;
        public bool ShowPneuArriere
        {
            get { return _showPneuArriere; }
            set
            {
                _showPneuArriere = value;
                OnPropertyChanged("ShowPneuArriere");
            }
        }

        public Action ActionVeloDetail { get; set; }
        /// <summary>
        /// A value of zero or below is shown as "- kg" by UpdateInfos.
        /// </summary>
        public int Poids { get; set; }
        public string PoidsInfo { get; set; }
        public Pneu PneuArriere { get; set; }
        public Pneu PneuAvant { get; set; }
        public string PneuAvantInfo { get; set; }
        public string PneuArriereInfo { get; set; }

        public string PneuAvantName { get; set; }
        public string PneuAvantSection { get; set; }
        public string PneuAvantTechno { get; set; }
        public string PneuAvantRenfort { get; set; }

        public string PneuArriereName { get; set; }
        public string PneuArriereSection { get; set; }
        public string PneuArriereTechno { get; set; }
        public string PneuArriereRenfort { get; set; }

        /// <summary>
        /// Weight and tyres must be copied before UpdateInfos and Load, which both read them;
        /// _instance is set last, so if Load throws the previous Instance is left in place.
        /// </summary>
        public VMSortieDetailTerminee(SortieParticipation participation) : base(participation)
        {
            this.Participation = participation;
            this.Poids = participation.Poids;
            this.PneuArriere = participation.PneuArriere;
            this.PneuAvant = participation.PneuAvant;
            UpdateInfos();

            ActionVeloDetail = new Action((control, context) =>
            {
                // Prefers the bike view model already in the loaded bikes list with a matching id,
                // and only builds a new VMVelo from participation.Velo when none matches.
                var velo = VMVelos.Instance.Velos.FirstOrDefault(v => v.Model.Id == participation.VeloId);
                if (velo == null) velo = new VMVelo(participation.Velo);
                TortezoMobile.Navigate(Ids.phoneandroidios320568.VelosDetailScrollView.Id, velo, false);
            });

            Load();

            _instance = this;
        }

        /// <summary>
        /// Recomputes every tyre and weight string from the current PneuAvant, PneuArriere and
        /// Poids; of the values it sets, only ShowPneuAvant and ShowPneuArriere raise
        /// PropertyChanged.
        /// </summary>
        public void UpdateInfos()
        {
            if(PneuArriere != null)
            {
                // When Renfort is false the last slot is empty, so the text ends in "/ " instead
                // of "/ renfort".
                PneuArriereInfo = string.Format("{0} : {1} / {2} / {3} / {4}", Strings.PNEU_ARRIERE, PneuArriere.Name, PneuArriere.Dimension, PneuArriere.Section, PneuArriere.Renfort ? "renfort" : "");
                PneuArriereName = PneuArriere.Name + " " + PneuArriere.Dimension.ToString();
                PneuArriereSection = string.Format(Strings.SORTIE_SECTION, PneuArriere.Section);
                PneuArriereRenfort = PneuArriere.Renfort ? Strings.SORTIE_AVEC_RENFORT : Strings.SORTIE_SANS_RENFORT;
                // Any technology other than TubelessReady is shown with the tube-type label.
                PneuArriereTechno = PneuArriere.Technologie == TechnologieEnum.TubelessReady ? Strings.SORTIE_TECHNO_TUBELESS_READY : Strings.SORTIE_TECHNO_TUBETYPE;
                ShowPneuArriere = true;
            }
            else
            {
                // With no rear tyre only the summary and the visibility flag change; the Name,
                // Section, Techno and Renfort strings keep any earlier values.
                PneuArriereInfo = Strings.PNEU_ARRIERE + " : -";
                ShowPneuArriere = false;
            }

            if (PneuAvant != null)
            {
                PneuAvantInfo = string.Format("{0} : {1} / {2} / {3} / {4}", Strings.PNEU_AVANT, PneuAvant.Name, PneuAvant.Dimension, PneuAvant.Section, PneuAvant.Renfort ? "renfort" : "");
                PneuAvantName = PneuAvant.Name + " " + PneuAvant.Dimension.ToString();
                PneuAvantSection = string.Format(Strings.SORTIE_SECTION, PneuAvant.Section);
                PneuAvantRenfort = PneuAvant.Renfort ? Strings.SORTIE_AVEC_RENFORT : Strings.SORTIE_SANS_RENFORT;
                PneuAvantTechno = PneuAvant.Technologie == TechnologieEnum.TubelessReady ? Strings.SORTIE_TECHNO_TUBELESS_READY : Strings.SORTIE_TECHNO_TUBETYPE;
                ShowPneuAvant = true;
            }
            else
            {
                PneuAvantInfo = Strings.PNEU_AVANT + " : -";
                ShowPneuAvant = false;
            }

            // For example Poids 72 gives "72 kg", while Poids 0 gives "- kg".
            if (Poids > 0) PoidsInfo = Poids.ToString() + " kg";
            else PoidsInfo = "- kg";
        }

        /// <summary>
        /// Reads Participation.Sortie with no null check, so a participation
        /// without a ride throws here, inside the constructor.
        /// </summary>
        private void Load()
        {
            // The practice id comes from the bike when the participation carries one, otherwise
            // from the participation's own VeloPratiqueId; tyres and weight must already be set.
            VMGuidePression vmPression = new VMGuidePression(Participation.Velo != null ? Participation.Velo.PratiqueId : Participation.VeloPratiqueId, PneuAvant, PneuArriere, Poids);

            PressionRecArriereDisplay = vmPression.PressionRecArriereDisplay;
            PressionRecAvantDisplay = vmPression.PressionRecAvantDisplay;

            KMLUrl = Participation.KmlUrl;
            Logger.Debug("KML : " + KMLUrl);
            GraphUrl = Participation.GraphUrl;

            this.SetTerrain(Participation.Terrain);
            this.SetMeteo(Participation.Meteo);

            // A non-empty GraphUrl selects the graph; null or empty falls back to the
            // recommended-pressure view.
            if (!string.IsNullOrEmpty(this.GraphUrl))
            {
                this.ShowGraph = true;
                this.ShowRecommendedPressure = false;
            }
            else
            {
                this.ShowGraph = false;
                this.ShowRecommendedPressure = true;
            }

            this.UsersNotation = Participation.Sortie.InvitedUsers.Where(u => u.Status == SortieParticipationStatus.Confirmed).Select(u => { return new VMSortieUserNotation(u); }).ToList();
        }

        public void SetTerrain(SortieParticipationTerrain terrain)
        {
            this.TerrainAppResourceReference = new AppResourceReference() { Uri = "tortezo://app_resources/Mes sorties/" + terrain.ToString() + ".png" };
        }

        public void SetMeteo(SortieParticipationMeteo meteo)
        {
            this.MeteoAppResourceReference = new AppResourceReference() { Uri = "tortezo://app_resources/Mes sorties/" + meteo.ToString() + ".png" };
        }
    }
}
