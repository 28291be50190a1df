using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using Oblania.Types;
using Newtonsoft.Json;
using NHibernate;
using NHibernate.Mapping;

namespace Oblania.Data {
    public class AnalogOutputDevice : ContentTarget, IEntity, IItemCollection {
        /// <summary>
        /// Special tag for all analog i/o
        /// </summary>
        public const string TypeTag = "AnalogIOConfiguration";

        /// <summary>
        /// Backdoor to control the output of this object. Also needed for NHibernate to track properly
        /// </summary>
        private IEnumerable<LightingGroup> overrideSources;
        private bool useOverrideSources;

        /// <summary>This device's port configuration: input or output.</summary>
        [JsonProperty("io_direction")]
        public virtual ControlKind IoDirection {
            get { return ioDirection; }
            set { ioDirection = value; }
        }
        private ControlKind ioDirection;

        /// <summary>
        /// The hardware configuration, if this device is in inputMode
        /// </summary>
        [JsonProperty("aio_hardware_configuration")]
        public virtual AnalogHardwareConfig HardwareConfiguration {
            get { return hardwareConfiguration; }
            set { hardwareConfiguration = value; }
        }
        private AnalogHardwareConfig hardwareConfiguration;

        /// <summary>
        /// The analog IO profile to use
        /// </summary>
        [JsonProperty("profile", NullValueHandling = NullValueHandling.Ignore)]
        public virtual Controller.Controller.AnalogProfile Profile {
            get {
                return profile;
            }
            set { profile = value; }
        }
        private Controller.Controller.AnalogProfile profile;

        /// <summary>
        /// First port number, origin 1. Does not apply to Sat48 devices.
        /// </summary>
        [JsonProperty("first_port_number", NullValueHandling = NullValueHandling.Ignore)]
        public virtual uint FirstPortNumber {
            get { return firstPortNumber; }
            set { firstPortNumber = value; }
        }
        private uint firstPortNumber;

        /// <summary>
        /// Number of AIO ports in sequence, starting with port->FirstPortNumber. Does not apply to Sat48 devices.
        /// </summary>
        [JsonProperty("number_of_ports", NullValueHandling = NullValueHandling.Ignore)]
        public virtual uint NumberOfPorts {
            get { return numberOfPorts; }
            set { numberOfPorts = value; }
        }
        private uint numberOfPorts;

        /// <summary>
        /// If this device is in output mode, the desired fade transition time
        /// </summary>
        [JsonProperty("wait_time_sec", NullValueHandling = NullValueHandling.Ignore)]
        public virtual uint WaitTimeSec {
            get { return waitTimeSec; }
            set { waitTimeSec = value; }
        }
        private uint waitTimeSec;

        /// <summary>
        /// If this device is in output mode, whether it's a sink or source
        /// </summary>
        [JsonProperty("sink_or_source_mode", NullValueHandling = NullValueHandling.Ignore)]
        public virtual DirectionType SinkOrSourceMode {
            get { return sinkOrSourceMode; }
            set { sinkOrSourceMode = value; }
        }
        private DirectionType sinkOrSourceMode;

        /// <summary>
        /// If this device is in input mode, whether it's an occupancy sensor or a light sensor
        /// </summary>
        [JsonProperty("open_or_closed_mode", NullValueHandling = NullValueHandling.Ignore)]
        public virtual ContactMode OpenOrClosedMode {
            get { return openOrClosedMode; }
            set { openOrClosedMode = value; }
        }
        private ContactMode openOrClosedMode;

        /// <summary>
        /// Used by occupancy sensors: the number of fc for daylight cutoff
        /// </summary>
        [JsonProperty("foot_candles", NullValueHandling = NullValueHandling.Ignore)]
        public virtual uint FootCandles {
            get { return footCandles; }
            set { footCandles = value; }
        }
        private uint footCandles;

        /// <summary>
        /// False: Device level determines brightness
        /// True:  occupancy sensor profile will result in max brightness regardless of device level being on;
        /// </summary>
        [JsonProperty("brightness_override_enable")]
        public virtual bool BrightnessOverrideEnabled {
            get { return brightnessOverrideEnabled; }
            set { brightnessOverrideEnabled = value; }
        }
        private bool brightnessOverrideEnabled;

        /// <summary>
        /// False: commands to channel only sent on start or stop of profile events
        /// True:  commands to channel sent on start, stop and re-tap of profile events
        /// </summary>
        [JsonProperty("always_apply_enable")]
        public virtual bool AlwaysApplyEnabled {
            get { return alwaysApplyEnabled; }
            set { alwaysApplyEnabled = value; }
        }
        private bool alwaysApplyEnabled;

        /// <summary>
        /// fade time applied to any gang channel that is turned on by this profile,
        /// in addition to all of the channels from the master group
        /// </summary>
        [JsonProperty("on_fade_time")]
        public uint OnFadeTime {
            get { return onFadeTime; }
            set { onFadeTime = value; }
        }
        private uint onFadeTime;
        /// <summary>
        /// fade time applied to any gang channel that is turned off by this profile,
        /// in addition to all of the channels from the master group
        /// </summary>
        [JsonProperty("off_fade_time")]
        public uint OffFadeTime {
            get { return offFadeTime; }
            set { offFadeTime = value; }
        }
        private uint offFadeTime;
        /// <summary>
        /// Ganged resistor value [V] for the channel turned off by this profile, in
        /// addition to all of the channels from the master group
        /// </summary>
        [JsonProperty("ganged_output_off_voltage")]
        public double GangedOutputOffVoltage {
            get { return gangedOutputOffVoltage; }
            set { gangedOutputOffVoltage = value; }
        }
        private double gangedOutputOffVoltage;
        /// <summary>
        /// Ganged resistor value [V] for the channel turned on by this profile, in
        /// addition to all of the channels from the master group
        /// </summary>
        [JsonProperty("ganged_output_on_voltage")]
        public double GangedOutputOnVoltage {
            get { return gangedOutputOnVoltage; }
            set { gangedOutputOnVoltage = value; }
        }
        private double gangedOutputOnVoltage;

        /// <summary>
        /// Index of the button being configured. -1 if device is not in Button mode
        /// </summary>
        [JsonProperty("selected_keypad_button_num")]
        public int SelectedKeypadButtonNum {
            get { return selectedKeypadButtonNum; }
            set { selectedKeypadButtonNum = value; }
        }
        private int selectedKeypadButtonNum;

        /// <summary>
        /// Amount to dim day time intensity when occupancy detected
        /// </summary>
        [JsonProperty("occsensor_on_intensity")]
        public ushort OccSensorOnIntensity {
            get { return occSensorOnIntensity; }
            set { occSensorOnIntensity = value; }
        }
        private ushort occSensorOnIntensity;

        /// <summary>
        /// This is the level taken from the group to be set on 'on' commands sent by the analog i/o.
        /// </summary>
        [JsonProperty("on_intensity", DefaultValueHandling = DefaultValueHandling.Populate), DefaultValue(100)]
        public double OnIntensity {
            get { return onIntensity; }
            set { onIntensity = value; }
        }
        private double onIntensity;

        /// <summary>
        /// This is the level taken from the group to be set on 'off' commands sent by the analog i/o.
        /// </summary>
        [JsonProperty("off_intensity")]
        public double OffIntensity {
            get { return offIntensity; }
            set { offIntensity = value; }
        }
        private double offIntensity;

        #region derived

        /// <summary>
        /// Port numbers from FirstPortNumber over NumberOfPorts ports
        /// </summary>
        [JsonIgnore]
        public List<int> ZoneNumbers {
            get {
                List<int> zones = new List<int>();
                // FirstPortNumber 3 with 3 ports gives 3, 4, 5. These are the same values as
                // GetPortNumbers, but as int.
                for (int index = 0; index < NumberOfPorts; index++) {
                    zones.Add((int)FirstPortNumber + index);
                }

                return zones;
            }
        }

        #endregion

        [JsonIgnore]
        public virtual SatelliteDevice Satellite {
            get {
                SatelliteDevice satellite = null;
                // Lookup by id in the parent's index. Returns null when detached or when the id is
                // unknown, including Guid.Empty.
                Parent?.satellitesById.TryGetValue(SatelliteId, out satellite);

                return satellite;
            }
            // Setting null clears the link to Guid.Empty.
            set { SatelliteId = value != null ? value.Id : System.Guid.Empty; }
        }

        /// <summary>
        /// The id of the Satellite that this analog IO is attached to. Any further configuration
        /// of the Sat, like port 5 = max, requires that to be another object.
        /// </summary>
        [JsonProperty("satellite_id")]
        public virtual System.Guid SatelliteId {
            get { return satelliteId; }
            set { satelliteId = value; }
        }
        private System.Guid satelliteId;

        /// <summary>
        /// Device names of all HomeAutomationDevice's that will be turned on/off, etc when this device gets input/output. Can be empty.
        /// </summary>
        [JsonIgnore]
        public virtual IEnumerable<AnalogIOTrigger> OwnedTargets {
            get { return ownedTargets; }
            set { ownedTargets = value; }
        }
        private IEnumerable<AnalogIOTrigger> ownedTargets;

        /// <summary>
        /// Device names of all HomeAutomationDevice's that will be turned on/off, etc when this device gets input/output. Can be empty.
        /// </summary>
        [JsonIgnore]
        public virtual IEnumerable<AnalogIOTrigger> GroupMembers {
            // Membership is not stored here. It is every trigger in the parent whose
            // AnalogIoConfigurationId matches this Id, and a detached block yields an empty set.
            get { return Parent?.AnalogIoTriggers.Where(trigger => trigger.AnalogIoConfigurationId == Id) ?? new HashSet<AnalogIOTrigger>(); }
            // Assigning replaces membership: current members are unlinked and detached, then each
            // given trigger is pointed at this Id. A null value throws after the old members are
            // already gone.
            set {
                RemoveAllMembers();
                foreach (AnalogIOTrigger trigger in value) {
                    trigger.AnalogIoConfigurationId = Id;
                }
            }
        }

        /// <summary>
        /// Device names of all SoftwareKeypad's that will be turned on/off, are listening in, etc when this device gets input/output. Can be empty.
        /// </summary>
        [JsonIgnore]
        public virtual IEnumerable<LightingGroup> BoundSources {
            get { return boundSources; }
            set { boundSources = value; }
        }
        private IEnumerable<LightingGroup> boundSources;

        /// <summary>
        /// Device names of all Group's that will be gangged when this device gets input/output. Can be empty.
        /// </summary>
        [JsonIgnore]
        public virtual IEnumerable<ContentTarget> GroupConfigTargets {
            // Resolves the GroupId of each GroupTrim to live items in the parent; ids with no
            // matching item are silently skipped. An empty set is returned when detached or when
            // no configs exist.
            get { return Parent != null && GroupConfigs != null && GroupConfigs.Count > 0 ? Parent.CommandableItems.Where<ContentTarget>(target => GroupConfigs.Select(config => config.GroupId).Contains(target.Id)) : new HashSet<ContentTarget>(); }
            // Assigning discards all trims, including custom Low/High values, and re-adds every
            // target at the defaults of 0 and 100.
            set {
                GroupConfigs = new HashSet<GroupTrim>();
                AddGroupConfigs(value);
            }
        }

        /// <summary>
        /// Returns the ganged targets plus, for each LightingGroup among them, its children and
        /// components. This goes one level deep only: groups that are added while expanding are not
        /// expanded again, because the loop works over a snapshot array. The HashSet removes
        /// duplicates.
        /// </summary>
        public virtual IEnumerable<ContentTarget> AllTargets {
            get {
                HashSet<ContentTarget> targets = new HashSet<ContentTarget>();
                targets.UnionWith(GroupConfigTargets);
                foreach (LightingGroup group in targets.OfType<LightingGroup>().ToArray()) {
                    targets.UnionWith(group.Children);
                    targets.UnionWith(group.AllComponents);
                }

                return targets;
            }
        }

        /// <summary>
        /// Write-only. Ids that already have a config keep their existing trims, and new ids get 0
        /// to 100. Ids missing from the value are not removed, so this only adds.
        /// </summary>
        [JsonProperty("group_ids")]
        public System.Collections.Generic.HashSet<System.Guid> GroupIds {
            set {
                foreach (System.Guid groupId in value) {
                    if (!GroupConfigs.Where(config => config.GroupId == groupId).Any()) {
                        GroupConfigs.Add(new GroupTrim {
                            GroupId = groupId,
                            HighTrim = 100,
                            LowTrim = 0
                        });
                    }
                }
            }
        }

        /// <summary>
        /// Device names of all Group's that will be gangged when this device gets input/output. Can be empty.
        /// </summary>
        [JsonProperty("group_configs")]
        public HashSet<GroupTrim> GroupConfigs {
            get { return groupConfigs; }
            set { groupConfigs = value; }
        }
        private HashSet<GroupTrim> groupConfigs;

        /// <summary>
        /// Replaces the group with id = oldGroupId with group with id = newGroupId
        /// </summary>
        public void ReplaceGroupId(System.Guid oldGroupId, System.Guid newGroupId) {

            // setup ganged channels
            GroupTrim oldConfig = GroupConfigs.Where(config => config.GroupId == oldGroupId).First();
            GroupConfigs.Add(new GroupTrim {
                GroupId = newGroupId,
                LowTrim = oldConfig.LowTrim,
                HighTrim = oldConfig.HighTrim
            });
            // Removal comes after the add, so the trims are already copied into the new entry.
            GroupConfigs.Remove(oldConfig);
        }

        [JsonIgnore]
        public virtual MasterGroup MasterGroup {
            get {
                // Returns null when detached or when no master group has this id.
                return Parent?.MasterGroups.Where(group => group.Id == MasterGroupId).FirstOrDefault();
            }
            set {
                MasterGroupId = value != null ? value.Id : System.Guid.Empty;
            }
        }
        [JsonProperty("master_group_id", NullValueHandling = NullValueHandling.Ignore)]
        public System.Guid MasterGroupId {
            get { return masterGroupId; }
            set { masterGroupId = value; }
        }
        private System.Guid masterGroupId;

        [JsonIgnore]
        public virtual Keypad LinkedKeypad {
            get {
                Keypad keypad = null;
                // Same lookup rules as Satellite: null when detached or when the id is not found.
                Parent?.keypadsById.TryGetValue(LinkedKeypadId, out keypad);

                return keypad;
            }
            set { LinkedKeypadId = value != null ? value.Id : System.Guid.Empty; }
        }

        /// <summary>
        /// The id of the keypad that this analog IO is linked to
        /// </summary>
        [JsonProperty("linked_keypad_id")]
        public virtual System.Guid LinkedKeypadId {
            get { return linkedKeypadId; }
            set { linkedKeypadId = value; }
        }
        private System.Guid linkedKeypadId;

        #region i/o links

        public void SetOverrideSources(IEnumerable<LightingGroup> sources) {
            overrideSources = sources;
            useOverrideSources = true;
        }

        /// <summary>
        /// The last override list stays held but is unused until SetOverrideSources is called
        /// again.
        /// </summary>
        public void ClearOverrideSources() {
            useOverrideSources = false;
        }

        /// <summary>
        /// While an override is set, that list is returned unchanged, even if it is null. Otherwise
        /// the groups come from the parent's groupings that name this block as a member, tagged
        /// with the same string as Kind2. Groupings whose group no longer resolves are dropped.
        /// </summary>
        [JsonIgnore]
        public IEnumerable<LightingGroup> Items {
            get {
                if (useOverrideSources) {
                    return overrideSources;
                }


                return Parent?.Groupings.Where(grouping => grouping.MemberType == StringTable.GetString(9903) && grouping.MemberId == Id).Select(grouping => grouping.GroupMember).Where(group => group != null) ?? new HashSet<LightingGroup>();
            }
        }

        /// <summary>
        /// Used by JSON deserialization. It sets the same defaults as the public constructor but
        /// does not attach to a project, so Parent-based lookups return empty or null until the
        /// block is added.
        /// </summary>
        [JsonConstructor]
        internal AnalogOutputDevice() : base() {
            Kind = ScheduleKind.Weekly;
            OpenOrClosedMode = ContactMode.NormallyOpen;
            IoDirection = ControlKind.Input;
            Name = StringTable.GetString(9903);
            GroupConfigs = new HashSet<GroupTrim>();
        }

        public override string Kind2 { get { return StringTable.GetString(9903); } }

        /// <summary>
        /// Defaults must be assigned before AddChild, so the parent never sees a half-initialized
        /// block.
        /// </summary>
        public AnalogOutputDevice(Project project) {
            Kind = ScheduleKind.Weekly;
            OpenOrClosedMode = ContactMode.NormallyOpen;
            IoDirection = ControlKind.Input;
            Name = StringTable.GetString(9903);
            GroupConfigs = new HashSet<GroupTrim>();

            project.AddChild(this);



            // These are set after the project attach, so they apply regardless of what AddChild
            // does.
            BrightnessOverrideEnabled = false;
            AlwaysApplyEnabled = false;            
        }

        #endregion

        /// <summary>
        /// Unganges the devices listed in the argument
        /// </summary>
        public void RemoveGroupConfigs(IEnumerable<ContentTarget> targets) {
            foreach (ContentTarget target in targets.Where(item => item != null)) {
                // If the target is not ganged, FirstOrDefault gives null and Remove(null) just
                // returns false, so unknown targets are ignored. Null targets are filtered out
                // earlier.
                GroupConfigs.Remove(GroupConfigs.Where(config => config.GroupId == target.Id).FirstOrDefault());
            }
        }

        /// <summary>
        /// Ganged the devices listed in the argument
        /// </summary>
        public void AddGroupConfigs(IEnumerable<ContentTarget> targets) {
            foreach (ContentTarget target in targets) {
                AddGroupConfig(target);
            }
        }

        /// <summary>
        /// Ganged the devices listed in the argument
        /// </summary>
        public void AddGroupConfig(ContentTarget target) {
            // Null targets are ignored, and a target that is already ganged keeps its current
            // trims. The defaults span the full range, 0 to 100.
            if (target != null && !GroupConfigs.Where(config => config.GroupId == target.Id).Any()) {
                GroupConfigs.Add(new GroupTrim {
                    GroupId = target.Id,
                    LowTrim = 0,
                    HighTrim = 100
                });
            }
        }

        /// <summary>
        /// Sets the low trim of a specific device that was ganged
        /// </summary>
        public void SetGroupLevel(ContentTarget target, double level) {
            // Level is a fraction and the trim is stored as a whole percent, truncated: 0.456
            // becomes 45. GetGroupLevel returns 0.45. Throws if the target is not ganged.
            GroupConfigs.Where(config => config.GroupId == target.Id).First().LowTrim = (int)(level * 100);
        }

        /// <summary>
        /// Gets the low trim of a specific device that was ganged
        /// </summary>
        public double GetGroupLevel(ContentTarget target) {
            return GroupConfigs.Where(config => config.GroupId == target.Id).First().LowTrim / 100d;
        }

        /// <summary>
        /// Sets the high trim of a specific device that was ganged
        /// </summary>
        public void SetGroupMaxLevel(ContentTarget target, double level) {
            // Same scaling as SetGroupLevel: 1.0 becomes 100 and 0.999 becomes 99.
            GroupConfigs.Where(config => config.GroupId == target.Id).First().HighTrim = (int)(level * 100);
        }

        /// <summary>
        /// Gets the high trim of a specific device that was ganged
        /// </summary>
        public double GetGroupMaxLevel(ContentTarget target) {
            return GroupConfigs.Where(config => config.GroupId == target.Id).First().HighTrim / 100d;
        }

        public void RemoveMember(AnalogIOTrigger trigger) {
            trigger.AnalogIoConfigurationId = System.Guid.Empty;
            trigger.Detach();
        }

        public void RemoveMembers(IEnumerable<AnalogIOTrigger> triggers) {
            foreach (AnalogIOTrigger trigger in triggers) {
                RemoveMember(trigger);
            }
        }

        public void AddMember(AnalogIOTrigger trigger) {
            trigger.AnalogIoConfigurationId = Id;
        }

        public void AddMembers(IEnumerable<AnalogIOTrigger> triggers) {
            foreach (AnalogIOTrigger trigger in triggers) {
                AddMember(trigger);
            }
        }

        public void RemoveAllMembers() {
            RemoveMembers(GroupMembers.ToList());
        }

        #region derived

        public virtual ushort GetScaledBrightness() {
            // Maps a 0 to 100 value onto the full ushort range. 50 gives 50 * 65535 / 100 = 32767,
            // with integer division. The multiply happens in uint before the divide, so precision
            // is kept. Values above 100 wrap when cast to ushort.
            return (ushort)(FootCandles * ((uint)ushort.MaxValue) / 100);
        }

        public virtual List<ushort> ChannelNumbers {
            get {
                List<ushort> channels = new List<ushort>();
                // Ports are numbered from 1 and channels from 0. FirstPortNumber 3 with 2 ports
                // gives channels 2 and 3. A FirstPortNumber of 0 underflows port - 1 and wraps in
                // the ushort cast.
                for (uint port = FirstPortNumber; port < FirstPortNumber + NumberOfPorts; port++) {
                    channels.Add((ushort)(port - 1u));
                }

                return channels;
            }
        }

        public bool IsOutput {
            get { return IoDirection == ControlKind.Output; }
        }

        public bool IsInput {
            get { return IoDirection == ControlKind.Input; }
        }

        public bool IsOutputVoltage {
            get { return IsOutput && HardwareConfiguration == AnalogHardwareConfig.Primary; }
        }

        public bool IsInputVoltage {
            get { return IsInput && HardwareConfiguration == AnalogHardwareConfig.Secondary; }
        }

        public bool IsSwitchedProfile {
            get {
                return IsOutput && (Profile == Controller.Controller.AnalogProfile.ao_ms_control || Profile == Controller.Controller.AnalogProfile.ao_ms_control_no_dim);
            }
        }

        /// <summary>
        /// Unlike IsSwitchedProfile, this also requires the Secondary hardware configuration, not
        /// only output direction.
        /// </summary>
        public bool IsDimmedProfile {
            get { return IsOutput && HardwareConfiguration == AnalogHardwareConfig.Secondary && (Profile == Controller.Controller.AnalogProfile.ai_on_kp_leds || Profile == Controller.Controller.AnalogProfile.ai_on_occ_leds); }
        }

        public bool IsFixedLevelProfile {
            get {
                if (Profile == Controller.Controller.AnalogProfile.ai_occ_detect) {
                    return true;
                }

                return false;
            }
        }

        public bool IsTimedProfile {
            get {
                switch (Profile) {
                    case Controller.Controller.AnalogProfile.ai_light_level:
                    case Controller.Controller.AnalogProfile.aio_light_level:
                        return true;

                    default:
                        return false;
                }
            }
        }

        /// <summary>
        /// Blocks with these two profiles are reported as unavailable; every other profile counts
        /// as available.
        /// </summary>
        public override bool IsAvailable {
            get {
                switch (Profile) {
                    case Controller.Controller.AnalogProfile.ai_on_kp_leds:
                    case Controller.Controller.AnalogProfile.ai_on_occ_leds:
                        return false;

                    default:
                        return true;
                }
            }
        }

        /// <summary>
        /// Static check on a profile value that does not look at direction. The instance checks
        /// IsLocalProfile and IsRemoteProfile additionally require input mode.
        /// </summary>
        public static bool IsSwitchProfile(Controller.Controller.AnalogProfile profile) {
            switch (profile) {
                case Controller.Controller.AnalogProfile.occ_light_ramp:
                case Controller.Controller.AnalogProfile.aio_occ_detect:
                case Controller.Controller.AnalogProfile.aio_on_o_off:
                case Controller.Controller.AnalogProfile.aio_occ_sig_output:
                case Controller.Controller.AnalogProfile.diff_occ_light_ramp:
                    return true;

                default:
                    return false;
            }
        }

        public bool IsPresetProfile {
            get {
                switch (Profile) {
                    case Controller.Controller.AnalogProfile.light_color_temp:
                    case Controller.Controller.AnalogProfile.occ_light_ramp_hi_cct:
                        return true;

                    default:
                        return false;
                }
            }
        }

        public bool IsLocalProfile {
            get {
                return IsInput && (Profile == Controller.Controller.AnalogProfile.aio_occ_detect || Profile == Controller.Controller.AnalogProfile.aio_on_o_off);
            }
        }

        /// <summary>
        /// aio_on_o_off counts as both local and remote.
        /// </summary>
        public bool IsRemoteProfile {
            get {
                return IsInput && (Profile == Controller.Controller.AnalogProfile.aio_on_o_off || Profile == Controller.Controller.AnalogProfile.aio_occ_sig_output);
            }
        }

        public List<uint> GetPortNumbers() {
            List<uint> ports = new List<uint>();
            for (uint port = FirstPortNumber; port < FirstPortNumber + NumberOfPorts; port++) {
                ports.Add(port);
            }

            return ports;
        }

        public uint LastPortNumber {
            get {
                // With NumberOfPorts 0 this gives FirstPortNumber - 1, and with both values at 0
                // it wraps to uint.MaxValue. Callers should check NumberOfPorts first.
                return FirstPortNumber + NumberOfPorts - 1;
            }
        }

        #endregion

        #region plugin resources

        /// <summary>
        /// Detaches triggers, strips the block from all groupings, and removes its master group and
        /// then itself from the parent. MasterGroup is resolved through Parent, so it has to be
        /// removed before this block leaves the parent. Parent is dereferenced without a null check
        /// here, so the block must still be attached when this is called.
        /// </summary>
        public override void Delete() {
            // Snapshot first, because detaching may change the parent's trigger collection that
            // GroupMembers queries.
            foreach (AnalogIOTrigger trigger in GroupMembers.ToList()) {
                trigger.Detach();
            }

            Group.RemoveFromAll(Parent, this);
            if (MasterGroup != null) {
                Parent.RemoveChild(MasterGroup);
            }
            Parent.RemoveChild(this);

            base.Delete();
        }

        /// <summary>
        /// Gives the block a fresh id and repoints every record that refers to it by id (triggers,
        /// groupings, master groups, light states, DMX triggers) before Id itself changes. Each
        /// lookup compares against the current Id, so assigning Id first would leave the old
        /// references unmatched.
        /// </summary>
        public override void Reset() {
            System.Guid newId = GuidFactory.NewGuid();

            // ToList takes a snapshot first because GroupMembers filters on
            // AnalogIoConfigurationId, which this loop rewrites; iterating the live query while
            // changing it would drop items.
            foreach (AnalogIOTrigger trigger in GroupMembers.ToList()) {
                trigger.AnalogIoConfigurationId = newId;
            }

            foreach (Group grouping in Parent.Groupings.Where(item => item.MemberId == Id)) {
                grouping.MemberId = newId;
            }

            // The id is swapped inside each master group's GroupIds set by removing the old value
            // and adding the new one. A set entry cannot be edited in place.
            foreach (MasterGroup masterGroup in Scenes.ToList()) {
                masterGroup.GroupIds.Remove(Id);
                masterGroup.GroupIds.Add(newId);
            }

            foreach (LightState lightState in Lights.ToList()) {
                lightState.ContentTargetId = newId;
            }

            foreach (DmxTrigger dmxTrigger in Sensors.ToList()) {
                dmxTrigger.ContentTargetId = newId;
            }

            // The timestamps are reset too, so the result is treated as a newly created block
            // rather than a renamed one.
            Id = newId;
            createdAt = SystemClock.Now;
            updatedAt = SystemClock.Now;
        }

        #endregion
    }
}
