/*
 * Maps FirmwareRelease eagerly to a table named by StringTable, with only an application-assigned
 * Id column mapped.
 */
using FluentNHibernate.Mapping;
using FluentNHibernate.Mapping.Providers;
using NHibernate;
using NHibernate.UserTypes;

public class CategoryMap : ClassMap<FirmwareRelease>
{
    public CategoryMap()
    {
        Table(StringTable.Get(1946));
        Not.LazyLoad();

        Id(x => x.Id).Column(StringTable.Get(14362)).GeneratedBy.Assigned();
    }
}
