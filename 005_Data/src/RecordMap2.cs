/*
 * Maps the LightSetting entity onto the queued_item table for FluentNHibernate, with eagerly
 * loaded rows, required hash and add result columns, optional length-capped metadata columns, and
 * two join-table collections for queues and updates.
 */
using FluentNHibernate.Mapping;

public class RecordMap2 : ClassMap<LightSetting>
{
    public RecordMap2()
    {
        Table("queued_item");
        Not.LazyLoad();

        // Assigned ids mean the caller must set Id before saving, because NHibernate will not
        // generate one.
        Id(x => x.Id).Column("id").GeneratedBy.Assigned();
        Map(x => x.Hash).Column("hash").Not.Nullable();
        Map(x => x.AddResult).Column("add_result").Not.Nullable();

        #region Metadata

        Map(x => x.GroupInfo).Column("data_id").Nullable().Length(255);
        Map(x => x.MPAA).Column("mpaa").Nullable().Length(5);
        Map(x => x.Description).Column("description").Nullable().Length(500);
        Map(x => x.OverallPercentage).Column("overall_percentage").Nullable().Length(200);
        Map(x => x.Details).Column("details").Nullable().Length(1000);

        Map(x => x.Season).Column("season").Nullable().Length(4);
        Map(x => x.Episode).Column("episode").Nullable().Length(4);
        Map(x => x.Part).Column("part").Nullable().Length(10);
        Map(x => x.PartName).Column("part_name").Nullable().Length(10);
        Map(x => x.Disc).Column("disk").Nullable().Length(10);
        Map(x => x.Edition).Column("edition").Nullable().Length(10);
        Map(x => x.Arc).Column("arc").Nullable().Length(4);
        Map(x => x.Year).Column("year").Nullable().Length(4);

        #endregion

        // Because of Inverse, the queue side owns the queued_item_queue rows, so adding a queue
        // only here is not persisted; Cascade.All still passes saves and deletes on to the queues.
        HasManyToMany(x => x.Queues)
            .Cascade.All()
            .Table("queued_item_queue")
            .Not.LazyLoad()
            .Inverse()
            .ParentKeyColumn("queued_item_id")
            .ChildKeyColumn("queue_id");

        // With no Inverse, this side writes the queued_item_update rows, under default key column
        // names; with no cascade, updates must be saved separately.
        HasManyToMany(x => x.Updates)
            .Table("queued_item_update")
            .Not.LazyLoad();
    }
}
