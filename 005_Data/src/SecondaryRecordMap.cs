/*
 * Maps Room eagerly to a table with application-assigned Ids, required timestamps, two short
 * optional values and links to Project and Level.
 */
using System;
using FluentNHibernate.Mapping;

public class SecondaryRecordMap : ClassMap<Room>
{
    public SecondaryRecordMap()
    {
        Table(StringTable.Get(14208));
        Not.LazyLoad();

        Id(_ => _.Id)
            .Column(StringTable.Get(14362))
            .GeneratedBy.Assigned();

        Map(_ => _.Created)
            .Column(StringTable.Get(8324))
            .Not.Nullable();
        Map(_ => _.Updated)
            .Column(StringTable.Get(8371))
            .Not.Nullable();
        Map(_ => _.Name)
            .Column(StringTable.Get(14356))
            .Nullable()
            .Length(100);
        // FirstValue and SecondValue may be null and are capped at 15 characters.
        Map(_ => _.FirstValue)
            .Column(StringTable.Get(1135))
            .Nullable()
            .Length(15);
        Map(_ => _.SecondValue)
            .Column(StringTable.Get(1050))
            .Nullable()
            .Length(15);
        // The Project link is optional and never cascades saves or deletes.
        References(_ => _.Project)
            .Column(StringTable.Get(14462))
            .Nullable()
            .Cascade.None();
        // Only the column name is set for Level, so its nullability and cascading keep
        // NHibernate's defaults.
        References(_ => _.Level)
            .Column(StringTable.Get(1119));
    }
}
