using System;
using Oblania.Data.Entities;

namespace Oblania.Data.Mappings
{
    /// <summary>
    /// Provide the mappings between our Persistent Entities and the underlying Database Storage Layer
    /// </summary>
    public class FirmwarePropagatorInfoMapping : FluentNHibernate.Mapping.ClassMap<FirmwarePropagatorInfo>
    {
        /// <summary>
        /// Maps firmware rollout state per propagator. The Id is assigned by the application.
        /// </summary>
        public FirmwarePropagatorInfoMapping()
        {
            Table("firmware_propagator_info");
            //Set to Non-Lazy loading, so parent objects won't need to re-query the DB.
            Not.LazyLoad();

            // Set the Table Column Name and Generation Strategy
            Id(x => x.Id).GeneratedBy.Assigned();

            // A length of 10 only matters if IsRunning is mapped as a string. For other types the
            // length is ignored.
            Map(x => x.IsRunning).Column("is_running").Length(10);
            Map(x => x.PropagatorMac).Column("propagator_mac").Length(50);
            Map(x => x.PropagatorLogical).Column("propagator_logical").Length(50);
            // The timestamps are non-nullable, so both must be set before the first save or the
            // insert fails.
            Map(x => x.CreatedAt).Column("created_at").Not.Nullable();
            Map(x => x.UpdatedAt).Column("updated_at").Not.Nullable();

            // Using References() as suggested for Many-to-One mappings in the documentation
            // http://fluentnhibernate.org/documentation/Mappings#_Toc275248422
            References(x => x.Location).Column("location_id").Nullable().Cascade.None();

        }
    }
}
