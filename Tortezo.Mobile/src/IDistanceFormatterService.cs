/*
 * Turns a distance given in kilometres into a display string.
 */
namespace Tortezo.Mobile
{
    public interface IDistanceFormatterService
    {
        string GetFormattedDistance(double distanceInKm);
    }
}
