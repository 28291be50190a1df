using Oblania.Controller;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// A lamp device, which may be a normal lamp, a passive satellite channel or an overlay circuit.
/// A passive satellite channel takes its schedule from its linked satellite device.
/// </summary>
[JsonObject(MemberSerialization.OptIn)]
public class LampDevice : Device, ICanUpdate {

    /// <summary>
    /// The chip version for a Lamp.
    /// </summary>
    private const string CHIP_VERSION = "1.0.26";

    /// <summary>
    /// The kind label for a Lamp.
    /// </summary>
    public const String KindLabel = "Lamp";

    private bool _pathInit;
    private HashSet<LightingGroup> _pathways;
    private int _Channel;
    private LinkState _LampType;
    private String _ChipVersion;
    private bool _EmergencyLamp;
    private bool _RestoreState;
    private TriacMode _TriacMode;
    private Guid _SatelliteID;
    private IEnumerable<Emitter> _Loads;
    private IList<LampStatus> _Rules;

    #region Accessors and Mutators
    /// <summary>
    /// Gets or sets the channel for a Lamp.
    /// </summary>
    [JsonProperty("channel")]
    public virtual int Channel {
        get {
            return _Channel;
        }
        set {
            _Channel = value;
        }
    }

    /// <summary>
    /// Gets or sets the lamp type for a Lamp.
    /// </summary>
    [JsonProperty("lamp_type")]
    public virtual LinkState LampKind {
        get {
            return _LampType;
        }
        set {
            _LampType = value;
        }
    }

    /// <summary>
    /// Gets or sets the chip version for a Lamp.
    /// </summary>
    [JsonProperty("chip_version")]
    public virtual String ChipVersion {
        get {
            return _ChipVersion;
        }
        set {
            _ChipVersion = value;
        }
    } 

    /// <summary>
    /// Indicates whether the chip version is 2.X.X.
    /// </summary>
    [JsonIgnore]
    public virtual bool IsVersion2 {
        get {
            // Parsing runs twice per read. An unparsable ChipVersion gives 0.0.0, so both
            // IsVersion2 and IsVersion3OrLater report false for it.
            return ParseChipVersion() >= new Version(2,0,0) && ParseChipVersion() < new Version(3, 0, 0);
        }
    }


    /// <summary>
    /// Indicates whether the chip version is 3.X.X or later.
    /// </summary>
    [JsonIgnore]
    public virtual bool IsVersion3OrLater {
        get {
            return ParseChipVersion() >= new Version(3, 0, 0);
        }
    }


    /// <summary>
    /// Gets or sets the emergency lamp for a Lamp.
    /// </summary>
    [JsonProperty("emergency_lamp")]
    public virtual bool EmergencyLamp {
        get {
            return _EmergencyLamp;
        }
        set {
            _EmergencyLamp = value;
        }
    }

    /// <summary>
    /// Gets a Yes or No string to display in UIs, rather than a bool, based on whether this lamp is
    /// an emergency lamp.
    /// </summary>
    [JsonIgnore]
    public string EmergencyLampText {
        get {
            return FormatEmergencyLamp(EmergencyLamp);
        }
    }

    /// <summary>
    /// Gets or sets the restore state for a Lamp.
    /// </summary>
    [JsonProperty("restore_state")]
    public virtual bool RestoreState {
        get {
            return _RestoreState;
        }
        set {
            _RestoreState = value;
        }
    }

    /// <summary>
    /// Gets a Yes or No string to display in UIs, rather than a bool, based on whether this lamp is
    /// able to restore its previous state.
    /// </summary>
    [JsonIgnore]
    public string RestoreStateText {
        get {
            return FormatRestoreState(RestoreState);
        }
    }

    /// <summary>
    /// Gets or sets the triac mode for a Lamp.
    /// </summary>
    [JsonProperty("triac_mode")]
    public TriacMode TriacSetting {
        get {
            return _TriacMode;
        }
        set {
            _TriacMode = value;
        }
    }

    /// <summary>
    /// Gets a string to display in UIs, rather than an enum value, based on what triac mode
    /// this lamp is set to.
    /// </summary>
    [JsonIgnore]
    public string TriacModeText {
        get {
            return DescribeTriacMode(TriacSetting);
        }
    }

    /// <summary>
    /// Gets or sets the satellite for a Lamp.
    /// The satellite may be null. If so, this lamp is normal rather than a passive satellite.
    /// </summary>
    [JsonIgnore]
    public SatelliteDevice LinkedSatellite {
        get {
            SatelliteDevice satellite = null;

            // With no Parent, or an ID absent from satellitesById, the result is null; Guid.Empty
            // is stored when the satellite is cleared.
            if(Parent != null)
                Parent.satellitesById.TryGetValue(SatelliteId, out satellite);

            return satellite;            
        }
        set {
            SatelliteId = value != null ? value.Id : Guid.Empty;
        }
    }

    /// <summary>
    /// Gets or sets the satellite ID for a Lamp.
    /// </summary>
    [JsonProperty("satellite_id", NullValueHandling = NullValueHandling.Ignore)]
    public virtual Guid SatelliteId {
        get {
            return _SatelliteID;
        }
        set {
            _SatelliteID = value;
        }
    }

    /// <summary>
    /// Gets or sets the load controlled by this Lamp.
    /// </summary>
    [JsonIgnore]
    public virtual IEnumerable<Emitter> Loads {
        get {
            return _Loads;
        }
        set {
            _Loads = value;
        }
    }

    /// <summary>
    /// Gets or sets all Loads that are controlled by this Lamp.
    /// </summary>
    [JsonIgnore]
    public virtual IEnumerable<Emitter> ConnectedLoads {
        get {
            if (Parent == null)
                return new HashSet<Emitter>();

            return Parent.Emitters.Where(IsLoadInPhysicalSubnet);
        }
        set {
            // Setting replaces rather than merges: every load currently pointing at this lamp is
            // detached first, then only the given loads are attached. The cached group set is not
            // cleared here.
            DetachAllLoads();
            AttachLoads(value);
        }
    }

    /// <summary>
    /// Gets or sets the rules of this lamp.
    /// </summary>
    [JsonIgnore]
    public virtual IList<LampStatus> Rules {
        get {
            return _Rules;
        }
        set {
            _Rules = value;
        }
    }

    /// <summary>
    /// Gets or sets the network for a Lamp.
    /// As the parent of a passive satellite, if any, may be returned from this property.
    /// </summary>
    [JsonIgnore]
    public override Network2 Schedule {
        get {
            // For a passive satellite Self is the linked satellite, so the schedule comes from
            // that device; if the satellite cannot be found, the lamp's own schedule is used.
            Device self = Self;
            if (self != null && this != self)
                return self.Schedule;

            return base.Schedule;
        }
        set {
            /* Network might be null */
            ZoneId = value != null ? value.Id : Guid.Empty;        
        }
    }

    /// <summary>
    /// Gets the device for a Lamp.
    /// For normal lamps, this will always be this.
    /// For passive satellites, this will return the linked satellite device.
    /// </summary>
    [JsonIgnore]
    public override Device Self {
        get {
            // A satellite-kind lamp whose SatelliteId is not in the parent's satellite map, or
            // that has no Parent, yields null here.
            if (LampKind == LinkState.SATELLITE)
                return LinkedSatellite;

            return this;
        }
    }

    /// <summary>
    /// Gets the master groups of all groups of this Lamp.
    /// </summary>
    [JsonIgnore]
    public override ISet<MasterGroup> Endpoints {
        get {
            var groupPaths = Bindings.ToList().Select(p => p.MasterGroups);
            var paths = groupPaths.SelectMany(g => g).ToList();
            
            return new HashSet<MasterGroup>(paths);
        }
    }

    /// <summary>
    /// Gets the cached groups of all loads of this Lamp.
    /// </summary>
    [JsonIgnore]
    public override ISet<LightingGroup> Bindings {
        get {
            // The group set is built once from the loads that exist on first read and is not
            // refreshed when loads are attached or detached; callers must call
            // InvalidateGroupCache after changing loads or their groups, or Bindings and Endpoints
            // keep returning the old set.
            if (!_pathInit) {
                _pathways = new HashSet<LightingGroup>(ConnectedLoads.SelectMany(l => l.Emitters));

                _pathInit = true;
            }

            return _pathways;
        }
    }
    #endregion
    #region Constructors and Destructor
    /// <summary>
    /// Constructs a new Lamp.
    /// </summary>
    [JsonConstructor]
    public LampDevice() {
        Rules = new List<LampStatus>();
        DeviceType = Controller.DeviceTypes.LAMP;
    }

    /// <summary>
    /// Constructs a new Lamp.
    /// </summary>
    /// <param name="context">The project this lamp will be stored in.</param>
    public LampDevice(Project context) {
        updateType = DeviceStatus.Unknown;
        Rules = new List<LampStatus>();
        DeviceType = Controller.DeviceTypes.LAMP;
        // The project registers this lamp as a child; the parameterless constructor used by JSON
        // skips both this and the updateType assignment.
        context.AddChild<LampDevice>(this);
    }
    
    
    #endregion
    #region Public Methods
    /// <summary>
    /// Gets the kind of this device; used for description purposes.
    /// </summary>
    public override string KindName {
        get {
            return KindLabel;
        }
    }

    /// <summary>
    /// Adds the given load to this lamp by setting the load's lamp ID.
    /// </summary>
    /// <param name="lc">The load to add to this lamp.</param>
    public void AttachLoad(Emitter lc) {
        lc.LampId = Id;
    }

    /// <summary>
    /// Adds the given loads to this lamp.
    /// </summary>
    /// <param name="lc">The list of loads to add to this lamp.</param>
    public void AttachLoads(IEnumerable<Emitter> lc) {
        foreach (Emitter load in lc) {
            AttachLoad(load);
        }
    }

    /// <summary>
    /// Removes the given load from this lamp.
    /// </summary>
    /// <param name="lc">The load to remove from this lamp.</param>
    public void DetachLoad(Emitter lc) {
        lc.LampId = Guid.Empty;
    }

    /// <summary>
    /// Removes the given loads from this lamp.
    /// </summary>
    /// <param name="lc">The list of loads to remove from this lamp.</param>
    public void DetachLoads(IEnumerable<Emitter> lc) {
        foreach(Emitter load in lc) {
            DetachLoad(load);
        }
    }

    /// <summary>
    /// Removes all loads from this lamp.
    /// </summary>
    public void DetachAllLoads() {
        // The snapshot is needed because detaching clears each load's LampId, which removes it
        // from the lazily evaluated ConnectedLoads while it is being enumerated.
        DetachLoads(ConnectedLoads.ToList());
    }

    /// <summary>
    /// Clears the cached groups of this lamp.
    /// </summary>
    public void InvalidateGroupCache() {
        // The cached set is rebuilt on the next read of Bindings.
        _pathInit = false;
    }

    /// <summary>
    /// Sets the default name of this lamp. A passive satellite channel is named after
    /// its channel and its linked satellite.
    /// </summary>
    /// <param name="name">The name passed on to the base implementation.</param>
    public override void SetDefaultName(string name) {
        if (LampKind == LinkState.SATELLITE) {
            // This needs a resolvable LinkedSatellite; when it is null, reading its Name throws.
            // The name argument is ignored for satellite channels.
            Name = GetDefaultNamePrefix() + Channel + StringTable.Get(15537) + LinkedSatellite.Name;
            return;
        }

        base.SetDefaultName(name);
    }

    /// <summary>
    /// Gets a user-friendly description of the given triac mode.
    /// </summary>
    /// <param name="mode">The triac mode to describe.</param>
    /// <returns>The description of the triac mode.</returns>
    public static string DescribeTriacMode(TriacMode mode) {
        switch (mode) {
            case TriacMode.None:
                return StringTable.Get(15535);
            case TriacMode.ForwardPhase:
                return StringTable.Get(15449);
            case TriacMode.ReversePhase:
                return StringTable.Get(15445);
            case TriacMode.Automatic:
                return StringTable.Get(15427);
            case TriacMode.OnOff:
                return StringTable.Get(15485);
            default:
                // Any TriacMode value not listed above, including ones added later, gets this
                // fallback text.
                return StringTable.Get(9778);
        }
    }

    /// <summary>
    /// Gets a Yes or No string for the emergency lamp flag.
    /// </summary>
    /// <param name="value">The emergency lamp flag.</param>
    /// <returns>Yes or No.</returns>
    public static string FormatEmergencyLamp(bool value) {
        if (value)
            return "Yes";

        return "No";
    }

    /// <summary>
    /// Gets a Yes or No string for the restore state flag.
    /// </summary>
    /// <param name="value">The restore state flag.</param>
    /// <returns>Yes or No.</returns>
    public static string FormatRestoreState(bool value) {
        if (!value)
            return "No";

        return "Yes";
    }

    /// <summary>
    /// Generates a new ID for this lamp and assigns it to all of its underlying loads.
    /// </summary>
    public override void Reset() {
        // The new ID must be written to every load before Id changes, because ConnectedLoads
        // matches loads by the current Id; once Id is replaced, the old loads would no longer be
        // found.
        Guid guid = GuidFactory.NewGuid();
        
        // Assigns GUID to loads
        foreach (Emitter lc in ConnectedLoads.ToList()) {
            lc.LampId = guid;
        }

        // Assigns the same GUID to the lamp
        Id = guid;
        
        createdAt = SystemClock.Now;
        updatedAt = SystemClock.Now;
    }

    /// <summary>
    /// Gets the chip version of this Lamp, represented as a System.Version.
    /// Returns Version(0,0,0) if the version number was not in a correct and expected format.
    /// </summary>
    /// <returns>The chip version of this Lamp as a System.Version.</returns>
    public Version ParseChipVersion() {
        try {
            // Any missing part, a non-numeric part, or a null ChipVersion throws inside the try
            // and falls back to 0.0.0; for example "2.4.7+15" yields 2.4.7, while "2.4" yields
            // 0.0.0.
            int major = int.Parse(ChipVersion.Split('.')[0]);
            int minor = int.Parse(ChipVersion.Split('.')[1]);
        
            /* Splitting the patch version is done to take build version number out */
            int patch = int.Parse(ChipVersion.Split('.')[2].Split('+')[0]);

            return new Version(major, minor, patch);
        }
        catch (Exception) {
            /* If we cannot get a real version number, 0.0.0 is more safe than throwing an error */           
            return new Version(0, 0, 0);
        }

    }

    /// <summary>
    /// Gets the firmware version of this Lamp, represented as a System.Version.
    /// Returns Version(0,0,0) if the version number was not in a correct and expected format.
    /// </summary>
    /// <returns>The firmware version of this Lamp as a System.Version.</returns>
    public Version ParseFirmwareVersion() {
        try {
            int major = int.Parse(fwVersion.Split('.')[0]);
            int minor = int.Parse(fwVersion.Split('.')[1]);

            /* Splitting the patch version is done to take build version number out */
            int patch = int.Parse(fwVersion.Split('.')[2].Split('+')[0]);

            return new Version(major, minor, patch);
        }
        catch (Exception) {
            /* If we cannot get a real version number, 0.0.0 is more safe than throwing an error */
            return new Version(0, 0, 0);
        }

    }
    
    /// <summary>
    /// Removes the loads of this lamp from all of their groups before resetting the base device.
    /// </summary>
    public override void Reset2() {
        // Groups are cleared before the base reset runs, while Bindings and ConnectedLoads can
        // still resolve this lamp's loads through its current state.
        ClearLoadPaths();

        base.Reset2();
    }

    /// <summary>
    /// Gets the loads of this Lamp that are in a particular group,
    /// split into loads that are not empty and loads that are empty.
    /// </summary>
    /// <param name="psn">The group from which to get loads.</param>
    /// <returns>A tuple, with the non-empty loads first and the empty loads second.</returns>
    public Tuple<HashSet<Emitter>,HashSet<Emitter>> PartitionLoads(LightingGroup psn) {
        HashSet<Emitter> loads = new HashSet<Emitter>();
        HashSet<Emitter> otherLoads = new HashSet<Emitter>();

        foreach (Emitter lc in ConnectedLoads.Where(l => l.Emitters.Contains(psn))) {
            if (lc.IsEmpty)
                loads.Add(lc);
            else
                otherLoads.Add(lc);
        }

        // The tuple is returned as (otherLoads, loads), so Item1 holds the loads whose IsEmpty is
        // false and Item2 holds the loads whose IsEmpty is true, matching the summary even though
        // the local names suggest the reverse.
        return new Tuple<HashSet<Emitter>, HashSet<Emitter>>(otherLoads, loads);
    }

    #endregion
    #region Private Methods
    /// <summary>
    /// Removes the loads of this lamp from all groups they belong to.
    /// </summary>
    private void ClearLoadPaths() {
        /* Avoids modifying a list during iteration */
        var psnPathways = new List<LightingGroup>(Bindings);

        foreach (LightingGroup psn in psnPathways) {
            // ConnectedLoads is passed as a lazy query, so it is evaluated again for each group
            // rather than once.
            psn.RemoveDevices(ConnectedLoads);
        }
    }

    /// <summary>
    /// Determines if a load is attached to this lamp.
    /// </summary>
    /// <param name="lc">The load to verify.</param>
    /// <returns>True if the load's lamp ID is the ID of this lamp, false otherwise.</returns>
    private bool IsLoadInPhysicalSubnet(Emitter lc) {
        // Membership is defined only by the load's LampId, so attaching a load to another lamp
        // silently detaches it from this one.
        return lc.LampId == Id;
    }

    #endregion
    #region Protected Helper Methods

    /// <summary>
    /// Gets a user-friendly name prefix for the lamp type.
    /// </summary>
    /// <returns>The name prefix for the lamp type.</returns>
    protected override string GetDefaultNamePrefix() {
        // Lamp kinds other than these three fall back to the base prefix.
        if (LampKind == LinkState.LCH)
            return "Lamp";
        if (LampKind == LinkState.SATELLITE)
            return "Satellite";
        if (LampKind == LinkState.OVERLAY_CIRCUIT)
            return "Overlay Circuit";

        return base.GetDefaultNamePrefix();
    }

    /// <summary>
    /// Gets the type prefix for this lamp based on its product category.
    /// </summary>
    /// <returns>The type prefix for this lamp.</returns>
    public override string GetTypePrefix() {
        // Without a product category, or when no prefix matches, the label comes from the base
        // device.
        if (ProductCategory == null)
            return base.GetTypePrefix();

        // The checks run in order and the first prefix match wins, so a category matching entries
        // in more than one list gets the earlier label.
        if (ProductCategory.StartsWith(StringTable.Get(15378)) || ProductCategory.StartsWith(StringTable.Get(15377)) || ProductCategory.StartsWith(StringTable.Get(15380)) || ProductCategory.StartsWith(StringTable.Get(15371)))
            return "Punchdown Module";
        if (ProductCategory.StartsWith(StringTable.Get(15367)) || ProductCategory.StartsWith(StringTable.Get(15418)) || ProductCategory.StartsWith(StringTable.Get(15417)) || ProductCategory.StartsWith(StringTable.Get(15420)) || ProductCategory.StartsWith(StringTable.Get(15411)))
            return "Device";
        if (ProductCategory.StartsWith(StringTable.Get(15395)) || ProductCategory.StartsWith(StringTable.Get(15398)) || ProductCategory.StartsWith(StringTable.Get(15397)) || ProductCategory.StartsWith(StringTable.Get(15832)))
            return "Switch";
        if (ProductCategory.StartsWith(StringTable.Get(15828)) || ProductCategory.StartsWith(StringTable.Get(15819)) || ProductCategory.StartsWith(StringTable.Get(15822)))
            return "Repeater";
        // These two prefixes are compared literally rather than through the string table.
        if (ProductCategory.StartsWith("KDB") || ProductCategory.StartsWith("KPS"))
            return "Dongle";
        
        return base.GetTypePrefix();
    }

    #endregion
}
