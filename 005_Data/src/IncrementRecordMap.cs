/*
 * Maps ControllerInfo to a table, eagerly loaded, whose table and column names are all read from
 * StringTable.
 */
using System;
using FluentNHibernate.Mapping;

public class IncrementRecordMap : ClassMap<ControllerInfo>
{
    public IncrementRecordMap()
    {
        Table(StringTable.Get(14155));
        // Instances are loaded directly rather than through lazy proxies.
        Not.LazyLoad();

        // NHibernate assigns each new Id by counting up from the highest value already in the
        // table instead of asking the database.
        Id(_ => _.Id)
            .Column(StringTable.Get(14362))
            .GeneratedBy.Increment();

        Map(_ => _.Number)
            .Column(StringTable.Get(24));
        // Label and Description may be null and are capped at 100 characters.
        Map(_ => _.Label)
            .Column(StringTable.Get(22))
            .Nullable()
            .Length(100);
        Map(_ => _.Description)
            .Column(StringTable.Get(3))
            .Nullable()
            .Length(100);
        Map(_ => _.Kind)
            .Column(StringTable.Get(61));
        Map(_ => _.Name)
            .Column(StringTable.Get(15176))
            .Nullable();
        Map(_ => _.Address)
            .Column(StringTable.Get(34))
            .Nullable();
        // Enabled gets a column default that is read from StringTable.
        Map(_ => _.Enabled)
            .Column(StringTable.Get(36))
            .Default(StringTable.Get(9621));
        Map(_ => _.Version)
            .Column(StringTable.Get(467))
            .Nullable()
            .Length(100);
    }
}
