/*
 * Maps the Trigger base type onto the triggers table; DmxTrigger and TimeTrigger map as subclasses
 * with their own tables joined to a triggers row, as no discriminator is declared here. The id is
 * set by the application, and the location link is optional and never cascades.
 */
using System.Diagnostics.CodeAnalysis;
using FluentNHibernate.Mapping;
using Oblania.Data.Entities;

namespace Oblania.Data.Mappings
{
    [ExcludeFromCodeCoverage]
    public class TriggerMapping : ClassMap<Trigger>
    {
        #region Constructors...

        public TriggerMapping()
        {
            Table("triggers");

            /* Disable lazy loading.
             *
             * Disabled because of lazy loading problems.
             */
            Not.LazyLoad();

            Id(x => x.Id).Column("id").GeneratedBy.Assigned();

            // trigger_type sets no nullability, so it is left nullable.
            Map(x => x.TriggerType)
                .Column("trigger_type")
                .Length(4);

            Map(x => x.CreatedAt)
                .Column("created_at")
                .Not.Nullable();

            Map(x => x.UpdatedAt)
                .Column("updated_at")
                .Not.Nullable();

            /* Many-to-one FK relationship with 'Location'.
             */
            References(x => x.Location)
                .Column("location_id")
                .Nullable().Cascade.None();
        }

        #endregion
       
    }
}
