/// <summary>
/// Maps KeypadButton entities to the charthasaxisitems table for NHibernate, loading them without
/// proxies and expecting the caller to assign each Id before saving.
/// </summary>
public class InvoiceMap
	: FluentNHibernate.Mapping.ClassMap<KeypadButton>
{
	public InvoiceMap()
	{
		Table("charthasaxisitems");

		Not.LazyLoad();

		Id(x => x.Id).Column("axisitemid").GeneratedBy.Assigned();
		Map(x => x.SortOrder).Column("sortorder").Not.Nullable();
		Map(x => x.ChartsData).Column("chartsdata").Not.Nullable();
		Map(x => x.Side).Column("side").Not.Nullable().Length(4);
		Map(x => x.Name).Column("fromparameter").Nullable().Length(100);
		Map(x => x.ToParameter).Column("toparameter").Not.Nullable().Length(4);
		Map(x => x.GetParameter).Column("getparameter").Nullable().Length(32);
		Map(x => x.Reverse).Column("reverse").Default("0").Not.Nullable();
		Map(x => x.AutoScale).Column("autoscale").Default("0").Not.Nullable();
		// Cascade.All makes saving or deleting a KeypadButton also save or delete its Trigger,
		// which is loaded eagerly together with it.
		References(x => x.Trigger).Column("chartsitems").Not.LazyLoad().Cascade.All();
		References(x => x.Keypad)
			.Column("valuelabelitemid")
			.Nullable()
			.Cascade.None();      //do not save or delete related data
	}
}
