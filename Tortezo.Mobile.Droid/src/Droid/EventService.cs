/*
 * Opens the calendar's new-event screen, prefilled with the event's start, end, title and
 * description; with a null event it opens empty.
 */
using Android.Content;
using Android.Provider;
using Tortezo.Mobile;

namespace Tortezo.Mobile.Droid
{
    public class EventService : IEvent
    {
        public void AddEventToCalendar(Event ev)
        {
            Intent calIntent = new Intent(Intent.ActionInsert);
            calIntent.SetData(CalendarContract.Events.ContentUri);

            if (ev != null)
            {
                // These calendar extras take milliseconds since the epoch, hence the factor of
                // 1000 on the Unix timestamp.
                calIntent.PutExtra(CalendarContract.ExtraEventBeginTime, ev.BeginDate.ToUnixTimestamp() * 1000);
                calIntent.PutExtra(CalendarContract.ExtraEventEndTime, ev.EndDate.ToUnixTimestamp() * 1000);
                calIntent.PutExtra(CalendarContract.EventsColumns.Title, ev.Title);
                calIntent.PutExtra(CalendarContract.EventsColumns.Description, ev.Description);
            }

            Xamarin.Forms.Forms.Context.StartActivity(calIntent);
        }
    }
}
