/*
 * Maps LookupEntry with Key as an assigned Id, and Title under default column names.
 */
using FluentNHibernate.Mapping;

public class LookupEntryMap : ClassMap<LookupEntry>
{
    public LookupEntryMap()
    {
        Table(StringTable.Get(14113));

        Id(e => e.Key).GeneratedBy.Assigned();

        Map(e => e.Title);
    }
}
