using System;
using Oblania.Data.Entities;

namespace Oblania.Data.Mappings
{
    /// <summary>
    /// Provide the mappings between our Persistent Entities and the underlying Database Storage Layer
    /// </summary>
    public class ContentTargetMapping : FluentNHibernate.Mapping.ClassMap<ContentTarget>
    {
        /// <summary>
        /// Location is optional here, and with Cascade.None saving a ContentTarget never saves or
        /// deletes its Location.
        /// </summary>
        public ContentTargetMapping()
        {
            Table("content_targets");
            //Set to Non-Lazy loading, so parent objects won't need to re-query the DB.
            Not.LazyLoad();

            // Set the Table Column Name and Generation Strategy
            Id(x => x.Id).Column("id").GeneratedBy.Assigned();

            Map(x => x.GroupType).Column("group_type").Length(4);
            // The Name property is stored in the "nickname" column, so queries written in SQL must
            // use that column name.
            Map(x => x.Name).Column("nickname").Nullable().Length(50);
            Map(x => x.CreatedAt).Column("created_at").Not.Nullable();
            Map(x => x.UpdatedAt).Column("updated_at").Not.Nullable();

            // Using References() as suggested for Many-to-One mappings in the documentation
            // http://fluentnhibernate.org/documentation/Mappings#_Toc275248422
            References(x => x.Location).Column("location_id").Nullable().Cascade.None();

        }
    }
}
