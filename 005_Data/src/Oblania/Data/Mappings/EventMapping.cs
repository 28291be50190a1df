using System;
using Oblania.Data.Entities;

namespace Oblania.Data.Mappings
{
    /// <summary>
    /// Provide the mappings between our Persistent Entities and the underlying Database Storage Layer
    /// </summary>
    public class EventMapping : FluentNHibernate.Mapping.ClassMap<Event>
    {
        /// <summary>
        /// LocationId is stored as a plain value, so events keep no navigable Location and no
        /// cascade reaches them.
        /// </summary>
        public EventMapping()
        {
            Table("events");
            //Set to Non-Lazy loading, so parent objects won't need to re-query the DB.
            Not.LazyLoad();

            // Set the Table Column Name and Generation Strategy
            Id(x => x.Id).Column("id").GeneratedBy.Assigned();

            Map(x => x.CreatedAt).Column("created_at").Not.Nullable();
            Map(x => x.UpdatedAt).Column("updated_at").Not.Nullable();
            Map(x => x.EventType).Column("event_type").Not.Nullable();
            // StringClob with nvarchar(max) lets EventData exceed the default string length
            // without being truncated.
            Map(x => x.EventData).Column("event_data").CustomType("StringClob").CustomSqlType("nvarchar(max)").Nullable();
            Map(x => x.LocationId).Column("location_id").Nullable();

        }
    }
}
