/*
 * Maps LampLog onto the lamp_log table, one row per log entry with an application-assigned id,
 * timestamps and nullable reading and counter columns. The lamp reference is fetched eagerly. The
 * location reference is lazy and may return a proxy, so reading Location after the session closes
 * can fail. Neither reference cascades, so saving a log never saves its lamp or location.
 */
using FluentNHibernate.Mapping;
using Oblania.Data.Entities;
using System.Diagnostics.CodeAnalysis;

namespace Oblania.Data.Mappings
{
    [ExcludeFromCodeCoverage]
    public class LampLogMapping : ClassMap<LampLog>
    {
        #region Constructors...

        public LampLogMapping()
        {
            Table("lamp_log");

            /* Disable lazy loading.
             *
             * Disabled because of lazy loading problems.
             */
            Not.LazyLoad();

            // The id column takes Id exactly as the application sets it; NHibernate generates
            // nothing.
            Id(x => x.Id).Column("id").GeneratedBy.Assigned();

            Map(x => x.CreatedAt)
                .Column("created_at")
                .Not.Nullable();

            Map(x => x.UpdatedAt)
                .Column("updated_at")
                .Not.Nullable();

            // Every reading column from here on is nullable with length 32, so a log row may carry
            // any subset of values.
            Map(x => x.Intensity)
                .Column("intensity")
                .Nullable()
                .Length(32);

            Map(x => x.WhiteLevel)
                .Column("white_level")
                .Nullable()
                .Length(32);

            Map(x => x.IsOn)
                .Column("is_on")
                .Nullable()
                .Length(32);

            Map(x => x.Vb)
                .Column("vb")
                .Nullable()
                .Length(32);

            Map(x => x.Idac)
                .Column("idac")
                .Nullable()
                .Length(32);

            Map(x => x.Gdac)
                .Column("gdac")
                .Nullable()
                .Length(32);

            Map(x => x.PllLock)
                .Column("pll_lock")
                .Nullable()
                .Length(32);

            Map(x => x.Ptat)
                .Column("ptat")
                .Nullable()
                .Length(32);

            // Cumulative totals and counts are stored as given; the mapping does not check that
            // they only grow.
            Map(x => x.CumulativeOnTime)
                .Column("cumulative_on_time")
                .Nullable()
                .Length(32);

            Map(x => x.CumulativeWattHours)
                .Column("cumulative_watt_hours")
                .Nullable()
                .Length(32);

            Map(x => x.PowerCycleCount)
                .Column("power_cycle_count")
                .Nullable()
                .Length(32);

            /* Many to one FK relationship with 'Lamp'.
             */
            References(x => x.Lamp)
                .Column("lamp_id")
                .Not.LazyLoad()
                .Cascade.None();

            /* Many to one FK relationship with 'Location'.
             */
            References(x => x.Location)
                .Column("location_id")
                .LazyLoad().Cascade.None();
        }

        #endregion
    }
}
