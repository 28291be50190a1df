/*
 * Models a satellite controller in a project: it reads its attached lamps, inputs, DMX triggers
 * and DMX out fixtures from the parent project by matching each item's SatelliteId to this
 * device's Id, and attaches or detaches items by writing that field. Lamp devices, bindings and
 * the output set are cached behind flags that only ResetCaches or the ChildDevices setter clears,
 * while inputs, channels and sub items are live queries re-run on every read. The two master
 * groups are stored as ids and resolved against the parent project's MasterGroups on each read. It
 * also parses the firmware version from Label, and it checks whether triggers reach a given
 * network.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Oblania.Controller;
using DeviceFamilyType = DeviceFamilies.DeviceFamilyType;
using Newtonsoft.Json;

/// <summary>
/// An iMX satellite device.
/// </summary>
[JsonObject(MemberSerialization.OptIn)]
public class SatelliteDevice : Device, ICanUpdate, IVersionedInfo
{
    #region Constants

    public const string ProductName = "Satellite";

    /// <summary>
    /// Used only as text in the message built by GetTypePrefix; the version itself is never parsed
    /// here.
    /// </summary>
    private const string MIN_SATELLITE_VERSION = "1.1.0+0";

    #endregion

    #region Private Members

    /// <summary>
    /// Used to determine if <see cref="Bindings"/> has been set
    /// </summary>
    private bool m_HasSetBindings;

    /// <summary>
    /// Used to determine if <see cref="ChildDevices"/> has been set
    /// </summary>
    private bool m_HasSetChildDevices = false;

    /// <summary>
    /// Used to determine if <see cref="OutputSet"/> has been set
    /// </summary>
    private bool m_HasSetOutputSet;

    /// <summary>
    /// Holds the lighting groups bound to the visible child devices
    /// </summary>
    private HashSet<LightingGroup> m_Bindings;

    /// <summary>
    /// Holds the lamp devices attached to this satellite
    /// </summary>
    private HashSet<LampDevice> m_ChildDevices;

    /// <summary>
    /// Holds the lighting groups bound to the visible child devices and the fixtures
    /// </summary>
    private HashSet<LightingGroup> m_OutputSet;

    /// <summary>
    /// Backing store for SubItemList only; it is a plain assigned list and is separate from
    /// ChildSubItems, which queries the project.
    /// </summary>
    private IEnumerable<DmxOutFixture> m_SubItemList;

    /// <summary>
    /// The two override fields are only stored and returned by their properties; the master group
    /// lookups in this class do not read them.
    /// </summary>
    private MasterGroup m_PrimaryMasterOverride;

    private MasterGroup m_SecondaryMasterOverride;

    #endregion

    #region Device Properties

    /// <summary>
    /// Firmware version of the iMX controller.
    /// </summary>
    [JsonProperty("imx_version")]
    public virtual string Label { get; set; }

    /// <summary>
    /// Serialized as controller_hw_version and left out of the JSON when null.
    /// </summary>
    [JsonProperty("controller_hw_version", NullValueHandling = NullValueHandling.Ignore)]
    public virtual string Description { get; set; }

    /// <summary>
    /// A plain settable list, unlike ChildInputs, which always queries the parent project.
    /// </summary>
    [JsonIgnore]
    public virtual IEnumerable<AnalogOutputDevice> InputList { get; set; }

    /// <summary>
    /// Returns all of the project's inputs attached to this satellite.
    /// </summary>
    [JsonIgnore]
    public virtual IEnumerable<AnalogOutputDevice> ChildInputs
    {
        get
        {
            // Without a parent there is nothing to match against, so an empty set is returned
            // rather than null.
            if (Parent == null)
            {
                return new HashSet<AnalogOutputDevice>();
            }

            // A deferred query, re-run on every enumeration; callers that change SatelliteId while
            // iterating take a ToList snapshot first, as the detach methods do.
            return Parent.AnalogIoConfigurations.Where(ip => ip.SatelliteId == Id);
        }

        set
        {
            this.DetachAllInputs();
            this.AttachInputs(value);
        }
    }

    /// <summary>
    /// Returns all of the project's lamp devices attached to this satellite.
    /// </summary>
    [JsonIgnore]
    public virtual IEnumerable<LampDevice> ChildDevices
    {
        get
        {
            // The lamp set is built once and reused until ResetCaches or the setter clears the
            // flag, so lamps attached elsewhere in the meantime are not seen.
            if (!m_HasSetChildDevices)
            {
                m_ChildDevices = Parent == null
                    ? new HashSet<LampDevice>()
                    : new HashSet<LampDevice>(Parent.Lamps.Where(ld => ld.SatelliteId == Id));
                m_HasSetChildDevices = true;
            }

            return m_ChildDevices;
        }

        set
        {
            // Detach reads the old cached set, the flag is then cleared so the next read rebuilds
            // from the project, and the new devices are attached last.
            this.DetachAllChildDevices();
            m_HasSetChildDevices = false;
            this.AttachChildDevices(value);
        }
    }

    [JsonIgnore]
    public virtual IEnumerable<DmxTrigger> ChannelList { get; set; }

    /// <summary>
    /// Returns all of the project's DMX triggers attached to this satellite.
    /// </summary>
    [JsonIgnore]
    public virtual IEnumerable<DmxTrigger> ChildChannels
    {
        get
        {
            if (Parent == null)
            {
                return new HashSet<DmxTrigger>();
            }

            return Parent.DmxTriggers.Where(ip => ip.SatelliteId == Id);
        }

        set
        {
            // Releasing all channels also clears the primary master group, so assigning this
            // property drops that group as well.
            this.ReleaseAllChannels();
            this.AttachChannels(value);
        }
    }

    [JsonIgnore]
    public virtual IEnumerable<DmxOutFixture> SubItemList
    {
        get
        {
            return m_SubItemList;
        }
        set
        {
            m_SubItemList = value;
        }
    }

    /// <summary>
    /// Returns all of the project's DMX out fixtures attached to this satellite.
    /// </summary>
    [JsonIgnore]
    public virtual IEnumerable<DmxOutFixture> ChildSubItems
    {
        get
        {
            if (Parent == null)
            {
                return new HashSet<DmxOutFixture>();
            }

            return Parent.DmxOutFixtures.Where(ip => ip.SatelliteId == Id);
        }

        set
        {
            // Detaching deletes each existing fixture before the new ones take this satellite's
            // Id.
            this.DetachAllSubItems();
            this.AttachSubItems(value);
        }
    }

    [JsonIgnore]
    public virtual MasterGroup PrimaryMasterOverride
    {
        get
        {
            return m_PrimaryMasterOverride;
        }

        set
        {
            m_PrimaryMasterOverride = value;
        }
    }

    [JsonIgnore]
    public virtual MasterGroup PrimaryMasterGroup
    {
        get
        {
            if (Parent == null)
            {
                return null;
            }

            // Linear search of the project's groups; returns null when none has
            // PrimaryMasterGroupId, for example after it was cleared to Guid.Empty.
            return Parent.MasterGroups.Where(m => m.Id == PrimaryMasterGroupId).FirstOrDefault();
        }

        set
        {
            // Set via id, allows us to give non concrete instances of master groups as assignment values
            PrimaryMasterGroupId = value == null ? Guid.Empty : value.Id;
        }
    }

    /// <summary>
    /// Digital master ID of the satellite.
    /// </summary>
    [JsonProperty("dmx_input_master_group_id", NullValueHandling = NullValueHandling.Ignore)]
    public Guid PrimaryMasterGroupId { get; set; }

    [JsonIgnore]
    public virtual MasterGroup SecondaryMasterOverride
    {
        get
        {
            return m_SecondaryMasterOverride;
        }

        set
        {
            m_SecondaryMasterOverride = value;
        }
    }

    [JsonIgnore]
    public virtual MasterGroup SecondaryMasterGroup
    {
        get
        {
            if (Parent == null)
            {
                return null;
            }

            // Same lookup as the primary group, keyed by SecondaryMasterGroupId.
            return Parent.MasterGroups.Where(m => m.Id == SecondaryMasterGroupId).FirstOrDefault();
        }

        set
        {
            // Set via id, allows us to give non concrete instances of master groups as assignment values
            SecondaryMasterGroupId = value == null ? Guid.Empty : value.Id;
        }
    }

    /// <summary>
    /// Analog master ID of the satellite.
    /// </summary>
    [JsonProperty("analog_input_master_group_id", NullValueHandling = NullValueHandling.Ignore)]
    public Guid SecondaryMasterGroupId { get; set; }
    #endregion Database Properties

    #region Calculated Properties

    [JsonIgnore]
    public override ISet<MasterGroup> Endpoints
    {
        get
        {
            // The HashSet removes duplicates, so a group reached through several scenes or also
            // used as a master group appears once.
            var groups = new HashSet<MasterGroup>();

            groups.UnionWith(ChildSubItems.SelectMany(i => i.Scenes));
            groups.UnionWith(ChildInputs.SelectMany(i => i.Scenes));
            // Bindings comes from the cache, so its scenes can be stale until ResetCaches is
            // called.
            groups.UnionWith(Bindings.SelectMany(o => o.Scenes));

            // There are two master groups on a satellite
            if (this.PrimaryMasterGroup != null)
            {
                // The getter is evaluated twice here, so each check and add runs a separate search
                // of the project's master groups.
                groups.Add(this.PrimaryMasterGroup);
            }

            if (this.SecondaryMasterGroup != null)
            {
                groups.Add(this.SecondaryMasterGroup);
            }

            return groups;
        }
    }

    [JsonIgnore]
    public override ISet<LightingGroup> Bindings
    {

        get
        {
            if (!m_HasSetBindings)
            {
                // Built only from visible lamps, so lamps with any status other than Provisioned
                // or Unknown add no bindings.
                m_Bindings = new HashSet<LightingGroup>(VisibleChildDevices.SelectMany(rc => rc.Bindings));
                m_HasSetBindings = true;
            }

            return m_Bindings;
        }
    }

    [JsonIgnore]
    public ISet<LightingGroup> OutputSet
    {
        get
        {
            if (!m_HasSetOutputSet)
            {
                // Built once from lamp bindings plus all fixtures of attached DMX out items, and
                // not rebuilt until ResetCaches clears the flag.
                m_OutputSet = new HashSet<LightingGroup>(VisibleChildDevices.SelectMany(rc => rc.Bindings));
                // Adds every fixture of each attached DMX out item, so this set is a superset of
                // Bindings built from the same lamps.
                m_OutputSet.UnionWith(ChildSubItems.SelectMany(f => f.AllFixtures));
                m_HasSetOutputSet = true;
            }

            return m_OutputSet;
        }
    }

    /// <summary>
    /// Returns the child devices that are provisioned or of unknown status.
    /// </summary>
    [JsonIgnore]
    public IEnumerable<LampDevice> VisibleChildDevices
    {
        get
        {
            // Lamps with any other status are hidden from Bindings, OutputSet, ResetCaches, Reset2
            // and GetTypePrefix.
            return ChildDevices.Where(hs => hs.Status == DeviceStatus.Provisioned || hs.Status == DeviceStatus.Unknown);
        }
    }

    /// <summary>
    /// Read by GetTypePrefix in place of the visible lamp count when the satellite is inactive.
    /// </summary>
    [JsonIgnore]
    public int PortCountValue
    {
        get;
        set;
    }

    [JsonIgnore]
    public override bool HasDistributedController
    {
        get
        {
            return true;
        }
    }

    [JsonIgnore]
    public override bool CanUpdate
    {
        get
        {
            return true;
        }
    }

    /// <summary>
    /// True if any attached input uses a local profile
    /// </summary>
    public bool HasAlarmedInput
    {
        get
        {
            // Returns at the first input with a local profile; no inputs, or no parent, gives
            // false.
            foreach (var deviceInput in ChildInputs)
            {
                if (deviceInput.IsLocalProfile)
                {
                    return true;
                }
            }

            return false;
        }
    }

    #endregion

    #region Constructors

    /// <summary>
    /// Required for NHibernate.
    /// </summary>
    [JsonConstructor]
    public SatelliteDevice()
    {
        // Sets only the device type; Status and the parent link are left to the deserializer or
        // ORM.
        DeviceType = Controller.DeviceTypes.IMX;
    }

    public SatelliteDevice( Project project, DeviceFamilyType hardwareProductType = DeviceFamilyType.Unknown )
    {
        // Registers itself with the given project, so a null project fails here, and Parent-based
        // lookups work once AddChild has linked it.
        Status = DeviceStatus.Unknown;
        DeviceType = Controller.DeviceTypes.IMX;
        project.AddChild( this );
        DeviceFamilyType = hardwareProductType;
    }

    #endregion
    #region Methods

    public override string KindName
    {
        get
        {
            return "ImxMaster";
        }
    }

    #region Populate Content

    public void ResetCaches()
    {
        // The output set flag is cleared along with the other caches, so OutputSet is rebuilt on
        // its next read.
        m_HasSetBindings = false;
        m_HasSetChildDevices = false;
        m_HasSetOutputSet = false;

        // The flag was just cleared, so this read rebuilds the lamp set from the project before
        // each lamp's group cache is invalidated.
        foreach (var device in this.VisibleChildDevices)
        {
            device.InvalidateGroupCache();
        }
    }

    public void AttachChildDevice(LampDevice device)
    {
        // Attaching is only the id write; the cached lamp set does not change until it is rebuilt.
        device.SatelliteId = this.Id;
    }

    public void AttachChildDevices(IEnumerable<LampDevice> devices)
    {
        foreach (var device in devices)
        {
            AttachChildDevice(device);
        }
    }

    public void DetachChildDevice(LampDevice device)
    {
        device.SatelliteId = Guid.Empty;
    }

    public void DetachChildDevices(IEnumerable<LampDevice> devices)
    {
        foreach (var device in devices)
        {
            DetachChildDevice(device);
        }
    }

    public void DetachAllChildDevices()
    {
        // Takes a snapshot of the cached set before clearing each lamp's SatelliteId.
        DetachChildDevices(this.ChildDevices.ToList());
    }

    public void AttachChannel(DmxTrigger channel)
    {
        channel.SatelliteId = this.Id;
    }

    public void AttachChannels(IEnumerable<DmxTrigger> channels)
    {
        foreach (var channel in channels)
        {
            AttachChannel(channel);
        }
    }

    public void ReleaseChannel(DmxTrigger channel)
    {
        // Unlike the other detach paths, the trigger's own Detach decides what is cleared.
        channel.Detach();
    }

    public void ReleaseChannels(IEnumerable<DmxTrigger> channels)
    {
        foreach (var channel in channels)
        {
            ReleaseChannel(channel);
        }
    }

    public void ReleaseAllChannels()
    {
        ReleaseChannels(this.ChildChannels.ToList());
        // Runs after the triggers are released, removing the primary group from the project if no
        // active satellite still uses it.
        ClearPrimaryMasterGroup();
    }

    public void AttachInput(AnalogOutputDevice input)
    {
        input.SatelliteId = this.Id;
    }

    public void AttachInputs(IEnumerable<AnalogOutputDevice> inputs)
    {
        foreach (var input in inputs)
        {
            AttachInput(input);
        }
    }

    public void DetachInput(AnalogOutputDevice input)
    {
        input.SatelliteId = Guid.Empty;
        // Detaching an input also deletes it, so it cannot be re-attached afterwards the way a
        // lamp can.
        input.Delete();
    }

    public void DetachInputs(IEnumerable<AnalogOutputDevice> inputs)
    {
        foreach (var input in inputs)
        {
            DetachInput(input);
        }
    }

    public void DetachAllInputs()
    {
        try
        {
            DetachInputs(this.ChildInputs.ToList());
            // The secondary group is cleared only after every input is detached; a failure in
            // either step skips what follows.
            ClearSecondaryMasterGroup();
        }
        catch
        {
            // Any failure is rethrown as a new exception with this fixed message and without the
            // original as inner exception.
            throw new Exception("Failed to detach the inputs.");
        }
    }

    public void AttachSubItem(DmxOutFixture fixture)
    {
        fixture.SatelliteId = this.Id;
    }

    public void AttachSubItems(IEnumerable<DmxOutFixture> fixtures)
    {
        foreach (var fixture in fixtures)
        {
            AttachSubItem(fixture);
        }
    }

    public void DetachSubItem(DmxOutFixture fixture)
    {
        fixture.SatelliteId = Guid.Empty;
        // As with inputs, a detached fixture is deleted, not just unlinked.
        fixture.Delete();
    }

    public void DetachSubItems(IEnumerable<DmxOutFixture> fixtures)
    {
        foreach (var fixture in fixtures)
        {
            DetachSubItem(fixture);
        }
    }

    public void DetachAllSubItems()
    {
        DetachSubItems(this.ChildSubItems.ToList());
    }
    #endregion

    #region Version

    /// <summary>
    /// Parses the firmware version, or returns 0.0.0 if it can't be parsed.
    /// </summary>
    public Version GetProtocolVersion()
    {
        int imxMajor, imxMinor, imxMicro;
        Version iVersion;

        try
        {
            // Expects at least three dot-separated parts with any build suffix after '+' on the
            // third; "1.1.0+0" gives 1.1.0.
            imxMajor = int.Parse(Label.Split('.')[0]);
            imxMinor = int.Parse(Label.Split('.')[1]);
            imxMicro = int.Parse(Label.Split('.')[2].Split('+')[0]);

            iVersion = new Version(imxMajor, imxMinor, imxMicro);
        }
        catch (Exception)
        {
            // A null Label, fewer than three parts such as "2.3", or a non-numeric part all land
            // here and give 0.0.0.
            iVersion = new Version(0, 0, 0);
        }
        return iVersion;
    }

    #endregion

    #region Reset

    protected override string GetDefaultNamePrefix()
    {
        return "Satellite";
    }

    public override void Reset()
    {
        // Each child is moved to the new id before Id changes, because the Child queries match on
        // the current Id and would find nothing afterwards.
        Guid newId = GuidFactory.NewGuid();

        foreach (var input in ChildInputs.ToList())
        {
            input.SatelliteId = newId;
        }

        // ChildDevices may return the cached set, so lamps attached since it was built are not
        // moved.
        foreach (var device in ChildDevices.ToList())
        {
            device.SatelliteId = newId;
        }

        foreach (var channel in ChildChannels.ToList())
        {
            channel.SatelliteId = newId;
        }

        foreach (var fixture in ChildSubItems.ToList())
        {
            fixture.SatelliteId = newId;
        }

        Id = newId;
        // Both timestamps take the same clock source, read once each.
        createdAt = SystemClock.Now;
        updatedAt = SystemClock.Now;
    }

    public override void Reset2()
    {
        // Only visible lamps are reset; their SatelliteId is left pointing at this satellite.
        foreach (var device in VisibleChildDevices)
        {
            device.Reset2();
        }

        // The primary group is cleared here and again by ReleaseAllChannels; the second call finds
        // no group and does nothing.
        ClearPrimaryMasterGroup();
        ReleaseAllChannels();
        DetachAllInputs();

        // Fixtures are deleted directly, without clearing their SatelliteId first as DetachSubItem
        // would.
        foreach (var fixture in ChildSubItems.ToList())
        {
            fixture.Delete();
        }

        base.Reset2();
    }

    #endregion

    #region Master Group Functions

    /// <summary>
    /// Clears the primary master group and removes it from the project if no other active satellite uses it.
    /// </summary>
    public void ClearPrimaryMasterGroup()
    {
        // The group is read before the id is cleared, so the search below cannot match this
        // satellite's own reference to it.
        var masterGroup = PrimaryMasterGroup;
        PrimaryMasterGroup = null;

        // With no parent the group resolves to null and the check stops before Parent is used;
        // otherwise the group is removed only if no active satellite holds the same instance.
        if (masterGroup != null && !Parent.Satellites.Where(s => s.IsActive && ReferenceEquals(s.PrimaryMasterGroup, masterGroup)).Any())
        {
            Parent.RemoveChild(masterGroup);
        }
    }

    /// <summary>
    /// Clears the secondary master group and removes it from the project if no other active satellite uses it.
    /// </summary>
    public void ClearSecondaryMasterGroup()
    {
        var masterGroup = SecondaryMasterGroup;
        SecondaryMasterGroup = null;

        // Same rule as the primary group, keyed on the secondary group.
        if (masterGroup != null && !Parent.Satellites.Where(s => s.IsActive && ReferenceEquals(s.SecondaryMasterGroup, masterGroup)).Any())
        {
            Parent.RemoveChild(masterGroup);
        }
    }

    #endregion

    #region Link Helpers

    /// <summary>
    /// Walks every DMX trigger on this satellite and returns true at the first target that reaches
    /// the given network, false if none does or there are no triggers.
    /// </summary>
    internal bool IsLinkedTo(Network2 network)
    {
        foreach (var channel in ChildChannels)
        {
            if (channel.ContentTarget is LightingGroup)
            {
                var group = channel.ContentTarget as LightingGroup;

                foreach (Emitter emitter in group.AllDevices)
                {
                    if (emitter.Lamp.Schedule == null)
                    {
                        // Every emitter in a targeted group must have a lamp with a schedule; one
                        // without stops the whole check with an exception.
                        throw new NullReferenceException("The lamp has no schedule.");
                    }

                    // When this satellite's ZoneId matches the network, an emitter links if its
                    // model is in another zone, its lamp is Shared or Broadcast, or it is Linked
                    // to a different satellite.
                    if (ZoneId == network.Id)
                    {
                        if (emitter.LampModel.ZoneId != network.Id)
                        {
                            return true;
                        }

                        if (emitter.Lamp.LampKind == LinkState.Shared || emitter.Lamp.LampKind == LinkState.Broadcast)
                        {
                            return true;
                        }

                        // Lamps not in Linked state, or linked to this satellite, do not count and
                        // the next emitter is checked.
                        if (emitter.Lamp.LampKind != LinkState.Linked || emitter.Lamp.LinkedSatellite.Equals(this))
                        {
                            continue;
                        }

                        return true;
                    }

                    // Outside the matching zone, only the lamp's own zone decides.
                    if (emitter.Lamp.Self.ZoneId == network.Id)
                    {
                        return true;
                    }
                }

                var members = group.AllComponents;

                foreach (var input in members.OfType<AnalogOutputDevice>())
                {
                    // Because this satellite's own schedule is also tested, any member of a
                    // matching kind returns true when that schedule equals the network.
                    if (input.Satellite.Schedule.Equals(network) || Schedule.Equals(network))
                    {
                        return true;
                    }
                }

                foreach (var fixture in members.OfType<DmxOutFixture>())
                {
                    if (fixture.SatelliteLink.Schedule.Equals(network) || Schedule.Equals(network))
                    {
                        return true;
                    }
                }

                foreach (var dimmer in members.OfType<Dimmer>())
                {
                    if (dimmer.LinkedDevice.Schedule.Equals(network) || Schedule.Equals(network))
                    {
                        return true;
                    }
                }

                continue;
            }

            if (channel.ContentTarget is AnalogOutputDevice)
            {
                var input = channel.ContentTarget as AnalogOutputDevice;
                var satellite = input.Satellite;

                // And binds tighter than or: an input on this satellite is always skipped, and any
                // other is skipped only when neither schedule equals the network.
                if (ReferenceEquals(satellite, this) || !satellite.Schedule.Equals(network) && !Schedule.Equals(network))
                {
                    continue;
                }

                return true;
            }

            if (channel.ContentTarget is Dimmer)
            {
                var dimmer = channel.ContentTarget as Dimmer;
                var device = dimmer.LinkedDevice;

                // A dimmer linked to this satellite itself is ignored.
                if (!ReferenceEquals(device, this))
                {
                    if (device.Schedule.Equals(network) || Schedule.Equals(network))
                    {
                        return true;
                    }
                }
            }
        }

        return false;
    }

    #endregion

    #endregion

    #region iMX Device Version Support Helpers
    public override string GetTypePrefix()
    {
        // And binds tighter than or, so this reads as: inactive with a positive port count, or
        // active with at least one visible lamp.
        if ( (PortCountValue > 0)
            && !IsActive
            || (VisibleChildDevices.Count() > 0)
            && IsActive
            )
        {
            // An inactive satellite with PortCountValue 4 reports 4; an active one reports its
            // visible lamp count instead.
            int mmct = IsActive ? VisibleChildDevices.Count() : PortCountValue;
            return "This iMX " + mmct + " requires firmware version " + MIN_SATELLITE_VERSION + " or greater to support Satellites.";
        }

        // An empty string when neither case applies.
        return "";
    }
    #endregion
}
