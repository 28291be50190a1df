/*
 * Maps Scene onto the User table with eager loading and assigned ids, an eager LightStates
 * collection and a Project reference.
 */
using FluentNHibernate.Mapping;

public class ParentRecordMap : ClassMap<Scene>
{
    public ParentRecordMap()
    {
        Table("User");
        Not.LazyLoad();
        Id(x => x.Id).Column("id").GeneratedBy.Assigned();
        Map(x => x.Device).Column("device").Not.Nullable();
        Map(x => x.BuyerDevice).Column("buyerDevice").Not.Nullable();
        Map(x => x.Firstname).Column("firstName").Not.Nullable().Length(25);
        Map(x => x.Name).Column("name").Nullable().Length(50);
        // AllDeleteOrphan saves and deletes LightStates along with the parent and also deletes any
        // LightState removed from the collection.
        HasMany(x => x.LightStates).Not.LazyLoad().Cascade.AllDeleteOrphan();
        References(x => x.Project).Column("role").Nullable().Cascade.None();
    }
}
