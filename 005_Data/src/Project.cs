/*
 * Holds a whole lighting project as one JSON-serialisable aggregate: typed sets of child entities,
 * Guid-keyed indexes over some of them, installation settings and required firmware versions.
 * Children are normally added and removed through AddChild and RemoveChild, which route each one
 * by its TypeIdentifier string to the matching set and, for lamps, emitters, satellites, scenes,
 * keypads, keypad triggers and groupings, to the matching index as well. The JSON collection
 * setters use the same path. RebuildIndexes recomputes the indexes from the sets and must follow
 * any direct replacement of a set. Derived properties and finder methods work out device choices,
 * free addresses, next ordinals and memory-limit checks from the sets on each call, and
 * ClearConfiguration resets everything, optionally removing non-virtual lamps with their emitters.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

/// <summary>
/// Opt-in serialization means only members carrying JsonProperty are read or written. The private
/// sets are therefore filled from JSON through the public collection properties, whose setters call
/// AddChildren.
/// </summary>
[JsonObject(MemberSerialization.OptIn)]
public class Project : Oblania.Data.DeviceInfo, IEntity
{
    //
    // MEMBER VARIABLES
    [JsonIgnore]
    public bool IsDirty;

    /// <summary>
    /// Every collection is a HashSet, so adding an element that is already present keeps a single
    /// copy. Membership depends on how the element types define equality.
    /// </summary>
    private HashSet<LevelRecord> levels = new HashSet<LevelRecord>();
    private HashSet<Network2> networks = new HashSet<Network2>();
    private HashSet<Room> rooms = new HashSet<Room>();
    private HashSet<DimmingCurve2> dimmingCurves = new HashSet<DimmingCurve2>();
    /// <summary>
    /// Id lookup for lamps. UpdateIndexedSet keeps it in step with the lamps set, and
    /// RebuildIndexes refills it from the set. The other ById maps in this class follow the same
    /// pairing.
    /// </summary>
    internal IDictionary<Guid, LampDevice> lampsById = new Dictionary<Guid, LampDevice>();
    private HashSet<LampDevice> lamps = new HashSet<LampDevice>();
    internal IDictionary<Guid, Emitter> emittersById = new Dictionary<Guid, Emitter>();
    private HashSet<Emitter> emitters = new HashSet<Emitter>();
    private HashSet<LightingGroup> groups = new HashSet<LightingGroup>();
    /// <summary>
    /// Groupings keyed by GroupId, with each key holding every grouping that shares it. A removal
    /// takes the grouping out of its key's set but leaves the key in place, even if its set is now
    /// empty.
    /// </summary>
    internal IDictionary<Guid, HashSet<Group>> groupingsByGuid = new Dictionary<Guid, HashSet<Group>>();
    private HashSet<Group> groupings = new HashSet<Group>();
    private HashSet<DmxOutFixture> dmxOutFixtures = new HashSet<DmxOutFixture>();
    private HashSet<AnalogOutputDevice> analogIoConfigurations = new HashSet<AnalogOutputDevice>();
    private HashSet<AnalogIOTrigger> analogIoTriggers = new HashSet<AnalogIOTrigger>();
    private HashSet<DmxTrigger> dmxTriggers = new HashSet<DmxTrigger>();
    internal IDictionary<Guid, SatelliteDevice> satellitesById = new Dictionary<Guid, SatelliteDevice>();
    private HashSet<SatelliteDevice> satellites = new HashSet<SatelliteDevice>();
    private HashSet<Hub> hubs = new HashSet<Hub>();
    private HashSet<MasterGroup> masterGroups = new HashSet<MasterGroup>();
    internal IDictionary<Guid, Scene> scenesById = new Dictionary<Guid, Scene>();
    private HashSet<Scene> scenes = new HashSet<Scene>();
    private HashSet<LightState> sceneStates = new HashSet<LightState>();
    internal IDictionary<Guid, Keypad> keypadsById = new Dictionary<Guid, Keypad>();
    private HashSet<Keypad> keypads = new HashSet<Keypad>();
    private HashSet<KeypadButton> keypadButtons = new HashSet<KeypadButton>();
    internal IDictionary<Guid, KeypadTrigger> keypadTriggersById = new Dictionary<Guid, KeypadTrigger>();
    private HashSet<KeypadTrigger> keypadTriggers = new HashSet<KeypadTrigger>();
    private HashSet<TimeTriggerEntry> timeTriggerEntries = new HashSet<TimeTriggerEntry>();
    private HashSet<TimeTrigger> timeTriggers = new HashSet<TimeTrigger>();
    private HashSet<UsbDevice> usbs = new HashSet<UsbDevice>();
    private HashSet<PropagatorInfo> firmwarePropagatorInfos = new HashSet<PropagatorInfo>();
    internal IDictionary<Guid, DiagnosticsReport> diagnosticsById;
    private HashSet<DiagnosticsReport> diagnostics = new HashSet<DiagnosticsReport>();
    private HashSet<Dimmer> dimmers = new HashSet<Dimmer>();
    private HashSet<DistributedControllerDevice> distributedControllers = new HashSet<DistributedControllerDevice>();

    /// <summary>
    /// Stored as base64 text. The KetranetKey property converts it to and from bytes.
    /// </summary>
    [JsonProperty("ketranet_key")]
    private string ketranetKey;

    /// <summary>
    /// Defaults to true, so CanAddScenes and CanAddGroups enforce their caps unless the JSON
    /// switches them off.
    /// </summary>
    private bool n4MemoryLimitsEnabled = true;
    /// <summary>
    /// Size of the logical address space. FindFreeAddress uses it to size its mask and
    /// FreeAddressCount uses it in its count. Group and master group addresses used as mask indexes
    /// must stay below it.
    /// </summary>
    private ushort addressSpaceSize = 1024;

    /// <summary>
    /// Cached map from child TypeIdentifier to the case number switched on in UpdateCollection. It
    /// is built on first use by GetChildKinds.
    /// </summary>
    private static Dictionary<string, int> childKinds;
    // /MEMBER VARIABLES
    //



    //
    // PROPERTIES
    [JsonProperty("address")] public virtual string Address { get; set; }
    [JsonProperty("city")] public virtual string City { get; set; }
    /// <summary>
    /// With NullValueHandling.Ignore, a null value is left out when writing and skipped when
    /// reading.
    /// </summary>
    [JsonProperty("state", NullValueHandling = NullValueHandling.Ignore)] public virtual string State { get; set; }
    [JsonProperty("country", NullValueHandling = NullValueHandling.Ignore)] public virtual string Country { get; set; }
    [JsonProperty("lat", NullValueHandling = NullValueHandling.Ignore)] public virtual decimal Latitude { get; set; }
    [JsonProperty("long", NullValueHandling = NullValueHandling.Ignore)] public virtual decimal Longitude { get; set; }
    [JsonProperty("time_zone", NullValueHandling = NullValueHandling.Ignore)] public virtual string TimeZone { get; set; }
    [JsonProperty("installation_type")] public virtual string InstallationType { get; set; }
    [JsonProperty("network_type")] public virtual SceneMode NetworkType { get; set; }
    [JsonProperty("purchase_order_number", NullValueHandling = NullValueHandling.Ignore)] public virtual string PurchaseOrderNumber { get; set; }

    /// <summary>
    /// Starts as an empty string rather than null. RemoveDevice and ClearConfiguration set it back
    /// to empty.
    /// </summary>
    [JsonProperty("last_connected")] public virtual string LastConnected { get; set; } = "";
    /// <summary>
    /// Id of the device that PrimaryDevice resolves. Guid.Empty means none is set.
    /// </summary>
    [JsonProperty("timestamp_device_id")] public Guid TimestampDeviceId { get; set; }
    [JsonProperty("required_lamp_fw_version")] public string RequiredLampFwVersion { get; set; }
    [JsonProperty("required_linear_fw_version")] public string RequiredLinearFwVersion { get; set; }
    [JsonProperty("required_keypad_fw_version")] public string RequiredKeypadFwVersion { get; set; }
    [JsonProperty("required_satellite_fw_version")] public string RequiredSatelliteFwVersion { get; set; }
    [JsonProperty("required_distributed_controller_fw_version")] public string RequiredDistributedControllerFwVersion { get; set; }
    [JsonProperty("required_hub_fw_version")] public string RequiredHubFwVersion { get; set; }

    /// <summary>
    /// The getter searches UpgradableDevices, which includes inactive devices, for the stored Id
    /// and yields null when nothing matches. Assigning null stores Guid.Empty.
    /// </summary>
    [JsonIgnore] public Device PrimaryDevice { get => UpgradableDevices.FirstOrDefault(device => device.Id == TimestampDeviceId); set { TimestampDeviceId = value == null ? Guid.Empty : value.Id; } }

    [JsonProperty("broadcast_ack_enabled")]
    public virtual KeypadMode BroadcastAckEnabled { get; set; } = KeypadMode.Locked;

    /// <summary>
    /// This setter, like every collection setter below, does not replace the set. It passes each
    /// element to AddChild, so an assignment adds to whatever is already held, and null elements
    /// are skipped.
    /// </summary>
    [JsonProperty("levels_attributes", NullValueHandling = NullValueHandling.Ignore)]
    public virtual IEnumerable<LevelRecord> Levels { get { return levels; } set { AddChildren(value); } }
    [JsonProperty("networks_attributes", NullValueHandling = NullValueHandling.Ignore)]
    public virtual IEnumerable<Network2> Networks { get { return networks; } set { AddChildren(value); } }
    /// <summary>
    /// For any network type other than Dynamic, only primary-channel networks are returned. With
    /// Dynamic, the result is networks on the default channel whose gateway exists and is active.
    /// </summary>
    [JsonIgnore]
    public IEnumerable<Network2> FilteredNetworks { get { return !HasSpecialNetworkType ? Networks.Where(network => network.Channel == Network2.ChannelKind.Primary) : Networks.Where(network => (network.Channel == default(Network2.ChannelKind)) && (network.Gateway != null) && (network.Gateway.IsActive)); } }
    [JsonProperty("rooms_attributes", NullValueHandling = NullValueHandling.Ignore)]
    public virtual IEnumerable<Room> Rooms { get { return rooms; } set { AddChildren(value); } }
    [JsonProperty("dimming_curves_attributes", NullValueHandling = NullValueHandling.Ignore)]
    public virtual IEnumerable<DimmingCurve2> DimmingCurves { get { return dimmingCurves; } set { AddChildren(value); } }
    [JsonProperty("lamps_attributes", NullValueHandling = NullValueHandling.Ignore)]
    public virtual IEnumerable<LampDevice> Lamps { get { return lamps; } set { AddChildren(value); } }
    [JsonProperty("emitters_attributes")]
    public IEnumerable<Emitter> Emitters { get { return emitters; } set { AddChildren(value); } }
    [JsonProperty("groups_attributes", NullValueHandling = NullValueHandling.Ignore)]
    public virtual IEnumerable<LightingGroup> Groups { get { return groups; } set { AddChildren(value); } }
    [JsonProperty("groupings_attributes", NullValueHandling = NullValueHandling.Ignore)]
    public virtual IEnumerable<Group> Groupings { get { return groupings; } set { AddChildren(value); } }
    [JsonProperty("dmx_out_fixtures_attributes")]
    public IEnumerable<DmxOutFixture> DmxOutFixtures { get { return dmxOutFixtures; } set { AddChildren(value); } }
    [JsonProperty("analog_io_configurations_attributes")]
    public IEnumerable<AnalogOutputDevice> AnalogIoConfigurations { get { return analogIoConfigurations; } set { AddChildren(value); } }
    [JsonProperty("analog_io_triggers_attributes")]
    public IEnumerable<AnalogIOTrigger> AnalogIoTriggers { get { return analogIoTriggers; } set { AddChildren(value); } }
    [JsonProperty("dmx_triggers_attributes")]
    public IEnumerable<DmxTrigger> DmxTriggers { get { return dmxTriggers; } set { AddChildren(value); } }
    [JsonProperty("satellites_attributes", NullValueHandling = NullValueHandling.Ignore)]
    public virtual IEnumerable<SatelliteDevice> Satellites { get { return satellites; } set { AddChildren(value); } }
    [JsonProperty("hubs_attributes", NullValueHandling = NullValueHandling.Ignore)]
    public virtual IEnumerable<Hub> Hubs { get { return hubs; } set { AddChildren(value); } }
    [JsonProperty("master_groups_attributes", NullValueHandling = NullValueHandling.Ignore)]
    public virtual IEnumerable<MasterGroup> MasterGroups { get { return masterGroups; } set { AddChildren(value); } }
    /// <summary>
    /// The group at logical address 0, or null if there is none. CreateGroup gives that address its
    /// own fixed name.
    /// </summary>
    [JsonIgnore]
    public LightingGroup FirstGroup { get { return Groups.Where(group => group.LogicalAddress == 0).FirstOrDefault(); } }
    /// <summary>
    /// Groups of the Manual kind. NonStandardGroups below is the complement over the same set.
    /// </summary>
    [JsonIgnore]
    public IEnumerable<LightingGroup> StandardGroups { get { return Groups.Where(group => group.Kind == ScheduleKind.Manual); } }
    public IEnumerable<LightingGroup> NonStandardGroups { get { return Groups.Where(group => group.Kind != ScheduleKind.Manual); } }
    /// <summary>
    /// Keeps groups having at least one own relation whose MemberType differs from both strings
    /// that GetChildKinds maps to the lighting-group case (6) and the keypad case (17).
    /// </summary>
    [JsonIgnore]
    public IEnumerable<LightingGroup> GroupsWithActiveGroupings { get { return Groups.Where(group => group.OwnRelations.Any(relation => relation.MemberType != StringTable.Get(9850) && relation.MemberType != StringTable.Get(9852))); } }
    [JsonProperty("scenes_attributes", NullValueHandling = NullValueHandling.Ignore)]
    public virtual IEnumerable<Scene> Scenes { get { return scenes; } set { AddChildren(value); } }
    [JsonProperty("scene_states_attributes")]
    public IEnumerable<LightState> SceneStates { get { return sceneStates; } set { AddChildren(value); } }
    [JsonProperty("keypads_attributes", NullValueHandling = NullValueHandling.Ignore)]
    public virtual IEnumerable<Keypad> Keypads { get { return keypads; } set { AddChildren(value); } }
    [JsonProperty("keypad_buttons_attributes")]
    public IEnumerable<KeypadButton> KeypadButtons { get { return keypadButtons; } set { AddChildren(value); } }
    [JsonProperty("keypad_triggers_attributes")]
    public IEnumerable<KeypadTrigger> KeypadTriggers { get { return keypadTriggers; } set { AddChildren(value); } }
    [JsonProperty("time_trigger_entries_attributes", NullValueHandling = NullValueHandling.Ignore)]
    public virtual IEnumerable<TimeTriggerEntry> TimeTriggerEntries { get { return timeTriggerEntries; } set { AddChildren(value); } }
    [JsonProperty("time_triggers_attributes")]
    public IEnumerable<TimeTrigger> TimeTriggers { get { return timeTriggers; } set { AddChildren(value); } }
    [JsonProperty("usbs_attributes", NullValueHandling = NullValueHandling.Ignore)]
    public virtual IEnumerable<UsbDevice> Usbs { get { return usbs; } set { AddChildren(value); } }
    [JsonProperty("firmware_propagator_infos_attributes")]
    public virtual IEnumerable<PropagatorInfo> FirmwarePropagatorInfos { get { return firmwarePropagatorInfos; } set { AddChildren(value); } }
    [JsonProperty("diagnostics_attributes", NullValueHandling = NullValueHandling.Ignore)]
    public virtual IEnumerable<DiagnosticsReport> Diagnostics { get { return diagnostics; } set { AddChildren(value); } }
    [JsonProperty("dimmers_attributes")]
    public IEnumerable<Dimmer> Dimmers { get { return dimmers; } set { AddChildren(value); } }
    [JsonProperty("distributed_controllers_attributes")]
    public IEnumerable<DistributedControllerDevice> DistributedControllers { get { return distributedControllers; } set { AddChildren(value); } }

    /// <summary>
    /// If the stored text is not valid base64, Convert.FromBase64String throws FormatException on
    /// read. Null stays null in both directions.
    /// </summary>
    public byte[] KetranetKey { get { return ketranetKey != null ? System.Convert.FromBase64String(ketranetKey) : null; } set { ketranetKey = value != null ? System.Convert.ToBase64String(value) : null; } }
    //
    // /PROPERTIES



    //
    // CUSTOM PROPERTIES

    [JsonProperty("n4_memory_limits_enabled")]
    public bool N4MemoryLimitsEnabled { get { return n4MemoryLimitsEnabled; } set { n4MemoryLimitsEnabled = value; } }

    /// <summary>
    /// Runtime-only flags with no JSON mapping.
    /// </summary>
    [JsonIgnore] public bool IsCalibrated { get; set; }
    [JsonIgnore] public bool IsMigrated { get; set; }
    [JsonIgnore] public bool IsLocked { get; set; }
    [JsonIgnore] public bool IsSaved { get; set; }

    /// <summary>
    /// A new set is built on every read, combining groups, DMX fixtures, analog outputs and dimmers
    /// as ContentTarget. Editing the returned set does not change the project.
    /// </summary>
    [JsonIgnore]
    public HashSet<ContentTarget> CommandableItems
    {
        get
        {
            var items = new HashSet<ContentTarget>();
            items.UnionWith(Groups);
            items.UnionWith(DmxOutFixtures);
            items.UnionWith(AnalogIoConfigurations);
            items.UnionWith(Dimmers);
            return items;
        }
    }

    /// <summary>
    /// Built anew on every read from six device sets, keeping only devices whose IsActive is set.
    /// Callers that read it inside loops pay that rebuild each time.
    /// </summary>
    [JsonIgnore]
    public HashSet<Device> AllDevices
    {
        get
        {
            var devices = new HashSet<Device>();
            devices.UnionWith(Lamps.Where(lamp => lamp.IsActive));
            devices.UnionWith(Keypads.Where(keypad => keypad.IsActive));
            devices.UnionWith(Satellites.Where(satellite => satellite.IsActive));
            devices.UnionWith(Usbs.Where(usb => usb.IsActive));
            devices.UnionWith(Hubs.Where(hub => hub.IsActive));
            devices.UnionWith(DistributedControllers.Where(controller => controller.IsActive));
            return devices;
        }
    }

    /// <summary>
    /// Keeps active devices that equal their own Self, are not of the Usb device type, and are not
    /// virtual keypads.
    /// </summary>
    [JsonIgnore]
    public IEnumerable<Device> VisibleDevices
    {
        get
        {
            return AllDevices.Where(device => device.Equals(device.Self)
                && device.DeviceType != Oblania.Controller.Controller.DeviceTypes.Usb
                && (!(device is Keypad) || !(device as Keypad).IsVirtual));
        }
    }

    /// <summary>
    /// Provisioned satellites, keypads and hubs, whether or not IsActive is set.
    /// </summary>
    public HashSet<Device> ControllingDevices
    {
        get
        {
            var devices = new HashSet<Device>();
            devices.UnionWith(Satellites.Where(satellite => satellite.Status == Device.DeviceStatus.Provisioned));
            devices.UnionWith(Keypads.Where(keypad => keypad.Status == Device.DeviceStatus.Provisioned));
            devices.UnionWith(Hubs.Where(hub => hub.Status == Device.DeviceStatus.Provisioned));
            return devices;
        }
    }

    /// <summary>
    /// Unfiltered union of all six device sets, inactive devices included. PrimaryDevice and
    /// GetNextOrdinal read from it.
    /// </summary>
    public HashSet<Device> UpgradableDevices
    {
        get
        {
            var devices = new HashSet<Device>();
            devices.UnionWith(Lamps);
            devices.UnionWith(Keypads);
            devices.UnionWith(Satellites);
            devices.UnionWith(Usbs);
            devices.UnionWith(Hubs);
            devices.UnionWith(DistributedControllers);
            return devices;
        }
    }

    [JsonIgnore]
    public IEnumerable<Hub> ActiveHubs { get { return Hubs.Where(hub => hub.IsActive); } }

    /// <summary>
    /// True only when NetworkType is Dynamic. It switches FilteredNetworks to its gateway-based
    /// rule and feeds IsSpecialNetworkActive.
    /// </summary>
    [JsonIgnore]
    public bool HasSpecialNetworkType { get { return NetworkType == SceneMode.Dynamic; } }

    [JsonIgnore]
    public bool IsSpecialNetworkActive { get { return HasSpecialNetworkType && IsSecureInstallation; } }

    /// <summary>
    /// Returns the first primary-channel network. HashSet order is unspecified, so when there are
    /// several primaries, which one is returned is not defined.
    /// </summary>
    [JsonIgnore]
    public Network2 PrimaryNetwork { get { return Networks.Where(network => network.Channel == Network2.ChannelKind.Primary).FirstOrDefault(); } }

    /// <summary>
    /// Returns true as soon as one active satellite has an analog input with the ExternalControl
    /// profile. FallbackSatellite selects its candidates with the same test.
    /// </summary>
    [JsonIgnore]
    public bool HasAnalogProfileSatellite
    {
        get
        {
            foreach (SatelliteDevice satellite in Satellites)
                if (satellite.IsActive)
                    foreach (AnalogOutputDevice input in satellite.ChildInputs)
                        if (input.Profile == Oblania.Controller.Controller.AnalogProfile.ExternalControl)
                            return true;
            return false;
        }
    }

    [JsonIgnore]
    public SatelliteDevice FallbackSatellite
    {
        get
        {
            // Candidates are active satellites that have at least one ExternalControl input. The
            // break stops scanning a satellite's inputs after its first match.
            var candidates = new HashSet<SatelliteDevice>();
            foreach (SatelliteDevice satellite in Satellites.Where(satellite => satellite.IsActive))
            {
                foreach (AnalogOutputDevice input in satellite.ChildInputs)
                {
                    if (input.Profile == Oblania.Controller.Controller.AnalogProfile.ExternalControl)
                    {
                        candidates.Add(satellite);
                        break;
                    }
                }
            }

            // A candidate with no visible child devices is returned outright. Otherwise the lowest
            // logical address wins; for example, loaded candidates at 12 and 5 give the one at 5.
            // With no candidates the result is null.
            SatelliteDevice unloaded = candidates.Where(satellite => satellite.VisibleChildDevices.Count() == 0).FirstOrDefault();
            if (unloaded != null)
                return unloaded;
            return candidates.OrderBy(satellite => satellite.LogicalAddress).FirstOrDefault();
        }
    }

    /// <summary>
    /// Only visible devices are checked, so a flag on a USB device, a virtual keypad or an inactive
    /// device does not count.
    /// </summary>
    [JsonIgnore]
    public bool HasFlaggedDevice { get { return VisibleDevices.Where(device => device.IsFlagged).Any(); } }

    /// <summary>
    /// Dot-separated parts of the version are compared numerically where both parts are numbers,
    /// so "10" sorts after "9".
    /// </summary>
    [JsonIgnore]
    public bool IsFirmwareNewer { get { return CompareVersions(CurrentVersion, StringTable.Get(8301)) > 0; } }

    /// <summary>
    /// Counts the distinct addresses held by groups and all master groups and subtracts that count
    /// from addressSpaceSize minus one. For example, with 1024, groups at 0, 1 and 2 plus a master
    /// group also at 2 give 1024 - 1 - 3 = 1020.
    /// </summary>
    public int FreeAddressCount
    {
        get
        {
            HashSet<int> usedAddresses = new HashSet<int>();

            foreach (LightingGroup group in Groups)
                usedAddresses.Add(group.LogicalAddress);
            foreach (MasterGroup master in MasterGroups)
                usedAddresses.Add(master.LogicalAddress);

            return addressSpaceSize - 1 - usedAddresses.Count;
        }
    }
    // /CUSTOM PROPERTIES
    //



    //
    // CUSTOM METHODS
    public Project()
    {
        // All six required firmware versions start from the same table string. Version is
        // inherited.
        Version = StringTable.Get(8297);
        RequiredLampFwVersion = StringTable.Get(14958);
        RequiredLinearFwVersion = StringTable.Get(14958);
        RequiredKeypadFwVersion = StringTable.Get(14958);
        RequiredSatelliteFwVersion = StringTable.Get(14958);
        RequiredDistributedControllerFwVersion = StringTable.Get(14958);
        RequiredHubFwVersion = StringTable.Get(14958);
    }

    /// <summary>
    /// Clears all seven indexes and refills them from the sets. Dictionary.Add throws
    /// ArgumentException if two lamps, emitters, satellites, scenes, keypads or keypad triggers
    /// share an Id, whereas UpdateIndexedSet keeps the first one.
    /// </summary>
    public void RebuildIndexes()
    {
        lampsById.Clear(); emittersById.Clear(); satellitesById.Clear(); scenesById.Clear(); keypadsById.Clear(); keypadTriggersById.Clear(); groupingsByGuid.Clear();

        foreach (LampDevice lamp in lamps)
            lampsById.Add(lamp.Id, lamp);
        foreach (Emitter emitter in emitters)
            emittersById.Add(emitter.Id, emitter);
        foreach (SatelliteDevice satellite in satellites)
            satellitesById.Add(satellite.Id, satellite);
        foreach (Scene scene in scenes)
            scenesById.Add(scene.Id, scene);
        foreach (Keypad keypad in keypads)
            keypadsById.Add(keypad.Id, keypad);
        foreach (KeypadTrigger trigger in keypadTriggers)
            keypadTriggersById.Add(trigger.Id, trigger);
        // Groupings that share a GroupId are collected under one key.
        foreach (Group grouping in groupings)
        {
            if (groupingsByGuid.ContainsKey(grouping.GroupId))
                groupingsByGuid[grouping.GroupId].Add(grouping);
            else
                groupingsByGuid.Add(grouping.GroupId, new HashSet<Group> { grouping });
        }
    }

    /// <summary>
    /// Returns the MemberId of each grouping whose MemberType is the string GetChildKinds maps to
    /// the emitter case (5) and whose GroupMember reports IsEmpty. Duplicate ids collapse in the
    /// set.
    /// </summary>
    public HashSet<Guid> CollectActiveGroupingIds()
    {
        HashSet<Guid> ids = new HashSet<Guid>();
        foreach (Group grouping in Groupings)
            if (grouping.MemberType == StringTable.Get(9911) && grouping.GroupMember.IsEmpty)
                ids.Add(grouping.MemberId);
        return ids;
    }

    /// <summary>
    /// Calls OverrideHasRule on every group. ReleaseGroups is its counterpart and calls
    /// ClearRuleOverride instead.
    /// </summary>
    public void ResetGroupState()
    {
        foreach (LightingGroup group in Groups)
            group.OverrideHasRule();
    }

    /// <summary>
    /// The first pass collects the GroupMember of each emitter-type grouping under that grouping's
    /// MemberId. The second pass hands each emitter with an entry its whole set through
    /// SetOverride. Emitters with no groupings are left untouched, so stale overrides stay until
    /// ResetEmitters clears them.
    /// </summary>
    public void AssignGroupingsToEmitters()
    {
        Dictionary<Guid, HashSet<LightingGroup>> groupsByEmitter = new Dictionary<Guid, HashSet<LightingGroup>>();
        foreach (Group grouping in Groupings)
        {
            if (grouping.MemberType == StringTable.Get(9911))
            {
                if (!groupsByEmitter.ContainsKey(grouping.MemberId))
                    groupsByEmitter[grouping.MemberId] = new HashSet<LightingGroup>();
                groupsByEmitter[grouping.MemberId].Add(grouping.GroupMember);
            }
        }
        foreach (Emitter emitter in Emitters)
        {
            if (groupsByEmitter.ContainsKey(emitter.Id))
                emitter.SetOverride(groupsByEmitter[emitter.Id]);
        }
    }

    public void ResetEmitters()
    {
        foreach (Emitter emitter in Emitters)
            emitter.ClearOverride();
    }

    public void ReleaseGroups()
    {
        foreach (LightingGroup group in Groups)
            group.ClearRuleOverride();
    }

    /// <summary>
    /// Linear search by hardware id over every USB device, active or not. Returns null if none
    /// matches.
    /// </summary>
    public UsbDevice FindUsbById(ulong usbId)
    {
        return Usbs.Where(usb => usb.HardwareId == usbId).FirstOrDefault();
    }

    /// <summary>
    /// Only active devices are searched, because AllDevices filters on IsActive.
    /// </summary>
    public Device FindDeviceById(ulong deviceId)
    {
        return AllDevices.Where(device => device.HardwareId == deviceId).FirstOrDefault();
    }

    /// <summary>
    /// Returns one past the highest address among upgradable devices, keypad buttons, groups and
    /// master groups, leaving out master groups at 1024. An empty set contributes 0, so an empty
    /// project returns 1; maxima of 3, 17, 9 and 0 give 18. At 65535 the sum 65536 is cast back to
    /// ushort and wraps to 0 in an unchecked context.
    /// </summary>
    public ushort GetNextOrdinal()
    {
        ushort maxDevice = UpgradableDevices.OrderByDescending(device => device.LogicalAddress).Select(device => device.LogicalAddress).FirstOrDefault();
        ushort maxButton = KeypadButtons.OrderByDescending(button => button.Address).Select(button => button.Address).FirstOrDefault();
        ushort maxGroup = Groups.OrderByDescending(group => group.LogicalAddress).Select(group => group.LogicalAddress).FirstOrDefault();
        ushort maxMaster = MasterGroups.Where(master => master.LogicalAddress != 1024).OrderByDescending(master => master.LogicalAddress).Select(master => master.LogicalAddress).FirstOrDefault();

        List<ushort> maxima = new List<ushort> { maxGroup, maxButton, maxDevice, maxMaster };
        return (ushort)(maxima.OrderByDescending(value => value).FirstOrDefault() + 1);
    }

    /// <summary>
    /// Takes the highest value among every scene's LogicalId and every curve's DimId, DtwId and
    /// DimCurveId, then adds one. For example, a top scene id of 5 and a curve with DtwId 7 give 8;
    /// an empty project gives 1.
    /// </summary>
    public int NextSceneIndex()
    {
        Scene lastScene = Scenes.OrderByDescending(scene => scene.LogicalId).FirstOrDefault();
        int maxIndex = lastScene != null ? lastScene.LogicalId : 0;

        foreach (DimmingCurve2 curve in DimmingCurves)
        {
            if (curve.DimId > maxIndex)
                maxIndex = curve.DimId;
            if (curve.DtwId > maxIndex)
                maxIndex = curve.DtwId;
            if (curve.DimCurveId > maxIndex)
                maxIndex = curve.DimCurveId;
        }

        return maxIndex + 1;
    }

    /// <summary>
    /// Marks every group address, and every master group address other than 1024, in a mask of
    /// addressSpaceSize entries, then returns the lowest unmarked index. Groups at 0, 1 and 3 give
    /// 2. An address at or above addressSpaceSize throws IndexOutOfRangeException, and a full mask
    /// throws with the table message.
    /// </summary>
    public ushort FindFreeAddress()
    {
        int[] addressMask = new int[addressSpaceSize];
        for (int i = 0; i < addressSpaceSize; i++)
            addressMask[i] = 0;

        foreach (LightingGroup group in Groups)
            addressMask[group.LogicalAddress] = 1;
        foreach (MasterGroup master in MasterGroups.Where(master => master.LogicalAddress != 1024))
            addressMask[master.LogicalAddress] = 1;

        for (ushort j = 0; j < addressSpaceSize; j++)
            if (addressMask[j] == 0)
                return j;
        throw new Exception(StringTable.Get(14944));
    }

    /// <summary>
    /// Priority order is active hubs, then active keypads that are neither X2 nor virtual, then
    /// active satellites; within the first non-empty tier the lowest logical address wins. Returns
    /// null if no tier has a device.
    /// </summary>
    public Device FindPreferredDevice()
    {
        IEnumerable<Hub> hubCandidates = AllDevices.OfType<Hub>().OrderBy(hub => hub.LogicalAddress);
        IEnumerable<Keypad> keypadCandidates = AllDevices.OfType<Keypad>().Where(keypad => !keypad.IsX2 && !keypad.IsVirtual).OrderBy(keypad => keypad.LogicalAddress);
        IEnumerable<SatelliteDevice> satelliteCandidates = AllDevices.OfType<SatelliteDevice>().OrderBy(satellite => satellite.LogicalAddress);

        if (hubCandidates.Count() > 0)
            return hubCandidates.First();
        else if (keypadCandidates.Count() > 0)
            return keypadCandidates.First();
        else if (satelliteCandidates.Count() > 0)
            return satelliteCandidates.First();
        else
            return null;
    }

    /// <summary>
    /// Uses the lowest free address from FindFreeAddress, so it throws when no address is left.
    /// Address 0 gets a fixed name; any other address gets a name made unique against the existing
    /// group names. SaveNativeAttributes runs after every field is set, and nothing here passes the
    /// new group to AddChild.
    /// </summary>
    public LightingGroup CreateGroup()
    {
        ushort address = FindFreeAddress();
        string name;
        if (address == 0)
            name = StringTable.Get(8293);
        else
            name = NameUtils.MakeUniqueName(StringTable.Get(14906), Groups.Select(group => group.Name), true);

        LightingGroup newGroup = new LightingGroup(this);
        newGroup.Name = name;
        newGroup.Level = Levels.FirstOrDefault();
        newGroup.LogicalAddress = address;
        newGroup.MinBrightness = Defaults.Origin.X;
        newGroup.MaxBrightness = Defaults.Origin.Y;
        newGroup.FadeInSeconds = 100d;
        newGroup.FadeOutSeconds = 75d;
        newGroup.Transition = null;
        newGroup.Range = null;
        newGroup.SaveNativeAttributes();
        return newGroup;
    }

    /// <summary>
    /// Returns the lowest-addressed active hub if there is one. Otherwise it returns the
    /// lowest-addressed flagged device among provisioned satellites, keypads and hubs, or null.
    /// </summary>
    public Device FindPreferredHub()
    {
        Hub hub = Hubs.Where(candidate => candidate.IsActive).OrderBy(candidate => candidate.LogicalAddress).FirstOrDefault();
        if (hub != null)
            return hub;

        return ControllingDevices.Where(device => device.IsFlagged).OrderBy(device => device.LogicalAddress).FirstOrDefault();
    }

    /// <summary>
    /// Branching scenes ordered by TimeTriggerGroupNum. FindSceneByIndex looks up a single one of
    /// these by that number.
    /// </summary>
    public List<Scene> GetUnlinkedScenes()
    {
        return Scenes.Where(scene => scene.SceneType == Scene.SceneKind.Branching).OrderBy(scene => scene.TimeTriggerGroupNum).ToList();
    }

    /// <summary>
    /// Returns the curve whose ContentId equals the setting's Id. On a miss it creates a curve
    /// bound to this project, takes each of the three ids from NextSceneIndex as computed at that
    /// moment, and sets ContentId. No AddChild call is made here.
    /// </summary>
    public DimmingCurve2 GetOrCreateDimmingCurve(LightSetting setting)
    {
        DimmingCurve2 curve = DimmingCurves.FirstOrDefault(candidate => candidate.ContentId == setting.Id);
        if (curve == null)
        {
            curve = new DimmingCurve2(this);
            curve.DimId = NextSceneIndex();
            curve.DtwId = NextSceneIndex();
            curve.DimCurveId = NextSceneIndex();
            curve.ContentId = setting.Id;
        }
        return curve;
    }

    /// <summary>
    /// If the device equals the current preferred hub, LastConnected is cleared. The device is then
    /// reset through Reset2 but is not removed from its set.
    /// </summary>
    public void RemoveDevice(Device device)
    {
        if (device.Equals(FindPreferredHub()))
            LastConnected = "";
        device.Reset2();
    }

    /// <summary>
    /// Only non-branching scenes are searched. Returns true if any object in them lists the given
    /// name in its GroupDescriptorList.
    /// </summary>
    public bool HasSceneStateNamed(string stateName)
    {
        return Scenes.Any(scene => scene.SceneType != Scene.SceneKind.Branching && scene.ObjectsInScene.Any(state => state.GroupDescriptorList.Contains(stateName)));
    }

    /// <summary>
    /// Null children are silently ignored here, even though UpdateCollection itself throws on null.
    /// Parent is assigned before the set is updated.
    /// </summary>
    public void AddChild<T>(T child) where T : class, ICanUpdate
    {
        if (child != null)
        {
            child.Parent = this;
            UpdateCollection(child, true);
        }
    }

    public void AddChildren<T>(IEnumerable<T> children) where T : class, ICanUpdate
    {
        foreach (T child in children)
            AddChild(child);
    }

    /// <summary>
    /// Has no null guard, so a null child reaches UpdateCollection and throws.
    /// </summary>
    public void RemoveChild<T>(T child) where T : class, ICanUpdate
    {
        UpdateCollection(child, false);
    }

    /// <summary>
    /// Iterates over a snapshot, because the source may be one of the project's own sets, which
    /// RemoveChild changes during the loop.
    /// </summary>
    public void RemoveChildren<T>(IEnumerable<T> children) where T : class, ICanUpdate
    {
        foreach (T child in children.ToList())
            RemoveChild(child);
    }

    /// <summary>
    /// Resolves the child's TypeIdentifier through GetChildKinds to a case number and updates the
    /// matching set. A null or unknown identifier throws before anything changes. The case depends
    /// only on the identifier string, and the item is then cast with as to that case's type.
    /// </summary>
    private void UpdateCollection<T>(T child, bool add) where T : class, ICanUpdate
    {
        if (child == null)
            throw new Exception(StringTable.Get(15310));

        int kind;
        string typeId = child.TypeIdentifier;
        if (typeId == null || !GetChildKinds().TryGetValue(typeId, out kind))
            throw new Exception(StringTable.Get(14895) + typeof(T).Name);

        object item = child;
        switch (kind)
        {
            case 0: UpdateSet(levels, item as LevelRecord, add); break;
            case 1: UpdateSet(networks, item as Network2, add); break;
            case 2: UpdateSet(rooms, item as Room, add); break;
            case 3: UpdateSet(dimmingCurves, item as DimmingCurve2, add); break;
            // Cases 4, 5, 12, 15, 17 and 19 also keep an Id index in step through
            // UpdateIndexedSet.
            case 4: UpdateIndexedSet(lampsById, lamps, item as LampDevice, add); break;
            case 5: UpdateIndexedSet(emittersById, emitters, item as Emitter, add); break;
            case 6: UpdateSet(groups, item as LightingGroup, add); break;
            case 7:
            {
                // Groupings also maintain groupingsByGuid. An add creates the key's set on first
                // use; a remove drops the grouping from its key's set but leaves the key.
                Group grouping = item as Group;
                HashSet<Group> members;
                if (add)
                {
                    if (groupingsByGuid.TryGetValue(grouping.GroupId, out members))
                        members.Add(grouping);
                    else
                        groupingsByGuid.Add(grouping.GroupId, new HashSet<Group> { grouping });
                    groupings.Add(grouping);
                }
                else
                {
                    if (groupingsByGuid.ContainsKey(grouping.GroupId))
                        groupingsByGuid[grouping.GroupId].Remove(grouping);
                    groupings.Remove(grouping);
                }
                break;
            }
            case 8: UpdateSet(dmxOutFixtures, item as DmxOutFixture, add); break;
            case 9: UpdateSet(analogIoConfigurations, item as AnalogOutputDevice, add); break;
            case 10: UpdateSet(analogIoTriggers, item as AnalogIOTrigger, add); break;
            case 11: UpdateSet(dmxTriggers, item as DmxTrigger, add); break;
            case 12: UpdateIndexedSet(satellitesById, satellites, item as SatelliteDevice, add); break;
            case 13: UpdateSet(hubs, item as Hub, add); break;
            case 14: UpdateSet(masterGroups, item as MasterGroup, add); break;
            case 15: UpdateIndexedSet(scenesById, scenes, item as Scene, add); break;
            case 16: UpdateSet(sceneStates, item as LightState, add); break;
            case 17: UpdateIndexedSet(keypadsById, keypads, item as Keypad, add); break;
            case 18: UpdateSet(keypadButtons, item as KeypadButton, add); break;
            case 19: UpdateIndexedSet(keypadTriggersById, keypadTriggers, item as KeypadTrigger, add); break;
            case 20: UpdateSet(timeTriggerEntries, item as TimeTriggerEntry, add); break;
            case 21: UpdateSet(timeTriggers, item as TimeTrigger, add); break;
            case 22: UpdateSet(usbs, item as UsbDevice, add); break;
            case 23: UpdateSet(firmwarePropagatorInfos, item as PropagatorInfo, add); break;
            case 24: UpdateSet(diagnostics, item as DiagnosticsReport, add); break;
            case 25: UpdateSet(dimmers, item as Dimmer, add); break;
            case 26: UpdateSet(distributedControllers, item as DistributedControllerDevice, add); break;
            default: throw new Exception(StringTable.Get(14895) + typeof(T).Name);
        }
    }

    /// <summary>
    /// Maps the three named modes to display strings. Any other value gets the fallback string.
    /// </summary>
    public string GetBroadcastAckName(KeypadMode mode)
    {
        switch (mode)
        {
            case KeypadMode.Standard:
                return StringTable.Get(15535);
            case KeypadMode.Locked:
                return StringTable.Get(8855);
            case KeypadMode.Override:
                return StringTable.Get(8862);
            default:
                return StringTable.Get(9778);
        }
    }

    /// <summary>
    /// Reports three kinds of scene: those with no triggers, actors or sensors; actor-only scenes
    /// where no button of any actor trigger sits on a provisioned keypad; and trigger-only scenes
    /// where no analog trigger's configuration points to a provisioned satellite. Scenes that have
    /// sensors, or both triggers and actors, are never reported.
    /// </summary>
    public IEnumerable<Scene> GetOrphanedScenes()
    {
        List<Scene> orphans = new List<Scene>();
        orphans.AddRange(Scenes.Where(scene => !scene.Triggers.Any() && !scene.Actors.Any() && !scene.Sensors.Any()).ToList());

        foreach (Scene scene in Scenes.Where(scene => !scene.Triggers.Any() && scene.Actors.Any() && !scene.Sensors.Any()).ToList())
        {
            bool linked = false;
            // The break leaves only the button loop, so later actors are still scanned. The
            // outcome is the same either way.
            foreach (KeypadTrigger trigger in scene.Actors)
            {
                foreach (KeypadButton button in trigger.ScopedItems)
                {
                    if (button.KeypadDevice != null && button.KeypadDevice.Status == Device.DeviceStatus.Provisioned)
                    {
                        linked = true;
                        break;
                    }
                }
            }
            if (!linked)
                orphans.Add(scene);
        }

        foreach (Scene scene in Scenes.Where(scene => scene.Triggers.Any() && !scene.Actors.Any() && !scene.Sensors.Any()).ToList())
        {
            bool linked = false;
            foreach (AnalogIOTrigger trigger in scene.Triggers)
            {
                if (trigger.Configuration != null && trigger.Configuration.Satellite != null && trigger.Configuration.Satellite.Status == Device.DeviceStatus.Provisioned)
                {
                    linked = true;
                    break;
                }
            }
            if (!linked)
                orphans.Add(scene);
        }

        return orphans;
    }

    public IEnumerable<Scene> GetTimedScenes()
    {
        return Scenes.Where(scene => scene.SceneType == Scene.SceneKind.Linear);
    }

    /// <summary>
    /// Removes lamps, keypads, satellites and hubs whose status is the enum default or Pending.
    /// Each selection is copied with ToList before removal.
    /// </summary>
    public void RemoveInvalidDevices()
    {
        RemoveChildren(Lamps.Where(lamp => lamp.Status == default(Device.DeviceStatus) || lamp.Status == Device.DeviceStatus.Pending).ToList());
        RemoveChildren(Keypads.Where(keypad => keypad.Status == default(Device.DeviceStatus) || keypad.Status == Device.DeviceStatus.Pending).ToList());
        RemoveChildren(Satellites.Where(satellite => satellite.Status == default(Device.DeviceStatus) || satellite.Status == Device.DeviceStatus.Pending).ToList());
        RemoveChildren(Hubs.Where(hub => hub.Status == default(Device.DeviceStatus) || hub.Status == Device.DeviceStatus.Pending).ToList());
    }

    /// <summary>
    /// Levels, rooms and curves are gathered first. When removeLamps is true, networks is replaced
    /// with an empty set and each non-virtual lamp is removed along with its connected emitters,
    /// each emitter first detached from every group that holds it. The remaining sets are gathered
    /// afterwards, so removed lamps, removed emitters and the old networks are not reset. USB,
    /// propagator and diagnostics sets are swapped for empty ones. Every gathered entity is reset,
    /// then the project itself, and RebuildIndexes runs last so the indexes match the surviving
    /// sets.
    /// </summary>
    public void ClearConfiguration(bool removeLamps)
    {
        HashSet<Entity> entities = new HashSet<Entity>();
        entities.UnionWith(levels);
        entities.UnionWith(rooms);
        entities.UnionWith(dimmingCurves);

        if (removeLamps)
        {
            networks = new HashSet<Network2>();
            // Snapshots are taken with ToList because RemoveChild edits lamps, emitters and the
            // group membership during these loops.
            foreach (LampDevice lamp in lamps.ToList())
            {
                if (lamp.LampKind != LinkState.Virtual)
                {
                    foreach (Emitter emitter in lamp.ConnectedLoads.ToList())
                    {
                        foreach (LightingGroup group in emitter.Emitters.ToList())
                            group.RemoveDevice(emitter);
                        RemoveChild(emitter);
                    }
                    RemoveChild(lamp);
                }
            }
        }

        entities.UnionWith(networks);
        entities.UnionWith(lamps);
        entities.UnionWith(emitters);
        entities.UnionWith(groups);
        entities.UnionWith(dmxOutFixtures);
        entities.UnionWith(analogIoConfigurations);
        entities.UnionWith(analogIoTriggers);
        entities.UnionWith(dmxTriggers);
        entities.UnionWith(satellites);
        entities.UnionWith(hubs);
        entities.UnionWith(masterGroups);
        entities.UnionWith(scenes);
        entities.UnionWith(sceneStates);
        entities.UnionWith(dimmers);
        entities.UnionWith(keypads);
        entities.UnionWith(keypadButtons);
        entities.UnionWith(keypadTriggers);
        entities.UnionWith(timeTriggerEntries);
        entities.UnionWith(timeTriggers);

        usbs = new HashSet<UsbDevice>();
        firmwarePropagatorInfos = new HashSet<PropagatorInfo>();
        diagnostics = new HashSet<DiagnosticsReport>();
        LastConnected = "";

        foreach (Entity entity in entities)
            entity.Reset();
        Reset();
        RebuildIndexes();
    }

    /// <summary>
    /// Returns the first branching scene with the given TimeTriggerGroupNum, or null.
    /// </summary>
    public Scene FindSceneByIndex(int sceneIndex)
    {
        return Scenes.Where(scene => scene.SceneType == Scene.SceneKind.Branching && scene.TimeTriggerGroupNum == sceneIndex).FirstOrDefault();
    }

    /// <summary>
    /// For each state attached to a scene, the analog scale follows Illuminance. Unoccupied states
    /// have every output zeroed and the contact opened. Occupied states drive the analog and dimmer
    /// outputs from Pressure and convert the Temperature and Humidity point to a colour
    /// temperature. The DMX channels are written only when the converter leaves offset within
    /// ±0.01; otherwise they keep their previous values and a message is logged.
    /// </summary>
    public void CalibrateSceneStates()
    {
        // Shared across all states and passed by ref, so each conversion starts from whatever
        // offset the previous one left.
        double offset = 0;

        foreach (LightState state in SceneStates.Where(state => state.Scene != null))
        {
            state.AnalogIoOutputAttributes.Scale = (uint)state.Illuminance;
            if (!state.IsOccupied)
            {
                state.DmxOutputAttributes.Red = 0;
                state.DmxOutputAttributes.Green = 0;
                state.DmxOutputAttributes.Blue = 0;
                state.DmxOutputAttributes.White = 0;
                state.DimmerOutputValue = 0u;
                state.AnalogIoOutputAttributes.Contact = ContactState.Open;
                state.AnalogIoOutputAttributes.Value = 0u;
            }
            else
            {
                state.AnalogIoOutputAttributes.Contact = default(ContactState);
                state.AnalogIoOutputAttributes.Value = (uint)state.Pressure;
                state.DimmerOutputValue = (uint)state.Pressure;

                Point chromaticity = new Point(state.Temperature, state.Humidity);
                int kelvin = Oblania.Utils.ColorUtility.LuminanceConverter.ToColorTemperature(chromaticity, ref offset);
                if (-0.01 < offset && offset < 0.01)
                {
                    Console.WriteLine(StringTable.Get(15345) + state.Scene.Name);
                    // Pressure is treated as a percentage, so 50 gives a scale of 0.5 and halves
                    // each channel. The ushort casts drop any fraction.
                    double scale = state.Pressure / 100d;
                    state.DmxOutputAttributes.Red = (ushort)(ColorMath.GetRed(kelvin) * scale);
                    state.DmxOutputAttributes.Green = (ushort)(ColorMath.GetGreen(kelvin) * scale);
                    state.DmxOutputAttributes.Blue = (ushort)(ColorMath.GetBlue(kelvin) * scale);
                    state.DmxOutputAttributes.White = (ushort)(ColorMath.GetWhite(kelvin) * scale);
                }
                else
                {
                    Console.WriteLine(StringTable.Get(15252) + state.Scene.Name);
                }
            }
        }
    }

    /// <summary>
    /// With limits on, the total after the addition may not exceed 120 scenes, nor exceed 80 scenes
    /// while more than 256 groups exist. Adding 1 scene to 80 with 300 groups is refused, while the
    /// same addition with 200 groups is allowed.
    /// </summary>
    public bool CanAddScenes(int additional_scenes = 1)
    {
        if (!N4MemoryLimitsEnabled)
            return true;
        if (Scenes.Count() + additional_scenes > 120)
            return false;
        if (Scenes.Count() + additional_scenes > 80 && Groups.Count() > 256)
            return false;

        return true;
    }

    /// <summary>
    /// With limits on, refuses when there are 512 or more groups, or 256 or more groups once there
    /// are 80 or more scenes. These bounds are inclusive, whereas CanAddScenes compares strictly.
    /// </summary>
    public bool CanAddGroups()
    {
        if (!N4MemoryLimitsEnabled)
            return true;
        if (Groups.Count() >= 512)
            return false;

        if (Scenes.Count() >= 80 && Groups.Count() >= 256)
            return false;

        return true;
    }
    // /CUSTOM METHODS
    //



    //
    // HELPER FUNCTIONS
    private static Dictionary<string, int> GetChildKinds()
    {
        // Built once and cached in the static field. The keys are TypeIdentifier strings, and
        // Dictionary.Add throws if two of them resolve to the same text. The numbers must match
        // the cases in UpdateCollection.
        if (childKinds == null)
        {
            Dictionary<string, int> kinds = new Dictionary<string, int>(27);
            kinds.Add(StringTable.Get(15633), 0);
            kinds.Add(StringTable.Get(14898), 1);
            kinds.Add(StringTable.Get(14890), 2);
            kinds.Add(StringTable.Get(12560), 3);
            kinds.Add(StringTable.Get(15548), 4);
            kinds.Add(StringTable.Get(9911), 5);
            kinds.Add(StringTable.Get(9850), 6);
            kinds.Add(StringTable.Get(9847), 7);
            kinds.Add(StringTable.Get(9800), 8);
            kinds.Add(StringTable.Get(9903), 9);
            kinds.Add(StringTable.Get(12661), 10);
            kinds.Add(StringTable.Get(16144), 11);
            kinds.Add(StringTable.Get(16187), 12);
            kinds.Add(StringTable.Get(8943), 13);
            kinds.Add(StringTable.Get(15950), 14);
            kinds.Add(StringTable.Get(16208), 15);
            kinds.Add(StringTable.Get(16293), 16);
            kinds.Add(StringTable.Get(9852), 17);
            kinds.Add(StringTable.Get(16040), 18);
            kinds.Add(StringTable.Get(15964), 19);
            kinds.Add(StringTable.Get(15981), 20);
            kinds.Add(StringTable.Get(16143), 21);
            kinds.Add(StringTable.Get(16303), 22);
            kinds.Add(StringTable.Get(12584), 23);
            kinds.Add(StringTable.Get(9836), 24);
            kinds.Add(StringTable.Get(9809), 25);
            kinds.Add(StringTable.Get(10145), 26);
            childKinds = kinds;
        }
        return childKinds;
    }

    /// <summary>
    /// Compares dotted versions part by part, padding the shorter one with "0" parts, so "1.2"
    /// equals "1.2.0". If either part of a pair is not an int, string.Compare decides; "1.2a"
    /// against "1.2" compares "2a" with "2" and returns positive. If a whole version is null,
    /// string.Compare orders null first.
    /// </summary>
    private static int CompareVersions(string a, string b)
    {
        if (a == null || b == null)
            return string.Compare(a, b);
        string[] left = a.Split('.');
        string[] right = b.Split('.');
        for (int i = 0; i < Math.Max(left.Length, right.Length); i++)
        {
            string l = i < left.Length ? left[i] : "0";
            string r = i < right.Length ? right[i] : "0";
            int ln, rn;
            int result = int.TryParse(l, out ln) && int.TryParse(r, out rn) ? ln.CompareTo(rn) : string.Compare(l, r);
            if (result != 0)
                return result;
        }
        return 0;
    }

    /// <summary>
    /// Adding a duplicate or removing an absent item does nothing, following HashSet semantics.
    /// </summary>
    private static void UpdateSet<T>(HashSet<T> set, T item, bool add)
    {
        if (add)
            set.Add(item);
        else
            set.Remove(item);
    }

    /// <summary>
    /// On add, the index keeps the first instance stored under an Id, while the set still takes the
    /// new instance. On remove, the Id entry is dropped whichever instance it held.
    /// </summary>
    private static void UpdateIndexedSet<T>(IDictionary<Guid, T> index, HashSet<T> set, T item, bool add) where T : Entity
    {
        if (add)
        {
            T existing;
            if (!index.TryGetValue(item.Id, out existing))
                index.Add(item.Id, item);
            set.Add(item);
        }
        else
        {
            index.Remove(item.Id);
            set.Remove(item);
        }
    }
    // /HELPER FUNCTIONS
}
