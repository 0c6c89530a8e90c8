/*
 * Analytics contract taking a tracking id, screen names and category-action events.
 */
namespace Tortezo.Mobile
{
    public interface IAnalytics
    {
        void Init(string trackingId);
        void SendScreen(string screen);
        void SendEvent(string category, string action);
    }
}
