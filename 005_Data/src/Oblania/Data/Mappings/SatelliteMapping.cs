using FluentNHibernate.Mapping;
using Oblania.Data.Entities;
using System.Diagnostics.CodeAnalysis;

namespace Oblania.Data.Mappings
{
    /// <summary>
    /// Subclass mapping; satellite rows join the parent table's id.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class SatelliteMapping : SubclassMap<Satellite>
    {
        #region Constructors...

        public SatelliteMapping()
        {
            Table("satellites");

            /* Disable lazy loading.
             * Disabled because of lazy loading problems.
             */
            Not.LazyLoad();

            Map(x => x.ImxVersion)
               .Column("imx_version")
               .Nullable()
               .Length(23);

            Map(x => x.ControllerHwVersion)
                .Column("controller_hw_version")
                .Nullable()
                .Length(15);

            /* One-to-many from Lamp to Satellite.
             */
            HasMany(x => x.Lamps)
                .Not.LazyLoad()
                .Cascade.All();

            /* One-to-many from AnalogIoConfiguration to Satellite.
             */
            HasMany(x => x.LegacyAnalogIoConfigurations)
                .Not.LazyLoad()
                .Cascade.All();

            /* One-to-many relationship between 'MasterGroup' mapped by 'LegacyDmxInputMasterGroup'.
             */
            References(x => x.LegacyDmxInputMasterGroup)
                .Column("dmx_input_master_group_id")
                .Nullable()
                .Cascade.All();

            /* One-to-many relationship between 'MasterGroup' mapped by 'LegacyAnalogInputMasterGroup'.
             */
            References(x => x.LegacyAnalogInputMasterGroup)
                .Column("analog_input_master_group_id")
                .Nullable()
                .Cascade.All();

            /* One-to-many from DmxTrigger to Satellite.
             */
            HasMany(x => x.LegacyDmxTriggers)
                .Not.LazyLoad()
                .Cascade.All();
                
            /* One-to-many from DmxOutFixture to Satellite.
             */
            HasMany(x => x.LegacyDmxOutFixtures)
                .Not.LazyLoad()
                .Cascade.All();
        }

        #endregion
    }
}
