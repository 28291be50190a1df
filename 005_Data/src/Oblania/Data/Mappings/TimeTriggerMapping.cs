using FluentNHibernate.Mapping;
using Oblania.Data.Entities;
using System.Diagnostics.CodeAnalysis;

namespace Oblania.Data.Mappings
{
    /// <summary>
    /// Joined subclass of Trigger, stored in time_triggers.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class TimeTriggerMapping : SubclassMap<TimeTrigger>
    {
        #region Constructors...

        public TimeTriggerMapping()
        {
            Table("time_triggers");

            /* Disable lazy loading.
             *
             * Disabled because of lazy loading problems.
             */
            Not.LazyLoad();

            // All loop fields are nullable, so a trigger may use loop, manual or astronomical
            // timing alone.
            Map(x => x.LoopTime)
                .Column("loop_time")
                .Nullable();

            Map(x => x.LoopStart)
                .Column("loop_start")
                .Nullable();

            Map(x => x.LoopOffset)
                .Column("loop_offset")
                .Nullable();

            Map(x => x.LoopEnd)
                .Column("loop_end")
                .Nullable();

            Map(x => x.ManualTime)
                .Column("manual_time")
                .Nullable()
                .Length(25);

            Map(x => x.AstronomicalSetting)
                .Column("astronomical_setting")
                .Nullable()
                .Length(4);

            Map(x => x.AstronomicalOffset)
                .Column("astronomical_offset")
                .Nullable()
                .Length(25);

            Map(x => x.TimeTriggerType)
                .Column("time_trigger_type")
                .Nullable()
                .Length(4);

            /* Many-to-one FK relationship with 'Collection<Device>'.
             */
            References(x => x.SourceDevice)
                .Column("device_id")                
                .Cascade.None();

            /* Many-to-one FK relationship with 'Collection<Scene>'.
             */
            References(x => x.Scene)
                 .Column("scene_id")
                 .Nullable().Cascade.None();

            /* Many-to-one FK relationship with 'TimeTriggerEntry'.
             *
             * NOTE: This mapping "may" have to be changed to an inverse one-to-many mapping,
             *       which might change the Cascade properties.
             */
            References(x => x.TimeTriggerEntry)
                .Column("timetriggerentry_id")
                .Not.Nullable().Cascade.None();
        }

        #endregion
    }
}
