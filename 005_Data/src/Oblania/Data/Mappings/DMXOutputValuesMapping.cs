using System;
using Oblania.Data.Entities;

namespace Oblania.Data.Mappings
{
    /// <summary>
    /// Provide the mappings between our Persistent Entities and the underlying Database Storage Layer
    /// </summary>
    public class DMXOutputValuesMapping : FluentNHibernate.Mapping.ClassMap<DMXOutputValues>
    {
        /// <summary>
        /// Ids are assigned by the application, so every instance must carry its Id before it is
        /// saved. NHibernate never generates one.
        /// </summary>
        public DMXOutputValuesMapping()
        {
            Table("dmx_output_values");
            //Set to Non-Lazy loading, so parent objects won't need to re-query the DB.
            Not.LazyLoad();

            // Set the Table Column Name and Generation Strategy
            Id(x => x.Id).Column("Id").GeneratedBy.Assigned();

            Map(x => x.CreatedAt).Column("created_at").Not.Nullable();
            Map(x => x.UpdatedAt).Column("updated_at").Not.Nullable();
            // Default("0") only affects the schema that is generated. Inserts from NHibernate
            // still write the property value, so the in-memory default is what gets stored.
            Map(x => x.Profile).Column("profile").Not.Nullable().Default("0");
            Map(x => x.FadeRateSeconds).Column("fade_rate_seconds").Not.Nullable().Default("0");
            Map(x => x.Red).Column("red").Not.Nullable().Default("0");
            Map(x => x.Green).Column("green").Not.Nullable().Default("0");
            Map(x => x.Blue).Column("blue").Not.Nullable().Default("0");
            Map(x => x.Amber).Column("amber").Not.Nullable().Default("0");
            Map(x => x.White).Column("white").Not.Nullable().Default("0");
            Map(x => x.Intensity).Column("intensity").Not.Nullable().Default("0");
            Map(x => x.FadeTime).Column("fade_time").Not.Nullable().Default("0");
            Map(x => x.CCT).Column("cct").Not.Nullable().Default("0");
            // Every channel here is non-nullable with a schema default of 0, so an inserted row
            // never holds null in any output field.
            Map(x => x.DUV).Column("duv").Not.Nullable().Default("0");
            Map(x => x.X).Column("x").Not.Nullable().Default("0");
            Map(x => x.Y).Column("y").Not.Nullable().Default("0");
            Map(x => x.Vibrancy).Column("vibrancy").Not.Nullable().Default("0");
        }
    }
}
