/*
 * Holds a firmware propagator's location, running flag, MAC and logical address as a Json.NET
 * entity. Opt-in serialization writes only the members marked JsonProperty, so the Identifier
 * constant and GetIdentifier stay out of the payload.
 */
using Newtonsoft.Json;

namespace Oblania.Data.Entities
{
    [Newtonsoft.Json.JsonObjectAttribute(Newtonsoft.Json.MemberSerialization.OptIn)]
    public class FirmwarePropagatorInfo : UpdatableItem, ISyncable, ILocatable
    {
        public const string Identifier = "FirmwarePropagatorInfo";

        private Location location;

        private bool isRunning;

        private ulong propagator_mac;

        private ushort propagator_logical;

        [JsonProperty("location")]
        public Location Location
        {
            get { return location; }
            set { location = value; }
        }

        [JsonProperty("is_running")]
        public virtual bool IsRunning
        {
            get { return isRunning; }
            set { isRunning = value; }
        }

        [JsonProperty("propagator_mac")]
        public virtual ulong PropagatorMac
        {
            get { return propagator_mac; }
            set { propagator_mac = value; }
        }

        [JsonProperty("propagator_logical")]
        public virtual ushort PropagatorLogical
        {
            get { return propagator_logical; }
            set { propagator_logical = value; }
        }

        /// <summary>
        /// Json.NET builds instances through this empty constructor, so deserialized objects skip
        /// the AddAssociation call made by the Location overload.
        /// </summary>
        [JsonConstructor]
        public FirmwarePropagatorInfo()
        {

        }

        public string GetIdentifier { get { return Identifier; } }

        /// <summary>
        /// Ties the new instance to loc through AddAssociation; use this overload rather than the
        /// empty one when that association is wanted.
        /// </summary>
        public FirmwarePropagatorInfo(Location loc)
        {
            loc.AddAssociation<FirmwarePropagatorInfo>(this);
        }
    }
}
