/*
 * Maps LevelRecord onto one table with FluentNHibernate, taking the table and column names from
 * StringTable lookups when the map is constructed.
 */
using System;
using NHibernate;
using NHibernate.Linq;
using FluentNHibernate.Mapping;

public class EntityClassMap : ClassMap<LevelRecord>
{
	public EntityClassMap()
	{
		Table(StringTable.gifyteowuf(14217));
		Not.LazyLoad();
		// Assigned ids must be set by the code before saving, because NHibernate generates none.
		Id(x => x.ymegtiqgve).Column(StringTable.gifyteowuf(14362)).GeneratedBy.Assigned();
		Map(x => x.ymegtiqgvf).Column(StringTable.gifyteowuf(8324)).Not.Nullable();
		Map(x => x.ymegtiqgvg).Column(StringTable.gifyteowuf(8371)).Not.Nullable();
		Map(x => x.hogppfrcno).Column(StringTable.gifyteowuf(575)).Nullable().Length(5);
		Map(x => x.Name).Column(StringTable.gifyteowuf(14356)).Not.Nullable().Length(255);
		Map(x => x.hogppfrcnp).Column(StringTable.gifyteowuf(552)).Nullable();
		Map(x => x.tbwexnntsm).Column(StringTable.gifyteowuf(1135)).Nullable().Length(15);
		Map(x => x.tbwexnntsn).Column(StringTable.gifyteowuf(1050)).Nullable().Length(15);
		Map(x => x.roshagaepc).Column(StringTable.gifyteowuf(1315)).Nullable().Length(15);
		// With Cascade.None, the referenced entity must already be persisted, and saves or deletes
		// of this record leave it alone.
		References(x => x.wgohdbygem).Column(StringTable.gifyteowuf(14462)).Nullable().Cascade.None();
	}
}
