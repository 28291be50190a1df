/*
 * Holds one keypad button, stored as JSON and tied to its location, keypad, trigger and master
 * group only by Guid ids that are resolved through the location on each read. From those links it
 * works out which buttons on related keypads should act in sync with this one and which should be
 * mutually exclusive with it. GetLogicEntryList turns that into LogicEntry records for the button,
 * then adds entries for analog occupancy sensor ports and the auto-off timer. The occupancy sensor
 * rules use two cached sets that the analog method clears on the selected button before every use,
 * so they are rebuilt from current triggers on each call.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Oblania.Data.Entities
{
    using EnumAIOOpenOrClosedMode = Oblania.Data.Entities.eOpenOrClosedMode;
    using EnumAIOHardwareConfiguration = Oblania.Data.Entities.eAioHardwareConfiguration;

    using Oblania.Controller;
    using Oblania.Types;
    using Newtonsoft.Json;

    /// <summary>
    /// OptIn serialization writes only members marked JsonProperty, so the resolved links and the
    /// occupancy caches are never serialized.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class KeypadButton : TemplatedItem, ISyncable, ILocatable
    {
        /// <summary>
        /// Returned by GetIdentifier, so every instance reports the same type tag.
        /// </summary>
        public const string Identifier = "KeypadButton";

        /// <summary>
        /// Cache for AIOOccSensorSyncLogic; null means not yet computed, and it is only stored when
        /// the button has a trigger.
        /// </summary>
        public ISet<KeypadButton> AIOOccSensorSyncList;
        /// <summary>
        /// Cache for AIOOccSensorExclLogic; null means not yet computed.
        /// </summary>
        public ISet<KeypadButton> AIOOccSensorExclList;

        #region Primitive Properties

        private string _name;
        private EnumKeypadButtonType _buttonType;
        private ushort _btnNum;
        private ushort _btnId;
        private int _brightness;
        private bool _editable;
        private uint _buttonMask;
        private uint _ledMask;
        private System.Guid _masterGroupId;
        private Data.Entities.Location _location;
        private KeypadTrigger _newTrigger;
        private System.Guid _triggerId;
        private System.Guid _keypadId;

        [JsonProperty("name")]
        public virtual string Name
        {
            get { return _name; }
            set
            {
                _name = value;
            }
        }

        [JsonProperty("button_type", NullValueHandling = NullValueHandling.Ignore)]
        public EnumKeypadButtonType ButtonType
        {
            get { return this._buttonType; }
            set
            {
                _buttonType = value;
            }
        }

        [JsonProperty("btn_num", NullValueHandling = NullValueHandling.Ignore)]
        public virtual ushort BtnNum
        {
            get { return _btnNum; }
            set
            {
                _btnNum = value;
            }
        }

        [JsonProperty("btn_id", NullValueHandling = NullValueHandling.Ignore)]
        public virtual ushort BtnId
        {
            get { return _btnId; }
            set
            {
                _btnId = value;
            }
        }

        [JsonProperty("brightness", NullValueHandling = NullValueHandling.Ignore)]
        public virtual int Brightness
        {
            get { return _brightness; }
            set
            {
                _brightness = value;
            }
        }

        [JsonProperty("editable", NullValueHandling = NullValueHandling.Ignore)]
        public virtual bool Editable
        {
            get { return this._editable; }
            set
            {
                _editable = value;
            }
        }

        [JsonProperty("button_mask", NullValueHandling = NullValueHandling.Ignore)]
        public virtual uint ButtonMask
        {
            get { return this._buttonMask; }
            set
            {
                _buttonMask = value;
            }
        }

        [JsonProperty("led_mask", NullValueHandling = NullValueHandling.Ignore)]
        public virtual uint LedMask
        {
            get { return this._ledMask; }
            set
            {
                _ledMask = value;
            }
        }

        /// <summary>
        /// The button whose settings actually apply: on a mirrored keypad, a Scene or Power button
        /// whose number is within the primary keypad's scene and power count takes the primary's
        /// button with the same BtnNum. For example, with 4 such buttons on the primary, BtnNum 2
        /// resolves there, but BtnNum 5 stays this. The result can be null if the primary has no
        /// button with that number.
        /// </summary>
        [JsonIgnore]
        public KeypadButton PublishedButton
        {
            get
            {
                if (Keypad == null)
                {
                    return this;
                }

                if (Keypad.LinkState == Keypad.KeypadLinkState.Mirrored &&
                    (ButtonType == EnumKeypadButtonType.Scene || ButtonType == EnumKeypadButtonType.Power) &&
                    BtnNum < this.Keypad.PrimaryKeypad.NumberOfSceneAndPowerButtons)
                {
                    return this.Keypad.PrimaryKeypad.Buttons.Where(x => x.BtnNum == this.BtnNum).FirstOrDefault();
                }
                return this;
            }
        }

        /// <summary>
        /// True whenever PublishedButton is not this button, which includes the case where it
        /// resolves to null.
        /// </summary>
        [JsonIgnore]
        public bool IsMirrored
        {
            get { return Equals(PublishedButton) == false; }
        }

        /// <summary>
        /// Expects Keypad to resolve. Only checked when the keypad has a master keypad and the
        /// trigger is shared with at least one other button. Among the other sharers, the one whose
        /// keypad has the lowest hierarchy level is taken, and the result is whether this keypad
        /// descends from it.
        /// </summary>
        [JsonIgnore]
        public bool IsUsingAncestorScene
        {
            get
            {
                if (Keypad.MasterKeypad != null && Trigger != null && Trigger.KeypadButtons.Count() > 1)
                {
                    var button =
                    Trigger.KeypadButtons.Where(kb => kb != this)
                    .OrderBy(x => x.Keypad.GetHierarchyLevel()).FirstOrDefault();
                    if (button != null && Keypad.IsDescendantOf(button.Keypad))
                        return true;
                }
                return false;
            }
        }

        [JsonProperty("master_group_id", NullValueHandling = NullValueHandling.Ignore)]
        public virtual System.Guid MasterGroupId
        {
            get { return _masterGroupId; }
            set
            {
                _masterGroupId = value;
            }
        }

        /// <summary>
        /// Resolved by MasterGroupId from the location's groups, so it is null without a location
        /// or for an unknown id. The setter stores only the id, and null stores Guid.Empty.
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
                return this.Location.MasterGroups.Where(mg => mg.Id == MasterGroupId).FirstOrDefault();
            }
            set
            {
                MasterGroupId = value != null ? value.Id : Guid.Empty;
            }
        }

        [JsonProperty("location")]
        public Data.Entities.Location Location
        {
            get { return _location; }
            set
            {
                _location = value;
            }
        }

        /// <summary>
        /// Backed by its own field and not persisted. It is independent of TriggerId and of the
        /// Trigger property.
        /// </summary>
        [JsonIgnore]
        public virtual KeypadTrigger LegacyTrigger
        {
            get { return this._newTrigger; }
            set
            {
                _newTrigger = value;
            }
        }

        /// <summary>
        /// Looked up by TriggerId in the location's trigger index, so it is null with no location
        /// or an unknown id. Setting a trigger keeps only its Id, so the getter returns it only if
        /// the location has it indexed.
        /// </summary>
        [JsonIgnore]
        public KeypadTrigger Trigger
        {
            get
            {
                KeypadTrigger trigger = null;
                if (Location != null)
                {
                    Location.KeypadTriggersById.TryGetValue(TriggerId, out trigger);
                }
                return trigger;
            }
            set { TriggerId = value != null ? value.Id : Guid.Empty; }
        }

        [JsonProperty("keypad_trigger_id")]
        public virtual System.Guid TriggerId
        {
            get { return _triggerId; }
            set
            {
                _triggerId = value;
            }
        }

        /// <summary>
        /// Same id-based lookup as Trigger, using the location's keypad index.
        /// </summary>
        [JsonIgnore]
        public Keypad Keypad
        {
            get
            {
                Keypad link = null;
                if (Location != null)
                {
                    Location.KeypadsById.TryGetValue(KeypadId, out link);
                }
                return link;
            }
            set { KeypadId = value != null ? value.Id : Guid.Empty; }
        }

        [JsonProperty("keypad_id")]
        public virtual System.Guid KeypadId
        {
            get { return _keypadId; }
            set
            {
                _keypadId = value;
            }
        }

        #endregion

        /// <summary>
        /// Used by deserialization. It does not register the button with a location, and Location
        /// arrives through the "location" property.
        /// </summary>
        [JsonConstructor]
        internal KeypadButton()
        {
            ButtonType = EnumKeypadButtonType.Text;
        }

        /// <summary>
        /// The location must not be null, because the button registers itself with it.
        /// </summary>
        public KeypadButton(Data.Entities.Location location)
        {
            ButtonType = EnumKeypadButtonType.Text;
            location.AddAssociation(this);
        }

        /// <summary>
        /// The int arguments are cast to ushort, so values above 65535 wrap (65537 becomes 1). The
        /// keypad is linked only by its Id.
        /// </summary>
        public KeypadButton(string name, int localNum, int logicalId, Keypad touchpad,
            Data.Entities.Location location)
        {
            this.Name = name;
            BtnNum = (ushort)localNum;
            BtnId = (ushort)logicalId;
            this.Keypad = touchpad;
            ButtonType = EnumKeypadButtonType.Text;
            location.AddAssociation(this);
        }

        public string GetIdentifier
        {
            get { return Identifier; }
        }

        /// <summary>
        /// Only resets TriggerId to Guid.Empty. The trigger object is left in the location.
        /// </summary>
        public void ClearTrigger()
        {
            Trigger = null;
        }

        /// <summary>
        /// BtnIds of GetSyncedButtons, which always includes this button's own id. Nulls are
        /// dropped because per-keypad lookups can add null.
        /// </summary>
        public List<ushort> GetSyncList()
        {
            var syncedButtons = GetSyncedButtons();

            return
                syncedButtons.Where(x => x != null).Select(x => x.BtnId).ToList();
        }

        /// <summary>
        /// BtnIds of GetExclusiveButtons, with nulls dropped. This button is not added by that
        /// method, though it can still appear through another keypad's button set.
        /// </summary>
        public List<ushort> GetExclusiveList()
        {
            var exclusiveButtons = GetExclusiveButtons();

            return
                exclusiveButtons.Where(x => x != null).Select(x => x.BtnId)
                .ToList();
        }

        /// <summary>
        /// Entries come in a fixed order: button sync, button exclusive, analog sensor, then timer.
        /// Button targets carry only the logical BtnId, with the other address fields all set to
        /// 65535.
        /// </summary>
        public List<LogicEntry> GetLogicEntryList()
        {
            var logicEntries = new List<LogicEntry>();

            foreach (var syncedButton in GetSyncedButtons().Where(x => x != null))
            {
                logicEntries.Add(new LogicEntry(new ExtendedAddress(65535, 65535, EnumCodec.InterfaceType.kInterfaceType_Button, (ushort)syncedButton.BtnId, 65535), EnumCodec.TLogicType.kLogicType_sync, EnumCodec.TLogicAction.kLogicAction_normal));
            }

            foreach (var exclusiveButton in GetExclusiveButtons().Where(x => x != null))
            {
                logicEntries.Add(new LogicEntry(new ExtendedAddress(65535, 65535, EnumCodec.InterfaceType.kInterfaceType_Button, exclusiveButton.BtnId, 65535), EnumCodec.TLogicType.kLogicType_excl, EnumCodec.TLogicAction.kLogicAction_normal));
            }

            logicEntries.AddRange(GetAnalogIOLogicEntryList());
            logicEntries.AddRange(GetTimerLogicEntryList());

            return logicEntries;
        }

        /// <summary>
        /// Requires Location to be set. Each analog configuration linked to a keypad applies when
        /// this button's keypad is the linked keypad, one mirrored or cascaded with it, or one of
        /// its descendants. The first port then gives a sync entry for a published Power button on
        /// a keypad published as a power-button keypad, and an exclusive entry for any button on a
        /// keypad that is not. A non-power button on a power-button keypad gets no first-port
        /// entry.
        /// </summary>
        public List<LogicEntry> GetAnalogIOLogicEntryList()
        {
            var logicEntries = new List<LogicEntry>();

            foreach (AnalogIoConfiguration config in Location.AnalogIoConfigurations)
            {
                if (config.ProfileIsLinkedToKeypad && config.LinkedKeypad != null)
                {
                    if (config.LinkedKeypad.GetMirroredAndCascadedKeypads()
                        .Union(config.LinkedKeypad.GetDescendantKeypads()).Concat(new[] { config.LinkedKeypad })
                        .Contains(this.Keypad))
                    {
					    // OCCUPANCY SENSOR PROFILE

						ExtendedAddress firstPortAddress = new ExtendedAddress(65535, config.Satellite.LogicalAddress,
								EnumCodec.InterfaceType.kInterfaceType_AnalogInput, (ushort)GetZeroBasedPortNumber(config.FirstPortNumber),
									GetAIOPortAddress(config, 0));

						// For example, on a power-button keypad a published Scene button falls
						// through both branches and adds nothing for the first port.
						if (this.Keypad.IsPublishedAsPowerButtonKeypad() && PublishedButton.ButtonType == EnumKeypadButtonType.Power)
						{
							var logicOn = new LogicEntry(firstPortAddress, EnumCodec.TLogicType.kLogicType_sync, EnumCodec.TLogicAction.kLogicAction_normal);
							logicEntries.Add(logicOn);
						}
						else if (!this.Keypad.IsPublishedAsPowerButtonKeypad())
						{
							var logicOff = new LogicEntry(firstPortAddress, EnumCodec.TLogicType.kLogicType_excl, EnumCodec.TLogicAction.kLogicAction_normal);
							logicEntries.Add(logicOff);
						}

						// PIR+Optical sensor profile
						if (config.AnalogProfile == Oblania.Controller.Controller.AnalogProfile.PIR_And_Optical)
						{
							// Uses the same zero-based port number as the first port, but control
							// value 1 instead of 0, which GetAIOPortAddress may invert.
							var secondPortAddress = new ExtendedAddress(65535, config.Satellite.LogicalAddress,
							EnumCodec.InterfaceType.kInterfaceType_AnalogInput, (ushort)GetZeroBasedPortNumber(config.FirstPortNumber),
								GetAIOPortAddress(config, 1));

							// First throws InvalidOperationException if the linked keypad has no
							// button with the selected number.
							var button = config.LinkedKeypad.Buttons.First(x => x.BtnNum == config.SelectedKeypadButtonNum);
							// Clearing both caches forces the next two calls to rebuild the sets
							// from current triggers rather than reuse results from an earlier
							// call.
							button.AIOOccSensorSyncList = null;
							button.AIOOccSensorExclList = null;

							// Sync is checked first, so a button that falls in both sets only gets
							// the sync entry.
							if (button.AIOOccSensorSyncLogic().Contains(this))
							{
								var logicOn = new LogicEntry(secondPortAddress, EnumCodec.TLogicType.kLogicType_sync, EnumCodec.TLogicAction.kLogicAction_normal);
								logicEntries.Add(logicOn);
							}
							else if (button.AIOOccSensorExclLogic().Contains(this))
							{
								var logicOff = new LogicEntry(secondPortAddress, EnumCodec.TLogicType.kLogicType_excl, EnumCodec.TLogicAction.kLogicAction_normal);
								logicEntries.Add(logicOff);
							}
						}
                    }
                }
            }

            // The cached occupancy sync and exclusive sets are filled on the selected button of each
            // linked keypad, which is cleared above before each use, so every call rebuilds them from
            // current triggers and keypads; this clears this instance's own cache.
            AIOOccSensorSyncList = null;
            AIOOccSensorExclList = null;

            return logicEntries;
        }

        /// <summary>
        /// Starts with this button. If there is a trigger, it adds every button sharing it whose
        /// keypad descends from, or is mirrored with, this keypad. HashSet removes duplicates, such
        /// as this button appearing in its own trigger's list. With no trigger the one-element set
        /// is returned without being cached.
        /// </summary>
        private IEnumerable<KeypadButton> AIOOccSensorSyncLogic()
        {
            if (AIOOccSensorSyncList != null)
                return AIOOccSensorSyncList;

            ISet<KeypadButton> syncedButtons = new HashSet<KeypadButton>();

            syncedButtons.Add(this);

            if (Trigger == null)
                return syncedButtons;

            foreach (KeypadButton _button in Trigger.KeypadButtons)
            {
                //add to the list if these have the same triggers, and the keypad is a decendant or mirrored
                if (_button.Keypad.IsDescendantOf(Keypad) || _button.Keypad.IsMirroredWith(Keypad))
                {
                    syncedButtons.Add(_button);
                }
            }

            AIOOccSensorSyncList = syncedButtons;

            return syncedButtons;
        }

        /// <summary>
        /// Builds on the sync set. It collects the cascade keypads of every sync-set button's
        /// keypad and takes their published Scene buttons. Then it adds the published Scene buttons
        /// of each mirrored keypad that holds none of the trigger's buttons. The result can contain
        /// sync-set buttons, which is why the caller tests the sync set first.
        /// </summary>
        private IEnumerable<KeypadButton> AIOOccSensorExclLogic()
        {
            if (AIOOccSensorExclList != null)
                return AIOOccSensorExclList;

            ISet<KeypadButton> exclusiveButtons = new HashSet<KeypadButton>();
            ISet<Keypad> exlusiveKeypads = new HashSet<Keypad>();

            var sync_list = AIOOccSensorSyncLogic();

            foreach (KeypadButton _button in sync_list)
            {
                exlusiveKeypads.UnionWith(_button.Keypad.GetCascadeKeypads());
            }

            foreach (Keypad _keypad in exlusiveKeypads)
            {
                exclusiveButtons.UnionWith(_keypad.Buttons.Where(x => x.PublishedButton.ButtonType == EnumKeypadButtonType.Scene));
            }

            bool canAdd;
            //only add this if every button in the trigger's list isn't on this mirrored keypad.
            foreach (Keypad _keypad in this.Keypad.GetMirroredKeypads())
            {
                canAdd = true;

                // With no trigger no other button shares it, so every mirrored keypad is added.
                foreach (KeypadButton _button in this.Trigger != null ? this.Trigger.KeypadButtons : Enumerable.Empty<KeypadButton>())
                {
                    if (_keypad.Buttons.Contains(_button))
                    {
                        canAdd = false;
                        break;
                    }
                }

                if (canAdd)
                {
                    exclusiveButtons.UnionWith(_keypad.Buttons.Where(x => x.PublishedButton.ButtonType == EnumKeypadButtonType.Scene));
                }
            }

            AIOOccSensorExclList = exclusiveButtons;

            return exclusiveButtons;
        }

        /// <summary>
        /// Throws if the configuration has no channels.
        /// </summary>
        private ushort GetLogicalButtonIdForAIO(AnalogIoConfiguration config)
        {
            return config.OblaniaChannels[0];
        }

        /// <summary>
        /// Port numbers start at 1, so 1 becomes 0. Zero wraps under unchecked arithmetic and the
        /// cast yields 255.
        /// </summary>
        private byte GetZeroBasedPortNumber(uint portNum)
        {
            return (byte)(portNum - 1);

        }

        /// <summary>
        /// Closed mode, or any hardware other than series pull-up, uses the control value as it is.
        /// Otherwise it is bit-inverted and masked to the port count. With 2 ports (mask 0x3),
        /// control 0 gives ~0 &amp; 3 = 3 and control 1 gives ~1 &amp; 3 = 2.
        /// </summary>
        private ushort GetAIOPortAddress(AnalogIoConfiguration config, int controlVal)
        {
            ushort tmpPortAddr;

            if (config.OpenOrClosedMode == EnumAIOOpenOrClosedMode.Closed ||
                config.AIOHardwareConfiguration != EnumAIOHardwareConfiguration.SeriesPullup)
            {
                tmpPortAddr = (ushort)controlVal;
            }
            else
            {
                var mask = GetPortMask(config);
                tmpPortAddr = (ushort)(~controlVal & mask);
            }

            return tmpPortAddr;
        }

        /// <summary>
        /// A mask of the low N bits for N ports. Counts of 0, or 4 and above, all fall to the 4-bit
        /// mask 0x000F.
        /// </summary>
        private ushort GetPortMask(AnalogIoConfiguration config)
        {
            switch (config.NumberOfPorts)
            {
                case 1:
                    return 0x0001;
                case 2:
                    return 0x0003;
                case 3:
                    return 0x0007;
                default:
                    return 0x000F;
            }
        }

        /// <summary>
        /// Expects Keypad to resolve. It unions the per-keypad sync sets over all linked keypads,
        /// then always adds this button itself. The set can hold null from per-keypad lookups.
        /// </summary>
        public HashSet<KeypadButton> GetSyncedButtons()
        {
            var syncedButtons = new HashSet<KeypadButton>();
            var relatedKeypads = this.Keypad.GetLinkedKeypads();
            foreach (var relatedKeypad in relatedKeypads)
            {
                syncedButtons.UnionWith(GetSyncedButtonsForKeypad(this, relatedKeypad));
            }
            syncedButtons.Add(this);
            return syncedButtons;

        }

        /// <summary>
        /// Per-keypad exclusive sets, plus, for a published Scene button, every other published
        /// Scene button on its own keypad. This makes scenes on one keypad mutually exclusive. This
        /// button itself is not added here.
        /// </summary>
        public HashSet<KeypadButton> GetExclusiveButtons()
        {
            var exclusiveButtons = new HashSet<KeypadButton>();
            var relatedKeypads = this.Keypad.GetLinkedKeypads();
            foreach (var relatedKeypad in relatedKeypads)
            {
                exclusiveButtons.UnionWith(GetExclusiveButtonsForKeypad(this, relatedKeypad));
            }

            if (PublishedButton.ButtonType == EnumKeypadButtonType.Scene)
            {
                exclusiveButtons.UnionWith(
                this.Keypad.Buttons.Where(x => x.PublishedButton.ButtonType == EnumKeypadButtonType.Scene)
                    .Where(y => !y.Equals(this)));
            }
            return exclusiveButtons;

        }

        /// <summary>
        /// Nothing is produced unless the keypad reports an auto-off controlling master group. A
        /// keypad with a published power button syncs only its Power button to timer 126. One
        /// without a power button makes its Scene buttons exclusive with that timer, and other
        /// cases add nothing.
        /// </summary>
        public List<LogicEntry> GetTimerLogicEntryList()
        {
            var logicEntries = new List<LogicEntry>();

            if (this.Keypad.AutoOffShowControllingMasterGroup())
            {
                if (this.Keypad.HasPublishedPowerButton() && this.PublishedButton.ButtonType == EnumKeypadButtonType.Power)
                {
                    logicEntries.Add(
                        new LogicEntry(new ExtendedAddress(65535, 65535, EnumCodec.InterfaceType.kInterfaceType_Timer, (ushort)126, 65535), EnumCodec.TLogicType.kLogicType_sync, EnumCodec.TLogicAction.kLogicAction_normal));
                }
                else if (!this.Keypad.HasPublishedPowerButton() && this.PublishedButton.ButtonType == EnumKeypadButtonType.Scene)
                {
                    logicEntries.Add(
                        new LogicEntry(new ExtendedAddress(65535, 65535, EnumCodec.InterfaceType.kInterfaceType_Timer, (ushort)126, 65535), EnumCodec.TLogicType.kLogicType_excl, EnumCodec.TLogicAction.kLogicAction_normal));
                }
            }

            return logicEntries;
        }

        /// <summary>
        /// Applies only when both buttons are Scene and the template has a trigger. A trigger is
        /// created if this button lacks one, and the lines below read it back through the location
        /// lookup, so it must be indexed there by its Id.
        /// </summary>
        public void CopySettingsFromTemplate(KeypadButton templateBtn)
        {
            if (templateBtn.ButtonType == EnumKeypadButtonType.Scene && ButtonType == EnumKeypadButtonType.Scene && templateBtn.Trigger != null)
            {
                Name = templateBtn.Name;
                if (Trigger == null)
                {
                    Trigger = new KeypadTrigger(Location);
                }

                this.Trigger.ContentType = templateBtn.Trigger.ContentType;
                this.Trigger.FadeTime = templateBtn.Trigger.FadeTime;
                this.Trigger.Scene = templateBtn.Trigger.Scene;
            }
        }

        #region iBNT Subscription

        /// <summary>
        /// Callers pass this button as btn1, and the descendant test uses this.Keypad. Branches key
        /// on the published type, and types not listed give an empty set.
        /// </summary>
        private HashSet<KeypadButton> GetSyncedButtonsForKeypad(KeypadButton btn1, Keypad keypad2)
        {
            var descendant = keypad2.IsDescendantOf(this.Keypad);
            var synced_buttons = new HashSet<KeypadButton>();

            switch (btn1.PublishedButton.ButtonType)
            {
                case EnumKeypadButtonType.Scene:
                    if (descendant == false)
                    {
                        // FirstOrDefault can add null when keypad2 has no button with that number,
                        // which is why callers filter nulls.
                        if (btn1.Keypad.IsMirroredWith(keypad2) && btn1.BtnNum < keypad2.NumberOfSceneAndPowerButtons)
                        {
                            // if our keypad has these buttons it should sync with the parrent keypad scene buttons
                            synced_buttons.Add(keypad2.Buttons.Where(x => x.BtnNum == btn1.BtnNum).FirstOrDefault());
                        }
                        // A Scene button on a keypad with no published Power button also syncs
                        // with keypad2's Power buttons.
                        if (this.Keypad.Buttons.Where(x => x.PublishedButton.ButtonType == EnumKeypadButtonType.Power).Count() == 0)
                        {
                            synced_buttons.UnionWith(keypad2.Buttons.Where(x => x.PublishedButton.ButtonType == EnumKeypadButtonType.Power));
                        }
                    }
                    // Runs even when keypad2 is not a descendant. It matches keypad2's buttons by
                    // the published trigger object, not by the button's own TriggerId.
                    if (btn1.Keypad.IsDescendantOf(keypad2))
                    {
                        // also add on circular buttons (ancestor button synced across decendant keypads if it is being used by other buttons in a decendant)
                        var trigger_list = btn1.PublishedButton.Trigger;
                        if (trigger_list != null)
                        {
                            foreach (KeypadButton button in keypad2.Buttons.Where(x => x.PublishedButton.Trigger == trigger_list))
                            {
                                synced_buttons.Add(button);
                            }
                        }
                    }
                    break;

                case EnumKeypadButtonType.Power:
                    if (!descendant)
                    {
                        synced_buttons.UnionWith(keypad2.Buttons.Where(x => x.PublishedButton.ButtonType == EnumKeypadButtonType.Power));
                    }
                    break;

                case EnumKeypadButtonType.BrightnessUp:
                    if (!descendant)
                    {
                        synced_buttons.UnionWith(GetSyncedRaiseLower(btn1, keypad2));
                    }
                    break;

                case EnumKeypadButtonType.BrightnessDown:
                    if (!descendant)
                    {
                        synced_buttons.UnionWith(GetSyncedLowerRaise(btn1, keypad2));
                    }
                    break;

                case EnumKeypadButtonType.SceneInheritance:
                    if (!descendant)
                    {
                        synced_buttons.UnionWith(keypad2.Buttons.Where(x => x.PublishedButton.ButtonType == EnumKeypadButtonType.Scene));
                        synced_buttons.UnionWith(keypad2.Buttons.Where(x => x.PublishedButton.ButtonType == EnumKeypadButtonType.Power));
                    }
                    break;
            }

            return synced_buttons;
        }

        /// <summary>
        /// Mirrors GetSyncedButtonsForKeypad but applies only when keypad2 is not a descendant.
        /// Types other than Scene, Power and SceneInheritance give an empty set.
        /// </summary>
        private HashSet<KeypadButton> GetExclusiveButtonsForKeypad(KeypadButton btn1, Keypad keypad2)
        {
            var descendant = keypad2.IsDescendantOf(this.Keypad);

            var exclusive_buttons = new HashSet<KeypadButton>();
            switch (btn1.PublishedButton.ButtonType)
            {
                case EnumKeypadButtonType.Scene:
                    if (!descendant)
                    {
                        var allButtons = keypad2.Buttons.Where(x => x.PublishedButton.ButtonType == EnumKeypadButtonType.Scene);
                        // Scenes on keypad2 that are already synced with btn1 are removed, so a
                        // button is never both synced and exclusive for the same keypad.
                        var exclusiveButtonsFromList = allButtons.Except(GetSyncedButtonsForKeypad(btn1, keypad2));
                        exclusive_buttons.UnionWith(exclusiveButtonsFromList);
                        if (this.Keypad.Buttons.Where(x => x.PublishedButton.ButtonType == EnumKeypadButtonType.Power).Count() == 0)
                        {
                            exclusive_buttons.UnionWith(keypad2.Buttons.Where(x => x.PublishedButton.ButtonType == EnumKeypadButtonType.Power));
                        }
                    }
                    break;

                case EnumKeypadButtonType.Power:
                    if (!descendant)
                    {
                        // Power buttons turn keypad2's scenes exclusive only when keypad2 has no
                        // published Power button of its own.
                        if (keypad2.Buttons.Where(x => x.PublishedButton.ButtonType == EnumKeypadButtonType.Power).Count() == 0)
                        {
                            exclusive_buttons.UnionWith(keypad2.Buttons.Where(x => x.PublishedButton.ButtonType == EnumKeypadButtonType.Scene));
                        }
                    }
                    break;

                case EnumKeypadButtonType.SceneInheritance:
                    if (!descendant)
                    {
                        exclusive_buttons.UnionWith(keypad2.Buttons.Where(x => x.PublishedButton.ButtonType == EnumKeypadButtonType.Power));
                    }
                    break;
            }
            return exclusive_buttons;
        }

        /// <summary>
        /// Uses the declared ButtonType, not the published one. If btn1's keypad has exactly one
        /// BrightnessUp button, it syncs with all of keypad2's BrightnessUp buttons. Otherwise it
        /// picks the first one on keypad2 whose Brightness has the same sign; a Brightness of 0 is
        /// matched with negative ones. If btn1's keypad has no slider and keypad2 has one,
        /// keypad2's BrightnessDown buttons are also added, but only in the single-button and
        /// positive cases.
        /// </summary>
        private HashSet<KeypadButton> GetSyncedRaiseLower(KeypadButton btn1, Keypad keypad2)
        {
            var rasieLowerButtons = new HashSet<KeypadButton>();
            //first, if they are of type raise/Lower, sync them together
            var relatedLowerButtons = keypad2.Buttons.Where(x => x.ButtonType == EnumKeypadButtonType.BrightnessUp);
            var selfLowerButtons = btn1.Keypad.Buttons.Where(x => x.ButtonType == EnumKeypadButtonType.BrightnessUp);

            if (relatedLowerButtons.Count() > 0)
            {
                if (selfLowerButtons.Count() == 1)
                {
                    rasieLowerButtons.UnionWith(relatedLowerButtons);
                    if (btn1.Keypad.HasSlider() == false && keypad2.HasSlider())
                    {
                        rasieLowerButtons.UnionWith(keypad2.Buttons.Where(x => x.ButtonType == EnumKeypadButtonType.BrightnessDown));
                    }
                }
                else
                {
                    if (btn1.Brightness > 0)
                    {
                        if (relatedLowerButtons.Where(x => x.Brightness > 0).Any())
                        {
                            rasieLowerButtons.Add(relatedLowerButtons.Where(x => x.Brightness > 0).FirstOrDefault());
                        }
                        if (btn1.Keypad.HasSlider() == false && keypad2.HasSlider())
                        {
                            rasieLowerButtons.UnionWith(keypad2.Buttons.Where(x => x.ButtonType == EnumKeypadButtonType.BrightnessDown));
                        }
                    }
                    else
                    {
                        if (relatedLowerButtons.Where(x => x.Brightness < 0).Any())
                        {
                            rasieLowerButtons.Add(relatedLowerButtons.Where(x => x.Brightness < 0).FirstOrDefault());
                        }
                    }
                }
            }
            return rasieLowerButtons;
        }

        /// <summary>
        /// When keypad2 has a slider, only its BrightnessDown button with the same BtnNum is taken,
        /// which may be null. Otherwise btn1 syncs with all of keypad2's BrightnessUp buttons.
        /// </summary>
        private HashSet<KeypadButton> GetSyncedLowerRaise(KeypadButton btn1, Keypad keypad2)
        {
            //first, if they are of type raise/Lower, sync them together
            var lowerRaiseButtons = new HashSet<KeypadButton>();
            var relatedRaiseButton = keypad2.Buttons.Where(x => x.ButtonType == EnumKeypadButtonType.BrightnessDown);

            if (keypad2.HasSlider())
            {
                lowerRaiseButtons.Add(relatedRaiseButton.Where(x => x.BtnNum == btn1.BtnNum).FirstOrDefault());
            }
            else
            {
                lowerRaiseButtons.UnionWith(keypad2.Buttons.Where(x => x.ButtonType == EnumKeypadButtonType.BrightnessUp));
            }

            return lowerRaiseButtons;
        }

        #endregion

        #region Crud Operations

        /// <summary>
        /// Requires Location to be set. The linked master group is deleted first, because
        /// MasterGroup can only be resolved while Location is still set. After this, Keypad,
        /// Trigger and MasterGroup all return null.
        /// </summary>
        public virtual void Delete()
        {
            if (this.MasterGroup != null)
            {
                this.MasterGroup.Delete();
            }
            this.Location.RemoveAssociation<KeypadButton>(this);
            Location = null;
        }

        /// <summary>
        /// Finds the template button by TemplateId in the template location. It copies only the
        /// primitive settings, leaving BtnId and the links alone, then replaces the trigger through
        /// AssignDefaultContent.
        /// </summary>
        public void CopyFromTempalte()
        {
            Location templateLocation = this.Location.Template as Location;
            if (templateLocation != null)
            {
                KeypadButton template_btn =
                    templateLocation.KeypadButtons.Where(x => x.Id == this.TemplateId).FirstOrDefault();
                if (template_btn != null)
                {
                    this.Name = template_btn.Name;
                    this.ButtonType = template_btn.ButtonType;
                    this.BtnNum = template_btn.BtnNum;
                    this.Brightness = template_btn.Brightness;
                    this.Editable = template_btn.Editable;
                    this.ButtonMask = template_btn.ButtonMask;
                    this.LedMask = template_btn.LedMask;
                    this.AssignDefaultContent();
                }
            }
        }

        /// <summary>
        /// For Scene and SceneInheritance buttons a new trigger is always assigned, even if no
        /// scene matches. Name must not be null. Candidates leave out ShowOnly scenes and are
        /// ordered by SceneType descending. The first match is by lowercased name, then by "scene
        /// N" with N = BtnNum + 1, so BtnNum 0 looks for "scene 1".
        /// </summary>
        public void AssignDefaultContent()
        {
            if (this.ButtonType == EnumKeypadButtonType.Scene ||
                this.ButtonType == EnumKeypadButtonType.SceneInheritance)
            {
                Trigger = new KeypadTrigger(Location);
                var candidateScenes = Location.Scenes.Where(x => x.SceneType != Scene.SceneTypes.ShowOnly)
                    .OrderByDescending(x => x.SceneType).ToArray();
                var scene = candidateScenes
                    .Where(x => x.DefaultButtonNames.Contains(this.Name.ToLower())).FirstOrDefault();
                if (scene == null)
                {
                    scene = candidateScenes.Where(x => x.DefaultButtonNames.Contains("scene " + (this.BtnNum + 1))).FirstOrDefault();
                }

                if (scene != null)
                {
                    Trigger.Scene = scene;
                    // Only Normal and ShowEnable scenes set ContentType. Any other scene type
                    // leaves the new trigger's ContentType as constructed.
                    if (scene.SceneType == Scene.SceneTypes.Normal)
                    {
                        Trigger.ContentType = KeypadTrigger.TriggerContentType.Scene;
                    }
                    else if (scene.SceneType == Scene.SceneTypes.ShowEnable)
                    {
                        Trigger.ContentType = KeypadTrigger.TriggerContentType.TimeTriggerEntry;
                    }
                }
            }
        }

        #endregion

    }
}
