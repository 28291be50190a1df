/*
 * Maps light content items to the contents table, including colour, white spectrum and intensity
 * fields. Each item is tied to categories and installation types through two join tables, and all
 * of it loads eagerly.
 */
using Oblania.Data.Entities;
using FluentNHibernate.Mapping;

namespace Oblania.Data.Mappings
{
    public class LightContentMapping : ClassMap<LightContent>
    {
        public LightContentMapping()
        {
            Table("contents");
            Not.LazyLoad();

            // With the Assigned generator the caller must set Id before saving.
            Id(x => x.Id).Column("id").GeneratedBy.Assigned();
            Map(x => x.CreatedAt).Column("created_at").Not.Nullable();
            Map(x => x.UpdatedAt).Column("updated_at").Not.Nullable();
            Map(x => x.Title).Column("title").Nullable().Length(255);
            Map(x => x.ContentType).Column("content_type").Nullable().Length(5);
            Map(x => x.Content).Column("content").Nullable().Length(500);
            Map(x => x.ShortDescription).Column("short_description").Nullable().Length(200);
            Map(x => x.Description).Column("description").Nullable().Length(1000);
            Map(x => x.DisplayOrder).Column("display_order").Nullable().Length(4);
            Map(x => x.CCT).Column("cct").Nullable().Length(4);
            Map(x => x.WhiteSpectrum).Column("white_spectrum").Nullable().Length(10);
            Map(x => x.XValue).Column("x_value").Nullable().Length(10);
            Map(x => x.YValue).Column("y_value").Nullable().Length(10);
            Map(x => x.Intensity).Column("intensity").Nullable().Length(10);
            Map(x => x.IsPublic).Column("is_public").Nullable().Length(4);
            Map(x => x.IsActive).Column("is_active").Nullable().Length(4);
            // Because this side is inverse, a link added only to this collection is not written to
            // contents_content_categories; the category's collection must hold it too. Cascade.All
            // still saves and deletes the categories along with the content.
            HasManyToMany(x => x.LightContentCategories).Table("contents_content_categories").Inverse().ParentKeyColumn("content_id").ChildKeyColumn("contentcategory_id").Not.LazyLoad().Cascade.All();

            // No cascade is set, so installation types must already be persisted before they are
            // linked. The join table's key column names come from Fluent NHibernate's defaults.
            HasManyToMany(x => x.InstallationTypes).Table("contents_installation_types").Not.LazyLoad();
        }
    }
}
