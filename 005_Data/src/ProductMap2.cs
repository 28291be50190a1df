/*
 * Maps TimeTriggerEntry eagerly. Its Id is assigned by code, and its timestamps, name, order,
 * kind, flags and version are required. Its texts are optional with length caps, and its last-run
 * value is optional too.
 */
using System;
using System.Linq;
using FluentNHibernate.Mapping;
using FluentNHibernate.Mapping.Providers;
using NHibernate;
using NHibernate.UserTypes;

public class ProductMap2 : ClassMap<TimeTriggerEntry>
{
    public ProductMap2()
    {
        Table(StringTable.Get(1630));
        Not.LazyLoad();

        Id(x => x.Id).Column(StringTable.Get(14362)).GeneratedBy.Assigned();
        Map(x => x.Created).Column(StringTable.Get(8324)).Not.Nullable();
        Map(x => x.Modified).Column(StringTable.Get(8371)).Not.Nullable();
        Map(x => x.Name).Column(StringTable.Get(14356)).Not.Nullable().Length(50);
        Map(x => x.ShortName).Column(StringTable.Get(1603)).Nullable().Length(20);
        Map(x => x.Order).Column(StringTable.Get(1656)).Not.Nullable();
        Map(x => x.Kind).Column(StringTable.Get(1655)).Not.Nullable();
        Map(x => x.Description).Column(StringTable.Get(1644)).Nullable().Length(100);
        Map(x => x.Suffix).Column(StringTable.Get(1636)).Nullable().Length(5);
        Map(x => x.Enabled).Column(StringTable.Get(1550)).Not.Nullable();
        Map(x => x.IsDefault).Column(StringTable.Get(1594)).Not.Nullable();
        // Version is mapped as an ordinary column with Map, so NHibernate does not use it for
        // optimistic locking.
        Map(x => x.Version).Column(StringTable.Get(1591)).Not.Nullable();
        Map(x => x.LastRun).Column(StringTable.Get(2010)).Nullable();
        // Project is a nullable many-to-one on the project id column. Cascade.None means saving or
        // deleting an entry never touches its Project.
        References(x => x.Project).Column(StringTable.Get(14462)).Nullable().Cascade.None();

        // Triggers load along with the entry and cascade all operations. No key column is named,
        // so Fluent's default key column name applies.
        HasMany(x => x.Triggers).Not.LazyLoad().Cascade.All();
    }
}
