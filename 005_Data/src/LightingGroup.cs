using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;
using Newtonsoft.Json;

/// <summary>
/// Class representing a lighting group.
/// </summary>
[JsonObject(MemberSerialization = MemberSerialization.OptIn)]
public class LightingGroup : ContentTarget, IEntity, ILightingProfile, INamedRecord, IAuditable
{
    public const string GroupTypeName = "Group";

    /// <summary>
    /// Backing for <see cref="ColorHex"/>.
    /// </summary>
    private string _colorHex;
    /// <summary>
    /// Backing for <see cref="Descriptors"/>.
    /// </summary>
    private HashSet<string> _descriptors;
    /// <summary>
    /// Enables the cached value of <see cref="Targets"/>.
    /// </summary>
    private bool _targetCacheEnabled;
    /// <summary>
    /// Backing for <see cref="Targets"/>.
    /// </summary>
    private List<Network2> _cachedTargets;
    /// <summary>
    /// Enables the cached values of <see cref="Descendants"/> and <see cref="Children"/>.
    /// </summary>
    private bool _hierarchyCacheEnabled;
    /// <summary>
    /// Backing for <see cref="Descendants"/>.
    /// </summary>
    private HashSet<LightingGroup> _cachedDescendants;
    /// <summary>
    /// Backing for <see cref="Children"/>.
    /// </summary>
    private HashSet<LightingGroup> _cachedChildren;
    /// <summary>
    /// Backing for <see cref="ContentAttributes"/>.
    /// </summary>
    private LightSetting _contentAttributes;
    /// <summary>
    /// Backing for <see cref="LogicalAddress"/>.
    /// </summary>
    private ushort _logicalAddress;
    /// <summary>
    /// Backing for <see cref="FadeInSeconds"/>.
    /// </summary>
    private double _fadeInSeconds;
    /// <summary>
    /// Backing for <see cref="WhiteSpectrum"/>.
    /// </summary>
    private double _whiteSpectrum;
    /// <summary>
    /// Backing for <see cref="MinBrightness"/>.
    /// </summary>
    private double _minBrightness;
    /// <summary>
    /// Backing for <see cref="MaxBrightness"/>.
    /// </summary>
    private double _maxBrightness;
    /// <summary>
    /// Backing for <see cref="DisplayOrder"/>.
    /// </summary>
    private int _displayOrder;
    /// <summary>
    /// Backing for <see cref="DimmingCurveId"/>.
    /// </summary>
    private Guid _dimmingCurveId;
    /// <summary>
    /// Backing for <see cref="Devices"/>.
    /// </summary>
    private IEnumerable<Emitter> _devices;
    /// <summary>
    /// Backing for <see cref="LevelId"/>.
    /// </summary>
    private Guid _levelId;
    /// <summary>
    /// Backing for <see cref="EmitterIds"/>.
    /// </summary>
    private HashSet<Guid> _emitterIds;
    /// <summary>
    /// Backing for <see cref="TemperatureStep"/>.
    /// </summary>
    private double _temperatureStep;
    /// <summary>
    /// Backing for <see cref="DimLevel"/>.
    /// </summary>
    private double _dimLevel;
    /// <summary>
    /// Backing for <see cref="MinTemperature"/>.
    /// </summary>
    private double _minTemperature;
    /// <summary>
    /// Backing for <see cref="MaxTemperature"/>.
    /// </summary>
    private double _maxTemperature;
    /// <summary>
    /// Backing for <see cref="TemperatureCurve"/>.
    /// </summary>
    private LightSetting _temperatureCurve;
    /// <summary>
    /// Backing for <see cref="Label"/>.
    /// </summary>
    private string _label;

    /// <summary>
    /// Gets or sets the logical address of the group.
    /// </summary>
    [JsonProperty("logical_address", NullValueHandling = NullValueHandling.Ignore)]
    public virtual ushort LogicalAddress
    {
        get { return _logicalAddress; }
        set { _logicalAddress = value; }
    }

    /// <summary>
    /// Intensity of the light output of the group.
    /// </summary>
    [JsonProperty("intensity", NullValueHandling = NullValueHandling.Ignore)]
    public virtual double FadeInSeconds
    {
        get { return _fadeInSeconds; }
        set { _fadeInSeconds = value; }
    }

    /// <summary>
    /// White spectrum value used by the members of this group.
    /// </summary>
    [JsonProperty("white_spectrum", NullValueHandling = NullValueHandling.Ignore)]
    public virtual double WhiteSpectrum
    {
        get { return _whiteSpectrum; }
        set { _whiteSpectrum = value; }
    }

    /// <summary>
    /// The chromaticity x value of the group.
    /// </summary>
    [JsonProperty("chromaticity_x", NullValueHandling = NullValueHandling.Ignore)]
    public virtual double MinBrightness
    {
        get { return _minBrightness; }
        set { _minBrightness = value; }
    }

    /// <summary>
    /// The chromaticity y value of the group.
    /// </summary>
    [JsonProperty("chromaticity_y", NullValueHandling = NullValueHandling.Ignore)]
    public virtual double MaxBrightness
    {
        get { return _maxBrightness; }
        set { _maxBrightness = value; }
    }

    /// <summary>
    /// Display order of the group.
    /// </summary>
    [JsonProperty("display_order", NullValueHandling = NullValueHandling.Ignore)]
    public virtual int DisplayOrder
    {
        get { return _displayOrder; }
        set { _displayOrder = value; }
    }

    /// <summary>
    /// Path to this group through the hierarchy.
    /// </summary>
    [JsonIgnore]
    public string FullPath
    {
        get { return BuildPath(this); }
    }

    public override string ToString()
    {
        return FullPath;
    }

    private string BuildPath(LightingGroup group)
    {
        // Recursive walk up through Parent3, so the path is built root first and joined with the
        // separator from the string table. Each level repeats the Parent3 lookup, so cost grows
        // with depth; a cycle in the group relations would recurse until the stack overflows.
        return group.Parent3 == null ? group.Name : BuildPath(group.Parent3) + StringTable.Get(12557) + group.Name;
    }

    /// <summary>
    /// Identifies content attributes of this group.
    /// </summary>
    [JsonProperty("content_attributes", NullValueHandling = NullValueHandling.Ignore)]
    public virtual LightSetting ContentAttributes
    {
        get { return _contentAttributes; }
        set { _contentAttributes = value; }
    }

    [JsonProperty("content_id", NullValueHandling = NullValueHandling.Ignore)]
    public virtual Guid ContentId
    {
        // A missing content setting maps to an empty ID rather than null.
        get { return ContentAttributes == null ? Guid.Empty : ContentAttributes.Id; }
    }

    /// <summary>
    /// References the dimming curve to be used on this group.
    /// </summary>
    [JsonIgnore]
    public virtual DimmingCurve2 Range
    {
        get
        {
            return Parent == null
                ? null
                : Parent.DimmingCurves.Where(x => x.Id == DimmingCurveId).FirstOrDefault();
        }
        // Assigning null clears the link by storing an empty ID.
        set { DimmingCurveId = value == null ? Guid.Empty : value.Id; }
    }

    /// <summary>
    /// The unique ID of the dimming curve used by this group.
    /// </summary>
    [JsonProperty("dimming_curve_id", NullValueHandling = NullValueHandling.Ignore)]
    public virtual Guid DimmingCurveId
    {
        get { return _dimmingCurveId; }
        set { _dimmingCurveId = value; }
    }

    /// <summary>
    /// Devices that belong to this group.
    /// </summary>
    [JsonIgnore]
    public virtual IEnumerable<Emitter> Devices
    {
        get { return _devices; }
        set { _devices = value; }
    }

    /// <summary>
    /// Keypads linked directly to this group.
    /// </summary>
    [JsonIgnore]
    public virtual IEnumerable<Keypad> Channels
    {
        get
        {
            var keypads = new HashSet<Keypad>();
            if (Parent != null)
            {
                foreach (var relation in OwnRelations.Where(x => x.MemberType == StringTable.Get(9852)))
                {
                    Keypad keypad = null;
                    Parent.keypadsById.TryGetValue(relation.MemberId, out keypad);
                    if (keypad != null)
                    {
                        keypads.Add(keypad);
                    }
                }
            }
            return keypads;
        }
    }

    /// <summary>
    /// All devices, channels, outputs and dimmers under this group.
    /// </summary>
    [JsonIgnore]
    public virtual IEnumerable<IItemCollection> AllNodes
    {
        get
        {
            List<IItemCollection> nodes = new List<IItemCollection>();
            nodes.AddRange(AllDevices);
            nodes.AddRange(AllChannels);
            nodes.AddRange(AllEmitters);
            nodes.AddRange(AllLinks);

            return nodes;
        }
    }

    /// <summary>
    /// Devices linked directly to this group.
    /// </summary>
    [JsonIgnore]
    public virtual IEnumerable<Emitter> DirectDevices
    {
        get
        {
            var devices = new HashSet<Emitter>();
            if (Parent != null)
            {
                foreach (var relation in OwnRelations.Where(x => x.MemberType == StringTable.Get(9911)))
                {
                    Emitter device = null;
                    Parent.emittersById.TryGetValue(relation.MemberId, out device);
                    if (device != null)
                    {
                        devices.Add(device);
                    }
                }
            }
            return devices;
        }
    }

    /// <summary>
    /// Devices linked to this group and to its child groups.
    /// </summary>
    [JsonIgnore]
    public virtual IEnumerable<Emitter> AllDevices
    {
        get
        {
            var devices = DirectDevices;
            var children = Children;
            return devices.Union(children.SelectMany(x => x.DirectDevices));
        }
    }

    /// <summary>
    /// Channels, outputs and dimmers linked to this group and to its child groups.
    /// </summary>
    [JsonIgnore]
    public virtual List<ContentTarget> AllComponents
    {
        get
        {
            var components = new List<ContentTarget>();
            components = components.Concat(OwnChannels).ToList();
            components = components.Concat(OwnEmitters).ToList();
            components = components.Concat(OwnLinks).ToList();
            foreach (var child in Children)
            {
                components = components.Concat(child.OwnChannels).ToList();
                components = components.Concat(child.OwnEmitters).ToList();
                components = components.Concat(child.OwnLinks).ToList();
            }

            return components.Distinct().ToList();
        }
    }

    /// <summary>
    /// Channels linked to this group and to its child groups.
    /// </summary>
    [JsonIgnore]
    public virtual IEnumerable<AnalogOutputDevice> AllChannels
    {
        get
        {
            var channels = OwnChannels;
            var children = Children;
            return channels.Union(children.SelectMany(x => x.OwnChannels));
        }
    }

    /// <summary>
    /// Channels linked directly to this group.
    /// </summary>
    [JsonIgnore]
    public virtual IEnumerable<AnalogOutputDevice> OwnChannels
    {
        get
        {
            var channels = OwnRelations
                .Where(x => x.MemberType == StringTable.Get(9903))
                .Select(x => Parent.AnalogIoConfigurations.FirstOrDefault(c => c.Id == x.MemberId));
            // Relations whose target cannot be found are skipped. Parent must be set, or this
            // throws when enumerated.
            return channels.Where(x => x != null);
        }
    }

    /// <summary>
    /// Outputs linked to this group and to its child groups.
    /// </summary>
    [JsonIgnore]
    public virtual IEnumerable<DmxOutFixture> AllEmitters
    {
        get
        {
            var emitters = OwnEmitters;
            var children = Children;
            return emitters.Union(children.SelectMany(x => x.OwnEmitters));
        }
    }

    /// <summary>
    /// Outputs linked directly to this group.
    /// </summary>
    [JsonIgnore]
    public virtual IEnumerable<DmxOutFixture> OwnEmitters
    {
        get
        {
            var emitters = OwnRelations
                .Where(x => x.MemberType == StringTable.Get(9800))
                .Select(x => Parent.DmxOutFixtures.FirstOrDefault(f => f.Id == x.MemberId));
            return emitters.Where(x => x != null);
        }
    }

    /// <summary>
    /// Dimmers linked to this group and to its child groups.
    /// </summary>
    [JsonIgnore]
    public virtual IEnumerable<Dimmer> AllLinks
    {
        get
        {
            var links = OwnLinks;
            var children = Children;
            return links.Union(children.SelectMany(x => x.OwnLinks));
        }
    }

    /// <summary>
    /// Dimmers linked directly to this group.
    /// </summary>
    [JsonIgnore]
    public virtual IEnumerable<Dimmer> OwnLinks
    {
        get
        {
            var links = OwnRelations
                .Where(x => x.MemberType == StringTable.Get(9809))
                .Select(x => Parent.Dimmers.FirstOrDefault(d => d.Id == x.MemberId));
            return links.Where(x => x != null);
        }
    }

    /// <summary>
    /// Relations that belong to this group.
    /// </summary>
    [JsonIgnore]
    public virtual IEnumerable<Group> OwnRelations
    {
        get
        {
            // An empty set stands in for a group that is not attached or has no relations, so
            // callers never get null.
            if (Parent == null || !Parent.groupingsByGuid.ContainsKey(Id))
                return new HashSet<Group>();

            return Parent.groupingsByGuid[Id];
        }
    }

    /// <summary>
    /// Groups linked directly to this group, newest first.
    /// </summary>
    [JsonIgnore]
    public IEnumerable<LightingGroup> SortedParents
    {
        get
        {
            var groupIds = OwnRelations
                .Where(x => x.MemberType == StringTable.Get(9850))
                .Select(x => x.MemberId)
                .ToList();

            // Newest first by CreatedAt, with ties broken by the highest LogicalAddress.
            return Parent.Groups
                .Where(x => groupIds.Contains(x.Id))
                .OrderByDescending(x => x.CreatedAt)
                .ThenByDescending(x => x.LogicalAddress);
        }
    }

    /// <summary>
    /// Groups linked directly to this group that are not manual.
    /// </summary>
    [JsonIgnore]
    public IEnumerable<LightingGroup> ActiveParents
    {
        get
        {
            var groups = SortedParents;
            return groups.Where(x => x.Kind != ScheduleKind.Manual);
        }
    }

    /// <summary>
    /// All non-group relations of this group and of the groups linked to it.
    /// </summary>
    [JsonIgnore]
    public IEnumerable<Group> AllRelations
    {
        get
        {
            var relations = new HashSet<Group>();
            relations.UnionWith(OwnRelations.Where(x => x.MemberType != StringTable.Get(9850)));
            // Recurses through linked groups, with each level adding its own non-group relations.
            // A cycle recurses until the stack overflows.
            relations.UnionWith(SortedParents.SelectMany(x => x.AllRelations));
            return relations;
        }
    }

    /// <summary>
    /// Hashset of groups this group belongs to, directly or indirectly.
    /// </summary>
    public HashSet<LightingGroup> Descendants
    {
        get
        {
            // While the cache is enabled, the stored set is returned as is, even if relations
            // change. Call ClearHierarchyCache or CacheHierarchy again after editing links.
            // Callers get the cached instance itself, not a copy.
            if (_hierarchyCacheEnabled)
            {
                return _cachedDescendants;
            }
            return new HashSet<LightingGroup>(CollectDescendants());
        }
    }

    /// <summary>
    /// Hashset of groups linked to this group, directly or indirectly.
    /// </summary>
    public HashSet<LightingGroup> Children
    {
        get
        {
            if (_hierarchyCacheEnabled)
            {
                return _cachedChildren;
            }
            return new HashSet<LightingGroup>(CollectChildren());
        }
    }

    /// <summary>
    /// Child groups that are not manual.
    /// </summary>
    public HashSet<LightingGroup> ActiveChildren
    {
        get
        {
            var children = Children;
            return new HashSet<LightingGroup>(children.Where(x => x.Kind != ScheduleKind.Manual));
        }
    }

    /// <summary>
    /// The group this group is linked to.
    /// </summary>
    [JsonIgnore]
    public LightingGroup Parent3
    {
        get
        {
            // Parent must be set here, unlike most members. The first matching relation wins when
            // several exist.
            var relation = Parent.Groupings
                .Where(x => x.MemberType == StringTable.Get(9850) && x.MemberId == Id)
                .FirstOrDefault();
            return relation == null ? null : relation.GroupMember;
        }
    }

    /// <summary>
    /// Other groups linked to the same group as this one.
    /// </summary>
    [JsonIgnore]
    public IEnumerable<LightingGroup> SiblingGroups
    {
        get
        {
            if (Parent3 != null)
            {
                Guid parentId = Parent3.Id;
                var relations = Parent.Groupings.Where(
                    x => x.MemberType == StringTable.Get(9850) && x.GroupId == parentId && x.MemberId != Id);
                var siblings = relations.Select(x => Parent.Groups.FirstOrDefault(g => g.Id == x.MemberId));
                // Relations whose group cannot be found are dropped rather than returned as null.
                return siblings.Where(x => x != null);
            }
            return new HashSet<LightingGroup>();
        }
    }

    /// <summary>
    /// Depth of this group in the hierarchy.
    /// </summary>
    public int Depth
    {
        get
        {
            if (Parent3 == null)
            {
                return 0;
            }
            // Depth 0 is a root group, and each step up adds one.
            return Parent3.Depth + 1;
        }
    }

    /// <summary>
    /// The level of this group.
    /// </summary>
    [JsonIgnore]
    public LevelRecord Level
    {
        get
        {
            if (Parent == null)
                return null;
            return Parent.Levels.Where(x => x.Id == LevelId).FirstOrDefault();
        }
        // Assigning null clears the link by storing an empty ID.
        set { LevelId = value != null ? value.Id : Guid.Empty; }
    }

    /// <summary>
    /// ID of the level of this group.
    /// </summary>
    [JsonProperty("level_id", NullValueHandling = NullValueHandling.Ignore)]
    public virtual Guid LevelId
    {
        get { return _levelId; }
        set { _levelId = value; }
    }

    /// <summary>
    /// Channels configured for this group.
    /// </summary>
    [JsonIgnore]
    public virtual IEnumerable<AnalogOutputDevice> Members
    {
        get
        {
            if (Parent == null)
            {
                return new HashSet<AnalogOutputDevice>();
            }

            return Parent.AnalogIoConfigurations.Where(x => x.GroupConfigs.Select(g => g.GroupId).Contains(Id));
        }
    }

    /// <summary>
    /// The trigger that targets this group.
    /// </summary>
    [JsonIgnore]
    public DmxTrigger Owner
    {
        get
        {
            if (Parent == null)
                return null;
            return Parent.DmxTriggers.Where(x => x.ContentTargetId == Id).FirstOrDefault();
        }
    }

    /// <summary>
    /// IDs of the devices of this group.
    /// </summary>
    [JsonIgnore]
    public HashSet<Guid> EmitterIds
    {
        get { return _emitterIds; }
        set { _emitterIds = value; }
    }

    [JsonProperty("emitter_ids", NullValueHandling = NullValueHandling.Ignore)]
    private HashSet<Guid> EmitterIdsJson
    {
        // Write-only, so emitter IDs are read from JSON but never written out.
        set { EmitterIds = value; }
    }

    /// <summary>
    /// Descriptors for this group, stored in lower case.
    /// </summary>
    [JsonProperty("descriptor_list", NullValueHandling = NullValueHandling.Ignore)]
    public IEnumerable<string> Descriptors
    {
        get
        {
            if (_descriptors == null)
            {
                _descriptors = new HashSet<string>();
            }
            return _descriptors;
        }
        set
        {
            _descriptors = new HashSet<string>();
            if (value != null)
            {
                foreach (string entry in value)
                {
                    // Entries are lower-cased with the current culture. A null entry throws.
                    _descriptors.Add(entry.ToLower());
                }
            }
        }
    }

    /// <summary>
    /// Descriptors of this group and of the groups it belongs to.
    /// </summary>
    public IEnumerable<string> AllDescriptors
    {
        get
        {
            var descriptors = new HashSet<string>(Descriptors);
            foreach (var descendant in Descendants)
            {
                descriptors.UnionWith(descendant.Descriptors);
            }

            return descriptors;
        }
    }

    /// <summary>
    /// Saved intensity of the group.
    /// </summary>
    [JsonIgnore]
    public double TemperatureStep
    {
        get { return _temperatureStep; }
        set { _temperatureStep = value; }
    }

    /// <summary>
    /// Saved white spectrum of the group.
    /// </summary>
    [JsonIgnore]
    public double DimLevel
    {
        get { return _dimLevel; }
        set { _dimLevel = value; }
    }

    /// <summary>
    /// Saved chromaticity x of the group.
    /// </summary>
    [JsonIgnore]
    public double MinTemperature
    {
        get { return _minTemperature; }
        set { _minTemperature = value; }
    }

    /// <summary>
    /// Saved chromaticity y of the group.
    /// </summary>
    [JsonIgnore]
    public double MaxTemperature
    {
        get { return _maxTemperature; }
        set { _maxTemperature = value; }
    }

    /// <summary>
    /// Saved content attributes of the group.
    /// </summary>
    [JsonIgnore]
    public LightSetting TemperatureCurve
    {
        get { return _temperatureCurve; }
        set { _temperatureCurve = value; }
    }

    /// <summary>
    /// Networks reached by the members of this group.
    /// </summary>
    [JsonIgnore]
    public List<Network2> Targets
    {
        get
        {
            // While the cache is enabled, the same list instance is returned to every caller and
            // is not refreshed when members change.
            if (_targetCacheEnabled)
            {
                return _cachedTargets;
            }
            return CollectTargets();
        }
    }

    /// <summary>
    /// Add a descriptor to this group.
    /// </summary>
    public void AddDescriptor(string value)
    {
        // Uses _descriptors directly. This relies on the constructors always setting it, and the
        // one-argument HashSet constructor used with a name throws if the descriptor array is
        // null.
        if (value != null)
            _descriptors.Add(value.ToLower());
    }

    /// <summary>
    /// Remove a descriptor from this group.
    /// </summary>
    public void RemoveDescriptor(string value)
    {
        if (_descriptors == null || value == null)
            return;

        _descriptors.Remove(value.ToLower());
    }

    /// <summary>
    /// Link a channel to this group.
    /// </summary>
    public void AddChannel(AnalogOutputDevice channel)
    {
        // Duplicate check by member ID only, across all member types. A different member with the
        // same ID would block the link. Creating the Group registers the relation as a side
        // effect.
        if (!OwnRelations.Any(x => x.MemberId == channel.Id))
        {
            new Group(this, channel);
        }
    }

    /// <summary>
    /// Unlink a channel from this group.
    /// </summary>
    public void RemoveChannel(AnalogOutputDevice channel)
    {
        // ToArray takes a snapshot, because RemoveChild changes the relation set being looped
        // over.
        foreach (var link in OwnRelations.Where(x => x.MemberId == channel.Id).ToArray())
        {
            Parent.RemoveChild(link);
        }
    }

    /// <summary>
    /// Link an output to this group.
    /// </summary>
    public void AddEmitter(DmxOutFixture emitter)
    {
        if (!OwnRelations.Any(x => x.MemberId == emitter.Id))
        {
            new Group(this, emitter);
        }
    }

    /// <summary>
    /// Unlink an output from this group.
    /// </summary>
    public void RemoveEmitter(DmxOutFixture emitter)
    {
        foreach (var link in OwnRelations.Where(x => x.MemberId == emitter.Id).ToArray())
        {
            Parent.RemoveChild(link);
        }
    }

    /// <summary>
    /// Link a dimmer to this group.
    /// </summary>
    public void AddLink(Dimmer dimmer)
    {
        if (!OwnRelations.Any(x => x.MemberId == dimmer.Id))
        {
            new Group(this, dimmer);
        }
    }

    /// <summary>
    /// Unlink a dimmer from this group.
    /// </summary>
    public void RemoveLink(Dimmer dimmer)
    {
        foreach (var link in OwnRelations.Where(x => x.MemberId == dimmer.Id).ToArray())
        {
            Parent.RemoveChild(link);
        }
    }

    /// <summary>
    /// Unlink a device from this group.
    /// </summary>
    public void RemoveDevice(Emitter device)
    {
        foreach (var link in OwnRelations.Where(x => x.MemberId == device.Id).ToArray())
        {
            Parent.RemoveChild(link);
        }
    }

    public void RemoveDevices(IEnumerable<Emitter> devices)
    {
        foreach (var device in devices)
        {
            RemoveDevice(device);
        }
    }

    /// <summary>
    /// Link a device to this group.
    /// </summary>
    public void AddDevice(Emitter device)
    {
        if (!OwnRelations.Any(x => x.MemberId == device.Id))
        {
            new Group(this, device);
        }
    }

    public void AddDevices(IEnumerable<Emitter> devices)
    {
        foreach (var device in devices)
        {
            AddDevice(device);
        }
    }

    /// <summary>
    /// Unlink all devices from this group.
    /// </summary>
    public void ClearRelations()
    {
        // ToArray takes a snapshot, because RemoveChild changes the relation set being looped
        // over.
        foreach (var link in OwnRelations.Where(x => x.MemberType == StringTable.Get(9911)).ToArray())
        {
            Parent.RemoveChild(link);
        }
    }

    /// <summary>
    /// Link another group to this group.
    /// </summary>
    public void AddChild(LightingGroup group)
    {
        // Unlike the other Add methods, this checks the member type as well, so only an existing
        // group link to the same ID blocks a new one.
        if (!OwnRelations.Any(x => x.MemberType == StringTable.Get(9850) && x.MemberId == group.Id))
        {
            new Group(this, group);
        }
    }

    /// <summary>
    /// Unlink another group from this group.
    /// </summary>
    public void RemoveChild(LightingGroup group)
    {
        foreach (var link in OwnRelations.Where(x => x.MemberType == StringTable.Get(9850) && x.MemberId == group.Id).ToArray())
        {
            Parent.RemoveChild(link);
        }
    }

    /// <summary>
    /// Add a relation to this group unless its member is already linked.
    /// </summary>
    public void AddRelation(Group relation)
    {
        if (!OwnRelations.Any(x => x.MemberId == relation.MemberId))
        {
            new Group(this, relation);
        }
    }

    /// <summary>
    /// Remove a relation from this group.
    /// </summary>
    public void RemoveRelation(Group relation)
    {
        Parent.RemoveChild(relation);
    }

    /// <summary>
    /// Content attributes of this group built from its current values.
    /// </summary>
    public LightSetting BuildContentAttributes()
    {
        // The stored setting is reused only while its x and y still match MinBrightness and
        // MaxBrightness. Comparing doubles with == means any drift forces a new setting to be
        // built.
        if (ContentAttributes != null
            && ContentAttributes.XValue == MinBrightness
            && ContentAttributes.YValue == MaxBrightness)
        {
            if (ContentAttributes.ContentType != LightSetting.ContentKind.Spectrum)
            {
                return ContentAttributes;
            }
            else
            {
                // This is the same object as ContentAttributes, not a copy, so setting Intensity
                // here changes the stored setting too.
                var returnCA = ContentAttributes;
                returnCA.Intensity = FadeInSeconds;
                return returnCA;
            }
        }
        else
        {
            var returnCA = new LightSetting();
            returnCA.Title = StringTable.Get(11932);
            returnCA.Intensity = FadeInSeconds;
            returnCA.XValue = MinBrightness;
            returnCA.YValue = MaxBrightness;
            // The cast to int truncates the value, so 2.9 becomes 2.
            returnCA.WhiteSpectrum = (int)WhiteSpectrum;
            return returnCA;
        }
    }

    /// <summary>
    /// Content attributes of this group built from its saved values.
    /// </summary>
    public LightSetting BuildNativeAttributes()
    {
        if (TemperatureCurve != null
            && TemperatureCurve.XValue == MinTemperature
            && TemperatureCurve.YValue == MaxTemperature)
        {
            if (TemperatureCurve.ContentType != LightSetting.ContentKind.Spectrum)
            {
                return TemperatureCurve;
            }
            else
            {
                // As above, this writes Intensity into the stored TemperatureCurve object itself.
                var returnCA = TemperatureCurve;
                returnCA.Intensity = TemperatureStep;
                return returnCA;
            }
        }
        else
        {
            var returnCA = new LightSetting();
            returnCA.Title = StringTable.Get(11932);
            returnCA.Intensity = TemperatureStep;
            returnCA.XValue = MinTemperature;
            returnCA.YValue = MaxTemperature;
            returnCA.WhiteSpectrum = (int)DimLevel;
            // Only settings built from the saved values are marked hidden.
            returnCA.IsHidden = true;
            return returnCA;
        }
    }

    /// <summary>
    /// The color of text that should be placed on top of the group.
    /// </summary>
    [JsonIgnore]
    public string Label
    {
        get { return _label; }
        set { _label = value; }
    }

    /// <summary>
    /// Display color of this group.
    /// </summary>
    [JsonIgnore]
    public virtual string ColorHex
    {
        get { return _colorHex; }
        set { SetColorHex(value); }
    }

    /// <summary>
    /// Lamps of all devices under this group.
    /// </summary>
    [JsonIgnore]
    public virtual HashSet<LampDevice> DeviceKeys
    {
        get
        {
            var lamps = new HashSet<LampDevice>();
            foreach (var device in AllDevices)
            {
                lamps.Add(device.Lamp);
            }
            return lamps;
        }
    }

    /// <summary>
    /// Lamps of the devices linked directly to this group.
    /// </summary>
    [JsonIgnore]
    public virtual HashSet<LampDevice> DirectDeviceKeys
    {
        get
        {
            var lamps = new HashSet<LampDevice>();
            foreach (var device in DirectDevices)
            {
                lamps.Add(device.Lamp);
            }
            return lamps;
        }
    }

    #region ctor

    [JsonConstructor]
    internal LightingGroup()
    {
        Kind = ScheduleKind.Daily;
        _descriptors = new HashSet<string>();
    }

    public LightingGroup(Project project)
    {
        Kind = ScheduleKind.Daily;
        // The group registers itself with the project before _descriptors is set, so the project
        // sees a group whose descriptor set is still null at that moment.
        project.AddChild(this);
        _descriptors = new HashSet<string>();
    }

    public LightingGroup(string name, string[] descriptors)
    {
        // Unlike the other constructors, this one leaves Kind at its default and does not
        // lower-case the descriptors. Descriptors added this way can miss RemoveDescriptor, which
        // lower-cases its argument first.
        _descriptors = new HashSet<string>(descriptors);
        Name = name;
    }

    #endregion

    public override string Kind2
    {
        get { return StringTable.Get(9850); }
    }

    /// <summary>
    /// Test if this group can be removed.
    /// </summary>
    public bool IsRemovable()
    {
        // Parent must be set. The project's first group can never be removed, nor can any group
        // that still has devices or components.
        return !ReferenceEquals(this, Parent.FirstGroup) && !AllDevices.Any() && !AllComponents.Any();
    }

    /// <summary>
    /// Test if the given satellite may control this group.
    /// </summary>
    public bool CanAccess(SatelliteDevice satellite)
    {
        var triggers = new HashSet<DmxTrigger>();
        var owner = Owner;
        if (owner != null)
        {
            triggers.Add(owner);
        }
        else
        {
            // Triggers are collected from the whole hierarchy only when this group has no trigger
            // of its own. A direct owner takes precedence over inherited ones.
            triggers.UnionWith(Descendants.Where(x => x.Owner != null).Select(x => x.Owner));
            triggers.UnionWith(Children.Where(x => x.Owner != null).Select(x => x.Owner));
        }

        // The first trigger whose satellite is active decides the answer, and the rest are never
        // checked. Because the triggers are held in a HashSet, which one comes first is not
        // defined when several qualify.
        foreach (var trigger in triggers)
        {
            if (trigger != null && trigger.Satellite.IsActive)
            {
                return ReferenceEquals(trigger.Satellite, satellite);
            }
        }

        // If no active trigger decides, access is granted when every device under the group is
        // linked to this satellite. A group with no devices also passes here.
        if (AllDevicesLinkedTo(satellite))
        {
            return true;
        }

        // Otherwise access is refused only when the satellite lies in one of the networks this
        // group's members reach.
        foreach (var network in Targets)
        {
            if (network.Contains(satellite))
            {
                return false;
            }
        }

        return true;
    }

    private bool AllDevicesLinkedTo(SatelliteDevice satellite)
    {
        foreach (var device in AllDevices)
        {
            // Reference comparison, so an equal but distinct satellite instance counts as not
            // linked.
            if (device.Lamp.LinkedSatellite == null || !ReferenceEquals(device.Lamp.LinkedSatellite, satellite))
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Restore the saved values and pass them on to all devices under this group.
    /// </summary>
    public void ApplyNativeAttributes()
    {
        // The saved values are copied back to the current values across the whole subtree before
        // any device is touched. The device values below therefore match the restored group
        // values.
        RestoreAttributes();
        foreach (var device in AllDevices)
        {
            // The attributes are rebuilt for every device. When they are not of the spectrum kind,
            // the device's range is cleared.
            if (BuildNativeAttributes().ContentType != LightSetting.ContentKind.Spectrum)
            {
                device.Range = null;
            }

            device.MinTemperature = MinTemperature;
            device.MaxTemperature = MaxTemperature;
            device.TemperatureStep = TemperatureStep;
            device.TemperatureCurve = TemperatureCurve;
            device.DimLevel = DimLevel;
            device.RestoreState();
        }
    }

    /// <summary>
    /// Determine the display color of the group.
    /// </summary>
    public Color GetColor()
    {
        return HexToColor(ColorHex);
    }

    /// <summary>
    /// Determine the color of text that should be placed on top of the group.
    /// </summary>
    public Color GetLabelColor()
    {
        return HexToColor(Label);
    }

    /// <summary>
    /// Change the display color.
    /// </summary>
    public void SetColorHex(string color)
    {
        // Returning early on the same string skips recomputing the label. A different spelling of
        // the same colour still passes and recomputes it.
        if (_colorHex == color)
            return;

        _colorHex = color;
        // HexToColor throws on a null or unparseable string, so a bad value leaves _colorHex
        // already changed and Label unchanged.
        Color colorToSet = HexToColor(_colorHex);
        UpdateLabel(colorToSet);
    }

    /// <summary>
    /// Change the display color.
    /// </summary>
    public void SetColor(Color color)
    {
        // Unlike SetColorHex, this always recomputes the label, even when the colour is unchanged.
        // The alpha channel is not stored, because ColorToHex writes only R, G and B.
        _colorHex = ColorToHex(color);
        UpdateLabel(color);
    }

    /// <summary>
    /// Set the text color based on the display color.
    /// </summary>
    public void UpdateLabel(Color backgroundColor)
    {
        // Weighted brightness of the background, with red, green and blue weighted 0.241, 0.691
        // and 0.068. White (255,255,255) gives about 255, black gives 0, and pure blue (0,0,255)
        // gives about 66, so pure blue counts as dark.
        int perceivedLightness = (int)Math.Sqrt(backgroundColor.R * backgroundColor.R * 0.241 +
                backgroundColor.G * backgroundColor.G * 0.691 +
                backgroundColor.B * backgroundColor.B * 0.068);

        // Backgrounds below 130 get the first label colour and all others get the second. The
        // cut-off is tied to the weighted lightness above, so change both together.
        Label = perceivedLightness < 130 ? StringTable.Get(12601) : StringTable.Get(12547);
    }

    /// <summary>
    /// Copy the current values to the saved values on this group and all its child groups.
    /// </summary>
    public void SaveNativeAttributes()
    {
        // Includes every group reachable through Children plus this group. Only references to the
        // setting objects are copied, not separate copies of them.
        var groupsToTransfer = Children.ToList();
        groupsToTransfer.Add(this);
        foreach (LightingGroup group in groupsToTransfer)
        {
            group.TemperatureCurve = group.ContentAttributes;
            group.MinTemperature = group.MinBrightness;
            group.MaxTemperature = group.MaxBrightness;
            group.TemperatureStep = group.FadeInSeconds;
            group.DimLevel = group.WhiteSpectrum;
        }
    }

    /// <summary>
    /// Copy the saved values to the current values on this group and all its child groups.
    /// </summary>
    public void RestoreAttributes()
    {
        var groupsToTransfer = Children.ToList();
        groupsToTransfer.Add(this);
        foreach (LightingGroup group in groupsToTransfer)
        {
            group.ContentAttributes = group.TemperatureCurve;
            group.MinBrightness = group.MinTemperature;
            group.MaxBrightness = group.MaxTemperature;
            group.FadeInSeconds = group.TemperatureStep;
            group.WhiteSpectrum = group.DimLevel;
            // Only spectrum settings need a dimming curve. One is fetched or created from the
            // project only when the group has none.
            if (group.TemperatureCurve != null && group.TemperatureCurve.ContentType == LightSetting.ContentKind.Spectrum && group.Range == null)
            {
                group.Range = Parent.GetOrCreateDimmingCurve(group.TemperatureCurve);
            }
        }
    }

    /// <summary>
    /// Give this group a new unique ID and update everything that refers to it.
    /// </summary>
    public override void Reset()
    {
        // Every record that points to the old ID is moved to the new one before Id itself changes.
        // If Id changed first, the matches by Id would find nothing.
        Guid newUuid = GuidFactory.NewGuid();
        foreach (var relation in Parent.Groupings.Where(x => x.GroupId == Id))
        {
            relation.GroupId = newUuid;
        }
        foreach (var relation in Parent.Groupings.Where(x => x.MemberId == Id))
        {
            relation.MemberId = newUuid;
        }
        foreach (var channel in Members.ToList())
        {
            channel.ReplaceGroupId(Id, newUuid);
        }
        // ToList takes a snapshot first, so the collections can be edited while looping.
        foreach (var scene in Scenes.ToList())
        {
            scene.GroupIds.Remove(Id);
            scene.GroupIds.Add(newUuid);
        }
        foreach (var light in Lights.ToList())
        {
            light.ContentTargetId = newUuid;
        }
        foreach (var sensor in Sensors.ToList())
        {
            sensor.ContentTargetId = newUuid;
        }

        Id = newUuid;
        // Resetting the timestamps makes the group sort as newest in SortedParents.
        createdAt = SystemClock.Now;
        updatedAt = SystemClock.Now;
    }

    /// <summary>
    /// Copy name and descriptors from the matching group of the source project.
    /// </summary>
    public void InheritFromSource()
    {
        var project = Parent.Parent2 as Project;
        if (project != null)
        {
            LightingGroup sourceGroup = project.Groups.FirstOrDefault(x => x.Id == TemplateId);
            if (sourceGroup != null)
            {
                Name = sourceGroup.Name;
                // The Descriptors setter lower-cases the entries and copies them into a new set,
                // so the two groups do not share a set.
                Descriptors = sourceGroup.Descriptors;
            }
        }
    }

    public override void Delete()
    {
        // ToArray takes a snapshot, because removing relations changes the set being looped over.
        foreach (var relation in OwnRelations.ToArray())
        {
            relation.RemoveFromLocation();
        }
        // The index entry is dropped before the base delete so that no stale relation set remains
        // under this ID.
        Parent.groupingsByGuid.Remove(Id);
        base.Delete();
    }

    #region private methods

    private List<Network2> CollectTargets()
    {
        // A set keeps each network only once, even when several members reach it.
        ISet<Network2> targets = new HashSet<Network2>();
        foreach (var device in AllDevices)
        {
            // Every device is expected to have a Lamp whose Self is set, and each channel, output
            // and dimmer is expected to have its satellite or linked device set. A null anywhere
            // in these chains throws here.
            targets.Add(device.Lamp.Self.Schedule);
        }

        var components = AllComponents;
        foreach (var channel in components.OfType<AnalogOutputDevice>())
        {
            targets.Add(channel.Satellite.Schedule);
        }
        foreach (var emitter in components.OfType<DmxOutFixture>())
        {
            targets.Add(emitter.SatelliteLink.Schedule);
        }
        foreach (var dimmer in components.OfType<Dimmer>())
        {
            targets.Add(dimmer.LinkedDevice.Schedule);
        }
        return targets.ToList();
    }

    private IEnumerable<LightingGroup> CollectDescendants()
    {
        var groups = Parent.Groupings
            .Where(x => x.MemberType == StringTable.Get(9850) && x.MemberId == Id)
            .Select(x => x.GroupMember);

        // Starts with the groups that list this group as a member, then unions in each of their
        // Descendants recursively. The query is lazy, so it runs again every time it is
        // enumerated, and a cycle in the relations never ends.
        var descendants = groups;
        foreach (var group in groups)
        {
            descendants = descendants.Union(group.Descendants);
        }
        return descendants;
    }

    private IEnumerable<LightingGroup> CollectChildren()
    {
        // SortedParents is enumerated twice here, once as the seed and once in the loop, and each
        // child's Children is walked recursively. The result is deferred until it is copied into a
        // HashSet.
        var children = SortedParents;
        foreach (var child in SortedParents)
        {
            children = children.Union(child.Children);
        }
        return children;
    }

    #endregion

    /// <summary>
    /// Populate the cached values of <see cref="Descendants"/> and <see cref="Children"/>.
    /// </summary>
    public void CacheHierarchy()
    {
        // Both sets are built while the cache flag is still false, so they are computed from live
        // relations and never from a stale cache.
        _cachedDescendants = new HashSet<LightingGroup>(CollectDescendants());
        _cachedChildren = new HashSet<LightingGroup>(CollectChildren());
        _hierarchyCacheEnabled = true;
    }

    /// <summary>
    /// Disable the cached values of <see cref="Descendants"/> and <see cref="Children"/>.
    /// </summary>
    public void ClearHierarchyCache()
    {
        // Only the flag is reset. The old sets stay in memory until CacheHierarchy replaces them.
        _hierarchyCacheEnabled = false;
    }

    /// <summary>
    /// Populate the cached value of <see cref="Targets"/>.
    /// </summary>
    public void CacheTargets()
    {
        _cachedTargets = CollectTargets();
        _targetCacheEnabled = true;
    }

    /// <summary>
    /// Disable the cached value of <see cref="Targets"/>.
    /// </summary>
    public void ClearTargetCache()
    {
        _targetCacheEnabled = false;
    }

    public static string ColorToHex(Color color)
    {
        // The prefix and the per-channel format both come from the string table. Each byte is
        // formatted the same way, so the result is the prefix followed by the three channels in R,
        // G, B order.
        return StringTable.Get(12599)
            + color.R.ToString(StringTable.Get(12597))
            + color.G.ToString(StringTable.Get(12597))
            + color.B.ToString(StringTable.Get(12597));
    }

    public static Color HexToColor(string color)
    {
        // ColorConverter.ConvertFromString returns a boxed Color, or null for a null input, and it
        // throws on text it cannot parse. Transparent is returned only in the null case.
        var converted = (Color?)ColorConverter.ConvertFromString(color);
        if (!converted.HasValue)
        {
            return Colors.Transparent;
        }
        return converted.GetValueOrDefault();
    }
}
