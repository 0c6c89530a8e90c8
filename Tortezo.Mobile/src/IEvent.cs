/*
 * Adds an Event to the calendar through its single method.
 */
namespace Tortezo.Mobile
{
    public interface IEvent
    {
        void AddEventToCalendar(Event ev);
    }
}
