/*
 * Maps the LampStatus entity to a database table for NHibernate through Fluent NHibernate, taking
 * the table name and every column name from StringTable by index. Status rows load eagerly, carry
 * an application-assigned key, and reference a lamp that is fetched eagerly and a project that is
 * fetched lazily.
 */
using System;
using FluentNHibernate.Automapping;
using FluentNHibernate.Automapping.Alterations;

public class RecordDetailMap : FluentNHibernate.Mapping.ClassMap<LampStatus>
{
    public RecordDetailMap()
    {
        Table((StringTable.Get(14268)));
        Not.LazyLoad();
        // NHibernate generates no key here, so Id must be set before a status is saved.
        Id((x => x.Id)).Column((StringTable.Get(14362))).GeneratedBy.Assigned();
        Map((x => x.CreatedAt)).Column((StringTable.Get(8324))).Not.Nullable();
        Map((x => x.UpdatedAt)).Column((StringTable.Get(8371))).Not.Nullable();
        // Each value column allows null and has its length capped at 32.
        Map((x => x.State)).Column((StringTable.Get(14573))).Nullable().Length(32);
        Map((x => x.Level)).Column((StringTable.Get(655))).Nullable().Length(32);
        Map((x => x.Mode)).Column((StringTable.Get(1917))).Nullable().Length(32);
        Map((x => x.Red)).Column((StringTable.Get(699))).Nullable().Length(32);
        Map((x => x.Green)).Column((StringTable.Get(702))).Nullable().Length(32);
        Map((x => x.Blue)).Column((StringTable.Get(691))).Nullable().Length(32);
        Map((x => x.White)).Column((StringTable.Get(692))).Nullable().Length(32);
        Map((x => x.ColorTemperature)).Column((StringTable.Get(685))).Nullable().Length(32);
        Map((x => x.Fade)).Column((StringTable.Get(678))).Nullable().Length(32);
        Map((x => x.Flags)).Column((StringTable.Get(597))).Nullable().Length(32);
        Map((x => x.Extra)).Column((StringTable.Get(639))).Nullable().Length(32);
        // With no cascade, saving or deleting a status leaves the lamp and project rows untouched.
        References((x => x.Lamp)).Column((StringTable.Get(1041))).Not.LazyLoad().Cascade.None();
        References((x => x.Project)).Column((StringTable.Get(14462))).LazyLoad().Cascade.None();
    }
}
