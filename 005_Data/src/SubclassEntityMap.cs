/*
 * Maps LampDevice as a subclass onto its own table, adding columns, a non-cascading reference and
 * two child collections that load eagerly with the device.
 */
using System;
using NHibernate;
using NHibernate.Linq;
using FluentNHibernate.Mapping;

public class SubclassEntityMap : SubclassMap<LampDevice>
{
	public SubclassEntityMap()
	{
		Table(StringTable.gifyteowuf(14266));
		Not.LazyLoad();
		Map(x => x.whevtvpchd).Column(StringTable.gifyteowuf(621)).Nullable().Length(8);
		Map(x => x.whevtvpche).Column(StringTable.gifyteowuf(613)).Not.Nullable().Length(4);
		Map(x => x.whevtvpchf).Column(StringTable.gifyteowuf(531)).Nullable().Length(15);
		// Default only sets the column default in generated schema.
		Map(x => x.whevtvpchi).Column(StringTable.gifyteowuf(524)).Default(StringTable.gifyteowuf(9621));
		// Cascade.All carries saves and deletes through to each child.
		HasMany(x => x.whevtvpchb).KeyColumn(StringTable.gifyteowuf(1041)).Not.LazyLoad().Cascade.All();
		References(x => x.whevtvpcgu).Column(StringTable.gifyteowuf(8403)).Nullable().Cascade.None();
		HasMany(x => x.whevtvpchk).KeyColumn(StringTable.gifyteowuf(1041)).Not.LazyLoad().Cascade.All();
	}
}
