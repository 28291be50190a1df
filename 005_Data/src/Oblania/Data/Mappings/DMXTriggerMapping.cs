using FluentNHibernate.Mapping;
using Oblania.Data.Entities;
using System.Diagnostics.CodeAnalysis;

namespace Oblania.Data.Mappings
{
    /// <summary>
    /// Joined subclass of Trigger; the dmx_triggers row shares the id of its triggers row.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class DMXTriggerMapping : SubclassMap<DmxTrigger>
    {
        #region Constructors...

        public DMXTriggerMapping()
        {
            Table("dmx_triggers");

            /* Disable lazy loading.
             *
             * Disabled because of lazy loading problems.
             */
            Not.LazyLoad();

            // Profile and start channel are required; an insert with a null profile fails.
            Map(x => x.Profile)
                .Column("profile")
                .Not.Nullable()
                .Length(8);

            Map(x => x.StartChannel)
                .Column("start_channel")
                .Not.Nullable();

            /* Many-to-one FK relationship with 'Collection<Satellite>'.
             */
            References(x => x.Satellite)
                .Column("satellite_id")                          
                .Not.Nullable().Cascade.None();

            /* Many-to-one FK relationship with 'ContentTarget'.
             *
             * NOTE: This mapping "may" have to be changed to an inverse one-to-many mapping,
             *       which might change the Cascade properties.
             */
            References(x => x.Target)
                .Column("contenttarget_id")
                .Nullable().Cascade.Merge();
        }

        #endregion
    }
}
