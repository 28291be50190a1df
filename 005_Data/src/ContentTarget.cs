/*
 * Models a lighting output target that belongs to a Project and can be saved to JSON. Most of its
 * relations are not stored on it. Scenes, light states, triggers, rooms and the first rule are
 * found by scanning the parent Project's collections for this target's Id or instance. Overrides
 * can freeze the scene set, the rule check or the room list until they are cleared. Dimmer adds
 * hardware settings and a dimming-curve builder. Dimmer also has a Reset that gives it a new Id
 * and repoints the parent's references to that Id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;

/// <summary>
/// With OptIn, only members marked JsonProperty are written, so the derived collections, overrides
/// and Kind2 are never serialized.
/// </summary>
[JsonObject(MemberSerialization.OptIn)]
public class ContentTarget : DeviceTemplate, INamedAuditable, IEntity, ICanUpdate, INamedRecord, IAuditable {

    public const string TargetKind = "ContentTarget";

    /// <summary>
    /// While ruleOverrideActive is true, IsEmpty returns ruleOverrideValue instead of querying the
    /// parent's devices again.
    /// </summary>
    private bool ruleOverrideActive;
    private bool ruleOverrideValue;
    private string name;
    private ScheduleKind kind;
    private Project parent;
    /// <summary>
    /// While hasScenesOverride is true, Scenes returns scenesOverride as stored and skips the
    /// parent scan.
    /// </summary>
    private bool hasScenesOverride;
    private IEnumerable<MasterGroup> scenesOverride;

    [JsonProperty("nickname", NullValueHandling = NullValueHandling.Ignore)]
    public virtual string Name {
        get { return name; }
        set { name = value; }
    }

    [JsonProperty("group_type", NullValueHandling = NullValueHandling.Ignore)]
    public virtual ScheduleKind Kind {
        get { return kind; }
        set { kind = value; }
    }

    [JsonProperty("location")]
    public virtual Project Parent {
        get { return parent; }
        set { parent = value; }
    }

    [JsonIgnore]
    public virtual IEnumerable<MasterGroup> Scenes {
        // A master group is included if its GroupIds holds this Id, or if this target is one of
        // its nested or lighting-group members or any component of those. For example, group G
        // that lacks the Id but has a LightingGroup whose AllComponents contain this target is
        // still returned. The HashSet keeps each group only once.
        get {
            if (HasScenesOverride) {
                return ScenesOverride;

            }
            var ret = new HashSet<MasterGroup>();
            if(Parent != null) {
                foreach (var i in Parent.MasterGroups) {
                    if (i.GroupIds.Contains(Id)) {
                        ret.Add(i);
                    }
                    else {
                        // Union merges nested members with the LightingGroup members and drops
                        // duplicates, so each candidate is checked once.
                        var j = i.NestedMembers.Union(i.Members.OfType<LightingGroup>());
                        if (j.Contains(this) || j.SelectMany(group => group.AllComponents).Contains(this)) {
                            ret.Add(i);
                        }
                    }
                }
            }
            // With no parent and no override, the result is an empty set.
            return ret;
        }
    }

    [JsonIgnore]
    public bool HasScenesOverride {
        get { return hasScenesOverride; }
        set { hasScenesOverride = value; }
    }

    [JsonIgnore]
    public IEnumerable<MasterGroup> ScenesOverride {
        get { return scenesOverride; }
        set { scenesOverride = value; }
    }

    [JsonIgnore]
    public IEnumerable<LightState> Lights {
        get {
            if (Parent == null) {
                return new HashSet<LightState>();
            }
            // This is a lazy query, run again on each enumeration, so callers that change light
            // states while iterating must copy it first, as Delete does.
            return Parent.SceneStates.Where(state => state.ContentTargetId == Id);
        }
    }

    [JsonIgnore]
    public IEnumerable<DmxTrigger> Sensors {
        get {
            if (Parent == null) {
                return new HashSet<DmxTrigger>();
            }
            return Parent.DmxTriggers.Where(trigger => trigger.ContentTargetId == Id);
        }
    }

    [JsonIgnore]
    public bool IsEmpty {
        get {
            // This value is the snapshot taken by OverrideHasRule, not the current state.
            if (ruleOverrideActive) {
                return ruleOverrideValue;
            }
            return FirstRule != null;
        }
    }

    [JsonIgnore]
    public AnalogOutputDevice FirstRule {
        // Returns the first local-profile analog output device whose AllTargets contain this
        // instance, or null if none does. Unlike the other lookups it reads Parent directly, so a
        // parent must be set.
        get { return Parent.AnalogIoConfigurations.Where(device => device.IsLocalProfile).FirstOrDefault(device => device.AllTargets.Contains(this)); }
    }

    [JsonIgnore]
    public IEnumerable<LightingGroup> Rooms {
        get {
            if (Parent == null) {
                return new List<LightingGroup>();
            }
            // Projects each grouping whose member is this target onto its group.
            return Parent.Groupings.Where(group => group.MemberId == Id).Select(group => group.GroupMember);
        }
    }

    public virtual string Kind2 {
        get { return StringTable.GetString(9752); }
    }

    public virtual bool IsAvailable {
        get { return true; }
    }

    /// <summary>
    /// Returns the hash code for this instance.
    /// </summary>
    public override int GetHashCode() {
        // The hash depends only on Id, so after Dimmer.Reset changes the Id, hash-based
        // collections that already hold the instance will no longer locate it.
        var hashCode = Id.GetHashCode();
        return hashCode;
    }

    public ContentTarget() { }

    /// <summary>
    /// Links are removed first, then the target is detached from its parent, because every lookup
    /// used here goes through Parent. Each source is copied with ToArray or ToList before the loop,
    /// since removing items changes the collections being queried.
    /// </summary>
    public virtual void Delete() {
        foreach (var i in Parent.Groupings.Where(group => group.MemberId == Id || group.GroupId == Id).ToArray()) {
            i.RemoveFromLocation();
        }
        foreach (var i in Scenes.ToList()) {
            i.RemoveMember(this);
        }
        foreach (var i in Lights.ToList()) {
            i.RemoveFromLocation();
        }
        foreach (var i in Sensors.ToList()) {
            i.ClearContentTarget();
        }
        Parent.RemoveChild(this);
    }

    public void EnableScenesOverride() {
        // Captures the set as it is now, so later changes to the project's groups do not affect
        // Scenes until the override is disabled.
        ScenesOverride = Scenes;
        HasScenesOverride = true;
    }

    public void DisableScenesOverride() {
        // The captured set is kept but ignored, so Scenes goes back to the live scan.
        HasScenesOverride = false;
    }

    public void OverrideHasRule() {
        // Freezes the rule check as it is now. Call ClearRuleOverride to go back to live lookups.
        ruleOverrideValue = FirstRule != null;
        ruleOverrideActive = true;
    }

    public void ClearRuleOverride() {
        ruleOverrideActive = false;
    }
}

public class Dimmer : ContentTarget, INamedRecord, IAuditable, IEntity, IItemCollection {

    public const string DimmerKind = "Dimmer";

    private IEnumerable<LightingGroup> roomOverride;
    private bool hasRoomOverride;
    private bool enabled;
    private uint highTrim;
    private uint lowTrim;
    private ushort portNumber;
    private DimCurveKind dimCurve;
    private Guid deviceId;

    /// <summary>
    /// Deserialization sets only Kind here. Enabled, trims, port and curve come from the JSON, not
    /// from the defaults used by the public constructors.
    /// </summary>
    [JsonConstructorAttribute]
    internal Dimmer() {
        Kind = ScheduleKind.Yearly;
    }

    /// <summary>
    /// Sets the defaults of enabled, low trim 0 and high trim 100, then registers with the project,
    /// so project must be non-null.
    /// </summary>
    public Dimmer(Project project) {
        Kind = ScheduleKind.Yearly;
        IsEnabled = true;
        LowTrim = 0;
        HighTrim = 100;
        project.AddChild(this);
    }

    public Dimmer(Project project, string nickname, ushort port) {
        Kind = ScheduleKind.Yearly;
        IsEnabled = true;
        LowTrim = 0;
        HighTrim = 100;
        Name = nickname;
        PortNumber = port;
        project.AddChild(this);
    }

    [JsonProperty("enabled")]
    public virtual bool IsEnabled {
        get { return enabled; }
        set { enabled = value; }
    }

    [JsonProperty("high_trim")]
    public virtual uint HighTrim {
        get { return highTrim; }
        set { highTrim = value; }
    }

    [JsonProperty("low_trim")]
    public virtual uint LowTrim {
        get { return lowTrim; }
        set { lowTrim = value; }
    }

    [JsonProperty("port_number")]
    public virtual ushort PortNumber {
        get { return portNumber; }
        set { portNumber = value; }
    }

    [JsonProperty("dimcurve")]
    public virtual DimCurveKind DimCurve {
        get { return dimCurve; }
        set { dimCurve = value; }
    }

    [JsonIgnore]
    public virtual Device LinkedDevice {
        get {
            if (Parent == null) {
                return null;
            }
            return Parent.UpgradableDevices.Where(device => device.Id == DeviceId).FirstOrDefault();
        }
        // Only the device Id is stored. Assigning null stores Guid.Empty, and the getter scans
        // UpgradableDevices, returning null when Parent is null or no device has that Id.
        set { DeviceId = value == null ? Guid.Empty : value.Id; }
    }

    [JsonProperty("device_id")]
    public Guid DeviceId {
        get { return deviceId; }
        set { deviceId = value; }
    }

    /// <summary>
    /// Replaces the Items result with rooms until ClearRoomOverride is called.
    /// </summary>
    public void OverrideRooms(IEnumerable<LightingGroup> rooms) {
        roomOverride = rooms;
        hasRoomOverride = true;
    }

    public void ClearRoomOverride() {
        hasRoomOverride = false;
    }

    [JsonIgnore]
    public IEnumerable<LightingGroup> Items {
        get {
            if (hasRoomOverride) {
                return roomOverride;
            }
            if (Parent == null) {
                return new HashSet<LightingGroup>();
            }
            // Keeps groupings whose member type matches the string table entry that Kind2 returns
            // and whose member Id is this one. Groups that resolve to null are dropped.
            return Parent.Groupings.Where(group => group.MemberType == StringTable.GetString(9809) && group.MemberId == Id).Select(group => group.GroupMember).Where(member => member != null);
        }
    }

    public override string Kind2 {
        get { return StringTable.GetString(9809); }
    }

    /// <summary>
    /// Fast, Medium and Slow each map to their own string table entry. Any other DimCurve value
    /// falls through to the final entry.
    /// </summary>
    public string GetCurveName() {
        switch (DimCurve) {
            case DimCurveKind.Fast:
                return StringTable.GetString(9738);
            case DimCurveKind.Medium:
                return StringTable.GetString(9741);
            case DimCurveKind.Slow:
                return StringTable.GetString(9784);
        }
        return StringTable.GetString(9778);
    }

    /// <summary>
    /// The level table is the same for every curve, and only the time table depends on DimCurve.
    /// The Slow and default cases use identical time tables.
    /// </summary>
    public DimmingCurve BuildCurve() {
        ushort[] empty_levelScale = { (ushort)65, (ushort)65, (ushort)65, (ushort)1536, (ushort)2624, (ushort)4800, (ushort)7296, (ushort)10496, (ushort)14400, (ushort)20000, (ushort)29600, (ushort)38200, (ushort)44200, (ushort)49200, (ushort)52200, (ushort)56200, (ushort)60600, (ushort)63100, (ushort)64700, (ushort)65250, (ushort)65350, (ushort)65504, (ushort)65504, (ushort)65535 };
        ushort[] empty_timeScale;
        switch (DimCurve) {
            case DimCurveKind.Fast:
                empty_timeScale = new ushort[] { (ushort)1, (ushort)529, (ushort)1560, (ushort)2360, (ushort)3404, (ushort)4791, (ushort)5803, (ushort)7411, (ushort)9494, (ushort)12305, (ushort)14544, (ushort)16438, (ushort)17795, (ushort)19408, (ushort)21333, (ushort)23809, (ushort)25116, (ushort)28274, (ushort)28248, (ushort)30765, (ushort)30765 };
                break;
            case DimCurveKind.Medium:
                empty_timeScale = new ushort[] { (ushort)1745, (ushort)4459, (ushort)5657, (ushort)7008, (ushort)8269, (ushort)9534, (ushort)10822, (ushort)12315, (ushort)14397, (ushort)16660, (ushort)18508, (ushort)19989, (ushort)21181, (ushort)22325, (ushort)23918, (ushort)25780, (ushort)27444, (ushort)28976, (ushort)30065, (ushort)30765, (ushort)30765 };
                break;
            case DimCurveKind.Slow:
                empty_timeScale = new ushort[] { (ushort)7161, (ushort)7161, (ushort)7161, (ushort)7163, (ushort)7128, (ushort)7296, (ushort)7683, (ushort)8163, (ushort)9113, (ushort)10583, (ushort)12170, (ushort)13654, (ushort)15058, (ushort)16475, (ushort)18677, (ushort)21436, (ushort)24184, (ushort)26478, (ushort)28231, (ushort)30144, (ushort)30144 };
                break;
            default:
                empty_timeScale = new ushort[] { (ushort)7161, (ushort)7161, (ushort)7161, (ushort)7163, (ushort)7128, (ushort)7296, (ushort)7683, (ushort)8163, (ushort)9113, (ushort)10583, (ushort)12170, (ushort)13654, (ushort)15058, (ushort)16475, (ushort)18677, (ushort)21436, (ushort)24184, (ushort)26478, (ushort)28231, (ushort)30144, (ushort)30144 };
                break;
        }
        return new DimmingCurve(empty_levelScale, empty_timeScale);
    }

    /// <summary>
    /// References are moved to the new Id before Id is assigned, because Scenes and Lights locate
    /// their items by the old Id. Groupings, scene GroupIds and light states are repointed, and
    /// both timestamps are then reset to the current clock time.
    /// </summary>
    public override void Reset() {
        var id = GuidFactory.NewGuid();
        foreach (var i in Parent.Groupings.Where(group => group.MemberId == Id)) {
            i.MemberId = id;
        }
        foreach (var i in Scenes.ToList()) {
            i.GroupIds.Remove(Id);
            i.GroupIds.Add(id);
        }
        foreach (var i in Lights.ToList()) {
            i.ContentTargetId = id;
        }
        Id = id;
        createdAt = SystemClock.Now;
        updatedAt = SystemClock.Now;
    }
}
