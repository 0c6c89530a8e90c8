/*
 * Formats a distance in kilometres: 1 km and above as kilometres with two decimals, below that as
 * whole metres, so 1.5 gives "1.50 km" and 0.25 gives "250 m".
 */
namespace Tortezo.Mobile
{
    public class TortezoDistanceFormatterService : IDistanceFormatterService
    {
        public string GetFormattedDistance(double distanceInKm)
        {
            string label = "";
            if(distanceInKm >= 1)
            {
                label = string.Format("{0:0.00} km", distanceInKm);
            } else {
                double distanceInM = distanceInKm * 1000;
                label = string.Format("{0:0} m", distanceInM);
            }
            return label;
        }

        
    }
}
