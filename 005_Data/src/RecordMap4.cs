/*
 * Maps Network2 to a table where the application supplies each Id, the timestamps and Code are
 * required, and Project is an optional many-to-one link.
 */
using System;
using FluentNHibernate.Mapping;

public class RecordMap4 : ClassMap<Network2>
{
    public RecordMap4()
    {
        Table(StringTable.Get(14224));
        
        // Assigned means the Id must be set before saving, because NHibernate does not generate
        // it.
        Id(_ => _.Id)
            .Column(StringTable.Get(14362))
            .GeneratedBy.Assigned();

        Map(_ => _.Created)
            .Column(StringTable.Get(8324))
            .Not.Nullable();
        Map(_ => _.Updated)
            .Column(StringTable.Get(8371))
            .Not.Nullable();
        Map(_ => _.Code)
            .Column(StringTable.Get(621))
            .Not.Nullable()
            .Length(8);
        Map(_ => _.Address)
            .Column(StringTable.Get(89))
            .Nullable()
            .Length(20);
        // Key is converted between property and column through StringUserType and stored in at
        // most 65 characters.
        Map(_ => _.Key)
            .Column(StringTable.Get(72))
            .CustomType<StringUserType>()
            .Nullable()
            .Length(65);
        Map(_ => _.Name)
            .Column(StringTable.Get(14356))
            .Nullable()
            .Length(100);
        Map(_ => _.PrimaryText)
            .Column(StringTable.Get(68))
            .Nullable()
            .Length(65);
        Map(_ => _.SecondaryText)
            .Column(StringTable.Get(113))
            .Nullable()
            .Length(65);
        // Option must not be null, and its column default is read from StringTable.
        Map(_ => _.Option)
            .Column(StringTable.Get(97))
            .Not.Nullable()
            .Default(StringTable.Get(9621));
        // Saving or deleting the referenced Project is left to the caller, and this explicit
        // column name replaces the one the foreign key convention would build.
        References(_ => _.Project)
            .Column(StringTable.Get(14462))
            .Nullable()
            .Cascade.None();
    }
}
