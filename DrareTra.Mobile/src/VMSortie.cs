/*
 * Turns one SortieParticipation from the server into display values for a page or list entry:
 * route name, local start date and time, Velo, organiser, rating, comment, weather and terrain. It
 * also builds map pins for the start and, when the route has one, the finish. Static helpers
 * format the date as a two-digit day and a three-letter month, French or English by app language,
 * and the time on a 24-hour clock. ValidateSearchText filters entries by organiser or route name.
 */
using Tortezo.Mobile;
using Tortezo.Mobile.Attributes;
using DrareTra.Web.Client;
using System;
using System.Globalization;
using System.Linq;

namespace DrareTra.Mobile
{
    [PageViewModel]
    public class VMSortie : BaseViewModel
    {
        #region attributes
        /// <summary>
        /// Notation and Commentaire raise change notifications; the other properties do not.
        /// </summary>
        private int _notation;
        private string _commentaire;
        #endregion

        #region properties
        public int Notation
        {
            get
            {
                return _notation;
            }
            set
            {
                _notation = value;
                OnPropertyChanged(nameof(Notation));
            }
        }

        public string Commentaire
        {
            get
            {
                return _commentaire;
            }
            set
            {
                _commentaire = value;
                OnPropertyChanged(nameof(Commentaire));
            }
        }
        public string ParcoursNom { get; set; }

        public string Date { get; set; }

        public string Heure { get; set; }

        public string VeloName { get; set; }

        public string Organisateur { get; set; }

        public string DureeEstimee { get; set; }

        public DateTime DateDepart { get; set; }

        public TortezoPosition PositionDepart { get; set; }

        public TortezoPosition PositionArrivee { get; set; }

        public Velo Velo { get; set; }

        public string Data { get; set; }

        public SortieParticipationMeteo Meteo { get; set; }

        public SortieParticipationTerrain Terrain { get; set; }

        public string Message { get; set; }

        public ObservableRangeCollection<VMMapItem> MapItems { get; set; }

        public SortieParticipation Model { get; set; }
        #endregion

        #region constructors
        public VMSortie(SortieParticipation sortieParticipation)
        {
            Model = sortieParticipation;
            ParcoursNom = sortieParticipation.Sortie.Parcours.Nom;
            // ToLocalTime makes Date and Heure below show device-local values. A DateTime whose
            // Kind is Unspecified is treated as UTC here.
            DateDepart = sortieParticipation.Sortie.DateDepart.ToLocalTime();
            Date = GetDateDisplay(DateDepart);
            Heure = GetHourDisplay(DateDepart);
            // A missing Velo gives a null VeloName. Sortie and Parcours are dereferenced without
            // checks and must be present.
            VeloName = sortieParticipation?.Velo?.Name;
            Organisateur = sortieParticipation.Sortie.OrganisateurNom;
            Velo = sortieParticipation.Velo;
            Notation = sortieParticipation.Notation;
            Commentaire = sortieParticipation.Commentaire;
            Terrain = sortieParticipation.Terrain;
            Meteo = sortieParticipation.Meteo;
            Data = sortieParticipation.Data;
            Message = sortieParticipation.Sortie.MessageInvitation;
            DureeEstimee = sortieParticipation.Sortie.DureeEstimee;
            // The finish position is set only when both coordinates have values; otherwise
            // PositionArrivee stays null. The start position is always filled.
            if (sortieParticipation.Sortie.Parcours.ArriveeLatitude.HasValue && sortieParticipation.Sortie.Parcours.ArriveeLongitude.HasValue)
                PositionArrivee = new TortezoPosition() { Latitude = sortieParticipation.Sortie.Parcours.ArriveeLatitude.Value, Longitude = sortieParticipation.Sortie.Parcours.ArriveeLongitude.Value };
            PositionDepart = new TortezoPosition() { Latitude = sortieParticipation.Sortie.Parcours.DepartLatitude, Longitude = sortieParticipation.Sortie.Parcours.DepartLongitude };


            var parcours = sortieParticipation.Sortie.Parcours;
            MapItems = new ObservableRangeCollection<VMMapItem>();
            // The start pin is always added first, so MapItems holds one item, or two when the
            // route has a finish point.
            MapItems.Add(new VMMapItem() { Latitude = parcours.DepartLatitude, Longitude = parcours.DepartLongitude, Title = Strings.SORTIE_DEPART, Icon = new AppResourceReference() { Uri = "tortezo://app_resources/Mes sorties/pin_depart.png" } });
            if (parcours.ArriveeLatitude.HasValue && parcours.ArriveeLongitude.HasValue)
            {
                MapItems.Add(new VMMapItem() { Latitude = parcours.ArriveeLatitude.Value, Longitude = parcours.ArriveeLongitude.Value, Title = Strings.SORTIE_ARRIVEE, Icon = new AppResourceReference() { Uri = "tortezo://app_resources/Mes sorties/pin_arrivee.png" } });
            }
        } 
        #endregion

        #region methods
        public bool ValidateSearchText(string search)
        {
            // Case-insensitive substring match via ToLower on both sides. For example, the search
            // "Col" matches a route named "Tour du col". An empty search matches every entry,
            // because Contains of an empty string is true.
            return Organisateur.ToLower().Contains(search.ToLower())
                        || ParcoursNom.ToLower().Contains(search.ToLower());
        }

        public static string GetDateDisplay(DateTime date)
        {
            string month = string.Empty;
            // In French the month comes from the table below; in any other language it is the
            // en-us abbreviation, such as "Mar". Both give three letters.
            if (i18n.GetCurrentLanguage() == "fr")
            {
                switch (date.Month)
                {
                    case 1:
                        month = "JAN";
                        break;
                    case 2:
                        month = "FÉV";
                        break;
                    case 3:
                        month = "MAR";
                        break;
                    case 4:
                        month = "AVR";
                        break;
                    case 5:
                        month = "MAI";
                        break;
                    case 6:
                        month = "JUN";
                        break;
                    case 7:
                        month = "JUL";
                        break;
                    case 8:
                        month = "AOÛ";
                        break;
                    case 9:
                        month = "SEP";
                        break;
                    case 10:
                        month = "OCT";
                        break;
                    case 11:
                        month = "NOV";
                        break;
                    case 12:
                        month = "DÉC";
                        break;
                }
            }
            else
            {
                month = date.ToString("MMM", new CultureInfo("en-us"));
            }

            // The day is zero-padded, so 5 March gives "05 MAR" in French and "05 Mar" otherwise.
            return $"{date.ToString("dd")} {month}";
        }

        public static string GetHourDisplay(DateTime date)
        {
            // Uses a 24-hour clock, so 2:05 PM gives "14:05". The ':' in the format is the
            // culture's time separator.
            return date.ToString("HH:mm");
        } 
        #endregion
    }
}
