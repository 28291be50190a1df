using System;
using Oblania.Data.Entities;

namespace Oblania.Data.Mappings
{
    /// <summary>
    /// Provide the mappings between our Persistent Entities and the underlying Database Storage Layer
    /// </summary>
    public class MasterGroupMapping : FluentNHibernate.Mapping.ClassMap<MasterGroup>
    {
        /// <summary>
        /// The Groups join table is written from this side, because Inverse is not set.
        /// Cascade.None means the groups themselves must already exist.
        /// </summary>
        public MasterGroupMapping()
        {
            Table("mastergroups");
            //Set to Non-Lazy loading, so parent objects won't need to re-query the DB.
            Not.LazyLoad();

            // Set the Table Column Name and Generation Strategy
            Id(x => x.Id).Column("id").GeneratedBy.Assigned();

            Map(x => x.CreatedAt).Column("created_at").Not.Nullable();
            Map(x => x.UpdatedAt).Column("updated_at").Not.Nullable();
            // LogicalAddress is optional and limited to 20 characters in a generated schema.
            Map(x => x.LogicalAddress).Column("logical_address").Nullable().Length(20);

            // Using References() as suggested for Many-to-One mappings in the documentation
            // http://fluentnhibernate.org/documentation/Mappings#_Toc275248422
            References(x => x.Location).Column("location_id").Nullable().Cascade.None();

            // Many-to-Many mapping using manually-managed join table
            // http://fluentnhibernate.org/documentation/Mappings#hasmanytomany
            HasManyToMany(x => x.Groups).Not.LazyLoad().Cascade.None().Table("groups_mastergroups").ParentKeyColumn("mastergroup_id").ChildKeyColumn("group_id");
        }
    }
}
