/*
 * View model for a map on which a location is picked. The configured settings give the default
 * centre, the radius in meters and the pin image. At run time, PinPosition, ShowLoader and
 * SearchTerm raise OnPropertyChanged when set. GeocodeAddressAsync turns SearchTerm into a
 * position with the Xamarin.Forms.Maps Geocoder and moves the pin to the first match, then clears
 * the term. When no match is found, it shows an alert instead.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Tortezo.Mobile.Attributes;
using Xamarin.Forms;
using Xamarin.Forms.Maps;

namespace Tortezo.Mobile
{
    public class GeolocationPickerMapControlViewModel : ControlViewModel
    {
        private TortezoPosition _pinPosition;
        private bool _showLoader;
        private string _searchTerm;
        /// <summary>
        /// Created once in the constructor and reused for every search.
        /// </summary>
        private Geocoder _geocoder;

        [PropertyAttribute(Order = 1, DisplayName="Default Latitude")]
        public double DefaultLatitude { get; set; }
        [PropertyAttribute(Order=2,DisplayName="Default Longitude")]
        public double DefaultLongitude { get; set; }

        [PropertyAttribute(Order=3, DisplayName = "Default Radius In Meters")]
        public double DefaultRadiusInMeters { get; set; }

        [PropertyAttribute(Order=4, DisplayName = "Pin Image")]
        public AppResourceReference PinImageReference { get; set; }

        /// <summary>
        /// These nullable pin coordinates carry no PropertyAttribute, so they are assigned in code
        /// and stay null when not given.
        /// </summary>
        public double? DefaultPinLatitude { get; set; }
        public double? DefaultPinLongitude { get; set; }

        public TortezoPosition PinPosition { get { return _pinPosition; } set { _pinPosition = value; OnPropertyChanged("PinPosition"); } }

        public bool ShowLoader
        {
            get { return _showLoader;}
            set { _showLoader = value; OnPropertyChanged("ShowLoader"); }
        }

        public string SearchTerm { get { return _searchTerm; } set { _searchTerm = value;  OnPropertyChanged("SearchTerm"); } }

        public GeolocationPickerMapControlViewModel()
        {
            _geocoder = new Geocoder();
        }

        /// <summary>
        /// Returns null straight away for a null, empty or whitespace SearchTerm, with no loader
        /// and no alert. Otherwise it returns the new PinPosition, or null after the alert.
        /// </summary>
        public async Task<TortezoPosition> GeocodeAddressAsync()
        {
            TortezoPosition result = null;
            if(!string.IsNullOrWhiteSpace(SearchTerm))
            {
                ShowLoader = true;
                IEnumerable<Position> positions = null;
                try
                {
                    // A geocoder exception is logged as a warning and leaves positions null, so it
                    // ends in the same alert as an empty result.
                    positions = await _geocoder.GetPositionsForAddressAsync(SearchTerm);
                }
                catch(Exception ex)
                {
                    Tortezo.Mobile.Services.Logger.Log(LogLevel.Warning, "An error occured while geocoding : "+ex.Message);
                }
                if(positions != null && positions.Count() > 0)
                {
                    // Only the first position is used; a term matching several places pins
                    // whichever one the geocoder lists first.
                    Position position = positions.First();
                    PinPosition = new TortezoPosition() { Latitude = position.Latitude, Longitude = position.Longitude };
                    result = PinPosition;
                    // Clearing the term also raises OnPropertyChanged for SearchTerm, so it
                    // happens only after a successful match.
                    SearchTerm = "";
                }
                else
                {
                    await TortezoMobile.MainPage.DisplayAlert("", "Impossible de trouver l'adresse recherchée", "OK");
                }
                // Reached on both branches; on the failure branch this comes after the awaited
                // alert completes.
                ShowLoader = false;
            }
            return result;
        }
    }
}
