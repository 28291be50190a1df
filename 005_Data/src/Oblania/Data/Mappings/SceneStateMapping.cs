using FluentNHibernate.Mapping;
using Oblania.Data.Entities;
using System.Diagnostics.CodeAnalysis;

namespace Oblania.Data.Mappings
{
    /// <summary>
    /// Mapping class picked up by FluentNHibernate, so it is never called directly and is left out
    /// of coverage.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class SceneStateMapping : ClassMap<SceneState>
    {
        #region Constructors...

        public SceneStateMapping()
        {
            Table("scene_states");

            /* Disable lazy loading.
             *
             * Disabled because of lazy loading problems.
             */
            Not.LazyLoad();

            // Ids are Assigned, so every new SceneState must carry its id before save; NHibernate
            // generates none.
            Id(x => x.Id).Column("id").GeneratedBy.Assigned();

            Map(x => x.CreatedAt)
                .Column("created_at")
                .Not.Nullable();

            Map(x => x.UpdatedAt)
                .Column("updated_at")
                .Not.Nullable();

            // Default("1") applies only to the generated DDL; a null IsOn written by NHibernate
            // stays null.
            Map(x => x.IsOn)
                .Column("is_on")
                .Nullable()
                .Length(4)
                .Default("1");

            Map(x => x.ChromaticityX)
                .Column("chromaticity_x")
                .Nullable()
                .Length(40);

            Map(x => x.ChromaticityY)
                .Column("chromaticity_y")
                .Nullable()
                .Length(40);

            Map(x => x.Intensity)
                .Column("intensity")
                .Nullable()
                .Length(6);

            Map(x => x.WhiteSpectrum)
                .Column("whitespectrum")
                .Nullable()
                .Length(6);

            // Not nullable, so a null FadeRate fails on insert; the "0" default only fills rows
            // inserted outside NHibernate.
            Map(x => x.FadeRate)
               .Column("fade_rate")
               .Not.Nullable()
               .Default("0");

            // Merge cascades only on session.Merge, so saving a state does not persist a new
            // target.
            References(x => x.Target)
                .Column("contenttarget_id")
                .Nullable().Cascade.Merge();

            /* Many-to-one FK relationship with 'Scene'.
             *
             * NOTE: This mapping "may" have to be changed to an inverse one-to-many mapping,
             *       which might change the Cascade properties.
             */
            References(x => x.Scene)
                .Column("scene_id")
                .Nullable().Cascade.None();

            // Cascade.All means the DMX values row is saved and deleted with this state, so it
            // must not be shared.
            References(x => x.DMXValues)
                .Column("dmx_values_id")
                .Nullable().Cascade.All();

            /* Many-to-one FK relationship with 'LightContent'.
             *
             * NOTE: This mapping "may" have to be changed to an inverse one-to-many mapping,
             *       which might change the Cascade properties.
             */
            References(x => x.Content)
                .Column("content_id")
                .Nullable().Cascade.Merge();

            // Same ownership as DMXValues: deleting the state deletes its analog output value.
            References(x => x.AnalogOutputValue)
                .Column("analog_value_id")
                .Nullable().Cascade.All();
            
        }

        #endregion
    }
}
