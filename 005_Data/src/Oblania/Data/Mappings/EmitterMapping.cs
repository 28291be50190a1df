using FluentNHibernate.Mapping;
using Oblania.Data.Entities;
using System.Diagnostics.CodeAnalysis;

namespace Oblania.Data.Mappings
{
    /// <summary>
    /// Emitter has its own table and an assigned id like Scene.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class EmitterMapping : ClassMap<Emitter>
    {
        #region Constructors...

        public EmitterMapping()
        {
            Table("emitters");

            /* Disable lazy loading.
             * Disabled because of lazy loading problems.
             */
            Not.LazyLoad();

            // No Column given, so FluentNHibernate uses its default id column name here rather
            // than "id".
            Id(x => x.Id).GeneratedBy.Assigned();
            
            // Values beyond 8 characters do not fit the sub_channel column.
            Map(x => x.SubChannel)
                .Column("sub_channel")
                .Nullable()
                .Length(8);

            Map(x => x.Position_X)
                .Column("position_x")
                .Nullable()
                .Length(15);

            Map(x => x.Position_Y)
                .Column("position_y")
                .Nullable()
                .Length(15);

            Map(x => x.CreatedAt)
                .Column("created_at")
                .Not.Nullable();

            Map(x => x.UpdatedAt)
                .Column("updated_at")
                .Not.Nullable();

            Map(x => x.DefaultChromaticityX)
                .Column("chromaticity_x")
                .Nullable()
                .Length(40);

            Map(x => x.DefaultChromaticityY)
                .Column("chromaticity_y")
                .Nullable()
                .Length(40);

            Map(x => x.DefaultIntensity)
               .Column("default_intensity")
               .Nullable()
               .Length(6);

            Map(x => x.DefaultWhiteSpectrum)
                .Column("default_whitespectrum")
                .Nullable()
                .Length(6);

            /* Many-to-one FK relationship with 'DimmingCurve'.
             * NOTE: This mapping "may" have to be changed to an inverse one-to-many mapping,
             *       which might change the Cascade properties.
             */
            References(x => x.DimmingCurve)
                .Column("dimming_curve_id")
                .Nullable()
                .Not.LazyLoad()
                .Cascade.SaveUpdate();

            /* Many-to-one FK relationship with 'Collection<LightContent>'.
             * NOTE: This mapping "may" have to be changed to an inverse one-to-many mapping,
             *       which might change the Cascade properties.
             */
            References(x => x.DefaultLightContent)
                .Column("default_lightcontent_id")
                .Nullable()
                .Not.LazyLoad()
                .Cascade.Merge();
            
            /* Many-to-one FK relationship with 'Lamp'.
             */
            References(x => x.Lamp)
                .Column("lamp_id")
                .Nullable().Cascade.None();

        }

        #endregion
    }
}
