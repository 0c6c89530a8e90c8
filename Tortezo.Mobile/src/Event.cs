using System;

namespace Tortezo.Mobile
{
    /// <summary>
    /// Calendar entry handed to IEvent.AddEventToCalendar.
    /// </summary>
    public class Event
    {
        public DateTime BeginDate { get; set; }
        public DateTime EndDate { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
    }
}
