/*
 * Schedule record built into a CalendarEvent or TimerEvent. Start and end are each described by
 * the same field group: a time mode, a plain DateTime, and an astronomical reference with an
 * offset in minutes and a zenith value. The event also names an input fixture and the scenes for
 * its start and end, along with a fade time and a duration. Equality is BaseEntity's, so two
 * events that differ only in schedule compare equal.
 */
namespace com.oblania.API.Implementation.Entities
{
    using System;
    using Interfaces;
    using Oblania.Types;
    using Newtonsoft.Json;

    [JsonObject]
    public class EventEntity : BaseEntity
    {
        [JsonIgnore]
        protected override Type[] Types
        {
            get { return new[] { typeof(CalendarEvent), typeof(TimerEvent) }; }
        }

        public bool Enabled { get; set; }

        public string Name { get; set; }

        public bool Active { get; set; }

        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }

        public oblania_event_repeatmode RepeatMode { get; set; }

        public oblania_event_starttimemode StartTimeMode { get; set; }
        public DateTime NormalStartTime { get; set; }
        public oblania_event_astronomicaltimereference AstronomicalStartTimeReference { get; set; }
        public int AstronomicalStartTimeOffsetMinutes { get; set; }
        public double AstronomicalStartTimeZenith { get; set; }

        public oblania_event_starttimemode EndTimeMode { get; set; }
        public DateTime NormalEndTime { get; set; }
        public oblania_event_astronomicaltimereference AstronomicalEndTimeReference { get; set; }
        public int AstronomicalEndTimeOffsetMinutes { get; set; }
        public double AstronomicalEndTimeZenith { get; set; }

        public Guid InputFixtureId { get; set; }
        public Guid StartSceneId { get; set; }
        public Guid EndSceneId { get; set; }

        public int FadeTimeSeconds { get; set; }

        public int DurationSeconds { get; set; }
    }
}
