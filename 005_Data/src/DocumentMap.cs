/*
 * Maps DeviceEvent eagerly with an assigned Id, required timestamps and event type, and an
 * optional payload.
 */
using System;
using FluentNHibernate.Mapping;
using FluentNHibernate.Mapping.Providers;
using NHibernate;
using NHibernate.UserTypes;

public class DocumentMap : ClassMap<DeviceEvent>
{
    public DocumentMap()
    {
        Table(StringTable.Get(13533));
        Not.LazyLoad();

        Id(x => x.Id).Column(StringTable.Get(14362)).GeneratedBy.Assigned();
        Map(x => x.Created).Column(StringTable.Get(8324)).Not.Nullable();
        Map(x => x.Modified).Column(StringTable.Get(8371)).Not.Nullable();
        Map(x => x.EventType).Column(StringTable.Get(1995)).Not.Nullable();
        // Payload is read and written through a custom NHibernate type with its own SQL column
        // type, both named by StringTable entries.
        Map(x => x.Payload).Column(StringTable.Get(1990))
            .CustomType(StringTable.Get(2045)).CustomSqlType(StringTable.Get(2024)).Nullable();
        // ProjectId is a plain nullable value using the same column name as the Project reference
        // in TimeTriggerEntry's mapping.
        Map(x => x.ProjectId).Column(StringTable.Get(14462)).Nullable();
    }
}
