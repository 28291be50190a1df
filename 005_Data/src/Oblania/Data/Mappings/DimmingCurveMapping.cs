using System;
using Oblania.Data.Entities;

namespace Oblania.Data.Mappings
{
    /// <summary>
    /// Provide the mappings between our Persistent Entities and the underlying Database Storage Layer
    /// </summary>
    public class DimmingCurveMapping : FluentNHibernate.Mapping.ClassMap<DimmingCurve>
    {
        /// <summary>
        /// Location uses Cascade.None, so the referenced Location must already be persisted before
        /// a curve pointing at it is flushed.
        /// </summary>
        public DimmingCurveMapping()
        {
            Table("dimming_curve");
            //Set to Non-Lazy loading, so parent objects won't need to re-query the DB.
            Not.LazyLoad();

            // Set the Table Column Name and Generation Strategy
            Id(x => x.Id).Column("Id").GeneratedBy.Assigned();

            Map(x => x.CreatedAt).Column("created_at").Not.Nullable();
            Map(x => x.UpdatedAt).Column("updated_at").Not.Nullable();
            // DefaultLightContentId is a plain nullable value rather than a reference, so no
            // foreign-key navigation or cascade applies to it.
            Map(x => x.DefaultLightContentId).Column("default_lightcontent_id").Nullable();
            // These three identifiers are required, and a schema generated from this mapping
            // limits each one to 25 characters.
            Map(x => x.DimId).Column("dim_id").Not.Nullable().Length(25);
            Map(x => x.DtwId).Column("dtw_id").Not.Nullable().Length(25);
            Map(x => x.DimmingCurveId).Column("dim_curve_id").Not.Nullable().Length(25);

            // Using References() as suggested for Many-to-One mappings in the documentation
            // http://fluentnhibernate.org/documentation/Mappings#_Toc275248422
            References(x => x.Location).Column("location_id").Nullable().Cascade.None();
        }
    }
}
