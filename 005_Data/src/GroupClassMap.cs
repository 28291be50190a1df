using System;
using NHibernate;
using NHibernate.Linq;
using FluentNHibernate.Mapping;

public class GroupClassMap : ClassMap<LightGroup>
{
	public GroupClassMap()
	{
		Table(StringTable.gifyteowuf(985));
		Not.LazyLoad();
		Id(x => x.ymegtiqgve).Column(StringTable.gifyteowuf(14362)).GeneratedBy.Assigned();
		Map(x => x.ymegtiqgvf).Column(StringTable.gifyteowuf(8324)).Not.Nullable();
		Map(x => x.ymegtiqgvg).Column(StringTable.gifyteowuf(8371)).Not.Nullable();
		Map(x => x.xdxjctnivh).Column(StringTable.gifyteowuf(1928)).Nullable().Length(255);
		Map(x => x.sorxtchkcr).Column(StringTable.gifyteowuf(1252)).Nullable().Length(4);
		Map(x => x.sorxtchkcu).Column(StringTable.gifyteowuf(972)).Nullable().Length(500);
		Map(x => x.sorxtchkcv).Column(StringTable.gifyteowuf(1016)).Nullable().Length(4);
		// Cascade.SaveUpdate on a many-to-many cascades saves to the settings; deleting a group
		// removes only the link rows, leaving settings other groups still use.
		HasManyToMany(x => x.sorxtchkct).Cascade.SaveUpdate().Table(StringTable.gifyteowuf(1014)).Not.LazyLoad().ParentKeyColumn(StringTable.gifyteowuf(914)).ChildKeyColumn(StringTable.gifyteowuf(1240));
	}
}
