using System;
using System.Linq;
using Oblania.Data.Entities;

namespace Oblania.Data.Mappings
{
    /// <summary>
    /// Provide the mappings between our Persistent Entities and the underlying Database Storage Layer
    /// </summary>
    public class TimeTriggerEntryMapping : FluentNHibernate.Mapping.ClassMap<TimeTriggerEntry>
    {
        /// <summary>
        /// This entity owns its LegacyTimeTriggers through Cascade.All, so deleting an entry also
        /// deletes its time triggers.
        /// </summary>
        public TimeTriggerEntryMapping()
        {
            Table("time_trigger_entries");
            //Set to Non-Lazy loading, so parent objects won't need to re-query the DB.
            Not.LazyLoad();

            // Set the Table Column Name and Generation Strategy
            Id(x => x.Id).Column("id").GeneratedBy.Assigned();

            Map(x => x.CreatedAt).Column("created_at").Not.Nullable();
            Map(x => x.UpdatedAt).Column("updated_at").Not.Nullable();
            // Name maps to "nickname" and is required here, unlike ContentTarget, where the same
            // column is nullable.
            Map(x => x.Name).Column("nickname").Not.Nullable().Length(50);
            Map(x => x.RunTime).Column("run_time").Nullable().Length(20);
            // StartDate and EndDate are non-nullable, so an open-ended schedule still needs
            // concrete dates. The dialect maps DateTime to DateTime2.
            Map(x => x.StartDate).Column("start_date").Not.Nullable();
            Map(x => x.EndDate).Column("end_date").Not.Nullable();
            Map(x => x.Monthly).Column("monthly").Nullable().Length(100);
            Map(x => x.TimeTriggerEntryType).Column("timetriggerentry_type").Nullable().Length(5);
            // These three settings are required columns. Any enum among them is stored through
            // EnumConvention.
            Map(x => x.TimeTriggerEnableMode).Column("enable_mode").Not.Nullable();
            Map(x => x.TimeTriggerGroupNumber).Column("group_number").Not.Nullable();
            Map(x => x.EnableMBOverride).Column("enable_mb_override").Not.Nullable();
            Map(x => x.OverrideId).Column("override_id").Nullable();

            // One-to-Many relationship TimeTrigger has many TimeTriggerEntry
            HasMany(x => x.LegacyTimeTriggers).Not.LazyLoad().Cascade.All();

            // Using References() as suggested for Many-to-One mappings in the documentation
            // http://fluentnhibernate.org/documentation/Mappings#_Toc275248422
            References(x => x.Location).Column("location_id").Nullable().Cascade.None();

        }
    }
}
