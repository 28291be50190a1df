/*
 * Maps DmxOutFixture as an NHibernate subclass onto the dmx_out_fixtures table, with non-null
 * profile, slot and channel columns that default to 0.
 */
using FluentNHibernate.Mapping;
using Oblania.Data.Entities;

namespace Oblania.Data.Mappings
{
    public class DMXOutFixtureMapping : SubclassMap<DmxOutFixture>
    {
        public DMXOutFixtureMapping()
        {
            Table("dmx_out_fixtures");

            Not.LazyLoad();

            Map(x => x.Profile).Column("profile").Not.Nullable().Default("0");

            Map(x => x.DMXSlot).Column("dmx_slot").Not.Nullable().Default("0");

            Map(x => x.OblaniaChannel).Column("oblania_channel").Not.Nullable().Default("0");
            
            // Nothing cascades, so the referenced Satellite must be saved on its own.
            References(x => x.Satellite).Column("satellite_id").Cascade.None();
        }
    }
}
