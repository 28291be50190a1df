/*
 * Maps TimeTrigger as a subclass stored in its own table, with nullable hour, minute, second and
 * day-mask columns plus start and end pairs of text and mode. Device, Scene and Entry references
 * never cascade, so those rows must already be persisted before a trigger is saved.
 */
using System;

public class SubclassRecordMap : FluentNHibernate.Mapping.SubclassMap<TimeTrigger> {
	public SubclassRecordMap() {
		base.Table(StringTable.Get(1076));
		base.Not.LazyLoad();
		base.Map(x => x.Hour).Column(StringTable.Get(1062)).Nullable();
		base.Map(x => x.Minute).Column(StringTable.Get(1500)).Nullable();
		base.Map(x => x.Second).Column(StringTable.Get(1483)).Nullable();
		base.Map(x => x.DayMask).Column(StringTable.Get(1479)).Nullable();
		// Text fields allow 25 characters, while the paired mode fields allow only 4.
		base.Map(x => x.StartText).Column(StringTable.Get(1532)).Nullable().Length(25);
		base.Map(x => x.StartMode).Column(StringTable.Get(1512)).Nullable().Length(4);
		base.Map(x => x.EndText).Column(StringTable.Get(1437)).Nullable().Length(25);
		base.Map(x => x.EndMode).Column(StringTable.Get(1409)).Nullable().Length(4);
		base.References(x => x.Device).Column(StringTable.Get(1463)).Cascade.None();
		base.References(x => x.Scene).Column(StringTable.Get(15228)).Nullable().Cascade.None();
		// Entry is the only reference marked not nullable, so every trigger row needs one.
		base.References(x => x.Entry).Column(StringTable.Get(1453)).Not.Nullable().Cascade.None();
	}
}
