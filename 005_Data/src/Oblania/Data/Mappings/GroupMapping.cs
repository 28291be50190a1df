using FluentNHibernate.Mapping;
using Oblania.Data.Entities;
using System.Diagnostics.CodeAnalysis;

namespace Oblania.Data.Mappings
{
    /// <summary>
    /// Subclass mapping, so Group rows join the parent table on its id and take their id from
    /// there.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class GroupMapping : SubclassMap<Group>
    {
        #region Constructors...

        public GroupMapping()
        {
            Table("groups");

            /* Disable lazy loading.
             * Disabled because of lazy loading problems.
             */
            Not.LazyLoad();

            Map(x => x.LogicalAddress)
                .Column("logical_address")
                .Nullable()
                .Length(20);

            Map(x => x.DisplayColor)
                .Column("display_color")
                .Nullable()
                .Length(10);

            // Length on a numeric DisplayOrder only affects schema generation for types that use
            // it.
            Map(x => x.DisplayOrder)
                .Column("display_order")
                .Nullable()
                .Length(5);

            Map(x => x.DefaultIntensity)
               .Column("default_intensity")
               .Nullable()
               .Length(6);

            // Default chromaticity shares the column names chromaticity_x/y with scene states, but
            // without the default_ prefix used elsewhere.
            Map(x => x.DefaultChromaticityX)
                .Column("chromaticity_x")
                .Nullable()
                .Length(40);

            Map(x => x.DefaultChromaticityY)
                .Column("chromaticity_y")
                .Nullable()
                .Length(40);

            Map(x => x.DefaultWhiteSpectrum)
                .Column("default_whitespectrum")
                .Nullable()
                .Length(6);
            
            /* Many-to-one FK relationship with 'DimmingCurve'.
             *
             * NOTE: This mapping "may" have to be changed to an inverse one-to-many mapping,
             *       which might change the Cascade properties.
             */
            References(x => x.DimmingCurve)
                .Column("dimming_curve_id")
                .Nullable()
                .Not.LazyLoad()
                .Cascade.SaveUpdate();

            /* Many-to-one FK relationship with 'Collection<LightContent>'.
             */
            References(x => x.DefaultLightContent)
                .Column("default_lightcontent_id")
                .Nullable()
                .Not.LazyLoad()
                .Cascade.Merge();

            /* Many-to-one FK relationship with 'Level'
             */
            References(x => x.Level)
                .Column("level_id")
                .Nullable().Cascade.None();

             /* Many-to-many relationship between 'groups' and 'emitters' tables
             */
             HasManyToMany(x => x.LegacyEmitters)
            .Table("emitters_groups")
            .ParentKeyColumn("group_id")
            .ChildKeyColumn("emitter_id")
            .Not.LazyLoad()
            .Cascade.None();

        }

        #endregion
    }
}
