/*
 * Maps AuditEventType, an integer id plus a name, to the event_types table. The id is assigned in
 * code, not generated by the database.
 */
using FluentNHibernate.Mapping;

namespace Oblania.Data.Mappings
{
    public class AuditEventType
    {
        public virtual int Id { get; set; }
        public virtual string Name { get; set; }
    }


    public class AuditEventTypeMap : ClassMap<AuditEventType>
    {
        public AuditEventTypeMap()
        {
            Table("event_types");
            Id(x => x.Id).GeneratedBy.Assigned();
            Map(x => x.Name);
        }
    }
}
