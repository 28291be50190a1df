/*
 * Maps Location to the locations table and eagerly loads every child collection with Cascade.All.
 * Saving or deleting a location therefore reaches its levels, rooms, networks, devices, groups,
 * scenes, curves and triggers, and loading one pulls in that whole graph. Several device
 * collections share location_id and are told apart only by SQL filters.
 */
using Oblania.Data.Entities;
using FluentNHibernate.Mapping;

namespace Oblania.Data.Mappings
{
    public class LocationMapping : ClassMap<Location>
    {
        public LocationMapping()
        {
            Table("locations");
            Not.LazyLoad();

            Id(x => x.Id).Column("id").GeneratedBy.Assigned();
            Map(x => x.CreatedAt).Column("created_at").Not.Nullable();
            Map(x => x.UpdatedAt).Column("updated_at").Not.Nullable();
            Map(x => x.Title).Column("title").Not.Nullable().Length(255);
            Map(x => x.Address).Column("address").Nullable().Length(255);
            Map(x => x.City).Column("city").Nullable().Length(50);
            Map(x => x.State).Column("state").Nullable().Length(50);
            Map(x => x.Country).Column("country").Nullable().Length(75);
            Map(x => x.TimeZone).Column("time_zone").Nullable().Length(75);
            Map(x => x.Lat).Column("lat").Nullable().Length(50);
            Map(x => x.Long).Column("long").Nullable().Length(50);
            Map(x => x.InstallationType).Column("installation_type").Nullable().Length(50);
            Map(x => x.PurchaseOrderNumber).Column("purchase_order_number").Nullable().Length(50);
            Map(x => x.IsActive).Column("is_active").Nullable().Length(4);
            Map(x => x.IsSecureInstallation).Column("is_secure_installation").Nullable().Length(4);
            // Default only sets the column default used when the schema is generated.
            Map(x => x.CreatedDSVersion).Column("version").Not.Nullable().Default("1.3").Length(10);
            Map(x => x.SyncStatus).Column("is_synced").Default("0");
            Map(x => x.LastConnected).Column("last_connected").Nullable().Length(50);

            HasMany(x => x.Levels).Not.LazyLoad().Cascade.All();
            HasMany(x => x.Rooms).Not.LazyLoad().Cascade.All();

            HasMany(x => x.Networks).Not.LazyLoad().Cascade.All();

            // Lamps, satellites, keypads and USBs all read location_id and are split by
            // device_type values 1 to 4. A row with any other device_type appears in none of these
            // collections.
            HasMany(x => x.Lamps).KeyColumn("location_id").Where("device_type = 1").Not.LazyLoad().Cascade.All();
            // Satellites and keypads load sorted by logical_address. Lamps and USBs have no
            // ordering.
            HasMany(x => x.Satellites).KeyColumn("location_id").Where("device_type = 2").OrderBy("logical_address").Not.LazyLoad().Cascade.All();

            // Groups holds only rows with group_type = 0, while MasterGroups reads the same key
            // column with no filter.
            HasMany(x => x.Groups).KeyColumn("location_id").Where("group_type = 0").Not.LazyLoad().Cascade.All();
            HasMany(x => x.MasterGroups).KeyColumn("location_id").Not.LazyLoad().Cascade.All();

            // Because this side is inverse, the scene side maintains the foreign key, and adding
            // to this collection alone does not link a scene.
            HasMany(x => x.Scenes).Inverse().Not.LazyLoad().Cascade.All();   // Legacy

            HasMany(x => x.Keypads).KeyColumn("location_id").Where("device_type = 3").OrderBy("logical_address").Not.LazyLoad().Cascade.All();

            HasMany(x => x.USBs).KeyColumn("location_id").Where("device_type = 4").Not.LazyLoad().Cascade.All();   // Legacy

            // Legacy, not a LazyLoad as it blocks DSKit -> DS upgrade otherwise
            HasMany(x => x.FirmwarePropagatorInfo).KeyColumn("location_id").Not.LazyLoad().Cascade.All();

            HasMany(x => x.DimmingCurves).Not.LazyLoad().Cascade.All();
            // Trigger entries load in created_at order.
            HasMany(x => x.TimeTriggerEntries).OrderBy("created_at").Not.LazyLoad().Cascade.All();
        }
    }
}
