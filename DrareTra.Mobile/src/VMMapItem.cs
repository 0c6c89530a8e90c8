using Tortezo.Mobile;
using Tortezo.Mobile.Attributes;

namespace DrareTra.Mobile
{
    /// <summary>
    /// One pin of a map. The map writes Latitude and Longitude back when a draggable pin is moved,
    /// and follows their change notices.
    /// </summary>
    [PageViewModel]
    public class VMMapItem : BaseViewModel
    {
        private double _latitude;
        private double _longitude;

        public double Latitude
        {
            get { return _latitude; }
            set
            {
                _latitude = value;
                OnPropertyChanged(nameof(Latitude));
            }
        }

        public double Longitude
        {
            get { return _longitude; }
            set
            {
                _longitude = value;
                OnPropertyChanged(nameof(Longitude));
            }
        }

        public string Title { get; set; }

        public AppResourceReference Icon { get; set; }
    }
}
