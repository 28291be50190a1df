/*
 * Record for a device on a network interface, built into a Device, Lamp or VirtualTouchpad
 * depending on its Type string, with equality extended to the device's descriptive fields.
 */
namespace com.oblania.API.Implementation.Entities
{
    using System;
    using Interfaces;
    using Newtonsoft.Json;


    /// <summary>
    /// Opt-out serialization writes every public property, so new properties appear in the JSON
    /// unless they are marked JsonIgnore.
    /// </summary>
    [JsonObject(MemberSerialization.OptOut)]
    public class DeviceEntity : BaseEntity
    {
        [JsonIgnore]
        protected override Type[] Types
        {
            get { return new[] {typeof (Device), typeof (Lamp), typeof(VirtualTouchpad)}; }
        }

        public DeviceEntity()
        {
            // Starts as an empty array so the JSON holds [] rather than null when no group
            // addresses are assigned.
            MemberGroupAddresses = new ushort[0];
        }

        public Guid ParentNetworkInterfaceId { get; set; }
        public string SerialNumber { get; set; }
        public int HardwareRev { get; set; }
        public string Name { get; set; }
        public string ModelName { get; set; }
        public bool IsProvisioned { get; set; }
        public int Logical { get; set; }
        public bool IsUserCreated { get; set; }
        public int Channel { get; set; }
        public int NumSubchannels { get; set; }
        public ushort[] MemberGroupAddresses { get; set; }

        public override bool Equals(object de_o)
        {
            DeviceEntity de = de_o as DeviceEntity;
            if (de == null) return false;

            // Channel, NumSubchannels, IsUserCreated and MemberGroupAddresses are left out, so
            // devices that differ only there are equal. The inherited hash still fits because
            // equal devices share Id and PANId.
            return base.Equals(de) && 
                   ParentNetworkInterfaceId.Equals(de.ParentNetworkInterfaceId) &&
                   SerialNumber.Equals(de.SerialNumber) &&
                   Name.Equals(de.Name) &&
                   ModelName.Equals(de.ModelName) &&
                   IsProvisioned.Equals(de.IsProvisioned) &&
                   Logical.Equals(de.Logical) &&
                   HardwareRev.Equals(de.HardwareRev);
        }
    }
}
