using System;
using Oblania.Data.Entities;

namespace Oblania.Data.Mappings
{
    /// <summary>
    /// Provide the mappings between our Persistent Entities and the underlying Database Storage Layer
    /// </summary>
    public class FirmwareReleaseMapping : FluentNHibernate.Mapping.ClassMap<FirmwareRelease>
    {
        /// <summary>
        /// Only the Id is mapped, so no other FirmwareRelease property is loaded or saved.
        /// </summary>
        public FirmwareReleaseMapping()
        {
            Table("firmware_releases");
            //Set to Non-Lazy loading, so parent objects won't need to re-query the DB.
            Not.LazyLoad();

            // Set the Table Column Name and Generation Strategy
            Id(x => x.Id).Column("id").GeneratedBy.Assigned();

        }
    }
}
