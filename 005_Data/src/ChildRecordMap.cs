/*
 * Maps LightState onto the Request table with eager loading and caller-assigned ids, sets column
 * names, nullability, lengths and defaults, and declares five many-to-one references with
 * different cascade rules.
 */
using FluentNHibernate.Mapping;

public class ChildRecordMap : ClassMap<LightState>
{
    public ChildRecordMap()
    {
        Table("Request");
        Not.LazyLoad();
        // With Assigned, NHibernate generates no key, so Id must be set before the entity is
        // saved.
        Id(x => x.Id).Column("id").GeneratedBy.Assigned();
        Map(x => x.Device).Column("device").Not.Nullable();
        Map(x => x.BuyerDevice).Column("buyerDevice").Not.Nullable();
        Map(x => x.Route).Column("route").Nullable().Length(4).Default("none");
        Map(x => x.RequestType).Column("requestType").Nullable().Length(40);
        Map(x => x.Sender).Column("sender").Nullable().Length(40);
        Map(x => x.Created).Column("created").Nullable().Length(6);
        Map(x => x.Completed).Column("completed").Nullable().Length(6);
        Map(x => x.State).Column("state").Not.Nullable().Default("new");
        // Merge cascades only merges, All also cascades saves and deletes, and None leaves the
        // referenced row alone.
        References(x => x.ContentTarget).Column("dataMessage").Nullable().Cascade.Merge();
        References(x => x.Scene).Column("confirmation").Nullable().Cascade.None();
        References(x => x.LampState).Column("response").Nullable().Cascade.All();
        References(x => x.LightSetting).Column("log").Nullable().Cascade.Merge();
        References(x => x.DimmerOutput).Column("buyer").Nullable().Cascade.All();
    }
}
