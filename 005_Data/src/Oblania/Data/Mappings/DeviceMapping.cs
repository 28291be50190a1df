/*
 * Maps Device onto the devices table for FluentNHibernate, which reads these calls when the
 * session factory is built. Network, room and level are nullable foreign keys fetched eagerly. The
 * location reference sets neither nullability nor fetching and cascades nothing, so saving a
 * device never saves its location.
 */
using System.Diagnostics.CodeAnalysis;
using FluentNHibernate.Mapping;
using Oblania.Data.Entities;

namespace Oblania.Data.Mappings
{
    [ExcludeFromCodeCoverage]
    public class DeviceMapping : ClassMap<Device>
    {
        #region Constructors...

        public DeviceMapping()
        {
            Table("devices");

            /* Disable lazy loading.
             * Disabled because of lazy loading problems.
             */
            Not.LazyLoad();

            // device_id comes from Id as the application sets it; NHibernate generates no value,
            // so Id must be filled before saving.
            Id(x => x.Id).Column("device_id").GeneratedBy.Assigned();

            Map(x => x.DeviceType)
                .Column("device_type")
                .Not.Nullable()
                .Length(4);

            Map(x => x.CreatedAt)
                .Column("created_at")
                .Not.Nullable();

            Map(x => x.UpdatedAt)
                .Column("updated_at")
                .Not.Nullable();

            // Name is stored in the nickname column, so raw SQL must say nickname while NHibernate
            // queries say Name.
            Map(x => x.Name)
                .Column("nickname")
                .Nullable()
                .Length(100);

            Map(x => x.LogicalAddress)
                .Column("logical_address")
                .Nullable()
                .Length(36);

            Map(x => x.LongAddress)
                .Column("long_address")
                .Nullable()
                .Length(36);

            // Length sets the column size NHibernate uses when it generates the schema.
            Map(x => x.Position_X)
               .Column("position_x")
               .Nullable()
               .Length(15);

            Map(x => x.Position_Y)
               .Column("position_y")
               .Nullable()
               .Length(15);

            Map(x => x.RotationAngle)
                .Column("rotation_angle")
                .Nullable()
                .Length(15);

            // Default only enters generated DDL; NHibernate's own inserts still write the
            // property's value, so the 0 covers rows inserted without this column.
            Map(x => x.DisplayOrder)
                .Column("display_order")
                .Nullable()
                .Length(5)
                .Default("0");

            // Like display_order, the default of 1 applies only to rows written without
            // is_provisioned, and the column stays not-null.
            Map(x => x.IsProvisioned)
                .Column("is_provisioned")
                .Default("1")
                .Not.Nullable();

            Map(x => x.EmberVersion)
                .Column("ember_version")
                .Nullable()
                .Length(23);

            Map(x => x.SerialNumber)
                .Column("serial_number")
                .Nullable()
                .Length(15);

            Map(x => x.ComHwVersion)
                .Column("com_hw_version")
                .Nullable()
                .Length(15);
            
            /* Many to one FK relationship with 'Network'.
             */
            References(x => x.Network)
                .Column("network_id")
                .Nullable()
                .Not.LazyLoad();

            /* Many to one FK relationship with 'Room'.
             */
            References(x => x.Room)
                .Column("room_id")
                .Nullable()
                .Not.LazyLoad();

            /* Many to one FK relationship with 'Location'.
             */
            References(x => x.Location)
                .Column("location_id")
                .Cascade.None();

            /* Many-to-one FK relationship with 'Level'.
             */
            References(x => x.Level).
                Nullable()
                .Column("level_id")
                .Not.LazyLoad();



        }

        #endregion
    }
}
