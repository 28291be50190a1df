/*
 * Record for a device behind a Belridor hub whose Type string selects one of six Belridor classes
 * through TypeMap. It adds a hub Guid and integration numbers to the base identity and keeps
 * BaseEntity's equality, so devices that differ only in these numbers still compare equal.
 */
using System;
using com.oblania.API.Interfaces;
using Newtonsoft.Json;

namespace com.oblania.API.Implementation.Entities
{
    [JsonObject]
    public class BelridorDeviceEntity : BaseEntity
    {
        [JsonIgnore]
        protected override Type[] Types
        {
            get
            {
                return new[] {typeof (BelridorGrafikEye),
                              typeof (BelridorPhantomKeypad),
                              typeof (BelridorShadeGroup),
                              typeof (BelridorSysVar),
                              typeof (BelridorZone),
                              typeof(BelridorSeeTouchKeypad)};
            }
        }

        public Guid HubGUID { get; set; }

        public int IntegrationId { get; set; }

        public int VirtualKeypadLogical { get; set; }

        public bool EnableMbControl { get; set; }

        public int ParentIntegrationId { get; set; }
    }
}
