/*
 * Wraps an event entity as a calendar event, adding no members beyond those inherited from Event.
 */
namespace com.oblania.API.Implementation
{
    internal class CalendarEvent : Event, ICalendarEvent
    {
        public CalendarEvent(Entities.EventEntity entity, SyncService<Event> syncService)
            : base(entity, syncService)
        {
        }
    }
}
