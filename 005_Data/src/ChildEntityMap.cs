/*
 * Maps DmxOutFixture as a subclass stored in its own table and loaded without proxies. It has
 * three required columns that share one default and a link to its satellite, and every table and
 * column name comes from a StringTable lookup.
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



public class ChildEntityMap:SubclassMap<DmxOutFixture>
{
public ChildEntityMap()
    {
		Table(StringTable.Get(15122));
		Not.LazyLoad();
		// Index, Offset and Count all use the StringTable entry 9621 as their database default, so
		// they change together if that entry changes.
		Map(x => x.Index).Column(StringTable.Get(15107)).Not.Nullable().Default(StringTable.Get(9621));
		Map(x => x.Offset).Column(StringTable.Get(15163)).Not.Nullable().Default(StringTable.Get(9621));
		Map(x => x.Count).Column(StringTable.Get(15152)).Not.Nullable().Default(StringTable.Get(9621));
		// Cascade.None means the satellite must be saved separately, and saving this fixture
		// writes only its foreign key.
		References(x => x.Satellite).Column(StringTable.Get(8403)).Cascade.None();
    }
}
