/*
 * Maps Lamp as a subclass whose own columns live in the lamps table. It eagerly loads emitters and
 * logs, which cascade with the lamp, and references a satellite.
 */
using Oblania.Data.Entities;
using FluentNHibernate.Mapping;

namespace Oblania.Data.Mappings
{
    public class LampMapping : SubclassMap<Lamp>
    {
        public LampMapping()
        {
            Table("lamps");
            Not.LazyLoad();

            Map(x => x.Channel).Column("channel").Nullable().Length(8);
            Map(x => x.LampType).Column("lamp_type").Not.Nullable().Length(4);
            Map(x => x.ChipFirmwareVersion).Column("chip_version").Nullable().Length(15);
            Map(x => x.EmergencyLamp).Column("emergency_lamp").Default("0");

            HasMany(x => x.LegacyEmitters).KeyColumn("lamp_id").Not.LazyLoad().Cascade.All();               // Legacy

            // Cascade.None means saving or deleting a lamp leaves its satellite untouched.
            References(x => x.Satellite).Column("satellite_id").Nullable().Cascade.None();

            HasMany(x => x.Logs).KeyColumn("lamp_id").Not.LazyLoad().Cascade.All();
        }
    }
}
