/*
 * Maps AnalogIoConfiguration as a subclass stored in the AnalogIOConfiguration table, loaded
 * eagerly together with its triggers and groups. Scalar settings map to snake_case columns, and
 * AnalogProfile uses its default column name.
 */
using FluentNHibernate.Mapping;

namespace Oblania.Data.Mappings
{
    internal class AnalogIoConfigurationMapping : SubclassMap<Entities.AnalogIoConfiguration>
    {
        public AnalogIoConfigurationMapping()
        {
            Table("AnalogIOConfiguration");
            Not.LazyLoad();

            Map(x => x.IoDirection).Column("io_direction");
            Map(x => x.AIOHardwareConfiguration).Column("aio_hardware_configuration");
            Map(x => x.AnalogProfile);
            Map(x => x.FirstPortNumber).Column("first_port_number");
            Map(x => x.NumberOfPorts).Column("number_of_ports");
            Map(x => x.WaitTimeSec).Column("wait_time_sec");
            Map(x => x.SinkOrSourceMode).Column("sink_or_source_mode");
            Map(x => x.OpenOrClosedMode).Column("open_or_closed_mode");
            Map(x => x.FootCandles).Column("foot_candles");

            // With Cascade.None, saving a configuration does not save or delete its satellite.
            References(x => x.Satellite).Column("satellite_id").Cascade.None();

            // Triggers are cascaded fully from the configuration. Groups are linked through the
            // configurations_groups join table, without cascade.
            HasMany(x => x.LegacyTriggers)
                .Not.LazyLoad()
                .Cascade.All();
            HasManyToMany(x => x.LegacyGroups)
                .Table("configurations_groups")
                .Not.LazyLoad()
                .ParentKeyColumn("configuration_id")
                .ChildKeyColumn("group_id")
                .Cascade.None();
        }
    }
}
