/*
 * Models a keypad device in a project and keeps its stored settings, its buttons and its links to
 * other keypads. Only members marked JsonProperty are stored. Buttons, groups, the linked dimmer
 * and other keypads are not held directly: each read finds them by matching stored Guid ids
 * against collections on Parent, so most lookups need Parent to be set. Keypads form link clusters
 * through PrimaryKeypadId and LinkState, and a multi-level tree through MasterKeypadId. The
 * traversal methods walk both kinds of link to build program entries, share triggers and names,
 * and undo links. ApplyKeypadTypeDefaults sets the button layout from KeypadType, and Reset and
 * Reset2 rewrite or release each id-based reference to the keypad.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;

/// <summary>
/// Opt-in serialization writes only members marked JsonProperty. Each JsonIgnore member is computed
/// from Parent and the stored ids, so it is rebuilt after loading rather than saved.
/// </summary>
[JsonObject(MemberSerialization = MemberSerialization.OptIn)]
public class Keypad : Device, ICanUpdate, IVersionedInfo {

    public const string KeypadKind = "Keypad";

    /// <summary>
    /// Used by the JSON deserializer. It sets defaults that stored values then replace. Unlike the
    /// other constructor, it does not attach the keypad to a project and does not set Status.
    /// </summary>
    [JsonConstructor]
    public Keypad() {
        this.KeypadType = KeypadType.Unknown;
        this.DeviceType = Oblania.Controller.Controller.DeviceTypes.KEYPAD;
        this.LinkState = LinkState2.Standalone;
    }

    /// <summary>
    /// Creates a keypad inside a project. The keypad is added to the project before the virtual
    /// branch, because that branch reads Parent for the next ordinal, the unique name and the new
    /// buttons. With the default buttonCount of 5, a virtual keypad ends up with six buttons,
    /// indexes 0 to 5.
    /// </summary>
    public Keypad(Project project, bool isVirtual = false, int buttonCount = 5) {
        this.Status = DeviceStatus.Unknown;
        this.KeypadType = KeypadType.Unknown;
        this.DeviceType = Oblania.Controller.Controller.DeviceTypes.KEYPAD;
        this.LinkState = LinkState2.Standalone;
        project.AddChild<Keypad>(this);
        IsVirtual = isVirtual;
        if (IsVirtual) {
            Status = DeviceStatus.Provisioned;
            LogicalAddress = Parent.GetNextOrdinal();
            Name = GetUniqueName();
            SerialNumber = "";
            // KeypadType must be Virtual before AdjustButtonCount runs, because its closing
            // ApplyKeypadTypeDefaults call picks the layout from KeypadType. With Unknown, it
            // would switch the type to Standard and configure indexes up to 11.
            KeypadType = KeypadType.Virtual;
            AdjustButtonCount(buttonCount);
        }
    }

    /// <summary>
    /// Returns the localized kind text. AssignedRoom uses the same StringTable entry as the
    /// MemberType when it looks for this keypad's room grouping.
    /// </summary>
    public override string KindName {
        get {
            return StringTable.Get(9852);
        }
    }

    /// <summary>
    /// Selects the button layout and flags that ApplyKeypadTypeDefaults applies. CanPowerDown also
    /// handles X2Config2 differently from the other types.
    /// </summary>
    [JsonProperty("keypad_type", NullValueHandling = NullValueHandling.Ignore)]
    public KeypadType KeypadType
    {
        get; set;
    }

    /// <summary>
    /// Stored under a JSON key that differs from the property name. GetProtocolVersion parses this
    /// text as a dotted version.
    /// </summary>
    [JsonProperty("imx_version")]
    public virtual string Label
    {
        get;
        set;
    }

    [JsonProperty("controller_hw_version", NullValueHandling = NullValueHandling.Ignore)]
    public virtual string Description
    {
        get;
        set;
    }

    /// <summary>
    /// SetFlags sets this flag, like the other flags below, from ApplyKeypadTypeDefaults, and
    /// CopyFromMasterKeypad copies it from a template.
    /// </summary>
    [JsonProperty("use_trigger_brightness", NullValueHandling = NullValueHandling.Ignore)]
    public virtual bool UseTriggerBrightness
    {
        get; set;
    }

    /// <summary>
    /// For X2Config2 keypads, CanPowerDown returns this flag as it stands. For other types,
    /// CanPowerDown does not read it.
    /// </summary>
    [JsonProperty("allow_powerdown", NullValueHandling = NullValueHandling.Ignore)]
    public virtual bool AllowPowerdown
    {
        get; set;
    }

    [JsonProperty("allow_lock", NullValueHandling = NullValueHandling.Ignore)]
    public virtual bool AllowLock
    {
        get; set;
    }

    /// <summary>
    /// Locking style
    /// </summary>
    [JsonProperty("lock_style", NullValueHandling = NullValueHandling.Ignore)]
    public LockStyle2 LockStyle
    {
        get; set;
    }

    public enum LockStyle2
    {
        Standard = 0,
        Alternate = 1
    }

    [JsonProperty("all_power", NullValueHandling = NullValueHandling.Ignore)]
    public virtual bool AllPower
    {
        get; set;
    }

    /// <summary>
    /// This property has no NullValueHandling setting, so it is always written. The Standalone
    /// default from the deserializing constructor applies only when the key is absent.
    /// </summary>
    [JsonProperty("link_state")]
    public virtual LinkState2 LinkState
    {
        get; set;
    }

    /// <summary>
    /// A Master's cluster is the Primary and Secondary keypads whose PrimaryKeypadId names it.
    /// GetSubordinateKeypads follows Primary links, GetPeerKeypads follows Secondary links, and
    /// GetChildKeypads takes both.
    /// </summary>
    public enum LinkState2
    {
        Standalone = 0,
        Primary = 1,
        Secondary = 2,
        Master = 3,
    }

    /// <summary>
    /// Indicates if this Keypad is an X2 device.
    /// </summary>
    [JsonProperty("is_x2")]
    public virtual bool IsX2
    {
        get; set;
    }

    [JsonProperty("x2_color")]
    public virtual ushort X2Color
    {
        get; set;
    }

    /// <summary>
    /// Overridden so that the flag is stored. HasX1, GetTypePrefix and AdjustButtonCount all branch
    /// on it.
    /// </summary>
    [JsonProperty("is_virtual")]
    public override bool IsVirtual
    {
        get; set;
    }

    [JsonProperty("photosensor_controlled")]
    public virtual bool PhotosensorControlled {
        get; set;
    }

    /// <summary>
    /// Counts only Scene and Lock buttons, not every button. A twelve-button Standard layout gives
    /// 5, because its ramp and level buttons are left out.
    /// </summary>
    [JsonIgnore]
    public int ButtonCount
    {
        get
        {
            return Buttons.Where((b) => b.Curve == CurveType.Scene || b.Curve == CurveType.Lock).Count();
        }
    }

    /// <summary>
    /// True when a dimmer in Parent.Dimmers has its DeviceId set to this keypad's Id. LinkRecord
    /// finds the dimmer the same way.
    /// </summary>
    [JsonIgnore]
    public override bool HasDistributedController
    {
        get
        {
            return LinkRecord != null;
        }
    }

    /// <summary>
    /// True only for keypads that are neither X2 nor virtual.
    /// </summary>
    [JsonIgnore]
    public override bool HasX1 {
        get {
            if(IsX2 || IsVirtual) {
                return false;
            }
            return true;
        }
    }

    [JsonIgnore]
    public override bool HasX2 {
        get {
            return IsX2;
        }
    }

    /// <summary>
    /// The room is not stored on the keypad. It is the GroupMember of the first grouping in
    /// Parent.Groupings whose MemberType is the keypad kind string and whose MemberId is this Id.
    /// The getter returns null without Parent or without such a grouping.
    /// </summary>
    [JsonIgnore]
    public virtual LightingGroup AssignedRoom
    {
        get
        {
            LightingGroup room = null;
            if (Parent != null)
            {
                Group grouping = Parent.Groupings.Where((g) => g.MemberType == StringTable.Get(9852) && g.MemberId == Id).FirstOrDefault();
                if (grouping != null)
                {
                    room = grouping.GroupMember;
                }
            }

            return room;
        }
        // The setter reads Parent, and for a non-null value also Group, without null checks, so
        // both must exist. A room replaces every earlier room grouping and becomes the only member
        // of the keypad group and of each button group. Null only removes the groupings and leaves
        // group members unchanged.
        set
        {
            // The matching groupings are copied to an array first, so the loop does not enumerate
            // Parent.Groupings while RemoveFromLocation may change it.
            foreach (Group grouping in Parent.Groupings.Where((g) => g.MemberType == StringTable.Get(9852) && g.MemberId == Id).ToArray()) {
                grouping.RemoveFromLocation();
            }

            if (value != null) {
                // The new grouping is not stored here. The getter can find it only through
                // Parent.Groupings.
                new Group(value, this);
                Group.ClearMembers();
                Group.AddMember(value);

                foreach (KeypadButton button in Buttons.Where((b) => b.Group != null)) {
                    button.Group.ClearMembers();
                    button.Group.AddMember(value);
                }
            }
        }
    }

    /// <summary>
    /// Gathers every master group this keypad can drive: its own group, the scenes of its linked
    /// dimmer, each button group, and the effective group of each descendant and ancestor in the
    /// master tree. The HashSet drops duplicates, such as several secondary keypads that share one
    /// primary's group through EffectiveGroup.
    /// </summary>
    [JsonIgnore]
    public override ISet<MasterGroup> Endpoints
    {
        get
        {
            HashSet<MasterGroup> hset = new HashSet<MasterGroup>();

            if (Group != null)
                hset.Add(Group);

            if (LinkRecord != null)
            {
                hset.UnionWith(LinkRecord.Scenes);
            }

            hset.UnionWith(Buttons.Where((b) => b.Group != null).Select((b) => b.Group));
            hset.UnionWith(GetDescendantKeypads().Select((k) => k.EffectiveGroup));
            hset.UnionWith(GetAncestorKeypads().Select((k) => k.EffectiveGroup));

            return hset;
        }
    }

    /// <summary>
    /// Resolved on each read from Parent.MasterGroups by MasterGroupId. It is null without Parent
    /// or when no group has that id. Setting null stores Guid.Empty.
    /// </summary>
    [JsonIgnore]
    public virtual MasterGroup Group
    {
        get
        {
            if (Parent == null)
            { return null;  }
            else
            {
                return Parent.MasterGroups.Where((g) => g.Id == MasterGroupId).FirstOrDefault();
            }
        }
        set
        {
            this.MasterGroupId = value == null ? Guid.Empty : value.Id;
        }
    }

    [JsonProperty("master_group_id", NullValueHandling = NullValueHandling.Ignore)]
    public System.Guid MasterGroupId
    {
        get; set;
    }

    /// <summary>
    /// Looked up by id in Parent.keypadsById. TryGetValue leaves the result null when the id is not
    /// present, so an unknown id reads as null.
    /// </summary>
    [JsonIgnore]
    public virtual Keypad PrimaryKeypad {
        get {
            Keypad returnKeypad = null;
            if(Parent != null) {
                Parent.keypadsById.TryGetValue(PrimaryKeypadId, out returnKeypad);
            }
            return returnKeypad;
        }
        set {
            this.PrimaryKeypadId = value == null ? Guid.Empty : value.Id;
        }
    }

    [JsonProperty("primary_keypad_id", NullValueHandling = NullValueHandling.Ignore)]
    public virtual System.Guid PrimaryKeypadId {
        get;set;
    }

    /// <summary>
    /// The same id lookup as PrimaryKeypad, for the keypad one level up in the master tree.
    /// </summary>
    [JsonIgnore]
    public virtual Keypad MasterKeypad {
        get
        {
            Keypad returnKeypad = null;
            if (Parent != null)
            {
                Parent.keypadsById.TryGetValue(MasterKeypadId, out returnKeypad);
            }
            return returnKeypad;
        }
        set
        {
            this.MasterKeypadId = value == null ? Guid.Empty : value.Id;
        }
    }

    [JsonProperty("master_keypad_id", NullValueHandling = NullValueHandling.Ignore)]
    public virtual System.Guid MasterKeypadId
    {
        get; set;
    }

    [JsonIgnore]
    public virtual IEnumerable<KeypadButton> ButtonsCache
    {
        get; set;
    }

    /// <summary>
    /// A lazy query over Parent.KeypadButtons filtered on KeypadId, evaluated again on each
    /// enumeration. A button belongs to this keypad only through that field. Code that changes
    /// KeypadId while looping must copy the result first, as UnassignAllButtons and Reset do.
    /// Without Parent, it returns an empty set.
    /// </summary>
    [JsonIgnore]
    public virtual IEnumerable<KeypadButton> Buttons
    {
        get
        {
            if(Parent == null) {
                return new HashSet<KeypadButton>();
            }

            return Parent.KeypadButtons.Where(b => b.KeypadId == Id);
        }

        // Unassigns every current button first, then points each given button's KeypadId at this
        // keypad.
        set
        {
            UnassignAllButtons();
            foreach (KeypadButton p in value)
            {
                p.KeypadId = Id;
            }
        }
    }

    /// <summary>
    /// Returns the first dimmer whose DeviceId equals this Id. Setting null does nothing, and
    /// setting a dimmer does not unassign one that is already linked.
    /// </summary>
    [JsonIgnore]
    public virtual Dimmer LinkRecord
    {
        get
        {
            if (Parent == null)
                return null;

            else
                return Parent.Dimmers.Where(d => d.DeviceId == Id).FirstOrDefault();
        }
        set
        {
            if (value != null)
                value.DeviceId = Id;
        }
    }

    /// <summary>
    /// Primary and Secondary keypads use their primary keypad's group instead of their own. For
    /// example, a Secondary keypad whose primary has group G returns G even when its own Group is
    /// set. In those states, an unresolvable PrimaryKeypadId makes this getter throw
    /// NullReferenceException.
    /// </summary>
    [JsonIgnore]
    public MasterGroup EffectiveGroup {
        get {
            if (LinkState == LinkState2.Secondary || LinkState == LinkState2.Primary) {
                return PrimaryKeypad.Group;
            }
            return Group;
        }
    }

    #region Methods
    /// <summary>
    /// Copies flags and button setup from the keypad that TemplateId names, found in the project at
    /// Parent.Parent2. Nothing happens when Parent.Parent2 is not a Project or no keypad has that
    /// id. Buttons are matched by Index. A template index with no match gets a new button with the
    /// next ordinal as its address, a fresh master group holding the current room, and this keypad
    /// as Owner. Each button then takes the template button as Parent2 before SyncFromTemplate
    /// runs.
    /// </summary>
    public void CopyFromMasterKeypad() {
        Project project = Parent.Parent2 as Project;
        if (project != null) {
            Keypad template = project.Keypads.FirstOrDefault(k => k.Id == TemplateId);
            if (template != null) {
                UseTriggerBrightness = template.UseTriggerBrightness;
                AllowPowerdown = template.AllowPowerdown;
                AllowLock = template.AllowLock;
                LockStyle = template.LockStyle;
                AllPower = template.AllPower;
                foreach (KeypadButton source in template.Buttons) {
                    KeypadButton button = Buttons.FirstOrDefault(b => b.Index == source.Index);
                    if (button == null) {
                        button = new KeypadButton(Parent);
                        button.Address = Parent.GetNextOrdinal();
                        button.Group = new MasterGroup(Parent);
                        button.Group.AddMember(AssignedRoom);
                        button.Owner = this;
                    }
                    button.Parent2 = source;
                    button.SyncFromTemplate();
                }
            }
        }
    }

    /// <summary>
    /// Builds a unique keypad name from a localized prefix, checked against the names of the other
    /// keypads in Parent.AllDevices. This keypad is excluded, so its own current name does not
    /// count as taken.
    /// </summary>
    private string GetUniqueName() {
        string prefix = StringTable.Get(16083);
        return NameUtils.MakeUniqueName(prefix, Parent.AllDevices.OfType<Keypad>().Where(k => k != this).Select(k => k.Name), true);
    }

    /// <summary>
    /// Only virtual keypads change. For any other keypad this method does nothing, including the
    /// ApplyKeypadTypeDefaults call.
    /// </summary>
    public void AdjustButtonCount(int count = 5) {
        if (IsVirtual) {
            // Keeps one button more than requested, with at most 20 in total. A count of 5 gives
            // 6, 19 gives 20, and 20 or 25 give 20. ApplyKeypadTypeDefaults later makes the
            // highest index a ramp and the others scene buttons.
            int target = count < 20 ? count + 1 : 20;
            KeypadButton[] existing = Buttons.ToArray();
            int current = existing.Length;
            // Shrinking deletes, by Index, the buttons from index target up to the old count.
            // Growing creates indexes from the old count upwards. Both paths assume the existing
            // indexes run from 0 to count - 1 without gaps. Example: six buttons and a count of 2
            // give target 3, so indexes 3, 4 and 5 are deleted.
            if (current > target) {
                for (int index = target; index < current; index++) {
                    KeypadButton button = existing.FirstOrDefault(b => b.Index == index);
                    if (button != null) {
                        button.Delete();
                    }
                }
            } else if (current < target) {
                for (int index = current; index < target; index++) {
                    // The parentheses add 1 + index as numbers before the result is appended to
                    // the localized name. Index 5 therefore gives a name ending in 6, not 15.
                    KeypadButton button = new KeypadButton(StringTable.Get(9611) + (1 + index), index, Parent.GetNextOrdinal(), this, Parent);
                    AssignButtonToThis(button);
                    button.Group = new MasterGroup(Parent);
                    LightingGroup room = AssignedRoom;
                    if (room != null) {
                        button.Group.AddMember(room);
                    }
                }
                // A keypad-level master group is created only when buttons were added and the
                // keypad has none yet; a failure to create it is rethrown as a general exception
                // with a localized message and the cause is dropped.
                try {
                    if (Group == null) {
                        MasterGroup group = new MasterGroup(Parent);
                        Group = group;
                    }
                } catch (Exception) {
                    throw new Exception(StringTable.Get(16066));
                }
            }
            // Runs for every virtual keypad, even when the count did not change, so the layout and
            // flags are reapplied on each call.
            ApplyKeypadTypeDefaults();
        }
    }

    /// <summary>
    /// Assigning sets only the KeypadId field, and Buttons includes the button on its next
    /// enumeration.
    /// </summary>
    public void AssignButtonToThis(KeypadButton button) {
        button.KeypadId = Id;
    }

    public void AssignButtons(IEnumerable<KeypadButton> buttons) {
        foreach (KeypadButton button in buttons) {
            AssignButtonToThis(button);
        }
    }

    public void UnassignButton(KeypadButton button) {
        button.KeypadId = Guid.Empty;
    }

    public void UnassignButtons(IEnumerable<KeypadButton> buttons) {
        foreach (KeypadButton button in buttons) {
            UnassignButton(button);
        }
    }

    /// <summary>
    /// The buttons are copied to a list first, because Buttons filters on KeypadId and each
    /// unassignment changes that field.
    /// </summary>
    public void UnassignAllButtons() {
        UnassignButtons(Buttons.ToList());
    }

    /// <summary>
    /// Has the same effect as the LinkRecord setter, but without its null check on the dimmer.
    /// </summary>
    public void AssignLinkRecord(Dimmer dimmer) {
        dimmer.DeviceId = Id;
    }

    /// <summary>
    /// Builds link program entries only when this keypad has descendants in the master tree;
    /// otherwise the list is empty. Each descendant gets one entry with its own, its primary's and
    /// its master's logical addresses, using 0 where a link is missing. A final group entry with
    /// this keypad's address is added only when this keypad's effective group reaches an output
    /// that the descendants' groups do not cover. EffectiveGroup must be non-null whenever
    /// descendants exist.
    /// </summary>
    public List<ProgramEntry> BuildProgramEntries() {
        List<ProgramEntry> entries = new List<ProgramEntry>();
        bool needsGroupEntry = false;
        IEnumerable<Keypad> descendants = GetDescendantKeypads();
        if (descendants.Any()) {
            IEnumerable<ContentTarget> childMembers = descendants.Where(k => k.Group != null).SelectMany(k => k.Group.Members);
            IEnumerable<ContentTarget> childDevices = childMembers.Where(m => !(m is LightingGroup));
            IEnumerable<ContentTarget> ownMembers = EffectiveGroup.Members;
            IEnumerable<ContentTarget> ownDevices = ownMembers.Where(m => !(m is LightingGroup));
            // Direct device members are compared first. Only when all of them already appear in a
            // descendant group does the check go on to the emitters inside room members. Example:
            // own members A and B with descendants covering only A, so B sets the flag.
            if (ownDevices.Except(childDevices).Any()) {
                needsGroupEntry = true;
            } else {
                // Rooms are compared through their DirectDevices. An emitter reached through a
                // different room still counts as covered.
                IEnumerable<LightingGroup> childGroups = childMembers.Where(m => m is LightingGroup).Select(m => m as LightingGroup);
                IEnumerable<Emitter> childEmitters = childGroups.SelectMany(g => g.DirectDevices);
                IEnumerable<LightingGroup> ownGroups = ownMembers.Where(m => m is LightingGroup).Select(m => m as LightingGroup);
                IEnumerable<Emitter> ownEmitters = ownGroups.SelectMany(g => g.DirectDevices);
                if (ownEmitters.Except(childEmitters).Any()) {
                    needsGroupEntry = true;
                }
            }
            foreach (Keypad keypad in GetDescendantKeypads()) {
                ushort primaryAddress = keypad.PrimaryKeypad != null ? keypad.PrimaryKeypad.LogicalAddress : (ushort)0;
                ushort masterAddress = keypad.MasterKeypad != null ? keypad.MasterKeypad.LogicalAddress : (ushort)0;
                entries.Add(new ProgramEntry(new ProgramAddress((ushort)0xFFFF, keypad.LogicalAddress, DeviceFamilies.InterfaceType.KeypadLink, primaryAddress, masterAddress), DeviceFamilies.TLogicType.Link, DeviceFamilies.TLogicAction.Follow));
            }
            if (needsGroupEntry) {
                entries.Add(new ProgramEntry(new ProgramAddress((ushort)0xFFFF, (ushort)0xFFFE, DeviceFamilies.InterfaceType.KeypadLink, (ushort)0, LogicalAddress), DeviceFamilies.TLogicType.Link, DeviceFamilies.TLogicAction.Follow));
            }
        }
        return entries;
    }

    /// <summary>
    /// Collects the triggers this keypad can see: its own, those of its link cluster, and those of
    /// each ancestor in the master tree. A Master adds its active Secondary keypads. A Primary or
    /// Secondary adds its primary and that primary's active Secondary keypads, but no other Primary
    /// keypads. The keypad set is fixed at the call, but triggers are read only when the result is
    /// enumerated, and they are not deduplicated.
    /// </summary>
    public IEnumerable<KeypadTrigger> GetKeyFunctions() {
        HashSet<Keypad> keypads = new HashSet<Keypad>();
        keypads.Add(this);
        if (LinkState == LinkState2.Master) {
            keypads.UnionWith(Parent.Keypads.Where(k => k.IsActive && k.LinkState == LinkState2.Secondary && ReferenceEquals(k.PrimaryKeypad, this)));
        } else if (LinkState == LinkState2.Secondary || LinkState == LinkState2.Primary) {
            if (PrimaryKeypad != null) {
                keypads.Add(PrimaryKeypad);
                keypads.UnionWith(Parent.Keypads.Where(k => k.IsActive && k.LinkState == LinkState2.Secondary && ReferenceEquals(k.PrimaryKeypad, PrimaryKeypad)));
            }
        }
        keypads.UnionWith(GetAncestorKeypads());
        return keypads.SelectMany(k => k.Buttons).Where(b => b.Trigger != null).Select(b => b.Trigger);
    }

    /// <summary>
    /// Returns every keypad in the same master tree except this one: the depth-0 root, its
    /// descendants and its link cluster. A non-root keypad finds its root among its ancestors. When
    /// no ancestor has depth 0, the result is empty.
    /// </summary>
    public IEnumerable<Keypad> GetLinkedKeypads() {
        ISet<Keypad> keypads = new HashSet<Keypad>();
        if (GetDepth() == 0) {
            keypads.UnionWith(GetDescendantKeypads());
            keypads.UnionWith(GetChildKeypads());
        } else {
            Keypad root = GetAncestorKeypads().Where(k => k.GetDepth() == 0).FirstOrDefault();
            if (root != null) {
                keypads.Add(root);
                keypads.UnionWith(root.GetDescendantKeypads());
                keypads.UnionWith(root.GetChildKeypads());
            }
        }
        keypads.Remove(this);
        return keypads;
    }

    /// <summary>
    /// Narrower than GetLinkedKeypads. A root returns only its link cluster. Other keypads return
    /// their cluster, their ancestors and each ancestor's cluster, but no descendants.
    /// </summary>
    public IEnumerable<Keypad> GetRelatedKeypads() {
        ISet<Keypad> keypads = new HashSet<Keypad>();
        if (GetDepth() == 0) {
            keypads.UnionWith(GetChildKeypads());
        } else {
            keypads.UnionWith(GetChildKeypads());
            IEnumerable<Keypad> ancestors = GetAncestorKeypads();
            keypads.UnionWith(ancestors);
            foreach (Keypad ancestor in ancestors) {
                keypads.UnionWith(ancestor.GetChildKeypads());
            }
        }
        keypads.Remove(this);
        return keypads;
    }

    /// <summary>
    /// Returns the link cluster around this keypad, or an empty set for Standalone. Because
    /// &amp;&amp; binds tighter than ||, the test has two alternatives. A Master takes every active
    /// Primary or Secondary keypad whose primary is this one. A Primary or Secondary takes its
    /// primary and every keypad sharing that primary. Both alternatives dereference PrimaryKeypad
    /// without a check.
    /// </summary>
    public IEnumerable<Keypad> GetChildKeypads() {
        ISet<Keypad> keypads = new HashSet<Keypad>();
        if (LinkState != LinkState2.Standalone) {
            foreach (Keypad keypad in Parent.Keypads.Where(k => k.IsActive && !k.Equals(this))) {
                if (LinkState == LinkState2.Master && ((keypad.LinkState == LinkState2.Primary || keypad.LinkState == LinkState2.Secondary) && keypad.PrimaryKeypad.Equals(this))
                    || (LinkState == LinkState2.Primary || LinkState == LinkState2.Secondary) && (PrimaryKeypad.Equals(keypad) || PrimaryKeypad.Equals(keypad.PrimaryKeypad))) {
                    keypads.Add(keypad);
                }
            }
        }
        return keypads;
    }

    /// <summary>
    /// Tests each button's Definition curve, not its Curve property. The test is the same as in
    /// HasLockButton.
    /// </summary>
    public bool HasSpecialButton() {
        foreach (KeypadButton button in Buttons) {
            if (button.Definition.Curve == CurveType.Lock) {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Walks up the master tree. A keypad's own MasterKeypad comes first; otherwise a keypad with a
    /// primary follows its primary's master. Example: A is master of B and B is master of C, so C
    /// yields B and A. The recursion ends only where the chain ends, so master links must not form
    /// a cycle.
    /// </summary>
    public IEnumerable<Keypad> GetAncestorKeypads() {
        ISet<Keypad> keypads = new HashSet<Keypad>();
        if (MasterKeypad != null) {
            keypads.Add(MasterKeypad);
            keypads.UnionWith(MasterKeypad.GetAncestorKeypads());
        } else if (PrimaryKeypad != null && PrimaryKeypad.MasterKeypad != null) {
            keypads.Add(PrimaryKeypad.MasterKeypad);
            keypads.UnionWith(PrimaryKeypad.MasterKeypad.GetAncestorKeypads());
        }
        return keypads;
    }

    /// <summary>
    /// Walks down the master tree. A child is any active keypad whose master is this keypad or this
    /// keypad's primary. Each child adds the active keypads that name it as primary, then its own
    /// descendants. Without the MasterKeypad != null test, a keypad with no primary would match
    /// every keypad without a master, because ReferenceEquals(null, null) is true.
    /// </summary>
    public IEnumerable<Keypad> GetDescendantKeypads() {
        ISet<Keypad> keypads = new HashSet<Keypad>();
        if (Parent != null) {
            foreach (Keypad child in Parent.Keypads.Where(k => k.IsActive && !ReferenceEquals(k, this) && k.MasterKeypad != null && (ReferenceEquals(k.MasterKeypad, this) || ReferenceEquals(k.MasterKeypad, PrimaryKeypad)))) {
                keypads.Add(child);
                keypads.UnionWith(Parent.Keypads.Where(k => k.IsActive && ReferenceEquals(k.PrimaryKeypad, child)));
                keypads.UnionWith(child.GetDescendantKeypads());
            }
        }
        return keypads;
    }

    /// <summary>
    /// The Primary-only form of GetChildKeypads. A Master returns its active Primary keypads, a
    /// Primary returns its primary and the other Primary keypads sharing it, and a Secondary
    /// returns nothing. As there, &amp;&amp; groups before ||.
    /// </summary>
    public IEnumerable<Keypad> GetSubordinateKeypads() {
        ISet<Keypad> keypads = new HashSet<Keypad>();
        if (LinkState != LinkState2.Standalone) {
            foreach (Keypad keypad in Parent.Keypads.Where(k => k.IsActive && !k.Equals(this))) {
                if (LinkState == LinkState2.Master && keypad.LinkState == LinkState2.Primary && keypad.PrimaryKeypad.Equals(this)
                    || (LinkState == LinkState2.Primary && PrimaryKeypad.Equals(keypad)
                        || LinkState == LinkState2.Primary && PrimaryKeypad.Equals(keypad.PrimaryKeypad) && keypad.LinkState == LinkState2.Primary)) {
                    keypads.Add(keypad);
                }
            }
        }
        return keypads;
    }

    /// <summary>
    /// The Secondary-only counterpart of GetSubordinateKeypads. A Master returns its active
    /// Secondary keypads, a Secondary returns its primary and the Secondary keypads sharing it, and
    /// a Primary returns nothing.
    /// </summary>
    public IEnumerable<Keypad> GetPeerKeypads() {
        ISet<Keypad> keypads = new HashSet<Keypad>();
        if (LinkState != LinkState2.Standalone) {
            foreach (Keypad keypad in Parent.Keypads.Where(k => k.IsActive && !k.Equals(this))) {
                if (LinkState == LinkState2.Master && keypad.LinkState == LinkState2.Secondary && keypad.PrimaryKeypad.Equals(this)
                    || (LinkState == LinkState2.Secondary && PrimaryKeypad.Equals(keypad)
                        || LinkState == LinkState2.Secondary && PrimaryKeypad.Equals(keypad.PrimaryKeypad) && keypad.LinkState == LinkState2.Secondary)) {
                    keypads.Add(keypad);
                }
            }
        }
        return keypads;
    }

    /// <summary>
    /// Counts master links up to the root, choosing masters by the same rule as GetAncestorKeypads.
    /// If A is master of B and B is master of C, A has depth 0, B has 1 and C has 2.
    /// </summary>
    public int GetDepth() {
        if (MasterKeypad == null) {
            if (PrimaryKeypad == null || PrimaryKeypad.MasterKeypad == null) {
                return 0;
            }
        }
        Keypad master = MasterKeypad != null ? MasterKeypad : PrimaryKeypad.MasterKeypad;
        return master.GetDepth() + 1;
    }

    /// <summary>
    /// Finds the keypad one level up that this keypad follows; a keypad's own master is the answer.
    /// A Secondary keypad without one is matched by position. Its rank by Name among its primary's
    /// active Secondary keypads selects the Secondary keypad with the same rank under the primary's
    /// master. Example: secondaries K1, K2, K3 and master-level M1, M2, so K2 maps to M2 and K3 to
    /// null. All other cases return null.
    /// </summary>
    public Keypad GetNextSibling() {
        Keypad next = null;
        if (MasterKeypad != null) {
            next = MasterKeypad;
        } else if (LinkState == LinkState2.Secondary && PrimaryKeypad != null && PrimaryKeypad.MasterKeypad != null) {
            List<Keypad> siblings = Parent.Keypads.Where(k => k.IsActive && ReferenceEquals(k.PrimaryKeypad, PrimaryKeypad) && k.LinkState == LinkState2.Secondary).OrderBy(k => k.Name).ToList();
            int position = siblings.IndexOf(this);
            List<Keypad> masterSiblings = Parent.Keypads.Where(k => k.IsActive && ReferenceEquals(k.PrimaryKeypad, PrimaryKeypad.MasterKeypad) && k.LinkState == LinkState2.Secondary).OrderBy(k => k.Name).ToList();
            if (position < masterSiblings.Count()) {
                next = masterSiblings.ElementAt(position);
            }
        }
        return next;
    }

    /// <summary>
    /// Applies the GetSubordinateKeypads test to a single keypad, without the IsActive filter.
    /// </summary>
    public bool IsLinkedAbove(Keypad keypad) {
        if (LinkState == LinkState2.Master && keypad.LinkState == LinkState2.Primary && keypad.PrimaryKeypad.Equals(this)
            || (LinkState == LinkState2.Primary && PrimaryKeypad.Equals(keypad)
                || LinkState == LinkState2.Primary && keypad.LinkState == LinkState2.Primary && PrimaryKeypad.Equals(keypad.PrimaryKeypad))) {
            return true;
        }
        return false;
    }

    /// <summary>
    /// A wider form of the GetPeerKeypads test. It also matches a Secondary with any Primary or
    /// Secondary sharing its primary, and a Primary with any Secondary sharing its primary.
    /// </summary>
    public bool IsLinkedTo(Keypad keypad) {
        if (LinkState == LinkState2.Master && keypad.LinkState == LinkState2.Secondary && keypad.PrimaryKeypad.Equals(this)
            || (LinkState == LinkState2.Secondary && PrimaryKeypad.Equals(keypad)
                || (LinkState == LinkState2.Secondary && ((keypad.LinkState == LinkState2.Secondary || keypad.LinkState == LinkState2.Primary) && PrimaryKeypad.Equals(keypad.PrimaryKeypad))
                    || LinkState == LinkState2.Primary && keypad.LinkState == LinkState2.Secondary && PrimaryKeypad.Equals(keypad.PrimaryKeypad)))) {
            return true;
        }
        return false;
    }

    public bool HasAssignedFunction() {
        return Buttons.Where(b => b.Curve == CurveType.Level).Any();
    }

    /// <summary>
    /// True when a button's trigger has the Extended content type. Buttons without a trigger are
    /// skipped.
    /// </summary>
    public bool HasSpecialFunctionButton() {
        foreach (KeypadButton button in Buttons) {
            if (button.Trigger != null && button.Trigger.ContentType == KeypadTrigger.TriggerContentType.Extended) {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Primary and Secondary keypads return their primary. A Master returns the first keypad in
    /// Parent.Keypads that names it as primary, which may be inactive because this loop does not
    /// filter on IsActive. Standalone returns null.
    /// </summary>
    public Keypad GetParentKeypad()
    {
        IEnumerable<Keypad> keypads = Parent.Keypads;
        Keypad parentKeypad = null;
        switch (LinkState)
        {
            case LinkState2.Primary:
            case LinkState2.Secondary:
                parentKeypad = PrimaryKeypad;
                break;
            case LinkState2.Master:
                foreach (Keypad keypad in keypads)
                {
                    if (ReferenceEquals(keypad.PrimaryKeypad, this))
                    {
                        parentKeypad = keypad;
                        break;
                    }
                }
                break;
            case LinkState2.Standalone:
            default:
                break;
        }
        return parentKeypad;
    }

    /// <summary>
    /// X2Config2 keypads return AllowPowerdown. Any other type can power down unless a button's
    /// Definition curve is Lock.
    /// </summary>
    public bool CanPowerDown() {
        if (KeypadType == KeypadType.X2Config2) {
            return AllowPowerdown;
        }
        foreach (KeypadButton button in Buttons) {
            if (button.Definition.Curve == CurveType.Lock) {
                return false;
            }
        }
        return true;
    }

    public void ClearHook() {
    }

    /// <summary>
    /// The virtual check comes first, so a keypad that is both virtual and X2 gets the virtual
    /// prefix, the same one GetUniqueName uses.
    /// </summary>
    public override string GetTypePrefix() {
        if (IsVirtual) {
            return StringTable.Get(16083);
        }
        if (IsX2) {
            return StringTable.Get(16002);
        }
        return StringTable.Get(16056);
    }

    public Version GetProtocolVersion() {
        int iMajor, iMinor, iBuildNum;
        try {
            iMajor = int.Parse(Label.Split('.')[0]);
            iMinor = int.Parse(Label.Split('.')[1]);
            iBuildNum = int.Parse(Label.Split('.')[2].Split('+')[0]);
        } catch (System.Exception) {
            return new Version(0, 0, 0);
        }
        return new Version(iMajor, iMinor, iBuildNum);
    }

    protected override string GetDefaultNamePrefix() {
        return StringTable.Get(16054);
    }

    /// <summary>
    /// Gives the keypad a new Id and moves each reference found by the old Id: its buttons, its
    /// linked dimmer, and other keypads' primary and master ids. These rewrites must come before Id
    /// changes, because Buttons, LinkRecord and the filters below match on the current Id. The
    /// creation and update times are also reset.
    /// </summary>
    public override void Reset()
    {
        Guid guid = GuidFactory.NewGuid();
        // Copied to a list because Buttons filters on KeypadId, which this loop rewrites.
        foreach (KeypadButton button in Buttons.ToList())
        {
            button.KeypadId = guid;
        }

        if (LinkRecord != null)
        {
            LinkRecord.DeviceId = guid;
        }

        if (Parent != null){
            foreach (Keypad keypad in Parent.Keypads.Where((k) => k.PrimaryKeypadId == Id))
            {
                keypad.PrimaryKeypadId = guid;
            }
            foreach (Keypad keypad in Parent.Keypads.Where((k) => k.MasterKeypadId == Id))
            {
                keypad.MasterKeypadId = guid;
            }
        }

        Id = guid;
        createdAt = SystemClock.Now;
        updatedAt = SystemClock.Now;
    }

    /// <summary>
    /// Copies only Scene buttons, paired by the same Index and curve. A source button with no match
    /// on this keypad is skipped, and no button is created.
    /// </summary>
    public void CopyButtonsFrom(Keypad keypad) {
        foreach (KeypadButton source in keypad.Buttons) {
            if (source.Curve == CurveType.Scene) {
                KeypadButton button = Buttons.FirstOrDefault(b => b.Index == source.Index && b.Curve == source.Curve);
                if (button != null) {
                    button.CopyFrom(source);
                }
            }
        }
    }

    /// <summary>
    /// Each descendant copies from the keypad its own GetNextSibling returns, not necessarily this
    /// one, and force is passed through.
    /// </summary>
    public void PropagateNames(bool force = false) {
        foreach (Keypad keypad in GetDescendantKeypads()) {
            keypad.SyncNamesFromParent(force);
        }
    }

    /// <summary>
    /// True when a button has a trigger and is not marked inherited.
    /// </summary>
    public bool HasFunctionButtons() {
        return Buttons.Where(b => b.Trigger != null && !b.IsInherited).Any();
    }

    /// <summary>
    /// Copies scene button names and triggers from the keypad that GetNextSibling returns, matching
    /// buttons by Index and the Scene curve and skipping source buttons without a trigger. An
    /// existing trigger is replaced only when force is set, when the button has none, or when the
    /// trigger is not Extended and has no Options. A Master then repeats this for each of its
    /// active Secondary keypads.
    /// </summary>
    public void SyncNamesFromParent(bool force = false) {
        Keypad next = GetNextSibling();
        if (next != null) {
            foreach (KeypadButton source in next.Buttons) {
                if (source.Curve == CurveType.Scene && source.Trigger != null) {
                    KeypadButton button = Buttons.FirstOrDefault(b => b.Index == source.Index && b.Curve == source.Curve);
                    if (button != null) {
                        if (force || button.Trigger == null || button.Trigger.ContentType != KeypadTrigger.TriggerContentType.Extended && button.Trigger.Options == null) {
                            button.Name = source.Name;
                            button.Trigger = source.Trigger;
                        } else if (ReferenceEquals(button.Trigger, source.Trigger) && button.Name != source.Name) {
                            button.Name = source.Name;
                        }
                    }
                }
            }
        }
        if (LinkState == LinkState2.Master) {
            foreach (Keypad secondary in Parent.Keypads.Where(k => k.IsActive && k.LinkState == LinkState2.Secondary && ReferenceEquals(k.PrimaryKeypad, this))) {
                secondary.SyncNamesFromParent(force);
            }
        }
    }

    /// <summary>
    /// Climbs the master chain by the same rule as GetAncestorKeypads. It matches when a master is
    /// the given keypad or that keypad's primary, and it returns false when the chain ends.
    /// </summary>
    public virtual bool IsDescendantOf(Keypad keypad) {
        Keypad master = null;
        if (MasterKeypad != null) {
            master = MasterKeypad;
        } else if (PrimaryKeypad != null) {
            master = PrimaryKeypad.MasterKeypad;
        }
        if (master == null) {
            return false;
        }
        if (ReferenceEquals(master, keypad) || ReferenceEquals(master, keypad.PrimaryKeypad)) {
            return true;
        }
        return master.IsDescendantOf(keypad);
    }

    /// <summary>
    /// Removes this keypad from the master tree and from its link cluster. Descendants, the next
    /// sibling and the key functions are read before ClearLinks, because each depends on the links
    /// it clears. Triggers inherited from the next sibling are removed from this keypad and its
    /// cluster, and this keypad's triggers are removed from its descendants.
    /// </summary>
    public void DetachFromTree() {
        IEnumerable<Keypad> descendants = GetDescendantKeypads();
        Keypad next = GetNextSibling();
        // ownFunctions is lazy: the keypad set is fixed here, but triggers are read only in the
        // descendant loop, after the inherited ones have been removed.
        IEnumerable<KeypadTrigger> ownFunctions = GetKeyFunctions();
        if (next != null) {
            IEnumerable<KeypadTrigger> inherited = next.GetKeyFunctions();
            RemoveFunctions(inherited);
            foreach (Keypad child in GetChildKeypads()) {
                child.RemoveFunctions(inherited);
            }
        }
        foreach (Keypad descendant in descendants) {
            descendant.RemoveFunctions(ownFunctions);
        }
        ClearLinks();
    }

    /// <summary>
    /// Clears master links in both directions first. A Master then dissolves its whole cluster,
    /// itself included, by emptying PrimaryKeypadId and setting Standalone. A Primary or Secondary
    /// leaves its cluster, and its primary also goes Standalone when no other keypad names that
    /// primary.
    /// </summary>
    private void ClearLinks() {
        MasterKeypad = null;
        foreach (Keypad child in Parent.Keypads.Where(k => k.IsActive && ReferenceEquals(k.MasterKeypad, this))) {
            child.MasterKeypad = null;
        }
        if (LinkState == LinkState2.Master) {
            foreach (Keypad keypad in Parent.Keypads.Where(k => k.IsActive)) {
                if (keypad.Equals(this) || keypad.PrimaryKeypad != null && keypad.PrimaryKeypad.Equals(this)) {
                    keypad.PrimaryKeypadId = Guid.Empty;
                    keypad.LinkState = LinkState2.Standalone;
                }
            }
        } else if (LinkState != LinkState2.Standalone) {
            bool hasOtherLinks = false;
            if (PrimaryKeypad != null) {
                foreach (Keypad keypad in Parent.Keypads.Where(k => k.IsActive)) {
                    // One other keypad that shares the primary is enough to keep the primary
                    // linked, so the search stops at the first one.
                    if (keypad.PrimaryKeypad != null && keypad.PrimaryKeypad.Equals(PrimaryKeypad) && !keypad.Equals(this)) {
                        hasOtherLinks = true;
                        break;
                    }
                }
                if (!hasOtherLinks) {
                    PrimaryKeypad.LinkState = LinkState2.Standalone;
                }
            }
            PrimaryKeypadId = Guid.Empty;
            LinkState = LinkState2.Standalone;
        }
    }

    /// <summary>
    /// Clears each button trigger that appears in triggers. Contains enumerates triggers again for
    /// each button, so a lazy sequence reflects removals made earlier in the loop.
    /// </summary>
    public void RemoveFunctions(IEnumerable<KeypadTrigger> triggers) {
        foreach (KeypadButton button in Buttons.Where(b => b.Trigger != null)) {
            if (triggers.Contains(button.Trigger)) {
                button.Trigger = null;
            }
        }
    }

    /// <summary>
    /// Maps a faceplate type to a KeypadType and returns it without assigning KeypadType. Unmatched
    /// values give Unknown.
    /// </summary>
    public KeypadType MapProtocolType(DeviceFamilies.FaceplateType faceplateType) {
        switch (faceplateType) {
            case DeviceFamilies.FaceplateType.SceneLock:
                return KeypadType.SceneLock;
            case DeviceFamilies.FaceplateType.Standard:
                return KeypadType.Standard;
            case DeviceFamilies.FaceplateType.SceneLockPowerdown:
                return KeypadType.SceneLockPowerdown;
            default:
                return KeypadType.Unknown;
        }
    }

    /// <summary>
    /// Maps Config1 to Config7 onto X2Config1 to X2Config7, and anything else onto Unknown. The
    /// result is returned, not assigned.
    /// </summary>
    public KeypadType MapButtonConfiguration(DeviceFamilies.TX2FaceplateButtonConfiguration configuration) {
        switch (configuration) {
            case DeviceFamilies.TX2FaceplateButtonConfiguration.Config1:
                return KeypadType.X2Config1;
            case DeviceFamilies.TX2FaceplateButtonConfiguration.Config2:
                return KeypadType.X2Config2;
            case DeviceFamilies.TX2FaceplateButtonConfiguration.Config3:
                return KeypadType.X2Config3;
            case DeviceFamilies.TX2FaceplateButtonConfiguration.Config4:
                return KeypadType.X2Config4;
            case DeviceFamilies.TX2FaceplateButtonConfiguration.Config5:
                return KeypadType.X2Config5;
            case DeviceFamilies.TX2FaceplateButtonConfiguration.Config6:
                return KeypadType.X2Config6;
            case DeviceFamilies.TX2FaceplateButtonConfiguration.Config7:
                return KeypadType.X2Config7;
            default:
                return KeypadType.Unknown;
        }
    }

    /// <summary>
    /// True when a time trigger entry has building code enabled, no keypad assigned, and an active
    /// output in this keypad's effective group. It needs Parent and a non-null EffectiveGroup.
    /// </summary>
    public bool HasFreeAlarmSlot() {
        foreach (TimeTriggerEntry entry in Parent.TimeTriggerEntries) {
            if (entry.BuildingCodeEnabled && entry.BuildingCodeKeypad == null && EffectiveGroup.HasActiveOutput(entry)) {
                return true;
            }
        }
        return false;
    }

    public bool HasLockButton() {
        foreach (KeypadButton button in Buttons) {
            if (button.Definition.Curve == CurveType.Lock) {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Sets flags and button curves by Index for the current KeypadType. ConfigureButton has no
    /// null check, so every index a layout names must exist. For example, Standard needs indexes 0
    /// to 11: scenes at 0 to 4, ramps at 5 and 11, and levels at 6 to 10. Every branch leaves
    /// AllowLock and AllPower false.
    /// </summary>
    public void ApplyKeypadTypeDefaults() {
        switch (KeypadType) {
            case KeypadType.Virtual:
                // Every button except the last becomes a scene button, and the last becomes an
                // upward ramp. With six buttons, limit is 5, so indexes 0 to 4 are scenes and
                // index 5 is the ramp. Indexes are assumed to run from 0 to Count - 1.
                SetFlags(true, true, false, false);
                int limit = Buttons.Count() - 1;
                foreach (KeypadButton button in Buttons.Where(b => b.Index < limit)) {
                    ConfigureButton(button, CurveType.Scene, 65535, false);
                }
                ConfigureButton(Buttons.Where(b => b.Index == Buttons.Count() - 1).FirstOrDefault(), CurveType.Ramp, 6553, false);
                return;
            case KeypadType.Standard:
                SetFlags(true, true, false, false);
                SetSceneButtons(new HashSet<ushort> { 0, 1, 2, 3, 4 });
                SetRampButtons(5, 11);
                SetLevelButtons(6);
                return;
            case KeypadType.SceneLock:
                // SceneLock and SceneLockPowerdown share a layout and differ only in
                // AllowPowerdown.
                SetFlags(false, true, false, false);
                SetSceneButtons(new HashSet<ushort> { 0, 1, 2, 3 });
                SetLockButtons(new HashSet<ushort> { 4 });
                SetRampButtons(5, 11);
                SetLevelButtons(6);
                return;
            case KeypadType.SceneLockPowerdown:
                SetFlags(true, true, false, false);
                SetSceneButtons(new HashSet<ushort> { 0, 1, 2, 3 });
                SetLockButtons(new HashSet<ushort> { 4 });
                SetRampButtons(5, 11);
                SetLevelButtons(6);
                return;
            // Needs indexes 0 to 6: scenes at 0 to 4, the up ramp at 6 and the down ramp at 5.
            case KeypadType.X2Config1:
                SetFlags(true, true, false, false);
                SetSceneButtons(new HashSet<ushort> { 0, 1, 2, 3, 4 });
                SetRampButtons(6, 5);
                return;
            // Needs indexes 0 to 10: a toggle at 0, ramps at 1 and 10, and presets at 2 to 9.
            // AllowPowerdown is set false here, and CanPowerDown returns that flag for this type.
            case KeypadType.X2Config2:
                SetFlags(false, true, false, false);
                SetToggleButtons(new HashSet<ushort> { 0 });
                SetRampButtons(1, 10);
                SetPresetButtons(2);
                return;
            case KeypadType.X2Config3:
                SetFlags(true, true, false, false);
                SetSceneButtons(new HashSet<ushort> { 0, 1, 2 });
                SetRampButtons(4, 3);
                return;
            // X2Config4, X2Config5 and X2Config6 get identical layouts.
            case KeypadType.X2Config4:
                SetFlags(true, true, false, false);
                SetSceneButtons(new HashSet<ushort> { 0, 1, 2, 3 });
                SetRampButtons(5, 4);
                return;
            case KeypadType.X2Config5:
                SetFlags(true, true, false, false);
                SetSceneButtons(new HashSet<ushort> { 0, 1, 2, 3 });
                SetRampButtons(5, 4);
                return;
            case KeypadType.X2Config6:
                SetFlags(true, true, false, false);
                SetSceneButtons(new HashSet<ushort> { 0, 1, 2, 3 });
                SetRampButtons(5, 4);
                return;
            // Sets only an upward ramp at index 3, with no downward ramp.
            case KeypadType.X2Config7:
                SetFlags(true, true, false, false);
                SetSceneButtons(new HashSet<ushort> { 0, 1, 2 });
                ConfigureButton(Buttons.Where(b => b.Index == 3).FirstOrDefault(), CurveType.Ramp, 6553, false);
                return;
            case KeypadType.Unknown:
            default:
                // Writing Standard here means later calls take the Standard branch directly.
                KeypadType = KeypadType.Standard;
                SetFlags(true, true, false, false);
                SetSceneButtons(new HashSet<ushort> { 0, 1, 2, 3, 4 });
                SetRampButtons(5, 11);
                SetLevelButtons(6);
                return;
        }
    }

    /// <summary>
    /// Every call site passes the parameters in this order: allowPowerdown, useTriggerBrightness,
    /// allowLock, allPower.
    /// </summary>
    private void SetFlags(bool allowPowerdown, bool useTriggerBrightness, bool allowLock, bool allPower) {
        AllowPowerdown = allowPowerdown;
        UseTriggerBrightness = useTriggerBrightness;
        AllowLock = allowLock;
        AllPower = allPower;
    }

    private void SetSceneButtons(HashSet<ushort> indexes) {
        foreach (ushort index in indexes) {
            ConfigureButton(Buttons.Where(b => b.Index == index).FirstOrDefault(), CurveType.Scene, 65535, false);
        }
    }

    private void SetToggleButtons(HashSet<ushort> indexes) {
        foreach (ushort index in indexes) {
            ConfigureButton(Buttons.Where(b => b.Index == index).FirstOrDefault(), CurveType.Toggle, 65535, false);
        }
    }

    private void SetLockButtons(HashSet<ushort> indexes) {
        foreach (ushort index in indexes) {
            ConfigureButton(Buttons.Where(b => b.Index == index).FirstOrDefault(), CurveType.Lock, 65535, false);
        }
    }

    /// <summary>
    /// Both buttons use the Ramp curve, and the sign of the level tells them apart: positive for
    /// upIndex, negative for downIndex.
    /// </summary>
    private void SetRampButtons(ushort upIndex, ushort downIndex) {
        ConfigureButton(Buttons.Where(b => b.Index == upIndex).FirstOrDefault(), CurveType.Ramp, 6553, false);
        ConfigureButton(Buttons.Where(b => b.Index == downIndex).FirstOrDefault(), CurveType.Ramp, -6553, false);
    }

    /// <summary>
    /// Five consecutive indexes from start become Level buttons with descending levels. A start of
    /// 6 covers indexes 6 to 10.
    /// </summary>
    private void SetLevelButtons(ushort start) {
        ConfigureButton(Buttons.Where(b => b.Index == start).FirstOrDefault(), CurveType.Level, 65535, false);
        ConfigureButton(Buttons.Where(b => b.Index == start + 1).FirstOrDefault(), CurveType.Level, 49151, false);
        ConfigureButton(Buttons.Where(b => b.Index == start + 2).FirstOrDefault(), CurveType.Level, 32767, false);
        ConfigureButton(Buttons.Where(b => b.Index == start + 3).FirstOrDefault(), CurveType.Level, 16383, false);
        ConfigureButton(Buttons.Where(b => b.Index == start + 4).FirstOrDefault(), CurveType.Level, 3276, false);
    }

    /// <summary>
    /// Eight consecutive indexes from start become Preset buttons with descending levels. A start
    /// of 2 covers indexes 2 to 9.
    /// </summary>
    private void SetPresetButtons(ushort start) {
        ConfigureButton(Buttons.Where(b => b.Index == start).FirstOrDefault(), CurveType.Preset, 65535, false);
        ConfigureButton(Buttons.Where(b => b.Index == start + 1).FirstOrDefault(), CurveType.Preset, 58982, false);
        ConfigureButton(Buttons.Where(b => b.Index == start + 2).FirstOrDefault(), CurveType.Preset, 52428, false);
        ConfigureButton(Buttons.Where(b => b.Index == start + 3).FirstOrDefault(), CurveType.Preset, 45875, false);
        ConfigureButton(Buttons.Where(b => b.Index == start + 4).FirstOrDefault(), CurveType.Preset, 39321, false);
        ConfigureButton(Buttons.Where(b => b.Index == start + 5).FirstOrDefault(), CurveType.Preset, 26214, false);
        ConfigureButton(Buttons.Where(b => b.Index == start + 6).FirstOrDefault(), CurveType.Preset, 13107, false);
        ConfigureButton(Buttons.Where(b => b.Index == start + 7).FirstOrDefault(), CurveType.Preset, 3276, false);
    }

    /// <summary>
    /// All callers pass latching false. A null button makes this method throw
    /// NullReferenceException.
    /// </summary>
    private void ConfigureButton(KeypadButton button, CurveType curve, int level, bool latching) {
        button.Curve = curve;
        button.Level = level;
        button.Latching = latching;
    }

    /// <summary>
    /// Releases everything that refers to this keypad before base.Reset2 runs. That covers its
    /// master group, its linked dimmer and lights, building code and analog output references,
    /// button groups, links from other keypads, and its triggers in descendants.
    /// </summary>
    public override void Reset2() {
        MasterGroup group = Group;
        Group = null;
        // The keypad group is removed from Parent only when no triggers are linked to it;
        // otherwise it is only detached from this keypad.
        if (group != null && !group.LinkedTriggers.Any()) {
            Parent.RemoveChild<MasterGroup>(group);
        }
        if (LinkRecord != null) {
            // The lights are copied to a list first, so the loop stays valid if RemoveFromLocation
            // changes the collection.
            foreach (LightState light in LinkRecord.Lights.ToList()) {
                light.RemoveFromLocation();
            }
            LinkRecord.Delete();
        }
        foreach (TimeTriggerEntry entry in Parent.TimeTriggerEntries.Where(t => t.BuildingCodeKeypad != null && t.BuildingCodeKeypad.Equals(this))) {
            entry.BuildingCodeKeypad = null;
        }
        foreach (AnalogOutputDevice output in Parent.AnalogIoConfigurations.Where(o => o.LinkedKeypad != null && o.LinkedKeypad.Equals(this))) {
            output.LinkedKeypad = null;
        }
        foreach (KeypadButton button in Buttons) {
            if (button.Group != null) {
                Parent.RemoveChild<MasterGroup>(button.Group);
            }
        }
        // Only LinkState changes for keypads linked to this one; their PrimaryKeypadId stays as it
        // is.
        foreach (Keypad keypad in Parent.Keypads) {
            if (keypad.LinkState == LinkState2.Primary || keypad.LinkState == LinkState2.Secondary) {
                if (keypad.PrimaryKeypad.Equals(this)) {
                    keypad.LinkState = LinkState2.Standalone;
                }
            }
        }
        if (PrimaryKeypad != null) {
            Keypad primary = PrimaryKeypad;
            // The count is taken while this keypad is still in its primary's cluster. A count of 1
            // means this keypad is the primary's only child or descendant, so the primary goes
            // Standalone.
            int linkCount = primary.GetChildKeypads().Count() + primary.GetDescendantKeypads().Count();
            if (linkCount == 1) {
                PrimaryKeypad.LinkState = LinkState2.Standalone;
            }
        }
        // The descendants are copied to an array first, because clearing MasterKeypad in the loop
        // changes what GetDescendantKeypads returns. Only descendants whose master is this keypad
        // lose that link.
        foreach (Keypad descendant in GetDescendantKeypads().ToArray()) {
            descendant.RemoveFunctions(Buttons.Where(b => b.Trigger != null).Select(b => b.Trigger));
            if (ReferenceEquals(descendant.MasterKeypad, this)) {
                descendant.MasterKeypad = null;
            }
        }
        base.Reset2();
    }
    #endregion
}
