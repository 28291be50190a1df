/*
 * Holds one installation's whole object graph: address, firmware and network settings, plus one
 * set for each kind of entity (levels, networks, lamps, emitters, groups, scenes, keypads,
 * triggers and more), read from and written to JSON through Newtonsoft attributes. Every
 * collection setter sends its items through AddAssociation, which stamps each item with this
 * Location and then, through AssociationWork, files it in the matching set. For lamps, emitters,
 * satellites, scenes, keypads, keypad triggers and groupings it also files the item in an Id
 * lookup map, which PopulateMaps can rebuild from the sets. Read-only properties derive views from
 * the sets, such as provisioned devices, the timestamp device or the emergency satellite. Other
 * methods hand out logical addresses and scene ids, apply scene and group limits, switch
 * photosensor and emitter-parent caches on and off in matched pairs, and reset the location into a
 * template.
 */
namespace Oblania.Data.Entities
{
    using Oblania.Data.Services.Helpers;
    using Oblania.Utils.ColorUtility;
    using Newtonsoft.Json;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;

    /// <summary>
    /// Represents geographic location.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class Location : LocationMetaData, ISyncable
    {
        /// <summary>
        /// Excluded from JSON and not set by the constructor, so a new or deserialized Location
        /// starts with false.
        /// </summary>
        [JsonIgnore]
        public bool NoPublishAttemptSinceDeviceAdded;

        /// <summary>
        /// Each kind of entity has its own set. The public IEnumerable properties hand these sets
        /// out directly, and the constructor creates every one, so the getters do not return null
        /// after construction.
        /// </summary>
        private HashSet<Level> levels;
        private HashSet<Network> networks;
        private HashSet<Room> rooms;
        private HashSet<DimmingCurve> dimmingCurves;
        /// <summary>
        /// Id maps exist beside the sets only for lamps, emitters, satellites, scenes, keypads,
        /// keypad triggers and groupings. AssociationWork keeps each map in step with its set.
        /// </summary>
        internal IDictionary<Guid, Lamp> lampsById;
        private HashSet<Lamp> lamps;
        internal IDictionary<Guid, Emitter> emittersById;
        private HashSet<Emitter> emitters;
        private HashSet<Group> groups;
        /// <summary>
        /// Groupings are bucketed by their GroupId, not by their own Id, so one key leads to every
        /// grouping of that group.
        /// </summary>
        internal IDictionary<Guid, HashSet<Grouping>> groupingsByGroupId;
        private HashSet<Grouping> groupings;
        private HashSet<DmxOutFixture> dmxOutFixtures;
        private HashSet<AnalogIoConfiguration> analogIoConfigurations;
        private HashSet<AnalogIoTrigger> analogIoTriggers;
        private HashSet<DmxTrigger> dmxTriggers;
        internal IDictionary<Guid, Satellite> satellitesById;
        private HashSet<Satellite> satellites;
        private HashSet<SatelliteCloud> satelliteClouds;
        private HashSet<MasterGroup> masterGroups;
        internal IDictionary<Guid, Scene> scenesById;
        private HashSet<Scene> scenes;
        private HashSet<SceneState> sceneStates;
        internal IDictionary<Guid, Keypad> keypadsById;
        private HashSet<Keypad> keypads;
        private HashSet<KeypadButton> keypadButtons;
        internal IDictionary<Guid, KeypadTrigger> keypadTriggersById;
        private HashSet<KeypadTrigger> keypadTriggers;
        private HashSet<TimeTriggerEntry> timeTriggerEntries;
        private HashSet<TimeTrigger> timeTriggers;
        private HashSet<UsbDevice> usbs;
        private HashSet<FirmwarePropagatorInfo> firmwarePropagatorInfos;
        internal IDictionary<Guid, Diagnostics> diagnosticsById;
        private HashSet<Diagnostics> diagnostics;
        private HashSet<Dimmer> dimmers;
        private HashSet<DistributedController> distributedControllers;

        // The maps PopulateMaps fills, by Id, for the entities that look up their links.
        internal IDictionary<Guid, Lamp> LampsById { get { return lampsById; } }
        internal IDictionary<Guid, Emitter> EmittersById { get { return emittersById; } }
        /// <summary>
        /// Exposes the same per-group bucket map as groupingsByGroupId under another name; it is
        /// keyed by group Id, not grouping Id.
        /// </summary>
        internal IDictionary<Guid, HashSet<Grouping>> BulkGroupings { get { return groupingsByGroupId; } }
        internal IDictionary<Guid, Satellite> SatellitesById { get { return satellitesById; } }
        internal IDictionary<Guid, Scene> ScenesById { get { return scenesById; } }
        internal IDictionary<Guid, Keypad> KeypadsById { get { return keypadsById; } }
        internal IDictionary<Guid, KeypadTrigger> KeypadTriggersById { get { return keypadTriggersById; } }

        #region Property Resolvers

        /// <summary>
        /// The class uses MemberSerialization.OptIn, so only members carrying JsonProperty are read
        /// or written. Everything else, including unattributed views such as OrgGroups and
        /// AllDevices, stays out of the JSON.
        /// </summary>
        [JsonProperty("address")]
        public virtual String Address { get; set; }

        [JsonProperty("city")]
        public virtual String City { get; set; }

        /// <summary>
        /// NullValueHandling.Ignore leaves a null State out when writing and skips a JSON null when
        /// reading, so the value already held is kept.
        /// </summary>
        [JsonProperty("state", NullValueHandling = NullValueHandling.Ignore)]
        public virtual String State { get; set; }

        [JsonProperty("country", NullValueHandling = NullValueHandling.Ignore)]
        public virtual String Country { get; set; }

        /// <summary>
        /// Lat and Long are non-nullable decimals, so Ignore never drops them on output. On input
        /// it only lets a JSON null be skipped, which keeps the previous value (0 for a new
        /// Location).
        /// </summary>
        [JsonProperty("lat", NullValueHandling = NullValueHandling.Ignore)]
        public virtual decimal Lat { get; set; }

        [JsonProperty("long", NullValueHandling = NullValueHandling.Ignore)]
        public virtual decimal Long { get; set; }

        [JsonProperty("time_zone", NullValueHandling = NullValueHandling.Ignore)]
        public virtual String TimeZone { get; set; }

        [JsonProperty("installation_type")]
        public virtual string InstallationType { get; set; }

        /// <summary>
        /// IsMultipanCapable tests this value. A SatelliteCloudInstallation changes which networks
        /// ActiveNetworks returns and whether CanAddRemoveHubs can be true.
        /// </summary>
        [JsonProperty("network_type")]
        public virtual InstallationTypes Type { get; set; }

        [JsonProperty("purchase_order_number", NullValueHandling = NullValueHandling.Ignore)]
        public virtual string PurchaseOrderNumber { get; set; }

        /// <summary>
        /// The constructor sets this to an empty string, and DeleteDeviceFromInstallation and
        /// CopyAsTemplate reset it the same way.
        /// </summary>
        [JsonProperty("last_connected")]
        public virtual string LastConnected { get; set; }

        /// <summary>
        /// Only the Id is stored and serialized; TimestampDevice resolves it against AllDevices on
        /// every read.
        /// </summary>
        [JsonProperty("timestamp_device_id")]
        public Guid TimestampDeviceId { get; set; }

        /// <summary>
        /// The constructor gives all six required firmware fields the same default string, and
        /// values from JSON replace them on load.
        /// </summary>
        [JsonProperty("required_lamp_fw_version")]
        public string RequiredLampFwVersion { get; set; }

        [JsonProperty("required_linear_fw_version")]
        public string RequiredLinearFwVersion { get; set; }

        [JsonProperty("required_keypad_fw_version")]
        public string RequiredKeypadFwVersion { get; set; }

        [JsonProperty("required_satellite_fw_version")]
        public string RequiredSatelliteFwVersion { get; set; }

        [JsonProperty("required_distributed_controller_fw_version")]
        public string RequiredDistributedControllerFwVersion { get; set; }

        [JsonProperty("required_hub_fw_version")]
        public string RequiredHubFwVersion { get; set; }

        [JsonIgnore]
        public Device TimestampDevice
        {
            get
            {
                // Builds a fresh AllDevices set on each access and scans it. Returns null when no
                // lamp, keypad, satellite, USB device, hub or distributed controller carries this
                // Id.
                return AllDevices.FirstOrDefault(sd => sd.Id == TimestampDeviceId);
            }

            set
            {
                // Assigning null stores Guid.Empty rather than keeping the old Id.
                TimestampDeviceId = value == null ? Guid.Empty
                                                  : value.Id;
            }
        }

        [JsonProperty("broadcast_ack_enabled")]
        public virtual BroadcastAckSetting BroadcastAckEnabled { get; set; }

        [JsonProperty("levels_attributes", NullValueHandling = NullValueHandling.Ignore)]
        public virtual IEnumerable<Level> Levels
        {
            get
            {
                // Returns the live HashSet typed as IEnumerable, so callers see later additions
                // and removals. Enumerating it while an association is added or removed throws
                // InvalidOperationException.
                return levels;
            }

            set
            {
                // Assigning does not replace the set. AddAssociations adds each item to the
                // existing set, sets the item's Location to this Location and skips null items, so
                // deserialization and repeated assignment accumulate. The same holds for every
                // collection setter below.
                AddAssociations(value);
            }
        }

        [JsonProperty("networks_attributes", NullValueHandling = NullValueHandling.Ignore)]
        public virtual IEnumerable<Network> Networks
        {
            get
            {
                return networks;
            }

            set
            {
                AddAssociations(value);
            }
        }

        [JsonIgnore]
        public IEnumerable<Network> ActiveNetworks
        {
            get
            {
                // Outside multipan installations any Active network qualifies. In multipan ones
                // the network also needs a non-null ParentDevice that is provisioned, so an active
                // network with a missing or unprovisioned parent drops out.
                return !IsMultipanCapable
                    ? Networks.Where(se => se.Status == Network.NetworkStatus.Active)
                    : Networks.Where(sf => sf.Status == Network.NetworkStatus.Active && sf.ParentDevice != null && sf.ParentDevice.IsProvisioned);
            }
        }

        [JsonProperty("rooms_attributes", NullValueHandling = NullValueHandling.Ignore)]
        public virtual IEnumerable<Room> Rooms
        {
            get
            {
                return rooms;
            }

            set
            {
                AddAssociations(value);
            }
        }

        [JsonProperty("dimming_curves_attributes", NullValueHandling = NullValueHandling.Ignore)]
        public virtual IEnumerable<DimmingCurve> DimmingCurves
        {
            get
            {
                return dimmingCurves;
            }

            set
            {
                AddAssociations(value);
            }
        }

        [JsonProperty("lamps_attributes", NullValueHandling = NullValueHandling.Ignore)]
        public virtual IEnumerable<Lamp> Lamps
        {
            get
            {
                return lamps;
            }

            set
            {
                AddAssociations(value);
            }
        }

        [JsonProperty("emitters_attributes")]
        public IEnumerable<Emitter> Emitters
        {
            get
            {
                return emitters;
            }

            set
            {
                AddAssociations(value);
            }
        }

        [JsonProperty("groups_attributes", NullValueHandling = NullValueHandling.Ignore)]
        public virtual IEnumerable<Group> Groups
        {
            get
            {
                return groups;
            }

            set
            {
                AddAssociations(value);
            }
        }

        [JsonProperty("groupings_attributes", NullValueHandling = NullValueHandling.Ignore)]
        public virtual IEnumerable<Grouping> Groupings
        {
            get
            {
                return groupings;
            }

            set
            {
                AddAssociations(value);
            }
        }

        [JsonProperty("dmx_out_fixtures_attributes")]
        public IEnumerable<DmxOutFixture> DmxOutFixtures
        {
            get
            {
                return dmxOutFixtures;
            }

            set
            {
                AddAssociations(value);
            }
        }

        [JsonProperty("analog_io_configurations_attributes")]
        public IEnumerable<AnalogIoConfiguration> AnalogIoConfigurations
        {
            get
            {
                return analogIoConfigurations;
            }

            set
            {
                AddAssociations(value);
            }
        }

        [JsonProperty("analog_io_triggers_attributes")]
        public IEnumerable<AnalogIoTrigger> AnalogIoTriggers
        {
            get
            {
                return analogIoTriggers;
            }

            set
            {
                AddAssociations(value);
            }
        }

        [JsonProperty("dmx_triggers_attributes")]
        public IEnumerable<DmxTrigger> DmxTriggers
        {
            get
            {
                return dmxTriggers;
            }

            set
            {
                AddAssociations(value);
            }
        }

        [JsonProperty("satellites_attributes", NullValueHandling = NullValueHandling.Ignore)]
        public virtual IEnumerable<Satellite> Satellites
        {
            get
            {
                return satellites;
            }

            set
            {
                AddAssociations(value);
            }
        }

        /// <summary>
        /// The JSON name says hubs while the type is SatelliteCloud. ProvisionedHubs,
        /// GetTimeTriggerRunner and GetSyncTimestampDevice treat these same entities as hubs.
        /// </summary>
        [JsonProperty("hubs_attributes", NullValueHandling = NullValueHandling.Ignore)]
        public virtual IEnumerable<SatelliteCloud> SatelliteClouds
        {
            get
            {
                return satelliteClouds;
            }

            set
            {
                AddAssociations(value);
            }
        }

        [JsonProperty("master_groups_attributes", NullValueHandling = NullValueHandling.Ignore)]
        public virtual IEnumerable<MasterGroup> MasterGroups
        {
            get
            {
                return masterGroups;
            }

            set
            {
                AddAssociations(value);
            }
        }

        /// <summary>
        /// Held as a Base64 string because that is the form the JSON carries. The private field is
        /// serialized directly because it carries its own JsonProperty.
        /// </summary>
        [JsonProperty("ketranet_key")]
        private string ketranetKey;

        public byte[] KetranetKey
        {
            get
            {
                if (ketranetKey != null)
                {
                    // Decodes on every read, so each call returns a new array, and changing that
                    // array does not alter the stored key. Malformed Base64 loaded from JSON
                    // throws FormatException here, on first read, not during deserialization.
                    return Convert.FromBase64String(ketranetKey);
                }
                return null;
            }

            set
            {
                // Encodes on write; assigning null clears the stored string.
                ketranetKey = value == null ? null : Convert.ToBase64String(value);
            }
        }

        /// <summary>
        /// Defaults to true, so the limits in CanAddNewScene and CanAddNewGroup apply unless the
        /// JSON or a caller turns them off.
        /// </summary>
        private bool n4MemoryLimitsEnabled = true;

        [JsonProperty(propertyName: "n4_memory_limits_enabled")]
        public bool N4MemoryLimitsEnabled
        {
            get
            {
                return n4MemoryLimitsEnabled;
            }

            set
            {
                n4MemoryLimitsEnabled = value;
            }
        }

        /// <summary>
        /// The field initializer gives 1023, but the constructor body runs after initializers and
        /// sets 1024, so every constructed Location uses 1024. It sizes the slot array in
        /// GetNextGroupLogicalAddress and is the base of GetNumberOfAvailableLogicals.
        /// </summary>
        private UInt16 maxAvailableLogical = 1023;

        [JsonIgnore]
        public Group RootGroup
        {
            get
            {
                // The group at logical address 0 is the root; CreateNewGroup names a group
                // "Installation" exactly when it receives address 0. Returns null if no group
                // holds 0.
                return Groups.Where(sg => sg.LogicalAddress == 0).FirstOrDefault();
            }
        }

        [JsonIgnore]
        public IEnumerable<Group> ControlGroups
        {
            get
            {
                return Groups.Where(sh => sh.GroupType == GroupType.Control);
            }
        }

        public IEnumerable<Group> OrgGroups
        {
            get
            {
                // Every group whose type is not Control, so ControlGroups and OrgGroups together
                // split Groups with no overlap.
                return Groups.Where(si => si.GroupType != GroupType.Control);
            }
        }

        [JsonIgnore]
        public IEnumerable<Group> GroupsWithEndpointMembers
        {
            get
            {
                // Keeps groups that have at least one grouping whose MemberType is neither "Group"
                // nor "Keypad". The comparison is exact, case-sensitive text, so any other
                // spelling counts as a different member type.
                return Groups.Where(sj => sj.Groupings.Any(sk => sk.MemberType != "Group" && sk.MemberType != "Keypad"));
            }
        }

        [JsonProperty("scenes_attributes", NullValueHandling = NullValueHandling.Ignore)]
        public virtual IEnumerable<Scene> Scenes
        {
            get
            {
                return scenes;
            }

            set
            {
                AddAssociations(value);
            }
        }

        [JsonProperty("scene_states_attributes")]
        public IEnumerable<SceneState> SceneStates
        {
            get
            {
                return sceneStates;
            }

            set
            {
                AddAssociations(value);
            }
        }

        [JsonProperty("keypads_attributes", NullValueHandling = NullValueHandling.Ignore)]
        public virtual IEnumerable<Keypad> Keypads
        {
            get
            {
                return keypads;
            }

            set
            {
                AddAssociations(value);
            }
        }

        [JsonProperty("keypad_buttons_attributes")]
        public IEnumerable<KeypadButton> KeypadButtons
        {
            get
            {
                return keypadButtons;
            }

            set
            {
                AddAssociations(value);
            }
        }

        [JsonProperty("keypad_triggers_attributes")]
        public IEnumerable<KeypadTrigger> KeypadTriggers
        {
            get
            {
                return keypadTriggers;
            }

            set
            {
                AddAssociations(value);
            }
        }

        [JsonProperty("time_trigger_entries_attributes", NullValueHandling = NullValueHandling.Ignore)]
        public virtual IEnumerable<TimeTriggerEntry> TimeTriggerEntries
        {
            get
            {
                return timeTriggerEntries;
            }

            set
            {
                AddAssociations(value);
            }
        }

        [JsonProperty("time_triggers_attributes")]
        public IEnumerable<TimeTrigger> TimeTriggers
        {
            get
            {
                return timeTriggers;
            }

            set
            {
                AddAssociations(value);
            }
        }

        [JsonProperty("usbs_attributes", NullValueHandling = NullValueHandling.Ignore)]
        public virtual IEnumerable<UsbDevice> USBs
        {
            get
            {
                return usbs;
            }

            set
            {
                AddAssociations(value);
            }
        }

        [JsonProperty("firmware_propagator_infos_attributes")]
        public virtual IEnumerable<FirmwarePropagatorInfo> FirmwarePropagatorInfo
        {
            get
            {
                return firmwarePropagatorInfos;
            }

            set
            {
                AddAssociations(value);
            }
        }

        [JsonProperty("diagnostics_attributes", NullValueHandling = NullValueHandling.Ignore)]
        public virtual IEnumerable<Diagnostics> Diagnostics
        {
            get
            {
                return diagnostics;
            }

            set
            {
                AddAssociations(value);
            }
        }

        [JsonProperty("dimmers_attributes")]
        public IEnumerable<Dimmer> Dimmers
        {
            get
            {
                return dimmers;
            }

            set
            {
                AddAssociations(value);
            }
        }

        [JsonProperty("distributed_controllers_attributes")]
        public IEnumerable<DistributedController> DistributedControllers
        {
            get
            {
                return distributedControllers;
            }

            set
            {
                AddAssociations(value);
            }
        }

        /// <summary>
        /// These four flags are runtime state only: JsonIgnore and OptIn keep them out of JSON, so
        /// a loaded Location starts with all four false.
        /// </summary>
        private Boolean analogScalingCached;

        [JsonIgnore]
        public bool AnalogScalingCached
        {
            get
            {
                return analogScalingCached;
            }

            set
            {
                analogScalingCached = value;
            }
        }

        private Boolean supportsAICache;

        [JsonIgnore]
        public bool SupportsAICache
        {
            get
            {
                return supportsAICache;
            }

            set
            {
                supportsAICache = value;
            }
        }

        private Boolean supportsRemoteShowCached;

        [JsonIgnore]
        public bool SupportsRemoteShowCached
        {
            get
            {
                return supportsRemoteShowCached;
            }

            set
            {
                supportsRemoteShowCached = value;
            }
        }

        private Boolean supportsRemoteShowCache;

        [JsonIgnore]
        public bool SupportsRemoteShowCache
        {
            get
            {
                return supportsRemoteShowCache;
            }

            set
            {
                supportsRemoteShowCache = value;
            }
        }
        #endregion // Property Resolvers

        /// <summary>
        /// Gets the content targets (Group, Dmx Out Fixture, Analog IO, Dimmer) in the installation.
        /// </summary>
        [JsonIgnore]
        public HashSet<ContentTarget> ContentTargets
        {
            get
            {
                // Builds a new set on each access, so adding to the result does not change the
                // location. Groups, DMX out fixtures, analog IO configurations and dimmers all go
                // into one set typed by their common ContentTarget base.
                HashSet<ContentTarget> targets = new HashSet<ContentTarget>();
                targets.UnionWith(Groups);
                targets.UnionWith(DmxOutFixtures);
                targets.UnionWith(AnalogIoConfigurations);
                targets.UnionWith(Dimmers);
                return targets;
            }
        }

        #region Devices

        /// <summary>
        /// Returns all provisioned Lamps, Keypads, Satellites, USBs, Hubs and DCs associated with this location.
        /// </summary>
        [JsonIgnore]
        public HashSet<Device> ProvisionedDevices
        {
            get
            {
                // A new set per call. Each of the six device collections is filtered by
                // IsProvisioned, and the union removes any item present in two of them.
                HashSet<Device> devices = new HashSet<Device>();
                devices.UnionWith(Lamps.Where(sl => sl.IsProvisioned));
                devices.UnionWith(Keypads.Where(sm => sm.IsProvisioned));
                devices.UnionWith(Satellites.Where(sn => sn.IsProvisioned));
                devices.UnionWith(USBs.Where(so => so.IsProvisioned));
                devices.UnionWith(SatelliteClouds.Where(sp => sp.IsProvisioned));
                devices.UnionWith(DistributedControllers.Where(sq => sq.IsProvisioned));
                return devices;
            }
        }

        [JsonIgnore]
        public IEnumerable<Device> ProvisionedZigbeeDevices
        {
            get
            {
                // A device counts only when it equals its own ParentZigBeeDevice. USB devices and
                // virtual keypads are excluded even when provisioned.
                IEnumerable<Device> devices = ProvisionedDevices.Where(sr => sr.Equals(sr.ParentZigBeeDevice) && sr.DeviceType != Oblania.Controller.Controller.DeviceTypes.USB && !(sr is Keypad && (sr as Keypad).IsVirtual));
                return devices;
            }
        }

        /// <summary>
        /// Gets the provisioned, control capable devices.
        /// </summary>
        public HashSet<Device> ProvisionedControlDevices
        {
            get
            {
                // Unlike ProvisionedDevices, this tests Status == Provisioned directly and covers
                // only satellites, keypads and hubs, not lamps, USB devices or distributed
                // controllers.
                HashSet<Device> devices = new HashSet<Device>();
                devices.UnionWith(Satellites.Where(ss => ss.Status == Device.DeviceStatus.Provisioned));
                devices.UnionWith(Keypads.Where(st => st.Status == Device.DeviceStatus.Provisioned));
                devices.UnionWith(SatelliteClouds.Where(su => su.Status == Device.DeviceStatus.Provisioned));
                return devices;
            }
        }

        /// <summary>
        /// Gets every device associated with this Location.
        /// </summary>
        public HashSet<Device> AllDevices
        {
            get
            {
                // No status filter, so discovered and unknown devices are included along with
                // provisioned ones.
                HashSet<Device> devices = new HashSet<Device>();
                devices.UnionWith(Lamps);
                devices.UnionWith(Keypads);
                devices.UnionWith(Satellites);
                devices.UnionWith(USBs);
                devices.UnionWith(SatelliteClouds);
                devices.UnionWith(DistributedControllers);
                return devices;
            }
        }

        [JsonIgnore]
        public IEnumerable<SatelliteCloud> ProvisionedHubs
        {
            get
            {
                // A deferred query, re-evaluated against the hub set each time it is enumerated.
                return SatelliteClouds.Where(sv => sv.IsProvisioned);
            }
        }

        [JsonIgnore]
        public bool IsMultipanCapable
        {
            get
            {
                return Type == InstallationTypes.SatelliteCloudInstallation;
            }
        }

        [JsonIgnore]
        public bool CanAddRemoveHubs
        {
            get
            {
                // Both conditions must hold: the installation type must be
                // SatelliteCloudInstallation and IsSecureInstallation must be true.
                return IsMultipanCapable && IsSecureInstallation;
            }
        }

        [JsonIgnore]
        public Network ActiveNetwork
        {
            get
            {
                // Returns the first Active network in set order. If several are Active, HashSet
                // does not define which comes back, and unlike ActiveNetworks this does not check
                // the parent device in multipan installations.
                return Networks.Where(sw => sw.Status == Network.NetworkStatus.Active).FirstOrDefault();
            }
        }
        #endregion // Devices

        [JsonIgnore]
        public bool EmergencyModeEnabled
        {
            get
            {
                // Returns true at the first Emergency1 analog configuration found on a provisioned
                // satellite. The configurations of unprovisioned satellites are never inspected.
                foreach (Satellite satellite in Satellites)
                {
                    if (satellite.IsProvisioned)
                    {
                        foreach (AnalogIoConfiguration config in satellite.AnalogIoConfigurations)
                        {
                            if (config.AnalogProfile == Oblania.Controller.Controller.AnalogProfile.Emergency1)
                            {
                                return true;
                            }
                        }
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Returns a Satellite which will be used to send "Emergency Mode" transactions.
        /// </summary>
        [JsonIgnore]
        public Satellite ZigbeeEmergencyModeSatellite
        {
            get
            {
                // The break below stops after the first Emergency1 match, so each qualifying
                // satellite is added once.
                HashSet<Satellite> satellites = new HashSet<Satellite>();

                foreach (Satellite sat in Satellites.Where(sx => sx.IsProvisioned))
                {
                    foreach (AnalogIoConfiguration config in sat.AnalogIoConfigurations)
                    {
                        if (config.AnalogProfile == Oblania.Controller.Controller.AnalogProfile.Emergency1)
                        {
                            satellites.Add(sat);
                            break;
                        }
                    }
                }

                // Prefers a candidate with no provisioned lamps, taking whichever one the set
                // yields first. If every candidate has lamps, it falls back to the lowest
                // LogicalAddress, and it returns null when there are no candidates. Example:
                // candidates at addresses 5 (two lamps) and 3 (one lamp) give 3; adding a
                // lamp-free one at 9 gives 9.
                return satellites.Where(sy => sy.ProvisionedLamps.Count() == 0).FirstOrDefault() ?? satellites.OrderBy(sz => sz.LogicalAddress).FirstOrDefault();
            }
        }

        /// <summary>
        /// Whether any provisioned zigbee device in the installation has a CPU.
        /// </summary>
        [JsonIgnore]
        public bool HasCpuDevice
        {
            get
            {
                // Built on ProvisionedZigbeeDevices, so USB devices and virtual keypads never
                // count even when HasCPU is true.
                return ProvisionedZigbeeDevices.Where(ta => ta.HasCPU).Any();
            }
        }

        [JsonIgnore]
        public bool SoftwareUpgradeRequired
        {
            get
            {
                // Example: a CurrentDSVersion of "3.1" parses and compares above "3.0", so the
                // result is true, while "3.0" gives false. A null version fails to parse and
                // String.Compare ranks null below any string, so the result is false.
                return CompareVersions(CurrentDSVersion, "3.0") > 0;
            }
        }

        /// <summary>
        /// A version that parses is compared part by part as numbers, so "10.0" sorts after "3.0"; a null or any
        /// other text is compared as a string.
        /// </summary>
        internal static int CompareVersions(string a, string b)
        {
            // Both strings must parse before the numeric comparison is used; if either fails, both
            // are compared with the culture-sensitive String.Compare. Example: "2.10" against
            // "2.9" gives a positive result numerically, where plain text comparison would rank
            // "2.10" lower.
            return Version.TryParse(a, out Version left) && Version.TryParse(b, out Version right) ? left.CompareTo(right) : String.Compare(a, b);
        }

        /// <summary>
        /// Every set and map is created here, before any JSON setter runs, because those setters
        /// call AddAssociations into them. CreatedDSVersion, the firmware fields and
        /// BroadcastAckEnabled get defaults that loaded JSON may overwrite.
        /// </summary>
        public Location()
        {
            // Set the defaults
            CreatedDSVersion = "2.0";
            RequiredLampFwVersion = "1.4.0";
            RequiredLinearFwVersion = "1.4.0";
            RequiredKeypadFwVersion = "1.4.0";
            RequiredSatelliteFwVersion = "1.4.0";
            RequiredDistributedControllerFwVersion = "1.4.0";
            RequiredHubFwVersion = "1.4.0";

            #region Initialize Sets
            levels = new HashSet<Level>();
            networks = new HashSet<Network>();
            rooms = new HashSet<Room>();
            dimmingCurves = new HashSet<DimmingCurve>();
            lamps = new HashSet<Lamp>();
            emitters = new HashSet<Emitter>();
            groups = new HashSet<Group>();
            groupings = new HashSet<Grouping>();
            dmxOutFixtures = new HashSet<DmxOutFixture>();
            analogIoConfigurations = new HashSet<AnalogIoConfiguration>();
            analogIoTriggers = new HashSet<AnalogIoTrigger>();
            dmxTriggers = new HashSet<DmxTrigger>();
            satellites = new HashSet<Satellite>();
            satelliteClouds = new HashSet<SatelliteCloud>();
            masterGroups = new HashSet<MasterGroup>();
            scenes = new HashSet<Scene>();
            sceneStates = new HashSet<SceneState>();
            keypads = new HashSet<Keypad>();
            keypadButtons = new HashSet<KeypadButton>();
            keypadTriggers = new HashSet<KeypadTrigger>();
            timeTriggerEntries = new HashSet<TimeTriggerEntry>();
            timeTriggers = new HashSet<TimeTrigger>();
            usbs = new HashSet<UsbDevice>();
            firmwarePropagatorInfos = new HashSet<FirmwarePropagatorInfo>();
            diagnostics = new HashSet<Diagnostics>();
            dimmers = new HashSet<Dimmer>();
            distributedControllers = new HashSet<DistributedController>();
            #endregion // Initialize Sets

            LastConnected = "";
            BroadcastAckEnabled = BroadcastAckSetting.Enabled;
            // Overrides the 1023 from the field initializer.
            maxAvailableLogical = 1024;

            #region Initalize Dictionaries
            // The maps start empty; AssociationWork fills them as items arrive through the
            // setters, or PopulateMaps fills them from the sets.
            lampsById = new Dictionary<Guid, Lamp>();
            emittersById = new Dictionary<Guid, Emitter>();
            satellitesById = new Dictionary<Guid, Satellite>();
            scenesById = new Dictionary<Guid, Scene>();
            keypadsById = new Dictionary<Guid, Keypad>();
            keypadTriggersById = new Dictionary<Guid, KeypadTrigger>();
            groupingsByGroupId = new Dictionary<Guid, HashSet<Grouping>>();
            #endregion // Initialize dictionaries
        }

        public void PopulateMaps()
        {
            // Clears every map first, so an entry whose item has left its set does not survive the
            // rebuild. CopyAsTemplate calls this as its last step.
            lampsById.Clear();
            emittersById.Clear();
            satellitesById.Clear();
            scenesById.Clear();
            keypadsById.Clear();
            keypadTriggersById.Clear();
            groupingsByGroupId.Clear();

            // Populate our lookup dictionaries
            foreach (Lamp lamp in lamps)
            {
                // Dictionary.Add throws ArgumentException if two members of one set share an Id,
                // unlike AssociationWork, which keeps the first and ignores the second.
                lampsById.Add(lamp.Id, lamp);
            }

            foreach (Emitter emit in emitters)
            {
                emittersById.Add(emit.Id, emit);
            }

            foreach (Satellite sat in satellites)
            {
                satellitesById.Add(sat.Id, sat);
            }

            foreach (Scene scene in scenes)
            {
                scenesById.Add(scene.Id, scene);
            }

            foreach (Keypad pad in keypads)
            {
                keypadsById.Add(pad.Id, pad);
            }

            foreach (KeypadTrigger trigger in keypadTriggers)
            {
                keypadTriggersById.Add(trigger.Id, trigger);
            }

            foreach (Grouping grouping in groupings)
            {
                // Builds one bucket per GroupId, in the same way AssociationWork does one grouping
                // at a time.
                if (groupingsByGroupId.ContainsKey(grouping.GroupId))
                {
                    groupingsByGroupId[grouping.GroupId].Add(grouping);
                }
                else
                {
                    groupingsByGroupId.Add(grouping.GroupId, new HashSet<Grouping> { grouping });
                }
            }
        }

        #region Photosensor Controlled Emitter Calc Caching

        /// <summary>
        /// Gets the Emitters in the Location which have a Group in their direct parents
        /// which has a Photosensor/LightSensor controller.  During emitter refresh, if
        /// the EmitterParentGroup cache is populated, this is used to optimize parent
        /// group calculation.
        /// </summary>
        public HashSet<Guid> GetEmittersWithPhotosensors()
        {
            // Returns member Ids only. An Id is included even when no matching Emitter is in
            // Emitters, and an emitter appears once however many photosensor groups hold it.
            HashSet<Guid> emitters = new HashSet<Guid>();
            foreach (Grouping grouping in Groupings)
            {
                if (grouping.MemberType == "Emitter" && grouping.Group.HasPhotosensorIntensityControl)
                {
                    emitters.Add(grouping.MemberId);
                }
            }
            return emitters;
        }

        /// <summary>
        /// Activates the PhotosensorOverride for Groups in the Location, which limits
        /// the calculations performed during SharedControlVector calculation to the bare
        /// minimum required to calculate intensity overrides.  If this cache is cleared
        /// an Emitter cannot possibly be controlled by this situation ... DO NOT CALL THIS
        /// IF THERE WILL BE ANY POSSIBILITY OF THE EFFECTIVE INTENSITY BEING UNCALCULATED.
        /// THIS WOULD PREVENT THE PIPELINE FROM RUNNING THE OPTIMIZED METHODS WHICH WOULD
        /// PULL UP THE OVERRIDE VALUE.  IF YOU ARE GOING TO DO THIS YOU SHOULD FIRST VERIFY
        /// THAT THE INSTALLATION HAS AT LEAST SOME GROUPS WITH PHOTOSENSOR INTENSITY CONTROL.
        /// Not doing this will result in Emitters performing a LOT of extra work.
        /// </summary>
        public void ActivatePhotosensorControlCache()
        {
            // Applies to every group, including those with no photosensor control.
            // DeactivatePhotoseonsorControlCache undoes it in the same way.
            foreach (Group group in Groups)
            {
                group.ActivatePhotosensorControlCache();
            }
        }

        /// <summary>
        /// Activates the EmitterParentGroup cache for the location and caches the direct
        /// parentage on each Emitter.  This cache is used only by the Photosensitive Emitter
        /// calculation when a photosensor is connected.  Caching this significantly reduces
        /// processing overhead for Emitters controlled emitters (at high loads) since the
        /// SharedControlBase recalc will recalc _much_ fewer groups.  Should only be used
        /// during photo calculation as nothing will invalidate the cache after the fact.
        /// Once this is activated it must be cleared before continuing standard recalcuation
        /// to avoid SharedControlVectors from getting wrong results.
        /// </summary>
        public void ActivateEmitterParentCache()
        {
            // Map our emitters to our parent groups
            Dictionary<Guid, HashSet<Group>> parentGroups = new Dictionary<Guid, HashSet<Group>>();
            // Only groupings whose MemberType is exactly "Emitter" are mapped. Other member types
            // never reach an emitter cache.
            foreach (Grouping grouping in Groupings)
            {
                if (grouping.MemberType == "Emitter")
                {
                    if (!parentGroups.ContainsKey(grouping.MemberId))
                    {
                        parentGroups[grouping.MemberId] = new HashSet<Group>();
                    }
                    // An emitter held by several groups collects all of them in one set, so its
                    // cache lists every direct parent.
                    parentGroups[grouping.MemberId].Add(grouping.Group);
                }
            }
            foreach (Emitter emitter in Emitters)
            {
                // Emitters with no "Emitter" grouping get no cache call at all, so they keep
                // whatever cache state they had.
                if (parentGroups.ContainsKey(emitter.Id))
                {
                    emitter.CacheDirectParentGroups(parentGroups[emitter.Id]);
                }
            }
        }

        public void DeactivateEmitterParentCache()
        {
            foreach (Emitter emitter in Emitters)
            {
                // Clears every emitter, including those the activate step skipped.
                emitter.ClearDirectParentGroupsCache();
            }
        }

        /// <summary>
        /// Deactivates the photosensor cache.
        /// </summary>
        public void DeactivatePhotoseonsorControlCache()
        {
            foreach (Group group in Groups)
            {
                group.DeactivatePhotosensorControlCache();
            }
        }
        #endregion // Photoscensor Calc Caching

        /// <summary>
        /// Goes through all USB devices and determines whether there is a matching ProvisionedUsbDevice
        /// on this location.  If there is one, we return it,
        /// </summary>
        /// <returns>device if it has one in this location</returns>
        public UsbDevice GetExistingUsbFromMAC(UInt64 mac)
        {
            // Checks every USB device whatever its provisioning status and returns the first match
            // in set order, or null.
            return USBs.Where(uh => uh.LongAddress == mac).FirstOrDefault();
        }

        public Device GetExisitingDeviceFromMAC(UInt64 mac)
        {
            // Unlike the USB lookup, this searches only provisioned devices of the six kinds in
            // ProvisionedDevices.
            return ProvisionedDevices.Where(ui => ui.LongAddress == mac).FirstOrDefault();
        }

        public UInt16 GetNextLogical()
        {
            // Takes the highest value from each of four sources: device logical addresses, keypad
            // button BtnIds, group addresses, and master group addresses other than 1024. An empty
            // source contributes 0.
            UInt16 maxCtrLogical = AllDevices.OrderByDescending(sb => sb.LogicalAddress).Select(sa => sa.LogicalAddress).FirstOrDefault();
            UInt16 maxKeypadLogical = KeypadButtons.OrderByDescending(sd => sd.BtnId).Select(sc => sc.BtnId).FirstOrDefault();
            UInt16 maxGroupLogical = Groups.OrderByDescending(sf => sf.LogicalAddress).Select(se => se.LogicalAddress).FirstOrDefault();
            UInt16 maxMGroupLogical = MasterGroups.Where(sg => sg.LogicalAddress != 1024).OrderByDescending(sh => sh.LogicalAddress).Select(si => si.LogicalAddress).FirstOrDefault();

            // The largest of the four maxima. Example: devices up to 12, buttons up to 40, groups
            // up to 7 and no master groups give 40, so the method returns 41; with every source
            // empty it returns 1.
            UInt16 nextLogical = (new List<UInt16> { maxGroupLogical, maxKeypadLogical, maxCtrLogical, maxMGroupLogical })
                .OrderByDescending(sj => sj).FirstOrDefault();
            // UInt16 addition in an unchecked context wraps around, so a maximum of 65535 would
            // yield 0.
            nextLogical += 1;
            return nextLogical;
        }

        public int GetNextSceneId()
        {
            Scene scene = Scenes.OrderByDescending(sk => sk.LogicalIdentifier).FirstOrDefault();
            // Starts from the highest scene LogicalIdentifier, or from 0 with no scenes. The loop
            // then raises it to any curve's DimId, DtwId or DimmingCurveId, so the new id clears
            // both scenes and curves. Example: a top scene of 7 and a curve with DtwId 12 give 13.
            int nextId = scene != null ? scene.LogicalIdentifier : 0;
            foreach (DimmingCurve curve in DimmingCurves)
            {
                if (curve.DimId > nextId)
                {
                    nextId = curve.DimId;
                }

                if (curve.DtwId > nextId)
                {
                    nextId = curve.DtwId;
                }

                if (curve.DimmingCurveId > nextId)
                {
                    nextId = curve.DimmingCurveId;
                }
            }
            nextId++;
            return nextId;
        }

        /// <summary>
        /// Gets the available logicals on the installation.
        /// </summary>
        public int GetNumberOfAvailableLogicals
        {
            get
            {
                // A HashSet counts each address once, so a group and a master group at the same
                // address use a single slot. Master groups count whatever their address.
                HashSet<int> availableLogicals = new HashSet<int>();

                foreach (Group group in Groups)
                {
                    availableLogicals.Add(group.LogicalAddress);
                }

                foreach (MasterGroup group in MasterGroups)
                {
                    availableLogicals.Add(group.LogicalAddress);
                }

                // Example: groups at addresses 0 to 9 plus a master group at 1024 give 11 distinct
                // values, and 1024 - 1 - 11 = 1012.
                return maxAvailableLogical - 1 - availableLogicals.Count;
            }
        }

        public UInt16 GetNextGroupLogicalAddress()
        {
            // One slot per address, from 0 to maxAvailableLogical - 1 (0 to 1023 by default). Each
            // group address, and each master group address other than 1024, is used directly as an
            // index, so it must fall in that range.
            int[] availableLogicals = new int[maxAvailableLogical];

            // Set all logicals to available
            for (int i = 0; i < maxAvailableLogical; i++)
            {
                availableLogicals[i] = 0;
            }

            foreach (Group group in Groups)
            {
                availableLogicals[group.LogicalAddress] = 1;
            }

            foreach (MasterGroup group in MasterGroups.Where(sm => sm.LogicalAddress != 1024))
            {
                availableLogicals[group.LogicalAddress] = 1;
            }

            // Returns the lowest free address, so gaps left by deleted groups are reused before
            // higher ones; for example, groups at 0, 1 and 3 give 2. Unlike GetNextLogical,
            // devices and keypad buttons play no part.
            for (ushort i = 0; i < maxAvailableLogical; i++)
            {
                if (availableLogicals[i] == 0)
                {
                    return i;
                }
            }
            // Reached only when all maxAvailableLogical slots are taken.
            throw new Exception("Ran out of logicals for this location");
        }

        public Device GetTimeTriggerRunner()
        {
            // Order of preference: the provisioned hub with the lowest address, then the
            // lowest-address provisioned keypad that is neither IsX2 nor virtual, then the
            // lowest-address provisioned satellite. Returns null if none of the three exists.
            Device runner = ProvisionedDevices.OfType<SatelliteCloud>().OrderBy(sn => sn.LogicalAddress).FirstOrDefault();
            if (runner == null)
            {
                runner = ProvisionedDevices.OfType<Keypad>().Where(so => !so.IsX2 && !so.IsVirtual).OrderBy(sp => sp.LogicalAddress).FirstOrDefault();
            }
            if (runner == null)
            {
                runner = ProvisionedDevices.OfType<Satellite>().OrderBy(sq => sq.LogicalAddress).FirstOrDefault();
            }
            return runner;
        }

        /// <summary>
        /// Creates a new unsaved group, but assigns a logical
        /// </summary>
        public Group CreateNewGroup()
        {
            UInt16 nextLogical = GetNextGroupLogicalAddress();
            string groupName;
            // Address 0 is the RootGroup address, so a group created when address 0 is free gets
            // the name "Installation". Any other group gets a name that StringHelpers derives from
            // the "Group 1" template and the existing group names.
            if (nextLogical == 0)
            {
                groupName = "Installation";
            }
            else
            {
                groupName = StringHelpers.CreateAllowedNameFromTemplate("Group 1", Groups.Select(sr => sr.Name), true);

            }

            // The new group takes the first Level (null if there are none), default intensity 100,
            // white spectrum 75 and the default white chromaticity. It has no light content and no
            // dimming curve.
            Group group = new Group(this)
            {
                Name = groupName,
                Level = Levels.FirstOrDefault(),
                LogicalAddress = nextLogical,
                DefaultChromaticityX = DefaultContent.DefaultWhite.X,
                DefaultChromaticityY = DefaultContent.DefaultWhite.Y,
                DefaultIntensity = 100,
                DefaultWhiteSpectrum = 75,
                DefaultLightContent = null,
                DimmingCurve = null
            };
            group.CopyDefaultContentToCurrentContent();
            return group;
        }

        /// <summary>
        /// Gets a device which is considered the timestamp device for this installation.  Logic
        /// is as follows:
        /// 1) If installation has a provisioned Hub, use the one with the lowest logical.
        /// 2) Otherwise use the provisioned control device with a CPU with the lowest logical.
        /// </summary>
        /// <returns>a device (or hub) which has been determined to be the prefered timekeeper</returns>
        public Device GetSyncTimestampDevice()
        {
            // A provisioned hub wins whatever its CPU state. Only when there is none is a control
            // device chosen, and then only one with a CPU, so the method returns null when neither
            // step finds a device.
            SatelliteCloud cloud = SatelliteClouds.Where(su => su.IsProvisioned).OrderBy(st => st.LogicalAddress).FirstOrDefault();
            if (cloud != null)
            {
                return cloud;
            }
            return ProvisionedControlDevices.Where(sp => sp.HasCPU).OrderBy(sq => sq.LogicalAddress).FirstOrDefault();
        }

        public List<Scene> GetTimeTriggerGroupScenes()
        {
            // ShowEnable scenes sorted by TimeTriggerGroupNum and copied into a new list, so later
            // changes to Scenes do not affect it.
            return Scenes.Where(sw => sw.SceneType == Scene.SceneTypes.ShowEnable).OrderBy(sx => sx.TimeTriggerGroupNum).ToList();
        }

        public Scene GetShowEnableScene(Int32 timeTriggerGroupNum)
        {
            // Returns the first ShowEnable scene with that number in set order, or null.
            return Scenes.Where(um => um.SceneType == Scene.SceneTypes.ShowEnable && um.TimeTriggerGroupNum == timeTriggerGroupNum).FirstOrDefault();
        }

        /// <summary>
        /// Gets the DimmingCurve combination assoicated with the content that is being passed to
        /// this function.  Creates one if none exists.
        /// </summary>
        /// <param name="content"></param>
        /// <returns>the content's dimming curve</returns>
        public DimmingCurve GetDimmingCurve(LightContent content)
        {
            // Matches on DefaultLightContentId, so content must not be null. The three ids below
            // come from separate GetNextSceneId calls, each computed from Scenes and DimmingCurves
            // as they stand at that moment.
            DimmingCurve curve = DimmingCurves.FirstOrDefault(uj => uj.DefaultLightContentId == content.Id);
            if (curve == null)
            {
                curve = new DimmingCurve(this)
                {
                    DimId = GetNextSceneId(),
                    DtwId = GetNextSceneId(),
                    DimmingCurveId = GetNextSceneId(),
                    DefaultLightContentId = content.Id
                };
            }
            return curve;
        }

        /// <summary>
        /// Deprovisions a device of this location.
        /// </summary>
        /// <param name="device">the Device to delete; if it is the sync timestamp device, last connected is cleared</param>
        public void DeleteDeviceFromInstallation(Device device)
        {
            // The comparison runs before Deprovision, so it sees the device while it is still
            // provisioned and GetSyncTimestampDevice can still pick it.
            if (device.Equals(GetSyncTimestampDevice()))
            {
                LastConnected = "";
            }
            device.Deprovision();
        }

        public bool IsDescriptorUsedForScenes(String descriptor)
        {
            // ShowEnable scenes are ignored. Any other scene counts if one of its scene states
            // lists the descriptor in its Descriptors.
            return Scenes.Any(uk => uk.SceneType != Scene.SceneTypes.ShowEnable && uk.SceneStates.Any(ul => ul.Descriptors.Contains(descriptor)));
        }

        #region Entity Association Functions

        public void AddAssociation<T>(T obj) where T : class, ILocatable
        {
            if (obj != null)
            {
                // Null is skipped silently here, so AssociationWork's null exception can only be
                // reached through RemoveAssociation. Location is assigned before the item is
                // filed.
                obj.Location = this;
                AssociationWork(obj, true);
            }
        }

        public void AddAssociations<T>(IEnumerable<T> objs) where T : class, ILocatable
        {
            foreach (T obj in objs)
            {
                // Each item goes through AddAssociation, so null items are skipped and every other
                // item is claimed by this Location.
                AddAssociation(obj);
            }
        }

        public void RemoveAssociation<T>(T obj) where T : class, ILocatable
        {
            // Does not reset obj.Location; it only drops the item from its set and Id map. A null
            // obj throws.
            AssociationWork(obj, false);
        }

        public void RemoveAssociations<T>(IEnumerable<T> objs) where T : class, ILocatable
        {
            // ToList takes a snapshot first, so callers may pass a live view of a set this loop
            // removes from without changing a collection while it is enumerated.
            foreach (T obj in objs.ToList())
            {
                RemoveAssociation(obj);
            }
        }

        private void AssociationWork<T>(T obj, bool add) where T : class, ILocatable
        {
            if (obj != null)
            {
                // Dispatch is on the string from GetIdentifier, not on the CLR type, and each case
                // then casts with as. An identifier with no case throws, and the message names
                // typeof(T), the static type argument, which may be a base type.
                switch (obj.GetIdentifier)
                {
                    case ("Level"):
                        if (add)
                        {
                            levels.Add(obj as Level);
                        }
                        else
                        {
                            levels.Remove(obj as Level);
                        }
                        break;
                    case ("Network"):
                        if (add)
                        {
                            networks.Add(obj as Network);
                        }
                        else
                        {
                            networks.Remove(obj as Network);
                        }
                        break;
                    case ("Room"):
                        if (add)
                        {
                            rooms.Add(obj as Room);
                        }
                        else
                        {
                            rooms.Remove(obj as Room);
                        }
                        break;
                    case ("DimmingCurve"):
                        if (add)
                        {
                            dimmingCurves.Add(obj as DimmingCurve);
                        }
                        else
                        {
                            dimmingCurves.Remove(obj as DimmingCurve);
                        }
                        break;
                    case ("Lamp"):
                        Lamp lamp = obj as Lamp;
                        Lamp existingLamp;
                        if (add)
                        {
                            // The id map keeps the first instance registered for an id. A second
                            // object with the same Id equals the first, so the set keeps the first
                            // too. Removing either one clears the map entry.
                            if (!lampsById.TryGetValue(lamp.Id, out existingLamp))
                            {
                                lampsById.Add(lamp.Id, lamp);
                            }
                            lamps.Add(lamp);
                        }
                        else
                        {
                            lampsById.Remove(lamp.Id);
                            lamps.Remove(lamp);
                        }
                        break;
                    case ("Emitter"):
                        Emitter emitter = obj as Emitter;
                        Emitter existingEmitter;
                        if (add)
                        {
                            if (!emittersById.TryGetValue(emitter.Id, out existingEmitter))
                            {
                                emittersById.Add(emitter.Id, emitter);
                            }
                            emitters.Add(obj as Emitter);
                        }
                        else
                        {
                            emittersById.Remove(emitter.Id);
                            emitters.Remove(obj as Emitter);
                        }
                        break;
                    case ("Group"):
                        if (add)
                        {
                            groups.Add(obj as Group);
                        }
                        else
                        {
                            groups.Remove(obj as Group);
                        }
                        break;
                    case ("Grouping"):
                        Grouping grouping = obj as Grouping;
                        if (add)
                        {
                            HashSet<Grouping> groupingSet;
                            // Adds to the group's existing bucket or starts a new one. A grouping
                            // whose GroupId changes after this stays in its old bucket until
                            // PopulateMaps runs.
                            if (groupingsByGroupId.TryGetValue(grouping.GroupId, out groupingSet))
                            {
                                groupingSet.Add(grouping);
                            }
                            else
                            {
                                groupingsByGroupId.Add(grouping.GroupId, new HashSet<Grouping> { grouping });
                            }
                            groupings.Add(obj as Grouping);
                        }
                        else
                        {
                            // The ContainsKey check lets removal of an unmapped grouping pass
                            // quietly. A bucket emptied this way keeps its key.
                            if (groupingsByGroupId.ContainsKey(grouping.GroupId))
                            {
                                groupingsByGroupId[grouping.GroupId].Remove(grouping);
                            }
                            groupings.Remove(obj as Grouping);
                        }
                        break;
                    // Some identifier strings differ in case from the class names (DMXOutFixture,
                    // AnalogIOConfiguration, DMXTrigger, USBDevice), so each label must match
                    // GetIdentifier's text exactly, or the default case throws.
                    case ("DMXOutFixture"):
                        if (add)
                        {
                            dmxOutFixtures.Add(obj as DmxOutFixture);
                        }
                        else
                        {
                            dmxOutFixtures.Remove(obj as DmxOutFixture);
                        }
                        break;
                    case ("AnalogIOConfiguration"):
                        if (add)
                        {
                            analogIoConfigurations.Add(obj as AnalogIoConfiguration);
                        }
                        else
                        {
                            analogIoConfigurations.Remove(obj as AnalogIoConfiguration);
                        }
                        break;
                    case ("AnalogIOTrigger"):
                        if (add)
                        {
                            analogIoTriggers.Add(obj as AnalogIoTrigger);
                        }
                        else
                        {
                            analogIoTriggers.Remove(obj as AnalogIoTrigger);
                        }
                        break;
                    case ("DMXTrigger"):
                        if (add)
                        {
                            dmxTriggers.Add(obj as DmxTrigger);
                        }
                        else
                        {
                            dmxTriggers.Remove(obj as DmxTrigger);
                        }
                        break;
                    case ("Satellite"):
                        Satellite satellite = obj as Satellite;
                        Satellite existingSatellite;
                        if (add)
                        {
                            if (!satellitesById.TryGetValue(satellite.Id, out existingSatellite))
                            {
                                satellitesById.Add(satellite.Id, satellite);
                            }
                            satellites.Add(obj as Satellite);
                        }
                        else
                        {
                            satellitesById.Remove(satellite.Id);
                            satellites.Remove(obj as Satellite);
                        }
                        break;
                    case ("SatelliteCloud"):
                        if (add)
                        {
                            satelliteClouds.Add(obj as SatelliteCloud);
                        }
                        else
                        {
                            satelliteClouds.Remove(obj as SatelliteCloud);
                        }
                        break;
                    case ("MasterGroup"):
                        if (add)
                        {
                            masterGroups.Add(obj as MasterGroup);
                        }
                        else
                        {
                            masterGroups.Remove(obj as MasterGroup);
                        }
                        break;
                    case ("Scene"):
                        Scene scene = obj as Scene;
                        Scene existingScene;
                        if (add)
                        {
                            if (!scenesById.TryGetValue(scene.Id, out existingScene))
                            {
                                scenesById.Add(scene.Id, scene);
                            }
                            scenes.Add(obj as Scene);
                        }
                        else
                        {
                            scenesById.Remove(scene.Id);
                            scenes.Remove(obj as Scene);
                        }
                        break;
                    case ("SceneState"):
                        if (add)
                        {
                            sceneStates.Add(obj as SceneState);
                        }
                        else
                        {
                            sceneStates.Remove(obj as SceneState);
                        }
                        break;
                    case ("Keypad"):
                        Keypad keypad = obj as Keypad;
                        Keypad existingKeypad;
                        if (add)
                        {
                            if (!keypadsById.TryGetValue(keypad.Id, out existingKeypad))
                            {
                                keypadsById.Add(keypad.Id, keypad);
                            }
                            keypads.Add(obj as Keypad);
                        }
                        else
                        {
                            keypadsById.Remove(keypad.Id);
                            keypads.Remove(obj as Keypad);
                        }
                        break;
                    case ("KeypadButton"):
                        if (add)
                        {
                            keypadButtons.Add(obj as KeypadButton);
                        }
                        else
                        {
                            keypadButtons.Remove(obj as KeypadButton);
                        }
                        break;
                    case ("KeypadTrigger"):
                        KeypadTrigger kptrigger = obj as KeypadTrigger;
                        if (add)
                        {
                            KeypadTrigger trigger;
                            if (!keypadTriggersById.TryGetValue(kptrigger.Id, out trigger))
                            {
                                keypadTriggersById.Add(kptrigger.Id, kptrigger);
                            }
                            keypadTriggers.Add(obj as KeypadTrigger);
                        }
                        else
                        {
                            keypadTriggersById.Remove(kptrigger.Id);
                            keypadTriggers.Remove(obj as KeypadTrigger);
                        }
                        break;
                    case ("TimeTriggerEntry"):
                        if (add)
                        {
                            timeTriggerEntries.Add(obj as TimeTriggerEntry);
                        }
                        else
                        {
                            timeTriggerEntries.Remove(obj as TimeTriggerEntry);
                        }
                        break;
                    case ("TimeTrigger"):
                        if (add)
                        {
                            timeTriggers.Add(obj as TimeTrigger);
                        }
                        else
                        {
                            timeTriggers.Remove(obj as TimeTrigger);
                        }
                        break;
                    case ("USBDevice"):
                        if (add)
                        {
                            usbs.Add(obj as UsbDevice);
                        }
                        else
                        {
                            usbs.Remove(obj as UsbDevice);
                        }
                        break;
                    case ("FirmwarePropagatorInfo"):
                        if (add)
                        {
                            firmwarePropagatorInfos.Add(obj as FirmwarePropagatorInfo);
                        }
                        else
                        {
                            firmwarePropagatorInfos.Remove(obj as FirmwarePropagatorInfo);
                        }
                        break;
                    case ("Diagnostics"):
                        if (add)
                        {
                            diagnostics.Add(obj as Diagnostics);
                        }
                        else
                        {
                            diagnostics.Remove(obj as Diagnostics);
                        }
                        break;
                    case ("Dimmer"):
                        if (add)
                        {
                            dimmers.Add(obj as Dimmer);
                        }
                        else
                        {
                            dimmers.Remove(obj as Dimmer);
                        }
                        break;
                    case ("DistributedController"):
                        if (add)
                        {
                            distributedControllers.Add(obj as DistributedController);
                        }
                        else
                        {
                            distributedControllers.Remove(obj as DistributedController);
                        }
                        break;
                    default:
                        // Also reached by a known type whose GetIdentifier text matches none of
                        // the labels.
                        throw new Exception("Unknown location association: " + typeof(T).Name);
                }
            }
            else
            {
                throw new Exception("obj should not be null");
            }
        }
        #endregion

        #region Displaying Enum Values

        public string DisplayBroadcastAckMode(BroadcastAckSetting setting)
        {
            // Any value outside the three named members, for example an integer cast to the enum,
            // shows as "Unknown".
            switch (setting)
            {
                case (BroadcastAckSetting.NotSupported):
                    return "Not Supported";
                case (BroadcastAckSetting.Enabled):
                    return "Enabled";
                case (BroadcastAckSetting.Disabled):
                    return "Disabled";
                default:
                    return "Unknown";
            }
        }

        public IEnumerable<Scene> ScenesWithoutTriggers()
        {
            // New array to hold the scenes
            List<Scene> scenes = new List<Scene>();

            // Add Scenes with no triggers
            scenes.AddRange(Scenes.Where(ty => !ty.AnalogIoTriggers.Any() && !ty.KeypadTriggers.Any() && !ty.TimeTriggers.Any()).ToList());

            // Add Scenes that only have Keypad Triggers for Keypads that are not provisioned in this installation
            foreach (Scene scene in Scenes.Where(tz => !tz.AnalogIoTriggers.Any() && tz.KeypadTriggers.Any() && !tz.TimeTriggers.Any()).ToList())
            {
                // A scene counts as untriggered when every button of every keypad trigger has a
                // null or unprovisioned Keypad. A trigger with no buttons leaves the flag false.
                bool provisionedKeypad = false;
                foreach (KeypadTrigger trigger in scene.KeypadTriggers)
                {
                    IEnumerable<KeypadButton> buttons = trigger.KeypadButtons;
                    foreach (KeypadButton button in buttons)
                    {
                        if (button.Keypad != null && button.Keypad.Status == Device.DeviceStatus.Provisioned)
                        {
                            provisionedKeypad = true;
                            // break leaves only the button loop. The outer trigger loop keeps
                            // running but cannot reset the flag.
                            break;
                        }
                    }
                }
                if (!provisionedKeypad)
                {
                    scenes.Add(scene);
                }
            }

            // Add Scenes that only have Analog IO Triggers for N4s that are not provisioned in this installation
            foreach (Scene scene in Scenes.Where(ua => ua.AnalogIoTriggers.Any() && !ua.KeypadTriggers.Any() && !ua.TimeTriggers.Any()).ToList())
            {
                bool provisionedSatellite = false;
                foreach (AnalogIoTrigger trigger in scene.AnalogIoTriggers)
                {
                    // Each link in the chain, from configuration to satellite, is checked for
                    // null, and a missing link counts as not provisioned.
                    if (trigger.Configuration != null && trigger.Configuration.Satellite != null && trigger.Configuration.Satellite.Status == Device.DeviceStatus.Provisioned)
                    {
                        provisionedSatellite = true;
                        break;
                    }
                }
                if (!provisionedSatellite)
                {
                    scenes.Add(scene);
                }
            }

            // Scenes with any time trigger, or with both keypad and analog triggers, never appear.
            // The three categories do not overlap, so no scene is listed twice.
            return scenes;
        }
        #endregion // Displaying Enum Values

        /// <summary>
        /// Simply pull out all scenes which have show only set on them
        /// </summary>
        public IEnumerable<Scene> SceneSteps()
        {
            // A deferred query, re-evaluated against the current Scenes each time it is
            // enumerated.
            return Scenes.Where(ub => ub.SceneType == Scene.SceneTypes.ShowOnly);
        }

        /// <summary>
        /// Drops lamps, keypads, satellites and hubs whose status is Discovered or Unknown from
        /// their sets and Id maps, without clearing their Location. USB devices and distributed
        /// controllers are left alone. The ToList copies keep removal from happening while the
        /// source set is still being read.
        /// </summary>
        public void FlushDiscoveredDevices()
        {
            // Delete the discovered lamps
            RemoveAssociations(Lamps.Where(uc => uc.Status == Device.DeviceStatus.Discovered || uc.Status == Device.DeviceStatus.Unknown).ToList());
            // Delete the discovered keypads
            RemoveAssociations(Keypads.Where(ud => ud.Status == Device.DeviceStatus.Discovered || ud.Status == Device.DeviceStatus.Unknown).ToList());
            // Delete the discovered satellites
            RemoveAssociations(Satellites.Where(ue => ue.Status == Device.DeviceStatus.Discovered || ue.Status == Device.DeviceStatus.Unknown).ToList());
            // Delete the discovered hubs
            RemoveAssociations(SatelliteClouds.Where(uf => uf.Status == Device.DeviceStatus.Discovered || uf.Status == Device.DeviceStatus.Unknown).ToList());
        }

        public void CopyAsTemplate(bool tearOutLinearsAndNetworks)
        {
            // Collects the items to be recreated. Being a HashSet, it recreates each item once
            // even though satelliteClouds is added twice below.
            HashSet<UpdatableItem> newStuff = new HashSet<UpdatableItem>();

            // these could get recreated later
            newStuff.UnionWith(levels);
            newStuff.UnionWith(rooms);
            newStuff.UnionWith(dimmingCurves);

            if (tearOutLinearsAndNetworks)
            {
                // Replacing the set discards every network, so no network is in newStuff when
                // networks are collected below.
                networks = new HashSet<Network>();

                foreach (Lamp lamp in lamps.ToList())
                {
                    // Only non-linear lamps are removed. Each of their emitters is first taken out
                    // of every group and unregistered, and the ToList copies protect each loop
                    // from these removals.
                    if (lamp.LampType != LampType.Linear)
                    {
                        foreach (Emitter emitter in lamp.Emitters.ToList())
                        {
                            foreach (Group group in emitter.Groups.ToList())
                            {
                                group.RemoveEmitter(emitter);
                            }

                            RemoveAssociation(emitter);
                        }

                        RemoveAssociation(lamp);
                    }
                }
            }

            // these should be recreated later
            newStuff.UnionWith(networks);
            newStuff.UnionWith(lamps);
            newStuff.UnionWith(emitters);
            newStuff.UnionWith(groups);
            newStuff.UnionWith(dmxOutFixtures);
            newStuff.UnionWith(analogIoConfigurations);
            newStuff.UnionWith(analogIoTriggers);
            newStuff.UnionWith(dmxTriggers);
            newStuff.UnionWith(satellites);
            newStuff.UnionWith(satelliteClouds);
            newStuff.UnionWith(masterGroups);

            // scenes are the last things to get recreated, since everything else should be taken care of
            newStuff.UnionWith(scenes);
            newStuff.UnionWith(sceneStates);

            newStuff.UnionWith(dimmers);

            newStuff.UnionWith(keypads);
            newStuff.UnionWith(keypadButtons);
            newStuff.UnionWith(keypadTriggers);
            newStuff.UnionWith(timeTriggerEntries);
            newStuff.UnionWith(timeTriggers);
            newStuff.UnionWith(satelliteClouds);

            // devices for sure should
            usbs = new HashSet<UsbDevice>();
            firmwarePropagatorInfos = new HashSet<FirmwarePropagatorInfo>();
            diagnostics = new HashSet<Diagnostics>();
            LastConnected = "";

            // Recreate runs on every collected item before the location's own Recreate.
            // PopulateMaps comes last so the Id maps reflect the sets after all the Recreate
            // calls.
            foreach (UpdatableItem newThing in newStuff)
            {
                newThing.Recreate();
            }

            Recreate();
            PopulateMaps();
        }

        /// <summary>
        /// Fills in the DMX, dimmer and analog output values of every scene state that belongs to a scene.
        /// </summary>
        public void SetThirdPartyValuesForSceneStates()
        {
            Point chromaticity;
            double duv = 0;
            int cct;
            // Scene states not attached to a scene are skipped and keep their current values.
            foreach (SceneState state in SceneStates.Where(ug => ug.Scene != null))
            {
                state.AnalogOutputValue.FadeTimeSeconds = (uint)state.FadeRate;
                // An off state zeroes all four DMX channels and the dimmer output, opens the
                // contact closure and drops the analog voltage to 0.
                if (!state.IsOn)
                {
                    state.DMXValues.Red = 0;
                    state.DMXValues.Green = 0;
                    state.DMXValues.Blue = 0;
                    state.DMXValues.White = 0;
                    state.DimmerOutputValue = 0;
                    state.AnalogOutputValue.ContactClosureState = ContactClosureStates.Open;
                    state.AnalogOutputValue.OutputVoltagePercent = 0;
                }
                else
                {
                    // An on state closes the contact and sends its Intensity, cast to uint, as
                    // both the analog voltage percent and the dimmer output.
                    state.AnalogOutputValue.ContactClosureState = ContactClosureStates.Closed;
                    state.AnalogOutputValue.OutputVoltagePercent = (uint)state.Intensity;
                    state.DimmerOutputValue = (uint)state.Intensity;
                    chromaticity = new Point(state.ChromaticityX, state.ChromaticityY);
                    cct = LuminanceConverter.ChromaticityToCct(chromaticity, ref duv);
                    // DMX channels are set only when the chromaticity lies within 0.01 Duv of the
                    // blackbody locus, where a CCT describes the colour. Otherwise they keep
                    // whatever values they held before.
                    if (-0.01 < duv && duv < 0.01)
                    {
                        Console.WriteLine("Calculating DMX values for Scene: " + state.Scene.Name);
                        // Each channel is the table value for the CCT scaled by Intensity / 100
                        // and truncated to ushort; for example, a table value of 200 at Intensity
                        // 75 gives 150.
                        state.DMXValues.Red = (ushort)(DmxColorTable.GetRed(cct) * (state.Intensity / 100d));
                        state.DMXValues.Green = (ushort)(DmxColorTable.GetGreen(cct) * (state.Intensity / 100d));
                        state.DMXValues.Blue = (ushort)(DmxColorTable.GetBlue(cct) * (state.Intensity / 100d));
                        state.DMXValues.White = (ushort)(DmxColorTable.GetWhite(cct) * (state.Intensity / 100d));
                    }
                    else
                    {
                        Console.WriteLine("Skipping DMX values for Scene: " + state.Scene.Name);
                    }
                }
            }
        }

        #region Memory Management
        /// <summary>
        /// Determines whether a new Scene can be created.
        /// </summary>
        /// <returns>okay to create scene</returns>
        public bool CanAddNewScene(int scenes_to_add = 1)
        {
            // Example with limits on: 100 scenes and 300 groups, adding 1, gives 101 > 80 with 300
            // > 256, so false. With 250 groups the same addition is allowed, and at 120 scenes any
            // addition is refused.
            if (!N4MemoryLimitsEnabled) { return true; }

            // return false if we already have 120 or expected would have more than that
            if (scenes.Count() + scenes_to_add > 120) { return false; }

            // return false if we have more than 80 scenes and more than 256 groups
            if (scenes.Count() + scenes_to_add > 80 && groups.Count() > 256) { return false; }

            return true;
        }

        /// <summary>
        /// Determines whether a new group can be created.
        /// </summary>
        /// <returns>okay to create group</returns>
        public bool CanAddNewGroup()
        {
            // The group being added is not counted yet, so 511 groups still allow one more.
            // Example: 80 scenes with 256 groups refuse a new group, while 79 scenes with 300
            // groups allow it.
            if (!N4MemoryLimitsEnabled) { return true; }

            // return false if there are already 512 groups
            if (groups.Count() >= 512) { return false; }

            // return false if there are at least 80 scenes and 256 groups
            if (scenes.Count() >= 80 && groups.Count() >= 256) { return false; }

            return true;
        }
        #endregion // Memory Management
    }
}
