using System;
using Oblania.Data.Entities;

namespace Oblania.Data.Mappings
{
    /// <summary>
    /// Provide the mappings between our Persistent Entities and the underlying Database Storage Layer
    /// </summary>
    public class UsbDeviceMapping : FluentNHibernate.Mapping.SubclassMap<UsbDevice>
    {
        /// <summary>
        /// UsbDevice adds no columns of its own. It only gets a joined "usbs" row keyed by the base
        /// Id.
        /// </summary>
        public UsbDeviceMapping()
        {
            Table("usbs");
            //Set to Non-Lazy loading, so parent objects won't need to re-query the DB.
            Not.LazyLoad();
        }
    }
}
