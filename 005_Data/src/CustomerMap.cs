/*
 * Maps Prompt eagerly, taking every table and column name from StringTable entries. Its Id is
 * assigned by code, its timestamps and Text are required, and Details is optional. Both text
 * columns are capped at 255 characters.
 */
using System;
using System.Linq;
using FluentNHibernate.Mapping;
using FluentNHibernate.Mapping.Providers;
using NHibernate;
using NHibernate.UserTypes;

public class CustomerMap : ClassMap<Prompt>
{
    public CustomerMap()
    {
        Table(StringTable.Get(13466));
        Not.LazyLoad();

        Id(x => x.Id).Column(StringTable.Get(14362)).Column(StringTable.Get(14362)).GeneratedBy.Assigned();

        Map(x => x.Created).Column(StringTable.Get(8324)).Not.Nullable();
        Map(x => x.Modified).Column(StringTable.Get(8371)).Not.Nullable();
        Map(x => x.Text).Column(StringTable.Get(1928)).Not.Nullable().Length(255);
        Map(x => x.Details).Column(StringTable.Get(1922)).Nullable().Length(255);

        // Inverse leaves the join table rows to the LightSettings side, while Cascade.All still
        // passes saves and deletes on to the linked settings.
        HasManyToMany(x => x.LightSettings).Not.LazyLoad().Inverse()
            .Cascade.All().Table(StringTable.Get(1927));
    }
}
