/*
 * Maps SatelliteDevice as a subclass stored in its own table, taking table and column names from
 * StringTable by index. Its collections load eagerly, and every collection and master-group
 * association cascades all operations from the device.
 */
using System;

public class ExtendedRecordMap : FluentNHibernate.Mapping.SubclassMap<SatelliteDevice> {
	public ExtendedRecordMap() {
		base.Table(StringTable.Get(14261));
		base.Not.LazyLoad();
		base.Map(x => x.HardwareAddress).Column(StringTable.Get(14673)).Nullable().Length(23);
		// A length of 15 fits the longest dotted IPv4 text, such as 255.255.255.255.
		base.Map(x => x.IpAddress).Column(StringTable.Get(14669)).Nullable().Length(15);
		base.HasMany(x => x.Lamps).Not.LazyLoad().Cascade.All();
		base.HasMany(x => x.AnalogOutputs).Not.LazyLoad().Cascade.All();
		// With cascade all on these references, saving or deleting a device also saves or deletes
		// its master groups.
		base.References(x => x.PrimaryMasterGroup).Column(StringTable.Get(1403)).Nullable().Cascade.All();
		base.References(x => x.SecondaryMasterGroup).Column(StringTable.Get(1377)).Nullable().Cascade.All();
		base.HasMany(x => x.DmxTriggers).Not.LazyLoad().Cascade.All();
		base.HasMany(x => x.DmxOutFixtures).Not.LazyLoad().Cascade.All();
	}
}
