/*
 * Label settings for showing a distance to a configured coordinate. They give a latitude, a
 * longitude, an error message and a format string.
 */
using Tortezo.Mobile.Attributes;

namespace Tortezo.Mobile
{
    public class DistanceLabelViewModel : LabelViewModel
    {
        [PropertyAttribute(Order=1)]
        public double Latitude { get; set; }

        [PropertyAttribute(Order=2)]
        public double Longitude { get; set; }

        [PropertyAttribute(DisplayName="Error Message",Order=3)]
        public string ErrorMessage { get; set; }

        /// <summary>
        /// The default "{0}" uses the placeholder alone, so the distance appears with no
        /// surrounding text.
        /// </summary>
        [PropertyAttribute(Description="example : 'at {0}'",DisplayName="Distance Format",Order=4, DefaultValue = "{0}")]
        public string DistanceFormat { get; set; }
        
    }
}
