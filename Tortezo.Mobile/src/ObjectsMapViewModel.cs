using System.Collections;
using System.Threading.Tasks;
using Tortezo.Mobile.Attributes;
using Xamarin.Forms;

namespace Tortezo.Mobile
{
    /// <summary>
    /// Settings of the objects map: the items shown as pins, read through the Pin property names,
    /// and the lines of a KML file.
    /// </summary>
    public class ObjectsMapViewModel : ControlViewModel
    {
        public ObjectsMapViewModel()
        {
            LineStrings = new ObservableRangeCollection<LineString>();
        }

        [PropertyAttribute(DisplayName = "Items", Order = 1)]
        public IEnumerable Items { get; set; }

        [PropertyAttribute(DisplayName = "KML Url", Order = 2)]
        public string KmlUrl { get; set; }

        [PropertyAttribute(DisplayName = "Enable Clustering", Order = 3, DefaultValue = true)]
        public bool EnableClustering { get; set; }

        [PropertyAttribute(DisplayName = "Pin - Tapped Action", Order = 20)]
        public Action PinTappedAction { get; set; }

        [PropertyAttribute(DisplayName = "Pin - Title Property", Order = 21, DefaultValue = "title")]
        public string PinTitleProperty { get; set; }

        [PropertyAttribute(DisplayName = "Pin - Latitude Property", Order = 22, DefaultValue = "latitude")]
        public string PinLatitudeProperty { get; set; }

        [PropertyAttribute(DisplayName = "Pin - Longitude Property", Order = 23, DefaultValue = "longitude")]
        public string PinLongitudeProperty { get; set; }

        [PropertyAttribute(DisplayName = "Pin - Icon Property", Order = 24, DefaultValue = "icon")]
        public string PinIconProperty { get; set; }

        [PropertyAttribute(DisplayName = "Cluster - Tapped Action", Order = 30)]
        public Action ClusterTappedAction { get; set; }

        [PropertyAttribute(DisplayName = "Cluster - Title Format", Order = 31, DefaultValue = "{0}")]
        public string ClusterTitleFormat { get; set; }

        /// <summary>
        /// The lines of the KML file, filled by LoadKmlAsync; the map shows this same collection.
        /// </summary>
        public ObservableRangeCollection<LineString> LineStrings { get; set; }

        /// <summary>
        /// Loads the KML lines off the main thread, then shows them on it.
        /// </summary>
        public void LoadKmlAsync()
        {
            Task.Run(async () =>
            {
                var lineStrings = await KmlParser.LoadKmlAsync(KmlUrl);
                Device.BeginInvokeOnMainThread(() =>
                {
                    LineStrings.Clear();
                    LineStrings.AddRange(lineStrings);
                });
            });
        }
    }
}
