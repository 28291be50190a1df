/// <summary>
/// Maps ContentTarget entities onto vwchartdata with caller-assigned ids and eager loading; the
/// Project link is loaded but never cascaded on save or delete.
/// </summary>
public class ProductMap
	: FluentNHibernate.Mapping.ClassMap<ContentTarget>
{
	public ProductMap()
	{
		Table("vwchartdata");

		Not.LazyLoad();

		Id(x => x.Id).Column("id").GeneratedBy.Assigned();
		Map(x => x.Timestamp).Column("timestamp").Length(4);
		Map(x => x.Name).Column("hostname").Nullable().Length(50);
		Map(x => x.SortOrder).Column("channelsid").Not.Nullable();
		Map(x => x.ChartsData).Column("valuesid").Not.Nullable();
		References(x => x.Project)
			.Column("chartdeviceid")
			.Nullable()
			.Cascade.None();      //do not save or delete related data
	}
}
