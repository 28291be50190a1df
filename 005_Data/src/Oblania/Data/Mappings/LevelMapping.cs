/*
 * Maps Level to the levels table with eager loading. Each level links to at most one Location
 * through location_id.
 */
using Oblania.Data.Entities;
using FluentNHibernate.Mapping;

namespace Oblania.Data.Mappings
{
    using Level = Oblania.Data.Entities.Level;

    public class LevelMapping : ClassMap<Level>
    {
        public LevelMapping()
        {
            Table("levels");
            Not.LazyLoad();

            // With the Assigned generator NHibernate creates no key, so callers must set Id before
            // saving a new level.
            Id(x => x.Id).Column("id").GeneratedBy.Assigned();
            Map(x => x.CreatedAt).Column("created_at").Not.Nullable();
            Map(x => x.UpdatedAt).Column("updated_at").Not.Nullable();
            Map(x => x.LevelNumber).Column("level_number").Nullable().Length(5);
            Map(x => x.Name).Column("nickname").Not.Nullable().Length(255);
            Map(x => x.BackgroundImage).Column("background_image").Nullable();
            Map(x => x.Position_X).Column("position_x").Nullable().Length(15);
            Map(x => x.Position_Y).Column("position_y").Nullable().Length(15);
            Map(x => x.RotationAngle).Column("rotation_angle").Nullable().Length(15);

            // Cascade.None means persisting or deleting a level never saves or deletes its
            // location.
            References(x => x.Location).Column("location_id").Nullable().Cascade.None();
        }
    }
}
