/*
 * Maps Oblania.Data.LampState as a root entity in its own table, with an application-assigned key
 * and required Created and Modified columns. Every lighting setting, including level, hue,
 * saturation, colour temperature, colour x and y, fade time, the red, green, blue, white and amber
 * channels, and mode, is a non-null column. All of these settings share one database default, and
 * all names are resolved through StringTable.
 */
using System;
using System.Linq;
using FluentNHibernate;
using FluentNHibernate.Mapping;
using NHibernate;
using NHibernate.Transform;
using NHibernate.Driver;

using Oblania.Utils;
using Oblania.Types;
using Oblania.Controller;



public class RootEntityMap:ClassMap<Oblania.Data.LampState>
{
public RootEntityMap()
    {
		Table(StringTable.Get(15138));
		// Not.LazyLoad stops NHibernate from handing out proxies for LampState, so a referenced
		// lamp state is loaded in full.
		Not.LazyLoad();
		// Assigned means the Id must be set before saving, because NHibernate will not generate
		// one.
		Id(x => x.Id).Column(StringTable.Get(8321)).GeneratedBy.Assigned();
		Map(x => x.Created).Column(StringTable.Get(8324)).Not.Nullable();
		Map(x => x.Modified).Column(StringTable.Get(8371)).Not.Nullable();
		// This default and every one below comes from entry 9621 and is written into the generated
		// schema, so it affects only rows inserted outside NHibernate.
		Map(x => x.Index).Column(StringTable.Get(15107)).Not.Nullable().Default(StringTable.Get(9621));
		Map(x => x.Level).Column(StringTable.Get(14544)).Not.Nullable().Default(StringTable.Get(9621));
		Map(x => x.Hue).Column(StringTable.Get(14534)).Not.Nullable().Default(StringTable.Get(9621));
		Map(x => x.Saturation).Column(StringTable.Get(14586)).Not.Nullable().Default(StringTable.Get(9621));
		Map(x => x.ColorTemperature).Column(StringTable.Get(14588)).Not.Nullable().Default(StringTable.Get(9621));
		Map(x => x.ColorY).Column(StringTable.Get(14577)).Not.Nullable().Default(StringTable.Get(9621));
		Map(x => x.ColorX).Column(StringTable.Get(14571)).Not.Nullable().Default(StringTable.Get(9621));
		Map(x => x.FadeTime).Column(StringTable.Get(14573)).Not.Nullable().Default(StringTable.Get(9621));
		Map(x => x.Red).Column(StringTable.Get(14491)).Not.Nullable().Default(StringTable.Get(9621));
		Map(x => x.Green).Column(StringTable.Get(14481)).Not.Nullable().Default(StringTable.Get(9621));
		Map(x => x.Blue).Column(StringTable.Get(14485)).Not.Nullable().Default(StringTable.Get(9621));
		Map(x => x.White).Column(StringTable.Get(9120)).Not.Nullable().Default(StringTable.Get(9621));
		Map(x => x.Amber).Column(StringTable.Get(14473)).Not.Nullable().Default(StringTable.Get(9621));
		// Mode follows the same rule as the colour channels: it is never null and defaults to
		// entry 9621.
		Map(x => x.Mode).Column(StringTable.Get(14479)).Not.Nullable().Default(StringTable.Get(9621));
    }
}
