using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Oblania.Data.Services.Helpers;
using Oblania.Utils;

using eBeastButtonType = Oblania.Data.Entities.EnumKeypadButtonType;
namespace Oblania.Data.Entities
{
    using Version = System.Version;

    /// <summary>
    /// Represents an X1-style keypad device in the system
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class Keypad : Device, ILocatable, IImxDevice
    {
        /// <summary>
        /// The version of Unified that this Oblania.Data supports.
        /// </summary>
        private const string UnifiedVersion = "1.1.0+0";

        #region Keypad type constants

	    /// <summary>
        /// Unique identifier fragment for the <see cref="GetIdentifier"/> methods
        /// </summary>
        public const string Identifier = "Keypad";

        /// <summary>
        /// Keypad faceplate type
        /// </summary>
        [JsonProperty("keypad_type", NullValueHandling = NullValueHandling.Ignore)]
        public eBeastKeyPadtype FaceplateType { get; set; }

        /// <summary>
        /// Unified Firmware version
        /// </summary>
        [JsonProperty("imx_version")]
        public virtual string ImxVersion { get; set; }

        /// <summary>
        /// The x1 keypad controller HW version.
        /// </summary>
        [JsonProperty("controller_hw_version", NullValueHandling = NullValueHandling.Ignore)]
        public virtual string ControllerHwVersion { get; set; }

        /// <summary>
        /// If used, limit keypad trigger maximum brightness to dimmer maximum brightness
        /// </summary>
        [JsonProperty("use_trigger_brightness", NullValueHandling = NullValueHandling.Ignore)]
        public virtual bool UseTriggerBrightness { get; set; }

        /// <summary>
        /// If allowed, Trigger A will exponentially decrease applicable masters and exhibit a breath effect
        /// </summary>
        [JsonProperty("allow_powerdown", NullValueHandling = NullValueHandling.Ignore)]
        public virtual bool AllowPowerdown { get; set; }

        /// <summary>
        /// Enables the entire keypad to be lockable
        /// </summary>
        [JsonProperty("allow_lock", NullValueHandling = NullValueHandling.Ignore)]
        public virtual bool AllowLock { get; set; }

        /// <summary>
        /// Specifies how a lockable x1 keypad should lock.
        /// </summary>
        [JsonProperty("lock_style", NullValueHandling = NullValueHandling.Ignore)]
        public KeypadLockStyle LockStyle { get; set; }

        /// <summary>
        /// Allows Trigger A to control all masters
        /// </summary>
        [JsonProperty("all_power", NullValueHandling = NullValueHandling.Ignore)]
        public virtual bool AllPower { get; set; }

        /// <summary>
        /// Specifies which keypad(s) a keypad is linked to
        /// </summary>
        [JsonProperty("link_state")]
        public virtual KeypadLinkState LinkState { get; set; }

        /// <summary>
        /// Represents whether or not the keypad is an X2 keypad
        /// </summary>
        [JsonProperty("is_x2")]
        public virtual bool IsX2 { get; set; }

        /// <summary>
        /// Represents color of X2 lamp.
        /// </summary>
        [JsonProperty("x2_color")]
        public virtual ushort X2Color { get; set; }

        /// <summary>
        /// Represents whether or not the keypad is a virtual keypad
        /// </summary>
        [JsonProperty("is_virtual")]
        public override bool IsVirtual { get; set; }

        /// <summary>
        /// Represents whether or not the keypad is controlled by a photosensor in the dimmer
        /// </summary>
        [JsonProperty("photosensor_controlled")]
        public virtual bool PhotosensorControlled { get; set; }
        #endregion

        #region Read-only properties

        /// <summary>
        /// The number of buttons on the keypad
        /// </summary>
        [JsonIgnore]
        public int NumberOfSceneAndPowerButtons
        {
            get
            {
                // Counts only Scene and Power buttons. Steps, sliders and lock buttons are
                // excluded.
                return Buttons.Where(button => button.ButtonType == eBeastButtonType.Scene || button.ButtonType == eBeastButtonType.Power).Count();
            }
        }

        /// <summary>
        /// Is true if this device has an IO interface (IR, Photosensor, OAC, etc.)
        /// </summary>
        [JsonIgnore]
        public override bool HasThirdPartyIO
        {
            get
            {
                return Dimmer != null;
            }
        }

        /// <summary>
        /// Is true if this device has an IMX CPU (X1 or X2)
        /// </summary>
        [JsonIgnore]
        public override bool HasCPU
        {
            get
            {
                // NOTE: isVirtual is strictly a Keypad property
                return !(IsX2 || IsVirtual);
            }
        }

        /// <summary>
        /// Returns whether or not this device is an X2
        /// </summary>
        [JsonIgnore]
        public override bool DeviceIsX2
        {
            get
            {
                return  IsX2;
            }
        }

        /// <summary>
        /// The group that the keypad is organizationally within
        /// </summary>
        [JsonIgnore]
        public virtual Group OrganizationalGroup
        {
            get
            {
                Group group = null;
                if (Location != null)
                {
                    Grouping grouping = Location.Groupings.Where(g =>
                                g.MemberType == Identifier && g.MemberId == Id
                            ).FirstOrDefault();
                    if (grouping != null)
                        group = grouping.Group;
                }

                return group;
            }

            set
            {
                // Remove any existing groupings for this device
                foreach (Grouping item in Location.Groupings.Where(g =>
                                g.MemberType == Identifier && g.MemberId == Id
                            ).ToArray<Grouping>())
                {
                    item.Delete();
                }

                // Create a new grouping with the device inside
                if (value != null)
                {
                    // The Grouping constructor registers the link itself, so the new instance is
                    // deliberately not stored.
                    new Grouping(
                        value,
                        this
                    );
                    // The keypad master group and every button master group are re-targeted to
                    // exactly the new organizational group.
                    MasterGroup.ClearTargets();
                    MasterGroup.AddTarget(value);

                    // Update the buttons within the keypad that have master groups, as they need to be in the same group as the keypad.
                    foreach (KeypadButton keypadButton in Buttons.Where(kb => kb.MasterGroup != null))
                    {
                        keypadButton.MasterGroup.ClearTargets();
                        keypadButton.MasterGroup.AddTarget(value);
                    }
                }
            }
        }

        /// <summary>
        /// Includes the keypad master group plus the group targeted by
        /// any keypad buttons that are currently set to "control a group"
        /// </summary>
        [JsonIgnore]
        public override ISet<MasterGroup> AllMasterGroups
        {
            get
            {
                HashSet<MasterGroup> masterGroups = new HashSet<MasterGroup>();
                if (MasterGroup != null)
                    masterGroups.Add(MasterGroup);

                if (Dimmer != null)
                {
                    masterGroups.UnionWith(Dimmer.MasterGroups);
                }

                masterGroups.UnionWith(
                    Buttons.Where(b => b.MasterGroup != null).Select(
                        button => button.MasterGroup
                    )
                );

                masterGroups.UnionWith(
                    GetDescendantKeypads().Select(
                        keypad => keypad.PublishedMasterGroup
                    )
                );

                masterGroups.UnionWith(
                    GetAncestorKeypads().Select(
                        keypad => keypad.PublishedMasterGroup
                    )
                );

                return masterGroups;
            }
        }

        /// <summary>
        /// Convenient method to get the associationed master group when just
        /// have a reference to this keypad
        /// </summary>
        [JsonIgnore]
        public virtual MasterGroup MasterGroup
        {
            get
            {
                if (Location == null)
                {
                    return null;
                }
                return Location.MasterGroups.Where(g => g.Id == MasterGroupID).FirstOrDefault();
            }

            // Null is stored as Guid.Empty, and the getter then returns null unless a master group
            // actually has that id.
            set
            {
                MasterGroupID = value != null ? value.Id : Guid.Empty;
            }
        }

        /// <summary>
        /// The identifier of the "MasterGroup" property
        /// </summary>
        [JsonProperty("master_group_id", NullValueHandling = NullValueHandling.Ignore)]
        public Guid MasterGroupID { get; set; }

        /// <summary>
        /// The primary keypad associated with THIS keypad
        /// </summary>
        [JsonIgnore]
        public virtual Keypad PrimaryKeypad
        {
            get
            {
                Keypad primaryKeypad = null;
                if (Location != null)
                {
                    Location.KeypadsById.TryGetValue(PrimaryKeypadId, out primaryKeypad);
                }

                return primaryKeypad;
            }
            set
            {
                PrimaryKeypadId = value != null ? value.Id : Guid.Empty;
            }
        }

        /// <summary>
        /// The identifier of the "PrimaryKeypad" property
        /// </summary>
        [JsonProperty("primary_keypad_id", NullValueHandling = NullValueHandling.Ignore)]
        public virtual Guid PrimaryKeypadId { get; set; }

        /// <summary>
        /// The master keypad associated with THIS keypad
        /// </summary>
        [JsonIgnore]
        public virtual Keypad MasterKeypad
        {
            get
            {
                Keypad masterKeypad = null;
                if (Location != null)
                {
                    Location.KeypadsById.TryGetValue(MasterKeypadId, out masterKeypad);
                }

                return masterKeypad;
            }
            set
            {
                MasterKeypadId = value != null ? value.Id : Guid.Empty;
            }
        }

        /// <summary>
        /// The identifier of the "MasterKeypad" property
        /// </summary>
        [JsonProperty("master_keypad_id", NullValueHandling = NullValueHandling.Ignore)]
        public virtual Guid MasterKeypadId { get; set; }

	    /// <summary>
	    /// Represents a temp collection for the old keypad api, a keypad can still have up to 5 deprecated scene buttons
	    /// Gets populated on keypad.GET
	    /// </summary>
	    [JsonIgnore]
		public virtual IEnumerable<KeypadButton> LegacyButtons { get; set; }

        /// <summary>
        /// The buttons on the keypad
        /// </summary>
        [JsonIgnore]
        public virtual IEnumerable<KeypadButton> Buttons
        {
            get
            {
                if (Location == null)
                {
                    return new HashSet<KeypadButton>();
                }
	            // Button ownership is held only on the button's KeypadId. The enumeration is lazy
	            // and reflects later changes.
	            return Location.KeypadButtons.Where(a => a.KeypadId == Id);
            }

            set
            {
                // Existing buttons are detached rather than deleted, and each given button is
                // attached by id.
                ClearButtons();
                foreach (KeypadButton btn in value)
                {
                    btn.KeypadId = Id;
                }
            }
        }

        /// <summary>
        /// The dimmer of the keypad
        /// </summary>
        [JsonIgnore]
        public virtual Dimmer Dimmer
        {
            get
            {
                if (Location == null)
                {
                    return null;
                }
                return Location.Dimmers.Where(d => d.DeviceId == Id).FirstOrDefault();
            }

            set
            {
                // Attaches the assigned dimmer to this keypad by setting its DeviceId.
                if (value != null)
                    value.DeviceId = this.Id;
            }
        }

        /// <summary>
        /// Will return the primary keypad's master group
        /// if it has one, or the keypad's master group
        /// if the keypad is primary.
        /// </summary>
        [JsonIgnore]
        public MasterGroup PublishedMasterGroup
        {
            get
            {
                if (LinkState == KeypadLinkState.Cascaded
                        || LinkState == KeypadLinkState.Mirrored)
                    return PrimaryKeypad.MasterGroup;
                else
                    return MasterGroup;
            }
        }

        /// <summary>
        /// A keypad the hubs' data publish takes: one on the installation's network (provisioned).
        /// </summary>
        [JsonIgnore]
        public bool Enabled
        {
            get { return IsProvisioned; }
        }

        /// <summary>
        /// The master groups the keypad controls, which the hubs' data model holds its buttons' groups under: its own
        /// and its buttons' (none for a keypad that controls nothing).
        /// </summary>
        [JsonIgnore]
        public ICollection<MasterGroup> Controllers
        {
            get { return new[] { MasterGroup }.Concat(Buttons.Select(b => b.MasterGroup)).Where(g => g != null).Distinct().ToList(); }
        }

        /// <summary>The keypad's address in the hubs' data model: its logical address.</summary>
        [JsonIgnore]
        public string AddressString
        {
            get { return LogicalAddress.ToString(); }
        }

        #endregion

        #region Initializer

        /// <summary>
        /// Empty constructor used by Newtonsoft.Json to automatically
        /// construct and populate the object
        /// </summary>
        [JsonConstructor]
        public Keypad()
        {
            this.FaceplateType = eBeastKeyPadtype.Scenes0;
            this.DeviceType = Controller.Controller.DeviceTypes.Keypad;
            this.LinkState = KeypadLinkState.None;
        }

        public override string GetIdentifier { get { return Identifier; } }

	    private string GenerateVirtualKeypadName()
	    {
		    string nameTemplate = "Virtual Keypad";
		    // Every other provisioned keypad's name counts as taken, not just virtual ones, so the
		    // generated name stays unique among them.
		    var allVirtualKeypads = this.Location.ProvisionedDevices.OfType<Keypad>().Where(k => k != this);
			return StringHelpers.CreateAllowedNameFromTemplate(nameTemplate, allVirtualKeypads.Select(k => k.Name), true);
	    }

        /// <summary>
        /// Creates a new keypad instance
        /// </summary>
        public Keypad(Location location, bool isVirtualKeypad = false, int numSceneButtons = 5)
        {
            this.Status = DeviceStatus.Discovered;
            this.FaceplateType = eBeastKeyPadtype.Scenes0;
            this.DeviceType = Controller.Controller.DeviceTypes.Keypad;
            this.LinkState = KeypadLinkState.None;

			// This must run before the virtual branch, which reads Location for logical addresses,
			// naming and buttons.
			location.AddAssociation<Keypad>(this);
            IsVirtual = isVirtualKeypad;

            if (IsVirtual)
            {
                Status = DeviceStatus.Provisioned;
                LogicalAddress = Location.GetNextLogical();
				Name = this.GenerateVirtualKeypadName();
                // Virtual keypads have no hardware, so the serial is left empty.
                SerialNumber = "";
                FaceplateType = eBeastKeyPadtype.Custom;
                ConfigureNumberOfButtons(numSceneButtons);
            }
        }

        public void ConfigureNumberOfButtons(int numSceneButtons = 5)
        {
            if (IsVirtual)
            {
                // Caps the button count at 20 and otherwise adds one extra button past the scene
                // buttons. Example: 5 gives 6 buttons (BtnNum 0-5), 19 gives 20 buttons, and 25 is
                // clamped to 20.
                int btnNum = numSceneButtons < 20 ? numSceneButtons + 1 : 20;
                KeypadButton[] existingButtons = Buttons.ToArray();
                var existingButtonCount = existingButtons.Length;
                if (existingButtonCount > btnNum) // delete extra buttons
                {
                    KeypadButton existingButton;
                    // Deletes by BtnNum from btnNum upward. A button whose number falls in that
                    // range but isn't found is skipped, not treated as an error.
                    for (int btn = btnNum; btn < existingButtonCount; btn++)
                    {
                        existingButton = existingButtons.FirstOrDefault(a => a.BtnNum == btn);
                        if (existingButton != null)
                            existingButton.Delete();
                    }
                } 
                else if (existingButtonCount < btnNum) // configure new buttons
                {
                    // New buttons continue numbering from the current count. This assumes the
                    // existing buttons are numbered 0..count-1 with no gaps.
                    for (int btn = existingButtonCount; btn < btnNum; btn++)
                    {
                        // The name shown to users is one-based, while BtnNum stays zero-based. For
                        // example, BtnNum 2 is named "Scene 3".
                        KeypadButton newButton = new KeypadButton("Scene " + (1 + btn), btn, Location.GetNextLogical(), this, Location);
                        AddButton(newButton);
                        newButton.MasterGroup = new MasterGroup(Location);
                    }

                    // A keypad master group is only created when buttons were added and the
                    // keypad has none yet; otherwise the existing MasterGroup is kept.
                    try
                    {
                        if (MasterGroup == null)
                            MasterGroup = new MasterGroup(Location);
                    }
                    catch (Exception)
                    {
                        // Any failure while creating the master group is rethrown with this fixed
                        // message, and the original exception is discarded.
                        throw new Exception("Cannot Initialize Keypad: Device limit 1024 reached on location");

                    }
                }

                // Runs after buttons are added or removed, so the Custom layout logic sees the
                // final button count.
                InitializeFaceplate();
            }
        }

        /// <summary>
        /// Adds a button to the keypad
        /// </summary>
        /// <param name="button"></param>
        public void AddButton(KeypadButton button)
        {
            button.KeypadId = this.Id;
        }

        /// <summary>
        /// Adds a list of buttons to the keypad
        /// </summary>
        /// <param name="btns"></param>
        public void AddButtons(IEnumerable<KeypadButton> btns)
        {
            foreach (KeypadButton btn in btns)
            {
                AddButton(btn);
            }
        }

		/// <summary>
		/// Removes a button from the keypad
		/// </summary>
		/// <param name="btn"></param>
		public void RemoveButton(KeypadButton btn)
		{
			btn.KeypadId = Guid.Empty;
		}

		/// <summary>
		/// Removes a list of buttons from the keypad
		/// </summary>
		/// <param name="btns"></param>
		public void RemoveButtons(IEnumerable<KeypadButton> btns)
		{
			foreach (KeypadButton btn in btns)
			{
				RemoveButton(btn);
			}
		}

        /// <summary>
        /// Clears the collection of buttons without actually deleting them
        /// </summary>
        public void ClearButtons()
        {
            RemoveButtons(Buttons.ToList<KeypadButton>());
        }

        /// <summary>
        /// Adds a dimmer to the keypad
        /// </summary>
        /// <param name="dimmer"></param>
        public void AddDimmer(Dimmer dimmer)
        {
            dimmer.DeviceId = Id;
        }
        #endregion

        /// <summary>
        /// Will return a list of logic entries that should be added to children. If the list is empty, the keypad is not in any hierarchies.
        /// </summary>
        /// <returns>A list of logic entries that should be added to children</returns>
        public List<LogicEntry> GetChildKeypadLogicEntries()
        {
            var logicEntries = new List<LogicEntry>();

            bool shouldCreateShowByKeypadLogic = false;


            var descendantKeypads = GetDescendantKeypads();
            if (descendantKeypads.Any())
            {
                // Only descendants that have a master group contribute targets. Targets that are
                // not groups are compared directly, while groups are compared by their emitters.
                var childrenTargets = descendantKeypads.Where(keypad => keypad.MasterGroup != null).SelectMany(k => k.MasterGroup.Groups);
                var publishedChildrenTargets = childrenTargets.Where(t => !(t is Group));
                var allPublishedTargets = PublishedMasterGroup.Groups;
                var publishedTargets = allPublishedTargets.Where(t => !(t is Group));
                // A show-by-keypad entry is needed whenever the published targets include
                // something no descendant targets, either as a direct target or as an emitter
                // through a group.
                if (publishedTargets.Except(publishedChildrenTargets).Any())
                    shouldCreateShowByKeypadLogic = true;
                else
                {
                    var publishedChildrenGroups = childrenTargets.Where(t => t is Group).Select(t => t as Group);
                    var publishedChildrenGroupEmitters = publishedChildrenGroups.SelectMany(g => g.Emitters);
                    var publishedGroups = allPublishedTargets.Where(t => t is Group).Select(t => t as Group);
                    var publishedGroupEmitters = publishedGroups.SelectMany(g => g.Emitters);
                    if (publishedGroupEmitters.Except(publishedChildrenGroupEmitters).Any())
                    {
                        shouldCreateShowByKeypadLogic = true;
                    }
                }

                // ADD LOGIC ENTRIES TO DOWNSTREAM KEYPADS
                foreach (var keypad in descendantKeypads)
                {
                    // A missing primary or master is encoded as logical address 0.
                    ushort primaryId = keypad.PrimaryKeypad != null ? keypad.PrimaryKeypad.LogicalAddress : (ushort)0;
                    ushort masterId = keypad.MasterKeypad != null ? keypad.MasterKeypad.LogicalAddress : (ushort)0;
                    logicEntries.Add(new TLogicEntry(new TLogicId(0xFFFF, keypad.LogicalAddress, ImxTargetedBudDataContainer.InterfaceType.skLogicTypeBtnKey, primaryId, masterId), ImxTargetedBudDataContainer.TLogicType.LogicTypeRuleEngine, ImxTargetedBudDataContainer.TLogicAction.LogicActionSetupNames));
                }

                if (shouldCreateShowByKeypadLogic)
                {
                    // The fixed 0xFFFE slot carries this keypad's logical address in the master
                    // field, and is only added when the descendants don't fully cover the
                    // published targets.
                    logicEntries.Add(new TLogicEntry(new TLogicId(0xFFFF, 0xFFFE, ImxTargetedBudDataContainer.InterfaceType.skLogicTypeBtnKey, 0, this.LogicalAddress), ImxTargetedBudDataContainer.TLogicType.LogicTypeRuleEngine, ImxTargetedBudDataContainer.TLogicAction.LogicActionSetupNames));
                }
            }

            return logicEntries;
        }

        // Using this method to avoid calculating for each target separately
        public IEnumerable<KeypadTrigger> GetAllPeerAndAncestorTriggers()
        {
            var affectedKeypads = new HashSet<Keypad>();
            affectedKeypads.Add(this);
            // A primary collects its cascaded keypads. A member collects the primary and that
            // primary's cascaded keypads. Both then add their ancestors.
            if (LinkState == KeypadLinkState.Primary)
            {
                // If this is a primary keypad, add all provisioned keypads that are cascaded from it
                affectedKeypads.UnionWith(Location.Keypads.Where(keypad => keypad.IsProvisioned && keypad.LinkState == KeypadLinkState.Cascaded && keypad.PrimaryKeypad == this));
            }
            else if (LinkState == KeypadLinkState.Mirrored || LinkState == KeypadLinkState.Cascaded)
            {
                // If this is a member of a link, find all provisioned keypads cascaded from the same primary
                if (PrimaryKeypad != null)
                {
                    affectedKeypads.Add(PrimaryKeypad);
                    affectedKeypads.UnionWith(Location.Keypads.Where(keypad => keypad.IsProvisioned && keypad.LinkState == KeypadLinkState.Cascaded && keypad.PrimaryKeypad == PrimaryKeypad));
                }
            }

            // Get any upstream keypads that are linked and provisioned
            affectedKeypads.UnionWith(GetAncestorKeypads());
            return affectedKeypads.SelectMany(keypad => keypad.Buttons).Where(button => button.Trigger != null).Select(button => button.Trigger);
        }

        /// <summary>
        /// Returns a list of the keypad AND all keypads that have a cascade/mirror relationship with it
        /// </summary>
        /// <returns></returns>

        public IEnumerable<Keypad> GetKeypadsInTree()
        {
            ISet<Keypad> resultKeypads = new HashSet<Keypad>();
            // A top-level keypad collects its own subtree. Any other keypad first climbs to the
            // top-level ancestor, and this keypad is excluded from the result.
            if (this.GetHierarchyLevel() == 0) // This is a top-level keypad
            {
                resultKeypads.UnionWith(this.GetDescendantKeypads());
                resultKeypads.UnionWith(this.GetMirroredAndCascadedKeypads());
            }
            else
            {
                var topLevelKeypad = GetAncestorKeypads().Where(k => k.GetHierarchyLevel() == 0).FirstOrDefault();
                if (topLevelKeypad != null)
                {
                    resultKeypads.Add(topLevelKeypad);
                    resultKeypads.UnionWith(topLevelKeypad.GetDescendantKeypads());
                    resultKeypads.UnionWith(topLevelKeypad.GetMirroredAndCascadedKeypads());
                }
            }

            resultKeypads.Remove(this);
            return resultKeypads;
        }

        /// <summary>
        /// Returns a set of other keypads that might need to have their lists updated when this keypad changes
        /// </summary>
        /// <returns></returns>

        public IEnumerable<Keypad> GetLinkedKeypads()
        {
            ISet<Keypad> resultKeypads = new HashSet<Keypad>();
            // Top-level keypads report only their link peers. Lower keypads add their ancestors
            // and the ancestors' link peers.
            if (this.GetHierarchyLevel() == 0) // This is a top-level keypad
            {
                resultKeypads.UnionWith(this.GetMirroredAndCascadedKeypads());
            }
            else
            {
                resultKeypads.UnionWith(this.GetMirroredAndCascadedKeypads());
                IEnumerable<Keypad> ancestorKeypads = GetAncestorKeypads();
                resultKeypads.UnionWith(ancestorKeypads);

                foreach (Keypad ancestorKeypad in ancestorKeypads)
                {
                    resultKeypads.UnionWith(ancestorKeypad.GetMirroredAndCascadedKeypads());
                }
            }

            resultKeypads.Remove(this);
            return resultKeypads;
        }

        /// <summary>
        /// Returns a set of other keypads that are linked with this keypad
        /// </summary>
        /// <returns></returns>
        
	    public IEnumerable<Keypad> GetMirroredAndCascadedKeypads()
        {
            ISet<Keypad> linkedKeypads = new HashSet<Keypad>();
            if (LinkState != KeypadLinkState.None)
            {
                // This throws for a mirrored or cascaded keypad whose PrimaryKeypad doesn't
                // resolve.
                foreach (Keypad keypad in Location.Keypads.Where(keypad => keypad.IsProvisioned && !keypad.Equals(this)))
                {
                    if (LinkState == KeypadLinkState.Primary
                            && ((keypad.LinkState == KeypadLinkState.Mirrored || keypad.LinkState == KeypadLinkState.Cascaded)
                                && keypad.PrimaryKeypad.Equals(this)))
                    {
                        linkedKeypads.Add(keypad);
                    }
                    else if ((LinkState == KeypadLinkState.Mirrored || LinkState == KeypadLinkState.Cascaded)
                            && (PrimaryKeypad.Equals(keypad) || PrimaryKeypad.Equals(keypad.PrimaryKeypad)))
                    {
                        linkedKeypads.Add(keypad);
                    }
                }
            }

            return linkedKeypads;
        }

        /// <summary>
        /// Checks to see if the keypad is the top of any hierarchies and published as a power button.
        /// </summary>
        /// <returns>If keypad is a top-level keypad and is published as power button, return true.</returns>
        public bool IsPublishedAsPowerButtonKeypad()
        {
            foreach (var button in Buttons)
            {
                if (button.PublishedButton.ButtonType == eBeastButtonType.Power)
                {
                    return true;
                }
            }
            return false;
        }

        public IEnumerable<Keypad> GetAncestorKeypads()
        {
            ISet<Keypad> ancestors = new HashSet<Keypad>();
            if (MasterKeypad != null)
            {
                ancestors.Add(MasterKeypad);
                // Ancestors are found through MasterKeypad, or through the primary's MasterKeypad
                // for mirrored or cascaded members.
                ancestors.UnionWith(MasterKeypad.GetAncestorKeypads());
            }
            else if (PrimaryKeypad != null && PrimaryKeypad.MasterKeypad != null)
            {
                ancestors.Add(PrimaryKeypad.MasterKeypad);
                ancestors.UnionWith(PrimaryKeypad.MasterKeypad.GetAncestorKeypads());
            }

            return ancestors;
        }

        public IEnumerable<Keypad> GetDescendantKeypads()
        {
            ISet<Keypad> descendants = new HashSet<Keypad>();

            if (Location != null)
            {
                // Direct children are keypads whose master is this keypad or this keypad's
                // primary, so link members share the primary's children.
                IEnumerable<Keypad> directChildren = Location.Keypads.Where(k => k.IsProvisioned && k != this && k.MasterKeypad != null && (k.MasterKeypad == this || k.MasterKeypad == PrimaryKeypad));
                foreach (var keypad in directChildren)
                {
                    descendants.Add(keypad);
                    // Find any linked children
                    descendants.UnionWith(Location.Keypads.Where(k => k.IsProvisioned && k.PrimaryKeypad == keypad));

                    // Find descendants of children
                    descendants.UnionWith(keypad.GetDescendantKeypads());
                }
            }

            return descendants;
        }


        /// <summary>
        /// Returns a set of other keypads that are linked through a MIRRORED relationship with this keypad
        /// </summary>
        /// <returns></returns>

        public IEnumerable<Keypad> GetMirroredKeypads()
        {
            ISet<Keypad> linkedKeypads = new HashSet<Keypad>();
            if (LinkState != KeypadLinkState.None)
            {
                foreach (Keypad keypad in Location.Keypads.Where(keypad => keypad.IsProvisioned && !keypad.Equals(this)))
                {
                    // && binds tighter than ||, so the two alternatives are evaluated as whole
                    // groups: primary with a mirrored child, or mirrored with its primary or a
                    // mirrored peer.
                    if (LinkState == KeypadLinkState.Primary
                            && (keypad.LinkState == KeypadLinkState.Mirrored
                                && keypad.PrimaryKeypad.Equals(this))
                        || (LinkState == KeypadLinkState.Mirrored
                            && (PrimaryKeypad.Equals(keypad)
                                || (PrimaryKeypad.Equals(keypad.PrimaryKeypad) && keypad.LinkState == KeypadLinkState.Mirrored)
                            )
                        ))
                    {
                        linkedKeypads.Add(keypad);
                    }
                }
            }

            return linkedKeypads;
        }

        /// <summary>
        /// Returns a set of other keypads that are linked through a CASCADED relationship with this keypad
        /// </summary>
        /// <returns></returns>

        public IEnumerable<Keypad> GetCascadeKeypads()
        {
            ISet<Keypad> linkedKeypads = new HashSet<Keypad>();
            if (LinkState != KeypadLinkState.None)
            {
                foreach (Keypad keypad in Location.Keypads.Where(keypad => keypad.IsProvisioned && !keypad.Equals(this)))
                {
                    if (LinkState == KeypadLinkState.Primary
                            && (keypad.LinkState == KeypadLinkState.Cascaded
                                && keypad.PrimaryKeypad.Equals(this))
                        || (LinkState == KeypadLinkState.Cascaded
                            && (PrimaryKeypad.Equals(keypad)
                                || (PrimaryKeypad.Equals(keypad.PrimaryKeypad) && keypad.LinkState == KeypadLinkState.Cascaded)
                            )
                        ))
                    {
                        linkedKeypads.Add(keypad);
                    }
                }
            }

            return linkedKeypads;
        }

        public int GetHierarchyLevel()
        {
            if (MasterKeypad == null && (PrimaryKeypad == null || PrimaryKeypad.MasterKeypad == null))
            {
                return 0;
            }
            // Recursion depth equals the hierarchy level. A MasterKeypad cycle would recurse
            // without end.
            Keypad master = MasterKeypad != null ? MasterKeypad : PrimaryKeypad.MasterKeypad;
            return master.GetHierarchyLevel() + 1;
        }

        public Keypad GetDirectParentKeypad()
        {
            Keypad result = null;
            if ((MasterKeypad) != null)
            {
                result = MasterKeypad;
            }
            else if (LinkState == KeypadLinkState.Cascaded
                        && PrimaryKeypad != null
                        && PrimaryKeypad.MasterKeypad != null)
            {
                // Get a list of the other cascaded keypads and check to see how many keypads are ahead of this one in the chain
                List<Keypad> cascadedKeypads = Location.Keypads.Where(k => k.IsProvisioned && k.PrimaryKeypad == PrimaryKeypad && k.LinkState == KeypadLinkState.Cascaded).OrderBy(k => k.Name).ToList();
                // A cascaded keypad's parent is picked by position. Cascaded peers on both levels
                // are sorted by Name, and the keypad at the same index becomes the parent.
                // Example: the 2nd keypad by name under this primary maps to the 2nd under the
                // primary's master.
                var cascadeIndex = cascadedKeypads.IndexOf(this);

                // Get a list of the keypads that THIS keypad's top-level keypad controls
                List<Keypad> ancestorCascadedKeypads = Location.Keypads.Where(k => k.IsProvisioned && k.PrimaryKeypad == PrimaryKeypad.MasterKeypad && k.LinkState == KeypadLinkState.Cascaded).OrderBy(k => k.Name).ToList();

                // Return the parent keypad, if it exists
                if (cascadeIndex < ancestorCascadedKeypads.Count())
                {
                    result = ancestorCascadedKeypads.ElementAt(cascadeIndex);
                }

            }
            return result;
        }

        /// <summary>
        /// Checks to see if this keypad is mirrored with another
        /// </summary>
        public bool IsMirroredWith(Keypad otherKeypad)
        {
            if (LinkState == KeypadLinkState.Primary
                        && (otherKeypad.LinkState == KeypadLinkState.Mirrored
                            && otherKeypad.PrimaryKeypad.Equals(this))
                    || (LinkState == KeypadLinkState.Mirrored
                        && (PrimaryKeypad.Equals(otherKeypad)
                            || (PrimaryKeypad.Equals(otherKeypad.PrimaryKeypad) && otherKeypad.LinkState == KeypadLinkState.Mirrored)
                        )
                    ))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Checks to see if this keypad is cascaded with another
        /// </summary>
        public bool IsCascadedWith(Keypad otherKeypad)
        {
            // Cascade membership includes cascaded and mirrored peers that share the same primary.
            if (LinkState == KeypadLinkState.Primary
                        && otherKeypad.LinkState == KeypadLinkState.Cascaded
                        && otherKeypad.PrimaryKeypad.Equals(this)
                    || LinkState == KeypadLinkState.Cascaded
                        && PrimaryKeypad.Equals(otherKeypad)
                    || LinkState == KeypadLinkState.Cascaded
                        && (otherKeypad.LinkState == KeypadLinkState.Cascaded
                            || otherKeypad.LinkState == KeypadLinkState.Mirrored)
                        && PrimaryKeypad.Equals(otherKeypad.PrimaryKeypad)
                    || LinkState == KeypadLinkState.Mirrored
                        && otherKeypad.LinkState == KeypadLinkState.Cascaded
                        && PrimaryKeypad.Equals(otherKeypad.PrimaryKeypad))
            {
                return true;
            }
            return false;
        }

        public bool HasSlider()
        {
            return Buttons.Where(b => b.ButtonType == eBeastButtonType.Slider).Any();
        }

        public bool ContainsShowTriggers()
        {
            foreach (KeypadButton button in Buttons)
            {
                if (button.Trigger != null
                        && button.Trigger.ContentType == KeypadTrigger.TriggerContentType.TimeTriggerEntry)
                {
                    return true;
                }
            }

            return false;
        }

        public Keypad GetLinkedKeypad()
        {
            IEnumerable<Keypad> keypads = Location.Keypads;
            Keypad result = null;
            switch (LinkState)
            {
                case KeypadLinkState.Mirrored:
                case KeypadLinkState.Cascaded:
                    result = PrimaryKeypad;
                    break;
                case KeypadLinkState.Primary:
                    // This returns the first keypad that names this keypad as primary, in
                    // Location.Keypads order.
                    foreach (Keypad keypad in keypads)
                    {
                        if (keypad.PrimaryKeypad == this)
                        {
                            result = keypad;
                            break;
                        }
                    }
                    break;
                default:
                    break;
            }
            return result;
        }

        /// <summary>
        /// Checks whether or not a keypad can be powered down.
        /// </summary>
        /// <returns>Whether or not the keypad can be powered down</returns>
        public bool GetAllowPowerdown()
        {
            // VirtualXCI keypads use the stored flag. Other keypads may be powered down only when
            // no published button is a Power button.
            if (FaceplateType == eBeastKeyPadtype.VirtualXCI)
            {
                return AllowPowerdown;
            }
            foreach (KeypadButton btn in this.Buttons)
            {
                if (btn.PublishedButton.ButtonType == eBeastButtonType.Power)
                    return false;
            }
            return true;
        }

        #region Methods

        public void InitialConfig() { }

        public override string GetDeviceTypeText()
        {
            if (IsVirtual)
            {
                return "Virtual Keypad";
            }
            else if (IsX2)
            {
                return "X2 Keypad";
            }
            else
            {
                return "X1 Keypad";
            }
        }

        public Version GetControllerVersion()
        {
            int majVersion, minVersion, patchVersion;
            Version version;
            try
            {
                // The format is "major.minor.patch+build", and the build suffix is ignored.
                // Example: "1.1.0+0" gives 1.1.0. A null or malformed value gives 0.0.0.
                majVersion = int.Parse(ImxVersion.Split('.')[0]);
                minVersion = int.Parse(ImxVersion.Split('.')[1]);
                patchVersion = int.Parse(ImxVersion.Split('.')[2].Split('+')[0]);
                version = new Version(majVersion, minVersion, patchVersion);
            }
            catch (Exception)
            {
                version = new Version(0, 0, 0);
            }
            return version;
        }

        protected override string GetDefaultNamePrefix()
        {
            return "X1 - ";
        }

        public override void Recreate()
        {
            // All references are re-pointed to the new id before Id itself changes. The lookups
            // that follow compare against the old this.Id, so the order of these steps matters.
            Guid newGuid = GuidComb.Gen();

            // Reassociate buttons to this keypad
            foreach (KeypadButton btn in Buttons.ToList<KeypadButton>())
            {
                btn.KeypadId = newGuid;
            }
            if (Dimmer != null)
            {
                Dimmer.DeviceId = newGuid;
            }
            if (this.Location != null)
            {
                foreach (var keypad in Location.Keypads.Where(k => k.PrimaryKeypadId == this.Id))
                {
                    keypad.PrimaryKeypadId = newGuid;
                }
                foreach (var keypad in Location.Keypads.Where(k => k.MasterKeypadId == this.Id))
                {
                    keypad.MasterKeypadId = newGuid;
                }
            }

            // This must come after the loops above; those loops match linked keypads by the old
            // Id.
            this.Id = newGuid;

            this.createdAt = ServerTime.Now;
            this.updatedAt = ServerTime.Now;
        }

        public bool HasCustomContent()
        {
            // Only triggers the keypad set itself count. Triggers inherited from ancestor scenes
            // are excluded.
            return Buttons.Where(button => button.Trigger != null && !button.IsUsingAncestorScene).Count() > 0;
        }

        #region Template methods
        public void CopyFromTemplate()
        {
            Location templateLocation = Location.Template as Location;
            if (templateLocation != null)
            {
                Keypad templateKeypad = templateLocation.Keypads.FirstOrDefault(k => k.Id == TemplateId);
                if (templateKeypad != null)
                {
                    UseTriggerBrightness = templateKeypad.UseTriggerBrightness;
                    AllowPowerdown = templateKeypad.AllowPowerdown;
                    AllowLock = templateKeypad.AllowLock;
                    LockStyle = templateKeypad.LockStyle;
                    AllPower = templateKeypad.AllPower;

                    foreach (KeypadButton templateBtn in templateKeypad.Buttons)
                    {
                        KeypadButton localBtn = Buttons.FirstOrDefault(b => b.BtnNum == templateBtn.BtnNum);
                        if (localBtn == null)
                        {
                            // Template buttons with no local match get a new button, a logical id,
                            // a master group and the organizational group as target.
                            localBtn = new KeypadButton(Location);
                            localBtn.BtnId = Location.GetNextLogical();
                            localBtn.MasterGroup = new MasterGroup(Location);
                            localBtn.MasterGroup.AddTarget(OrganizationalGroup);
                            localBtn.Keypad = this;
                        }
                        localBtn.Template = templateBtn;
                        localBtn.CopyFromTempalte();
                    }
                }
            }
        }

        public void CopySettingsFromTemplate(Keypad template)
        {
            foreach (KeypadButton btn in template.Buttons)
            {
                if (btn.ButtonType == eBeastButtonType.Scene)
                {
                    // Only scene buttons are synced, matched by both number and type.
                    KeypadButton localBtn = Buttons.FirstOrDefault(b => b.BtnNum == btn.BtnNum && b.ButtonType == btn.ButtonType);
                    if (localBtn != null)
                    {
                        localBtn.CopySettingsFromTemplate(btn);
                    }
                }
            }
        }
        #endregion

        public void CopySettingsDownTheHierarchy(bool overrideExistingContent = false)
        {
            // Each descendant pulls from its own direct parent, so the order of the set affects
            // results only through the parent resolution.
            foreach (Keypad keypad in GetDescendantKeypads())
            {
                keypad.CopySettingsFromParent(overrideExistingContent);
            }
        }

        public void CopySettingsFromParent(bool overrideExistingContent = false)
        {
            Keypad parentKeypad = GetDirectParentKeypad();

            // Sync keypad buttons, but only copy scene buttons that have a trigger
            if (parentKeypad != null)
            {
                foreach (var btn in parentKeypad.Buttons)
                {
                    if (btn.ButtonType == eBeastButtonType.Scene && btn.Trigger != null)
                    {
                        var childBtn = Buttons.FirstOrDefault(b => b.BtnNum == btn.BtnNum && b.ButtonType == btn.ButtonType);
                        if (childBtn != null)
                        {
                            // If flag is set, we overwrite the scene selection or name no matter what
                            // If not, we overwrite only if the scene is null/a template, or if the name is linked to the trigger
                            if (overrideExistingContent
                            || (childBtn.Trigger == null
                                || (childBtn.Trigger.ContentType != KeypadTrigger.TriggerContentType.TimeTriggerEntry
                                && childBtn.Trigger.Scene == null)))
                            {
                                childBtn.Name = btn.Name;
                                childBtn.Trigger = btn.Trigger;
                            }
                            else if (childBtn.Trigger == btn.Trigger && childBtn.Name != btn.Name)
                            {
                                childBtn.Name = btn.Name;
                            }
                        }
                    }
                }
            }

            // Copy down through primaries
            if (LinkState == KeypadLinkState.Primary)
            {
                // Cascaded keypads under a primary are children of it in the hierarchy, so copying
                // recurses into them.
                foreach (Keypad keypad in Location.Keypads.Where(k => k.IsProvisioned && k.LinkState == KeypadLinkState.Cascaded && k.PrimaryKeypad == this))
                {
                    keypad.CopySettingsFromParent(overrideExistingContent);
                }
            }
        }

        public virtual bool IsDescendantOf(Keypad keypad)
        {

            Keypad MasterKeypad = null;

            // We need to find the next keypad up the hierarchy, if it exists
            if (this.MasterKeypad != null)
            {
                MasterKeypad = this.MasterKeypad;
            }
            else if (this.PrimaryKeypad != null)
            {
                // When there is no direct master, the search continues through the primary's
                // master.
                MasterKeypad = this.PrimaryKeypad.MasterKeypad;
            }

            // If there are no parent options, return false by default
            if (MasterKeypad == null)
            {
                return false;
            }

            // If this keypad's upstream master is the keypad or one of the keypad's primaries, return true
            if (MasterKeypad == keypad || MasterKeypad == keypad.PrimaryKeypad)
            {
                return true;
            }

            // Otherwise, continue to look for the keypad by sending the keypad up the tree
            return MasterKeypad.IsDescendantOf(keypad);
        }

        public void UnlinkAssociatedKeypads()
        {
            // The children, parent and triggers are all captured before Unlink() runs, because
            // afterwards the hierarchy lookups no longer find these relationships.
            var childKeypads = GetDescendantKeypads();
            var parentKeypad = GetDirectParentKeypad();

            var affectedTriggers = GetAllPeerAndAncestorTriggers();
            // Clear copied content in downstream keypads

            if (parentKeypad != null)
            {
                var possibleCopiedTriggers = parentKeypad.GetAllPeerAndAncestorTriggers();
                // Removes content this keypad may have copied from its parent's tree.
                ClearCopiedTriggerSettings(possibleCopiedTriggers);


                foreach (Keypad otherKeypad in GetMirroredAndCascadedKeypads())
                {
                    otherKeypad.ClearCopiedTriggerSettings(possibleCopiedTriggers);
                }
            }

            // Children lose content that originated at this keypad, its link peers or its
            // ancestors.
            foreach (var keypad in childKeypads)
            {
                keypad.ClearCopiedTriggerSettings(affectedTriggers);
            }

            Unlink();
        }

        private void Unlink()
        {
            MasterKeypad = null;
            // Direct children are detached as well, so none of them keeps this keypad as master.
            foreach (Keypad slaveKeypad in Location.Keypads.Where(k => k.IsProvisioned && k.MasterKeypad == this))
            {
                slaveKeypad.MasterKeypad = null;
            }

            // If this keypad is the primary for anyone in a hierarchy, remove that as well.
            if (LinkState == KeypadLinkState.Primary)
            {
                // The primary resets itself and every keypad linked to it, which dissolves the
                // whole link group.
                foreach (Keypad linkedKeypad in Location.Keypads.Where(k => k.IsProvisioned))
                {
                    if (linkedKeypad.Equals(this) || (linkedKeypad.PrimaryKeypad != null && linkedKeypad.PrimaryKeypad.Equals(this)))
                    {
                        linkedKeypad.PrimaryKeypadId = Guid.Empty;
                        linkedKeypad.LinkState = KeypadLinkState.None;
                    }
                }
            }
            else if (LinkState != KeypadLinkState.None)
            {
                // The primary is demoted to None only when no other keypad still names it as
                // primary. Otherwise the remaining group stays intact.
                bool stillHasPrimaryInHierarchy = false;
                if (PrimaryKeypad != null)
                {
                    foreach (Keypad linkedKeypad in Location.Keypads.Where(k => k.IsProvisioned))
                    {
                        if (linkedKeypad.PrimaryKeypad != null
                            && linkedKeypad.PrimaryKeypad.Equals(PrimaryKeypad)
                            && !linkedKeypad.Equals(this))
                        {
                            stillHasPrimaryInHierarchy = true;
                            break;
                        }
                    }

                    if (!stillHasPrimaryInHierarchy)
                    {
                        PrimaryKeypad.LinkState = KeypadLinkState.None;
                    }
                }

                PrimaryKeypadId = Guid.Empty;
                LinkState = KeypadLinkState.None;
            }
        }

        public void ClearCopiedTriggerSettings(IEnumerable<KeypadTrigger> possibleCopiedTriggers)
        {

            foreach (var btn in Buttons.Where(b => b.Trigger != null))
            {

                // Triggers are matched by reference against the given set. A trigger that is equal
                // but is a different object is kept.
                if (possibleCopiedTriggers.Contains(btn.Trigger))
                {
                    btn.Trigger = null;
                }
            }
        }

        public eBeastKeyPadtype ToFaceplateType(ImxTargetedBudDataContainer.TX1FaceplateButtonConfiguration faceplate)
        {
            switch (faceplate)
            {
                case ImxTargetedBudDataContainer.TX1FaceplateButtonConfiguration.X1FaceplateTypeSimpleLock:
                    return eBeastKeyPadtype.SimpleLock;
                case ImxTargetedBudDataContainer.TX1FaceplateButtonConfiguration.X1FaceplateTypeSimple:
                    return eBeastKeyPadtype.Simple;
                case ImxTargetedBudDataContainer.TX1FaceplateButtonConfiguration.X1FaceplateTypeVerboseLock:
                    return eBeastKeyPadtype.VerboseLock;
                default:
                    return eBeastKeyPadtype.Scenes0;
            }
        }
		public eBeastKeyPadtype ToFaceplateType(ImxTargetedBudDataContainer.TX2FaceplateButtonConfiguration faceplate)
		{
			switch (faceplate)
			{
				case ImxTargetedBudDataContainer.TX2FaceplateButtonConfiguration.X2FaceplateTypePower1:
					return eBeastKeyPadtype.Power1;
				case ImxTargetedBudDataContainer.TX2FaceplateButtonConfiguration.X2FaceplateTypeScenes0:
					return eBeastKeyPadtype.VirtualXCI;
				case ImxTargetedBudDataContainer.TX2FaceplateButtonConfiguration.X2FaceplateTypeSimple1:
					return eBeastKeyPadtype.Simple1;
				case ImxTargetedBudDataContainer.TX2FaceplateButtonConfiguration.X2FaceplateTypeSimple2:
					return eBeastKeyPadtype.Simple2;
                case ImxTargetedBudDataContainer.TX2FaceplateButtonConfiguration.X2FaceplateTypeSimple3:
                    return eBeastKeyPadtype.Simple3;
                case ImxTargetedBudDataContainer.TX2FaceplateButtonConfiguration.X2FaceplateTypeSimple4:
                    return eBeastKeyPadtype.Simple4;
                case ImxTargetedBudDataContainer.TX2FaceplateButtonConfiguration.X2FaceplateTypeScenes4:
                    return eBeastKeyPadtype.StepLock;
                default:
			        return eBeastKeyPadtype.Scenes0;
			}
		}

        /// <summary>
        /// Returns true if the keypad will show a master group otherwise false.
        /// </summary>
        /// <returns>If a keypad has an auto off show linked and it controls its master group, return true.</returns>
        /// 
        public bool AutoOffShowControllingMasterGroup()
        {
            foreach (var show in Location.TimeTriggerEntries)
            {
                // Only shows with building code enabled and no linked keypad are counted.
                if (show.BuildingCodeEnable && show.BuildingCodeLinkedKeypad == null && PublishedMasterGroup.ControlledByShow(show))
                    return true;
            }

            return false;
        }

        public bool HasPublishedPowerButton()
        {
            foreach (var button in Buttons)
            {
                if (button.PublishedButton.ButtonType == eBeastButtonType.Power)
                {
                    return true;
                }
            }

            return false;
        }

        public void InitializeFaceplate()
        {
            switch (FaceplateType)
            {
                // Set buttons to a valid scheme (need one for each valid faceplate type)
                case eBeastKeyPadtype.Custom:
                    ConfigureFaceplateSupportedFeatures(true, true, false, false);
                    // For Custom faceplates, every button except the highest-numbered one becomes
                    // a scene. Example: with 6 buttons, BtnNum 0-4 are scenes and BtnNum 5 is the
                    // step button.
                    int scenesNumber = Buttons.Count() - 1;
                    foreach (var button in Buttons.Where(k => k.BtnNum < scenesNumber))
                    {
                        ConfigureButton(button, eBeastButtonType.Scene, ushort.MaxValue, false);
                    }
                    // The last button is a step with brightness ushort.MaxValue / 10 = 6553. This
                    // throws if no button has BtnNum equal to count-1, which happens when
                    // numbering has gaps.
                    ConfigureButton(Buttons.Where(k => k.BtnNum == Buttons.Count() - 1).FirstOrDefault(), eBeastButtonType.Step, ushort.MaxValue / 10, false);
                    break;
                case eBeastKeyPadtype.Simple:
                    ConfigureFaceplateSupportedFeatures(true, true, false, false);
                    HashSet<ushort> usedSceneIndexesSimple = new HashSet<ushort>
                                {
                                    0, 1, 2, 3, 4
                                };
                    ConfigureScenes(usedSceneIndexesSimple);
                    // Step up is at button 5 and step down at button 11, with sliders at 6-10
                    // between them, so Simple layouts need BtnNum 0-11 to exist.
                    ConfigureSceneSliderBtns(5, 11);
                    ConfigureSliderBtns(6);
                    break;
                case eBeastKeyPadtype.SimpleLock:
                    ConfigureFaceplateSupportedFeatures(false, true, false, false);
                    HashSet<ushort> usedSceneIndexesSimpleLock = new HashSet<ushort>
                                {
                                    0, 1, 2, 3
                                };
                    ConfigureScenes(usedSceneIndexesSimpleLock);
                    HashSet<ushort> powerDownBtnIndexSimpleLock = new HashSet<ushort>
                                {
                                    4
                                };
                    ConfigurePowerDownBtn(powerDownBtnIndexSimpleLock);
                    ConfigureSceneSliderBtns(5, 11);
                    ConfigureSliderBtns(6);
                    break;
                case eBeastKeyPadtype.VerboseLock:
                    ConfigureFaceplateSupportedFeatures(true, true, false, false);
                    HashSet<ushort> usedSceneIndexesVerboseLock = new HashSet<ushort>
                                {
                                    0, 1, 2, 3
                                };
                    ConfigureScenes(usedSceneIndexesVerboseLock);
                    HashSet<ushort> verboseLockLockBtn = new HashSet<ushort>
                                {
                                    4
                                };
                    ConfigurePowerDownBtn(verboseLockLockBtn);
                    ConfigureSceneSliderBtns(5, 11);
                    ConfigureSliderBtns(6);
                    break;
                case eBeastKeyPadtype.StepLock:
                    ConfigureFaceplateSupportedFeatures(true, true, false, false);
                    HashSet<ushort> usedSceneIndexesStepLock = new HashSet<ushort>
                                {
                                    0, 1, 2, 3, 4
                                };
                    ConfigureScenes(usedSceneIndexesStepLock);
                    // Step up at 6 and step down at 5 is the reverse of the Simple order. The sign
                    // of the brightness, not the index, sets the direction.
                    ConfigureSceneSliderBtns(6, 5);
                    break;
                case eBeastKeyPadtype.VirtualXCI:
                    ConfigureFaceplateSupportedFeatures(false, true, false, false);
                    HashSet<ushort> usedSceneIndexesVirtual = new HashSet<ushort>
                                {
                                    0
                                };
                    // On VirtualXCI, button 0 is a lock button rather than a scene. Steps are at 1
                    // and 10, and virtual sliders run from 2 to 9.
                    ConfigureLockBtn(usedSceneIndexesVirtual);
                    ConfigureSceneSliderBtns(1, 10);
                    ConfigureVirtualSliderBtns(2);
                    break;
                case eBeastKeyPadtype.Power1:
                    ConfigureFaceplateSupportedFeatures(true, true, false, false);
                    HashSet<ushort> usedSceneIndexesPower1 = new HashSet<ushort>
                                {
                                    0, 1, 2
                                };
                    ConfigureScenes(usedSceneIndexesPower1);
                    ConfigureSceneSliderBtns(4, 3);
                    break;
                case eBeastKeyPadtype.Simple1:
                    ConfigureFaceplateSupportedFeatures(true, true, false, false);
                    HashSet<ushort> usedSceneIndexesSimple1 = new HashSet<ushort>
                                {
                                    0, 1, 2, 3
                                };
                    ConfigureScenes(usedSceneIndexesSimple1);
                    ConfigureSceneSliderBtns(5, 4);
                    break;
                case eBeastKeyPadtype.Simple2:
                    ConfigureFaceplateSupportedFeatures(true, true, false, false);
                    HashSet<ushort> usedSceneIndexesSimple2 = new HashSet<ushort>
                                {
                                    0, 1, 2, 3
                                };
                    ConfigureScenes(usedSceneIndexesSimple2);
                    ConfigureSceneSliderBtns(5, 4);
                    break;
                case eBeastKeyPadtype.Simple3:
                    ConfigureFaceplateSupportedFeatures(true, true, false, false);
                    HashSet<ushort> usedSceneIndexesSimple3 = new HashSet<ushort>
                                {
                                    0, 1, 2, 3
                                };
                    ConfigureScenes(usedSceneIndexesSimple3);
                    ConfigureSceneSliderBtns(5, 4);
                    break;
                case eBeastKeyPadtype.Simple4:
                    ConfigureFaceplateSupportedFeatures(true, true, false, false);
                    HashSet<ushort> usedSceneIndexesSimple4 = new HashSet<ushort>
                                {
                                    0, 1, 2
                                };
                    ConfigureScenes(usedSceneIndexesSimple4);
                    // Simple4 has only a single upward step at button 3 and no down step.
                    ConfigureButton(Buttons.Where(k => k.BtnNum == 3).FirstOrDefault(), eBeastButtonType.Step, ushort.MaxValue / 10, false);
                    break;
                case eBeastKeyPadtype.Scenes0:
                default:
                    // Scenes0 and any unknown type are rewritten to Simple and given the Simple
                    // layout. After this call, FaceplateType is never Scenes0.
                    FaceplateType = eBeastKeyPadtype.Simple;
                    ConfigureFaceplateSupportedFeatures(true, true, false, false);
                    HashSet<ushort> usedSceneIndexesScenes0 = new HashSet<ushort>
                                {
                                    0, 1, 2, 3, 4
                                };
                    ConfigureScenes(usedSceneIndexesScenes0);
                    ConfigureSceneSliderBtns(5, 11);
                    ConfigureSliderBtns(6);
                    break;
            }
        }

        private void ConfigureFaceplateSupportedFeatures(bool allowPowerDown, bool useTriggerBrightness, bool allowLock, bool allPower)
        {
            AllowPowerdown = allowPowerDown;
            UseTriggerBrightness = useTriggerBrightness;
            AllowLock = allowLock;
            AllPower = allPower;
        }

        private void ConfigureScenes(HashSet<ushort> buttonIndexes)
        {
            foreach (var index in buttonIndexes)
            {
                ConfigureButton(Buttons.Where(k => k.BtnNum == index).FirstOrDefault(), eBeastButtonType.Scene, ushort.MaxValue, false);
            }
        }

        private void ConfigureLockBtn(HashSet<ushort> buttonIndexes)
        {
            foreach (var index in buttonIndexes)
            {
                ConfigureButton(Buttons.Where(k => k.BtnNum == index).FirstOrDefault(), eBeastButtonType.Lock, ushort.MaxValue, false);
            }
        }

        private void ConfigurePowerDownBtn(HashSet<ushort> buttonIndexes)
        {
            foreach (var index in buttonIndexes)
            {
                ConfigureButton(Buttons.Where(k => k.BtnNum == index).FirstOrDefault(), eBeastButtonType.Power, ushort.MaxValue, false);
            }
        }

        private void ConfigureSceneSliderBtns(ushort upSceneIndex, ushort downSceneIndex)
        {
            ConfigureButton(Buttons.Where(k => k.BtnNum == upSceneIndex).FirstOrDefault(), eBeastButtonType.Step, ushort.MaxValue / 10, false);
            // A down step uses the negated increment: -(65535 / 10) = -6553. This is why
            // brightness is an int and not a ushort.
            ConfigureButton(Buttons.Where(k => k.BtnNum == downSceneIndex).FirstOrDefault(), eBeastButtonType.Step, -(ushort.MaxValue / 10), false);
        }

        private void ConfigureSliderBtns(ushort firstButtonIndex)
        {
            // The five slider levels go from full down to about 5%: 65535, 49151, 32767, 16383,
            // 3276 (about 100/75/50/25/5 percent).
            ConfigureButton(Buttons.Where(k => k.BtnNum == firstButtonIndex).FirstOrDefault(), eBeastButtonType.Slider, 65535, false);
            ConfigureButton(Buttons.Where(k => k.BtnNum == firstButtonIndex + 1).FirstOrDefault(), eBeastButtonType.Slider, 49151, false);
            ConfigureButton(Buttons.Where(k => k.BtnNum == firstButtonIndex + 2).FirstOrDefault(), eBeastButtonType.Slider, 32767, false);
            ConfigureButton(Buttons.Where(k => k.BtnNum == firstButtonIndex + 3).FirstOrDefault(), eBeastButtonType.Slider, 16383, false);
            ConfigureButton(Buttons.Where(k => k.BtnNum == firstButtonIndex + 4).FirstOrDefault(), eBeastButtonType.Slider, 3276, false);
        }

        private void ConfigureVirtualSliderBtns(ushort firstButtonIndex)
        {
            // The eight virtual slider levels are 65535, 58982, 52428, 45875, 39321, 26214, 13107,
            // 3276, which is about 100/90/80/70/60/40/20/5 percent.
            ConfigureButton(Buttons.Where(k => k.BtnNum == firstButtonIndex).FirstOrDefault(), eBeastButtonType.VirtualSlider, 65535, false);
            ConfigureButton(Buttons.Where(k => k.BtnNum == firstButtonIndex + 1).FirstOrDefault(), eBeastButtonType.VirtualSlider, 58982, false);
            ConfigureButton(Buttons.Where(k => k.BtnNum == firstButtonIndex + 2).FirstOrDefault(), eBeastButtonType.VirtualSlider, 52428, false);
            ConfigureButton(Buttons.Where(k => k.BtnNum == firstButtonIndex + 3).FirstOrDefault(), eBeastButtonType.VirtualSlider, 45875, false);
            ConfigureButton(Buttons.Where(k => k.BtnNum == firstButtonIndex + 4).FirstOrDefault(), eBeastButtonType.VirtualSlider, 39321, false);
            ConfigureButton(Buttons.Where(k => k.BtnNum == firstButtonIndex + 5).FirstOrDefault(), eBeastButtonType.VirtualSlider, 26214, false);
            ConfigureButton(Buttons.Where(k => k.BtnNum == firstButtonIndex + 6).FirstOrDefault(), eBeastButtonType.VirtualSlider, 13107, false);
            ConfigureButton(Buttons.Where(k => k.BtnNum == firstButtonIndex + 7).FirstOrDefault(), eBeastButtonType.VirtualSlider, 3276, false);
        }

        private void ConfigureButton(KeypadButton button, eBeastButtonType type, int brightness, bool editable = false)
        {
            // Throws if the requested BtnNum doesn't exist. Every faceplate layout assumes its
            // full set of button numbers is already present.
            button.ButtonType = type;
            button.Brightness = brightness;
            button.Editable = editable;
        }

		public override void Deprovision()
		{
            // Remove the keypad's master group if no other keypad uses it
            MasterGroup mg = MasterGroup;
            // The reference is cleared first, so mg.Keypads no longer counts this keypad when
            // checking whether the group is still in use.
            MasterGroup = null;
            if (mg != null && !mg.Keypads.Any())
                Location.RemoveAssociation<MasterGroup>(mg);

            // Delete the dimmer entry along with all scene states
            if (Dimmer != null)
            {
                // ToList is needed because deleting scene states while enumerating the live
                // collection would change it mid-loop.
                foreach (SceneState ss in Dimmer.SceneStates.ToList())
                {
                    ss.Delete();
                }
                Dimmer.Delete();
            }

            foreach (TimeTriggerEntry timeTriggerEntry in Location.TimeTriggerEntries.Where(tte => tte.BuildingCodeLinkedKeypad != null && tte.BuildingCodeLinkedKeypad.Equals(this)))
            {
                timeTriggerEntry.BuildingCodeLinkedKeypad = null;
            }

            foreach (AnalogIoConfiguration config in Location.AnalogIoConfigurations.Where(a => a.LinkedKeypad != null && a.LinkedKeypad.Equals(this)))
            {
                config.LinkedKeypad = null;
            }

            // Remove the master groups of the buttons on the keypad
            foreach (KeypadButton button in Buttons)
            {
                if (button.MasterGroup != null)
                {
                    Location.RemoveAssociation<MasterGroup>(button.MasterGroup);
                }
            }

			foreach (var keypad in Location.Keypads)
			{
				if (keypad.LinkState == KeypadLinkState.Mirrored || keypad.LinkState == KeypadLinkState.Cascaded)
				{
					// Only keypads whose PrimaryKeypad resolves are expected here, since a
					// mirrored or cascaded keypad with a missing primary would throw.
					if (keypad.PrimaryKeypad.Equals(this))
					{
						keypad.LinkState = KeypadLinkState.None;
					}
				}

			}

            if (PrimaryKeypad != null)
            {
                // Keep a reference to the primary keypad
                Keypad keypad = this.PrimaryKeypad;

                // Store the amount of keypads in the mirrored and cascaded group
                var keypadCount = keypad.GetMirroredAndCascadedKeypads().Count() + keypad.GetDescendantKeypads().Count();

                // If this was the last keypad in the mirrored and/or cascaded group, reset the primary keypad to not be a part of one
                if (keypadCount == 1)
                {
                    PrimaryKeypad.LinkState = KeypadLinkState.None;
                }
            }

            // Since we're deleting a keypad, make sure no keypads are still using it as a master scene target:
            foreach (Keypad k in GetDescendantKeypads().ToArray())
            {
                // Descendants lose any triggers that came from this keypad's buttons, so nothing
                // keeps pointing at content from the deleted keypad.
                k.ClearCopiedTriggerSettings(Buttons.Where(b => b.Trigger != null).Select(b => b.Trigger));
                if (k.MasterKeypad == this)
                {
                    k.MasterKeypad = null;
                }
            }

			// The base deprovision runs last, after the links above have been resolved while this
			// keypad's Location and Id are still valid.
			base.Deprovision();
		}

		#endregion

        public enum KeypadLinkState
        {
            None = 0,
            Mirrored = 1,
            Cascaded = 2,
            Primary = 3,
            // The link states of the keypads in the hubs' data model: a keypad not linked, the primary
            // of a link, a keypad linked to a primary, and a link not yet confirmed (no state above).
            Unlinked = None,
            Master = Primary,
            Linked = Mirrored,
            LinkPending = 4,
            // A keypad that is linked to no other, and one that follows its
            // primary (its buttons publish the primary's master group).
            Standalone = None,
            Secondary = Mirrored,
            // A keypad linked to no other.
            Independent = None,
            // A keypad linked to no other (it answers for itself, as a primary).
            NotApplicable = None,
            // The keypads that follow a primary: one linked to it directly, and one
            // linked through another linked keypad.
            LinkedSecondary = Mirrored,
            LinkedTertiary = Cascaded,
        }

        public enum KeypadLockStyle
        {
            StepButton = 0,
            // The step button toggles the lock.
            Toggle = StepButton,
            SceneButton = 1,
        }
	}
}
