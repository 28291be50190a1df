/*
 * Maps three entities to database tables with Fluent NHibernate, taking every table and column
 * name from StringTable.Get. Keypad and KeypadTrigger are subclass maps, while MasterGroup is a
 * root class map with its own Id. A keypad loads its buttons eagerly and references a MasterGroup.
 * A MasterGroup links to its Targets through a join table whose parent key uses the same column
 * name as the keypad's MasterGroup column.
 */
using System;
using System.Linq;
using FluentNHibernate.Mapping;
using FluentNHibernate;
using FluentNHibernate.Cfg;
using FluentNHibernate.Cfg.Db;
using NHibernate.Tool.hbm2ddl;

public class PageMap : SubclassMap<Keypad>
{
    public PageMap()
    {
        this.Table(StringTable.Get(14765));

        this.Not.LazyLoad();
        Map(x => x.Address).Column(StringTable.Get(14757)).Length(4).Not.Nullable();
        Map(x => x.SerialNumber).Column(StringTable.Get(14673)).Length(23).Nullable();
        Map(x => x.FirmwareVersion).Column(StringTable.Get(14669)).Length(15).Nullable();
        // Default only sets the column default in generated schema; the mapped property is still
        // written on every insert.
        Map(x => x.Brightness).Column(StringTable.Get(14711)).Default(StringTable.Get(9621)).Not.Nullable();
        Map(x => x.Layout).Column(StringTable.Get(14622)).Default(StringTable.Get(14720)).Not.Nullable();
        Map(x => x.ActiveLevel).Column(StringTable.Get(14606)).Default(StringTable.Get(9621)).Not.Nullable();
        Map(x => x.InactiveLevel).Column(StringTable.Get(14597)).Default(StringTable.Get(9621)).Not.Nullable();
        Map(x => x.BacklightTimeout).Column(StringTable.Get(14643)).Nullable();
        Map(x => x.LastSeen).Column(StringTable.Get(14638)).Nullable();
        // Cascade.All saves and deletes buttons together with their keypad.
        HasMany(x => x.Buttons).Not.LazyLoad().Cascade.All();
        // Cascade.SaveUpdate on this reference means saving a keypad also saves its MasterGroup,
        // while deleting a keypad leaves it, since other keypads may share it through the same column.
        References(x => x.MasterGroup).Column(StringTable.Get(1756)).Nullable().Cascade.SaveUpdate();
    }
}

public class LinkMap : SubclassMap<KeypadTrigger>
{
    public LinkMap()
    {
        this.Table(StringTable.Get(1743));

        this.Not.LazyLoad();
        Map(x => x.ButtonIndex).Column(StringTable.Get(1791)).Length(4).Default(StringTable.Get(9621)).Not.Nullable();
        Map(x => x.Action).Column(StringTable.Get(1760)).Nullable();
        // With Cascade.None, the Scene must already be persisted before the trigger is saved.
        References(x => x.Scene).Column(StringTable.Get(15228)).Nullable().Cascade.None();
    }
}

public class ContainerMap : ClassMap<MasterGroup>
{
    public ContainerMap()
    {
        this.Table(StringTable.Get(1673));

        this.Not.LazyLoad();
        // Assigned means callers must set Id before saving; NHibernate generates none.
        base.Id(x => x.Id).Column(StringTable.Get(14362)).GeneratedBy.Assigned();
        Map(x => x.CreatedOn).Column(StringTable.Get(8324)).Not.Nullable();
        Map(x => x.ModifiedOn).Column(StringTable.Get(8371)).Not.Nullable();
        Map(x => x.GroupType).Column(StringTable.Get(1722)).Length(20).Nullable();
        References(x => x.Project).Column(StringTable.Get(14462)).Nullable().Cascade.None();
        // Targets are neither saved nor deleted through this collection.
        HasManyToMany(x => x.Targets).Table(StringTable.Get(1706)).ParentKeyColumn(StringTable.Get(1756)).ChildKeyColumn(StringTable.Get(8423)).Not.LazyLoad().Cascade.None();
    }
}
