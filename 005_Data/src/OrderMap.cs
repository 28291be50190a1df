/// <summary>
/// Maps DimmingCurve2 entities to the charthasvalues table with caller-assigned ids, eager loading
/// and a nullable Project link that persistence never cascades into.
/// </summary>
public class OrderMap
	: FluentNHibernate.Mapping.ClassMap<DimmingCurve2>
{
	public OrderMap()
	{
		Table("charthasvalues");

		Not.LazyLoad();

		Id(x => x.Id).Column("valuessourceid").GeneratedBy.Assigned();
		Map(x => x.SortOrder).Column("sortorder").Not.Nullable();
		Map(x => x.ChartsData).Column("chartsdata").Not.Nullable();
		// Only Filter among the scalar columns may hold null.
		Map(x => x.Filter).Column("filter").Nullable();
		Map(x => x.EntityKey).Column("entitykey").Not.Nullable().Length(25);
		Map(x => x.AlbumToken).Column("nualbumtoken").Not.Nullable().Length(25);
		Map(x => x.TrackName).Column("cometrackname").Not.Nullable().Length(25);
		References(x => x.Project)
			.Column("chartdeviceid")
			.Nullable()
			.Cascade.None();      //do not save or delete related data
	}
}
