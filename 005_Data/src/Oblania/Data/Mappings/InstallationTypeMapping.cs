using FluentNHibernate.Mapping;
using Oblania.Data.Entities;
using System;


namespace Oblania.Data.Mappings
{
    public class InstallationTypeMapping : ClassMap<InstallationType>
    {
        
        public InstallationTypeMapping()
        {
            Table("installation_type");
            //Set to Non-Lazy loading, so parent objects won't need to re-query the DB.
            Not.LazyLoad();

            // Set the Table Column Name and Generation Strategy
            Id(x => x.Id).Column("id").Column("id").GeneratedBy.Assigned();
            // Column("id") appears twice on the Id above. The effect is still a single "id"
            // column.
            Map(x => x.CreatedAt).Column("created_at").Not.Nullable();
            Map(x => x.UpdatedAt).Column("updated_at").Not.Nullable();
            Map(x => x.Title).Column("title").Not.Nullable().Length(255);
            Map(x => x.Icon).Column("icon").Nullable().Length(255);

            // Many-to-Many mapping using manually-managed join table
            // http://fluentnhibernate.org/documentation/Mappings#hasmanytomany
            HasManyToMany(x => x.LightContent).Not.LazyLoad().Cascade.SaveUpdate().Table("contents_installation_types").Inverse();

        }
    }
}
