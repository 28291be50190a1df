using Oblania.Types;
using Newtonsoft.Json;
using System;
using System.Security.Cryptography;

namespace Oblania.Data.Entities
{
    /// <summary>
    /// Used for telemetry in the cloud. Typed variants of EventType to be consumed by external API
    /// Please do not change the serialization names
    /// </summary>
    [JsonObject(MemberSerialization.OptOut)]
    public class Event : UpdatableItem, ISyncable
    {
        /// <summary>
        /// Json.NET writes an enum as its numeric value unless a string converter is configured, so
        /// members here should only be appended at the end. Reordering or inserting would change
        /// the numbers that stored and external events already use.
        /// </summary>
        public enum EventTypes
        {
            ApplicationOpened, 
            ApplicationClosed, 
            InstallationCreated, 
            InstallationOpened, 
            InstallationDeleted, 
            DeviceDiscovery, 
            DeviceProvisioning, 
            DevicePublish, 
            FirmwareUpgrade, 
            SoftwareUpgrade, 
            Exception, 
            SyncSuccess, 
            SyncError, 
            TokenRefresh, 
            Delete, 
            RemovedFromGroup, 
            RemovedFromEntry, 
            InstallationImported, 
            DeviceDeprovisioned,
            TimeStamp,
            FirmwareUpgradeInfo,
            FirmwareUpgradeError,
            Diagnostics,
            PublishFailure,
            ErrorCondition, 
Sync,
            AccountCreated,
            UserLogIn,
            UserLogOut, 
LocationShared,
            DeviceReplacement, 
            ClosedWithPendingChanges,
            AdvancedFeature, 
            NaturalShowBuilder, 
            HubCommunicationFailure, 
            ChangeChannel,
            HubInfo,
            HubWarning,
            HubError, 
            LampPatch,
            // 008's firmware catalog: a firmware set it refuses (two images of one version for one device).
            ERROR = FirmwareUpgradeError,
            // 008's NetworkProvisioner: the hub's stored sync timestamp.
            CloudHubSync = TimeStamp,
            // 008's SatelliteProvisioner: a satellite's linear replaced by another module.
            Lamp_Replace_Linear = DeviceReplacement
        };
        
        /// <summary>
        /// OptOut means every public member is serialized unless it is marked JsonIgnore. A new
        /// public property therefore becomes a JSON field automatically.
        /// </summary>
        [JsonProperty("location_id")]
        public virtual Guid LocationId
        {
            get;set;
        }

        [JsonProperty("device_id")]
        public virtual Guid DeviceId
        {
            get;set;
        }

        [JsonProperty("event_type", NullValueHandling = NullValueHandling.Ignore)]
        public EventTypes EventType
        {
            get;set;
        }

        /// <summary>
        /// Free-form payload whose format depends on EventType. With a null value the key is left
        /// out instead of being written as null.
        /// </summary>
        [JsonProperty("event_data", NullValueHandling = NullValueHandling.Ignore)]
        public string EventData
        {
            get; set;
        }
    }

    /// <summary>
    /// Represents information about the user's desktop device. This information
    /// will be uploaded if the user agrees to crash reporting, and is used to make
    /// fixing errors easier.
    /// NOTE: Please do not change the schema for serialization. The data is used by
    /// external apps.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class DesktopInformation
    {
        /// <summary>
        /// The IP address of the user
        /// </summary>
        [JsonProperty("ip_address")]
        public string IPAddress { get; set; }

        /// <summary>
        /// The user's operating system (e.g. "Windows 7")
        /// </summary>
        [JsonProperty("os")]
        public string OperatingSystem { get; set; }

        /// <summary>
        /// The user's system architecture (e.g. "AMD64")
        /// </summary>
        [JsonProperty("architecture")]
        public string Architecture { get; set; }

        /// <summary>
        /// The user's operating system service pack
        /// </summary>
        [JsonProperty("service_pack")]
        public string ServicePack { get; set; }

        /// <summary>
        /// The computer's processor (e.g. "Intel(R) Core(tm)2 Duo CPU     E7600  @ 3.06GHz")
        /// </summary>
        [JsonProperty("processor")]
        public string Processor { get; set; }

        /// <summary>
        /// The screen resolution of the desktop device in use (in the format <width>x<height>)
        /// </summary>
        [JsonProperty("resolution")]
        public string Resolution { get; set; }

        /// <summary>
        /// The device's manufacturer (e.g. "Dell Inc.", "HP", etc)
        /// </summary>
        [JsonProperty("manufacturer")]
        public string Manufacturer { get; set; }
    }
}
