/*
 * Maps Scene onto the scenes table with an application-assigned id, timestamps, a required logical
 * identifier and an optional nickname. A scene owns its states: saves, updates and deletes cascade
 * to them, and a state removed from LegacySceneStates is deleted on flush. The location link is
 * optional and never cascades.
 */
using System.Diagnostics.CodeAnalysis;
using FluentNHibernate.Mapping;
using Oblania.Data.Entities;

namespace Oblania.Data.Mappings
{
    [ExcludeFromCodeCoverage]
    public class SceneMapping : ClassMap<Scene>
    {
        #region Constructors...

        public SceneMapping()
        {
            Table("scenes");

            /* Disable lazy loading.
             * Disabled because of lazy loading problems.
             */
            Not.LazyLoad();

            /* Column mapping.
             */
            Id(x => x.Id).Column("id").GeneratedBy.Assigned();

            Map(x => x.CreatedAt)
                .Column("created_at")
                .Not.Nullable();

            Map(x => x.UpdatedAt)
                .Column("updated_at")
                .Not.Nullable();

            // Saving a scene whose LogicalIdentifier is null fails the not-null rule.
            Map(x => x.LogicalIdentifier)
                .Column("logical_identifier")
                .Not.Nullable()
                .Length(25);

            // Name is stored in nickname and may be null.
            Map(x => x.Name)
                .Column("nickname")
                .Nullable()
                .Length(50);

            /* One-to-many relationship with 'LegacySceneStates'.
             */
            HasMany(x => x.LegacySceneStates)
                .Not.LazyLoad()
                .Cascade.AllDeleteOrphan();

            /* Many-to-one FK relationship with 'Location'.
             */
            References(x => x.Location)
                .Column("location_id")
                .Nullable().Cascade.None();
        }

        #endregion
    }
}
