/*
 * JSON-serialized settings of one network interface on a parent device: addressing mode and
 * address strings, provisioning and enabled flags, wireless SSID and security settings, and a
 * ZigBee MAC address, with Equals comparing every one of these fields.
 */
using System;
using com.oblania.API.Interfaces.Interfaces;
using Newtonsoft.Json;

namespace com.oblania.API.Implementation.Entities
{
    [JsonObject]
    public class NetworkInterfaceEntity : BaseEntity
    {
        public Guid ParentDeviceId { get; set; }
        public NetworkAddressMode AddressMode { get; set; }
        public string IPAddress { get; set; }
        public string SubnetMask { get; set; }
        public string Gateway { get; set; }
        public string DNSServers { get; set; }
        public bool IsProvisioned { get; set; }
        public bool Enabled { get; set; }
        public string SSID { get; set; }
        public SecurityType SecurityType { get; set; }
        public EncryptionType EncryptionType { get; set; }
        public string EncryptionKey { get; set; }
        public ulong ZigBeeMACAddress { get; set; }

        /// <summary>
        /// Five types map onto this single entity: NetworkInterface plus the Ethernet, GreenPHY,
        /// WiFi and ZigBee interface types.
        /// </summary>
        [JsonIgnore]
        protected override Type[] Types { get { return new[] { typeof(NetworkInterface), typeof(EthernetNetworkInterface), typeof(GreenPHYNetworkInterface), typeof(WiFiNetworkInterface), typeof(ZigBeeNetworkInterface) }; } }

        /// <summary>
        /// String fields go through the static string.Equals, so two nulls match and null never
        /// equals a non-null value, while the enums, flags and numbers use their own Equals.
        /// </summary>
        public override bool Equals(object o) //cov:nop
        {
            var entity = o as NetworkInterfaceEntity;

            if (entity == null)
                return false;

            return
                base.Equals(entity)
             && this.ParentDeviceId.Equals(entity.ParentDeviceId)
             && this.AddressMode.Equals(entity.AddressMode)
             && string.Equals(this.IPAddress, entity.IPAddress)
             && string.Equals(this.SubnetMask, entity.SubnetMask)
             && string.Equals(this.Gateway, entity.Gateway)
             && string.Equals(this.DNSServers, entity.DNSServers)
             && this.IsProvisioned.Equals(entity.IsProvisioned)
             && this.Enabled.Equals(entity.Enabled)
             && string.Equals(this.SSID, entity.SSID)
             && this.SecurityType.Equals(entity.SecurityType)
             && this.EncryptionType.Equals(entity.EncryptionType)
             && string.Equals(this.EncryptionKey, entity.EncryptionKey)
             && this.ZigBeeMACAddress.Equals(entity.ZigBeeMACAddress);
        }
    }
}
