/*
 * Maps content categories to content_categories and links them many-to-many to light contents
 * through the contents_content_categories join table.
 */
using Oblania.Data.Entities;
using FluentNHibernate.Mapping;

namespace Oblania.Data.Mappings
{
    public class LightContentCategoryMapping : ClassMap<LightContentCategory>
    {
        public LightContentCategoryMapping()
        {
            Table("content_categories");
            Not.LazyLoad();

            Id(x => x.Id).Column("id").GeneratedBy.Assigned();
            Map(x => x.CreatedAt).Column("created_at").Not.Nullable();
            Map(x => x.UpdatedAt).Column("updated_at").Not.Nullable();
            Map(x => x.Title).Column("title").Nullable().Length(255);
            Map(x => x.DisplayOrder).Column("display_order").Nullable().Length(4);
            Map(x => x.Description).Column("description").Nullable().Length(500);
            Map(x => x.IsPublic).Column("is_public").Nullable().Length(4);
            // This side is not inverse, so NHibernate writes the join rows from the category's
            // collection. The LightContent mapping marks its side inverse with the two key columns
            // swapped. Cascade.All carries saves and deletes on to the linked contents.
            HasManyToMany(x => x.LightContent).Table("contents_content_categories").ParentKeyColumn("contentcategory_id").ChildKeyColumn("content_id").Not.LazyLoad().Cascade.All();
        }
    }
}
