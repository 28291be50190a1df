/*
 * Maps Room onto the rooms table with ids assigned in code. Not.LazyLoad means rooms are loaded as
 * real Room objects rather than lazy proxies. The name and x/y positions are nullable, Location is
 * a nullable reference that cascades nothing, and Level is stored in the level_id column.
 */
using System;
using FluentNHibernate.Mapping;
using Oblania.Data.Entities;

namespace Oblania.Data.Mappings
{
    public class RoomMapping : ClassMap<Room>
    {
        public RoomMapping()
        {
            Table("rooms");
            Not.LazyLoad();
            Id(x => x.Id).Column("id").GeneratedBy.Assigned();
            Map(x => x.CreatedAt).Column("created_at").Not.Nullable();
            Map(x => x.UpdatedAt).Column("updated_at").Not.Nullable();
            Map(x => x.Name).Column("nickname").Nullable().Length(100);
            Map(x => x.Position_X).Column("position_x").Nullable().Length(15);
            Map(x => x.Position_Y).Column("position_y").Nullable().Length(15);
            References(x=>x.Location).Column("location_id").Nullable().Cascade.None();
            References(x => x.Level).Column("level_id"); // no cascade here because we only want to soft delete the level.
        }
    }
}
