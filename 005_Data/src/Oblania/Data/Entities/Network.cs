using System;
using System.Security.Cryptography;
using System.Collections.Generic;
using System.Linq;
using Oblania.Controller;

using Newtonsoft.Json;

namespace Oblania.Data.Entities
{
    /// <summary>
    /// Represents a ZigBee Network
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class Network : UpdatableItem, ISyncable, ILocatable
    {
        /// <summary>
        /// Type tag returned by GetIdentifier; other code may compare against this text, so
        /// changing it changes the tag every Network reports.
        /// </summary>
        public const String Identifier = "Network";

        /// <summary>
        /// Networks sub state
        /// </summary>
        public enum NetworkStatus
        {
            /// <summary>
            /// Initial state
            /// </summary>
            Active = 0,
            /// <summary>
            /// Network is inactive
            /// </summary>
            Inactive = 1,
            /// <summary>
            /// Failed to change Zigbee channels
            /// </summary>
            FailedChangeChannel = 2
        }

        /// <summary>
        /// Network name
        /// </summary>
        [JsonProperty("nickname", NullValueHandling = NullValueHandling.Ignore)]
        public virtual string Name { get; set; }

        /// <summary>
        /// ZigBee Channel / Frequency
        /// </summary>
        [JsonProperty("channel", NullValueHandling = NullValueHandling.Ignore)]
        public virtual string Channel { get; set; }

        /// <summary>
        /// ZigBee Pan Id
        /// </summary>
        [JsonProperty("pan_id", NullValueHandling = NullValueHandling.Ignore)]
        public virtual string PanId { get; set; }

        /// <summary>
        /// ZigBee Network Key
        /// </summary>
        [JsonProperty("network_key", NullValueHandling = NullValueHandling.Ignore)]
        public virtual string NetworkKey { get; set; }

        /// <summary>
        /// ZigBee Extended Pan Id
        /// </summary>
        [JsonProperty("extended_pan_id", NullValueHandling = NullValueHandling.Ignore)]
        public virtual string ExtendedPanId { get; set; }

        /// <summary>
        /// Trust Center
        /// </summary>
        [JsonProperty("trust_center", NullValueHandling = NullValueHandling.Ignore)]
        public virtual string TrustCenter { get; set; }

        /// <summary>
        /// Network status
        /// </summary>
        [JsonProperty("status")]
        public virtual NetworkStatus Status { get; set; }

        /// <summary>
        /// Id of the parent ZigBee device
        /// </summary>
        [JsonProperty("parent_device_id")]
        public Guid ParentDeviceId { get; set; }

        /// <summary>
        /// Has DMX already been running
        /// </summary>
        [JsonProperty("dmx_running")]
        public bool DMXAlreadyRunning { get; set; }

        /// <summary>
        /// The location that owns the Network
        /// </summary>
        [JsonProperty("location")]
        public virtual Location Location { get; set; }

        /// <summary>
        /// The Devices that are attached to the Network
        /// </summary>
        [JsonIgnore]
        public virtual IEnumerable<Device> Devices
        {
            get
            {
                // Filters on this.Id each time the result is enumerated, so callers see devices
                // for the current Id. Without a Location it yields an empty set instead of
                // throwing.
                return this.Location == null ? new HashSet<Device>() : this.Location.ProvisionedDevices.Where(un => un.NetworkId == this.Id);
            }
        }

        [JsonIgnore]
        public virtual IEnumerable<Device> ProvisionedZigbeeDevices
        {
            get
            {
                // Keeps devices whose ParentZigBeeDevice is the device itself, leaving out
                // gateways.
                return this.Devices.Where(uo => uo.Equals(uo.ParentZigBeeDevice) && uo.DeviceType != Controller.Controller.DeviceTypes.Gateway);
            }
        }

        public Device ParentDevice
        {
            get
            {
                // Guid.Empty means no parent. The lookup searches AllDevices, not only provisioned
                // ones, and yields null when no device has that Id.
                return (this.Location == null || this.ParentDeviceId == Guid.Empty) ? null : this.Location.AllDevices.FirstOrDefault(up => up.Id == this.ParentDeviceId);
            }

            set
            {
                // Assigning null stores Guid.Empty, which the getter reads back as null.
                this.ParentDeviceId = value == null ? Guid.Empty : value.Id;
            }
        }

        /// <summary>
        /// Deserialization constructor
        /// </summary>
        [JsonConstructor]
        internal Network() { }

        /// <summary>
        /// Constructs a Network
        /// </summary>
        public Network(Location location)
        {
            // Registers this Network with the location, so location must not be null.
            location.AddAssociation<Network>(this);
        }

        /// <summary>
        /// Constructs a Network
        /// </summary>
        public Network(Location location, bool secure, int channel)
        {
            if (secure == true)
            {
                RNGCryptoServiceProvider rng = new RNGCryptoServiceProvider();

                // The 11–26 range is checked only on the secure path.
                if (channel < 11 || channel > 26)
                {
                    throw new InvalidOperationException("Channel is out of range!");
                }

                this.Channel = channel.ToString();

                //Generate Network Key
                byte[] networkKey = new byte[16];
                // GetNonZeroBytes makes every byte 1–255, so the key never contains a zero byte.
                rng.GetNonZeroBytes(networkKey);
                // Stored as dash-separated hex pairs, so 16 bytes give a 47-character string such
                // as "0A-1B-...".
                this.NetworkKey = BitConverter.ToString(networkKey);

                //Generate PAN ID
                byte[] panid = new byte[2];
                ushort panId;
                // Redraws until the value is below 65520, so 65520–65535 never occur. Because both
                // bytes are non-zero, the smallest result is 0x0101 = 257. On a little-endian
                // machine, bytes {0x34, 0x12} give 0x1234 = 4660.
                do
                {
                    panid = new byte[2];
                    rng.GetNonZeroBytes(panid);
                    panId = BitConverter.ToUInt16(panid, 0);
                } while (panId >= 65520);
                this.PanId = panId.ToString();

                //Generate Trust Center
                byte[] trustCenter = new byte[8];
                rng.GetNonZeroBytes(trustCenter);
                this.TrustCenter = BitConverter.ToString(trustCenter);

                //Generate Extended PAN ID
                rng.GetNonZeroBytes(trustCenter);
                trustCenter[7] &= 0x7F;     //Exturnded PAN ID cannot have most significant bit set
                this.ExtendedPanId = BitConverter.ToString(trustCenter);
            }
            else
            {
                //Connect in channel 25 (the default nonsecurity channel for oblania devices)
                channel = 25;
                // The channel argument is ignored here. NetworkKey and TrustCenter are not set on
                // this path.
                this.Channel = channel.ToString();

                //Set to default nonsecurity extended pan id and pan id
                this.ExtendedPanId = BitConverter.ToString(new byte[] { 0x22, 0x63, 0x1c, 0x47, 0x4c, 0x57, 0xf6, 0xa5 });
                // Every non-secure network gets this same fixed PanId.
                this.PanId = "10085";
            }

            //Configure network defaults
            this.Status = Network.NetworkStatus.Active;

            //Establish network associations
            location.AddAssociation<Network>(this);
        }

        /// <summary>
        /// Get the type identifier for Networks
        /// </summary>
        public string GetIdentifier
        {
            get
            {
                return Network.Identifier;
            }
        }

        /// <summary>
        /// Creates a new Network from an MqttPacketNetworkParameter
        /// </summary>
        public static Network CreateNewNetwork(Location location, MqttPacketNetworkParameter znp)
        {
            // The one-argument constructor registers the Network with the location before any
            // ZigBee field is filled in.
            Network nwk = new Network(location);
            nwk.Channel = znp.ChannelRaw.ToString();
            nwk.NetworkKey = HexString.ToString(znp.NetworkKeyRaw);
            nwk.PanId = znp.PanIdRaw.ToString();
            nwk.TrustCenter = HexString.ToString(znp.TrustCenterRaw);
            nwk.ExtendedPanId = HexString.ToString(znp.ExtendedPanIdRaw);
            nwk.Status = NetworkStatus.Active;

            return nwk;
        }

        /// <summary>
        /// Load an MqttPacketNetworkParameter into a Network
        /// </summary>
        public void SetNetworkParams(MqttPacketNetworkParameter znp)
        {
            // Replaces only the radio parameters; Status, Location and ParentDeviceId keep their
            // values.
            this.Channel = znp.ChannelRaw.ToString();
            this.NetworkKey = HexString.ToString(znp.NetworkKeyRaw);
            this.PanId = znp.PanIdRaw.ToString();
            this.TrustCenter = HexString.ToString(znp.TrustCenterRaw);
            this.ExtendedPanId = HexString.ToString(znp.ExtendedPanIdRaw);
        }

        /// <summary>
        /// Check if network contains any devices that have raw DMX ouputs programmed and NOT controlling a satellite device, as those satellite devices can run these modes without issue
        /// </summary>
        public Boolean HasWirelessDMXNotFromSatellite(Satellite me)
        {
            // Needs a non-null Location, unlike Devices. It checks provisioned satellites on the
            // whole location other than me, and returns at the first one in wireless DMX mode for
            // this network.
            foreach (Device device in this.Location.AllDevices.Where(ur => ur.IsProvisioned && ur is Satellite && !ur.Equals(me)))
            {
                if (((Satellite)device).isWirelessDMXMode(this))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Check if network contains any non Zigbee devices
        /// </summary>
        public Boolean HasNonControllerDevices()
        {
            // Counts only provisioned devices that are neither gateways nor MDS.
            return this.Devices.Where(uq => uq.Status == Device.DeviceStatus.Provisioned && uq.DeviceType != Controller.Controller.DeviceTypes.Gateway && uq.DeviceType != Controller.Controller.DeviceTypes.MDS).Any();
        }

        /// <summary>
        /// Recreates a new Id.
        /// </summary>
        public override void Recreate()
        {
            // ToList is required because Devices filters lazily on this.Id. The device list has to
            // be taken before Id changes, or the old devices would no longer match.
            Guid newNetworkId = GuidComb.Gen();
            foreach (Device d in this.Devices.ToList<Device>())
            {
                d.NetworkId = newNetworkId;
            }

            this.Id = newNetworkId;

            this.createdAt = ServerTime.Now;
            this.updatedAt = ServerTime.Now;
        }

        /// <summary>
        /// Equality and hashing use Id alone. Recreate changes Id, so a Network already stored in a
        /// hash-based collection cannot be found there afterwards.
        /// </summary>
        public override int GetHashCode()
        {
            return this.Id.GetHashCode();
        }

        public override bool Equals(object nwk)
        {
            Network other = nwk as Network;
            return other != null && this.Id.Equals(other.Id);
        }
    }
}
