/*
 * Models one keypad button as a JSON-serialized entity whose keypad, trigger and master group
 * links are stored only as Guids and looked up through the owning Project on every access, so they
 * follow whatever that Project currently holds. Its main job is working out which buttons on
 * linked, peer or nested keypads react when this button is pressed or released, and turning those
 * sets into ProgramEntry logic links. Many of these rules read the type of EffectiveButton rather
 * than the declared type, so a button on a linked keypad takes on the type of its primary-keypad
 * twin. PressReleaseLogicLinks combines four groups of links in a fixed order. pressedLogicLinks
 * depends on two cached button sets that it clears itself. The template and trigger methods copy
 * settings between buttons and pick a default scene by matching button names.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Oblania.Controller;
using Newtonsoft.Json;

[JsonObject(MemberSerialization.OptIn)]
public class KeypadButton : DeviceTemplate, IEntity, ICanUpdate {
  public const string tableName = "KeypadButton";

  /// <summary>
  /// Cache filled by GetMutuallyExclusiveButtons; null means not yet computed. It is public because
  /// pressedLogicLinks clears it on other button instances.
  /// </summary>
  public ISet<KeypadButton> _mutuallyExclusiveButtons;
  /// <summary>
  /// Cache filled by GetDependentButtons; null means not yet computed. It has to be cleared
  /// together with the field above, because the dependent set is derived from the mutually
  /// exclusive set.
  /// </summary>
  public ISet<KeypadButton> _dependentButtons;

  private string name;
  private CurveType buttonType;
  private UInt16 buttonNumber;
  private UInt16 buttonId;
  private Int32 brightness;
  private bool editable;
  private UInt32 buttonMask;
  private UInt32 ledMask;
  private Guid masterGroupId;
  private Project location;
  private KeypadTrigger triggerEntity;
  private Guid keypadTriggerId;
  private Guid keypadId;

  [JsonProperty("name")]
  public virtual string Name {
    get { return name; }
    set { name = value; }
  }

  [JsonProperty("button_type", NullValueHandling = NullValueHandling.Ignore)]
  public CurveType ButtonType {
    get { return buttonType; }
    set { buttonType = value; }
  }

  [JsonProperty("btn_num", NullValueHandling = NullValueHandling.Ignore)]
  public virtual UInt16 ButtonNumber {
    get { return buttonNumber; }
    set { buttonNumber = value; }
  }

  [JsonProperty("btn_id", NullValueHandling = NullValueHandling.Ignore)]
  public virtual UInt16 ButtonId {
    get { return buttonId; }
    set { buttonId = value; }
  }

  [JsonProperty("brightness", NullValueHandling = NullValueHandling.Ignore)]
  public virtual Int32 Brightness {
    get { return brightness; }
    set { brightness = value; }
  }

  [JsonProperty("editable", NullValueHandling = NullValueHandling.Ignore)]
  public virtual bool Editable {
    get { return editable; }
    set { editable = value; }
  }

  [JsonProperty("button_mask", NullValueHandling = NullValueHandling.Ignore)]
  public virtual UInt32 ButtonMask {
    get { return buttonMask; }
    set { buttonMask = value; }
  }

  [JsonProperty("led_mask", NullValueHandling = NullValueHandling.Ignore)]
  public virtual UInt32 LedMask {
    get { return ledMask; }
    set { ledMask = value; }
  }

  [JsonIgnore]
  public KeypadButton EffectiveButton {
    // With no resolvable Keypad, or when the keypad is not Primary-linked, the button stands for
    // itself. For a Press or Cancel button whose number is below the primary keypad's ButtonCount,
    // the primary's button with the same number is used instead. FirstOrDefault can return null
    // when no button there carries that number.
    get {
      if (Keypad == null) {
        return this;
      }
      if (Keypad.LinkState == Keypad.LinkState2.Primary) {
        if (ButtonType == CurveType.Press || ButtonType == CurveType.Cancel) {
          if (ButtonNumber < Keypad.PrimaryKeypad.ButtonCount) {
            return Keypad.PrimaryKeypad.Buttons.Where(o => o.ButtonNumber == ButtonNumber).FirstOrDefault();
          }
        }
      }
      return this;
    }
  }

  [JsonIgnore]
  public bool IsLinked {
    get {
      // True whenever EffectiveButton is not equal to this button, and that includes the case
      // where EffectiveButton is null.
      return !Equals(EffectiveButton);
    }
  }

  [JsonIgnore]
  public bool IsSubordinateInTrigger {
    get {
      // Needs Keypad to resolve, since Keypad.MasterKeypad is read first. A trigger that covers
      // only this button can never make it subordinate.
      if (Keypad.MasterKeypad != null && AssignedTrigger != null && AssignedTrigger.ScopedItems.Count() > 1) {
        // Of the other buttons in the trigger, the one whose keypad has the lowest GetDepth value
        // leads. This button is subordinate only if its own keypad descends from the leader's
        // keypad.
        var leadingButton = AssignedTrigger.ScopedItems.Where(o => !ReferenceEquals(o, this)).OrderBy(o => o.Keypad.GetDepth()).FirstOrDefault();
        if (leadingButton != null && Keypad.IsDescendantOf(leadingButton.Keypad)) {
          return true;
        }
      }
      return false;
    }
  }

  [JsonProperty("master_group_id", NullValueHandling = NullValueHandling.Ignore)]
  public virtual Guid MasterGroupId {
    get { return masterGroupId; }
    set { masterGroupId = value; }
  }

  [JsonIgnore]
  public virtual MasterGroup MasterGroup {
    get {
      // Only the id is stored, so the result is looked up again on every read. If Location changes
      // or the group is removed, a different group or null comes back.
      if (Location == null) {
        return null;
      }
      return Location.MasterGroups.Where(o => o.Id == MasterGroupId).FirstOrDefault();
    }
    set {
      // Assigning null stores Guid.Empty in place of an id.
      MasterGroupId = value != null ? value.Id : Guid.Empty;
    }
  }

  [JsonProperty("location")]
  public Project Location {
    get { return location; }
    set { location = value; }
  }

  [JsonIgnore]
  public virtual KeypadTrigger TriggerEntity {
    get { return triggerEntity; }
    set { triggerEntity = value; }
  }

  [JsonIgnore]
  public KeypadTrigger AssignedTrigger {
    get {
      KeypadTrigger trigger = null;
      if (Location != null) {
        // TryGetValue leaves trigger null when no trigger is registered under the id.
        Location.keypadTriggersById.TryGetValue(KeypadTriggerId, out trigger);
      }
      return trigger;
    }
    set {
      // Only the id is kept; the trigger object is fetched from Location.keypadTriggersById on the
      // next read.
      KeypadTriggerId = value != null ? value.Id : Guid.Empty;
    }
  }

  [JsonProperty("keypad_trigger_id")]
  public virtual Guid KeypadTriggerId {
    get { return keypadTriggerId; }
    set { keypadTriggerId = value; }
  }

  [JsonIgnore]
  public Keypad Keypad {
    get {
      Keypad keypad = null;
      if (Location != null) {
        // Same id-based lookup as AssignedTrigger, through Location.keypadsById.
        Location.keypadsById.TryGetValue(KeypadId, out keypad);
      }
      return keypad;
    }
    set {
      // The setter only records the id, so the constructor below can set it before the project is
      // attached.
      KeypadId = value != null ? value.Id : Guid.Empty;
    }
  }

  [JsonProperty("keypad_id")]
  public virtual Guid KeypadId {
    get { return keypadId; }
    set { keypadId = value; }
  }

  [JsonConstructor]
  internal KeypadButton() {
    ButtonType = CurveType.None;
  }

  public KeypadButton(Project pProject) {
    ButtonType = CurveType.None;
    pProject.AddChild(this);
  }

  public KeypadButton(string pName, Int32 pButtonIndex, Int32 pButtonId, Keypad pKeypad, Project pProject)
  {
    Name = pName;
    // The casts keep only the low 16 bits, so 65536 becomes 0.
    ButtonNumber = (UInt16)pButtonIndex;
    ButtonId = (UInt16)pButtonId;
    Keypad = pKeypad;
    ButtonType = CurveType.None;
    pProject.AddChild(this);
  }

  #region Types

  /// <summary>
  /// Read from the string table on every access.
  /// </summary>
  public string KindName => StringTable.GetString(16040);

  #endregion

  #region Content Methods

  public void RevertToDefaultMasterGroup() {
    // Clears the stored trigger id, so AssignedTrigger no longer resolves the previous trigger.
    AssignedTrigger = null;
  }

  public List<UInt16> PressedButtonIds() {
    // RelatedButtons can contain null entries, because helper lookups use FirstOrDefault. Those
    // entries are filtered out before the ids are taken.
    var effectedButtons = RelatedButtons();
    return effectedButtons.Where(o => o != null).Select(o => o.ButtonId).ToList();
  }

  public List<UInt16> ReleasedButtonIds() {
    var effectedButtons = RespondingButtons();
    return effectedButtons.Where(o => o != null).Select(o => o.ButtonId).ToList();
  }

  public List<ProgramEntry> PressReleaseLogicLinks() {
    // Links are appended in a fixed order: Feedback for related buttons, PartIn for responding
    // buttons, then the analog-profile links, then the relay links.
    var logicLinks = new List<ProgramEntry>();
    var effectedButtons = RelatedButtons();

    #region Pressed Commands

    foreach (var button in effectedButtons.Where(o => o != null)) {
      logicLinks.Add(new ProgramEntry(new ProgramAddress(0xFFFF, 0xFFFF, DeviceFamilies.InterfaceType.Virtual, button.ButtonId, 0xFFFF), DeviceFamilies.TLogicType.Feedback, DeviceFamilies.TLogicAction.Activate));
    }

    #endregion

    #region Released Commands

    var respondingButtons = RespondingButtons();

    foreach (var button in respondingButtons.Where(o => o != null)) {
      logicLinks.Add(new ProgramEntry(new ProgramAddress(0xFFFF, 0xFFFF, DeviceFamilies.InterfaceType.Virtual, button.ButtonId, 0xFFFF), DeviceFamilies.TLogicType.PartIn, DeviceFamilies.TLogicAction.Activate));
    }

    #endregion

    #region Assemble LogicLinks
    logicLinks.AddRange(pressedLogicLinks());
    logicLinks.AddRange(relayLogicLinks());
    #endregion
    
    return logicLinks;
  }

  public List<ProgramEntry> pressedLogicLinks() {
    var logicLinks = new List<ProgramEntry>();

    // Only preset-profile analog configurations apply, and only when this keypad is the linked
    // keypad itself or one of its children or descendants.
    foreach (var pButton_ in Location.AnalogIoConfigurations) {
      if (pButton_.IsPresetProfile) {
        if (pButton_.LinkedKeypad != null && (pButton_.LinkedKeypad.GetChildKeypads().Union(pButton_.LinkedKeypad.GetDescendantKeypads()).Concat(new List<Keypad> { pButton_.LinkedKeypad }).Contains(Keypad))) {
          // Port numbers start at 1 and become zero-based indexes. Mask bit 0 addresses the first
          // logic input.
          var Input_ = new ProgramAddress(0xFFFF, pButton_.Satellite.LogicalAddress, DeviceFamilies.InterfaceType.Keypad, (ushort)returnButtonIndex(pButton_.FirstPortNumber), converToLogicMask(pButton_,0));
          
          // A keypad with a special button emits a Feedback link only from a button whose
          // effective type is Cancel. A keypad without one emits a PartIn link from every button
          // that reaches this point.
          if(Keypad.HasSpecialButton() && EffectiveButton.ButtonType == CurveType.Cancel) {
            ProgramEntry link = new ProgramEntry(Input_, DeviceFamilies.TLogicType.Feedback, DeviceFamilies.TLogicAction.Activate);
            logicLinks.Add(link);
          } else if(!Keypad.HasSpecialButton()){
            ProgramEntry link = new ProgramEntry(Input_, DeviceFamilies.TLogicType.PartIn, DeviceFamilies.TLogicAction.Activate);
            logicLinks.Add(link);
          }

          if(pButton_.Profile == Controller.AnalogProfile.Serena){
            
            // Serena profiles use a second input address, built the same way but with mask bit 1.
            var Input2_ = new ProgramAddress(0xFFFF, pButton_.Satellite.LogicalAddress, DeviceFamilies.InterfaceType.Keypad, (ushort)returnButtonIndex(pButton_.FirstPortNumber), converToLogicMask(pButton_,1));
            
            // This is the button chosen on the linked keypad. Its caches are cleared so its sets
            // are computed from the current trigger and keypad layout.
            var button =  pButton_.LinkedKeypad.Buttons.Where(o => o.ButtonNumber == pButton_.SelectedKeypadButtonNum).First();
            button._mutuallyExclusiveButtons = null;
            button._dependentButtons = null;
            
            // The mutually exclusive check runs first, so a button that is in both sets gets only
            // the Feedback link.
            if(button.GetMutuallyExclusiveButtons().Contains(this)){
              ProgramEntry link = new ProgramEntry(Input2_, DeviceFamilies.TLogicType.Feedback, DeviceFamilies.TLogicAction.Activate);
              logicLinks.Add(link);
            } else if(button.GetDependentButtons().Contains(this)){
              ProgramEntry link = new ProgramEntry(Input2_, DeviceFamilies.TLogicType.PartIn, DeviceFamilies.TLogicAction.Activate);
              logicLinks.Add(link);
            }
          }
        }
      }
    }
    // The selected button's sets are cleared before each use above; this clears this
    // instance's own cache.
    _mutuallyExclusiveButtons = null;
    _dependentButtons = null;
    return logicLinks;
  }
  
  private IEnumerable<KeypadButton> GetMutuallyExclusiveButtons() {
    if(_mutuallyExclusiveButtons != null) {
      return _mutuallyExclusiveButtons;
    }
    // The set always contains this button. Without a trigger it is returned uncached, so it is
    // rebuilt on every call.
    ISet<KeypadButton> mutuallyExclusiveButtons = new HashSet<KeypadButton>();
    mutuallyExclusiveButtons.Add(this);
    if(AssignedTrigger == null) {
      return mutuallyExclusiveButtons;
    }
    foreach(var b in AssignedTrigger.ScopedItems) {
      // Trigger members count when their keypad descends from this keypad or is linked above it.
      if(b.Keypad.IsDescendantOf(Keypad) || b.Keypad.IsLinkedAbove(Keypad)) {
        mutuallyExclusiveButtons.Add(b);
      }
    }
    _mutuallyExclusiveButtons = mutuallyExclusiveButtons;
    return mutuallyExclusiveButtons;
  }

  private IEnumerable<KeypadButton> GetDependentButtons() {
    if(_dependentButtons != null) {
      return _dependentButtons;
    }
    ISet<KeypadButton> dependentButtons = new HashSet<KeypadButton>();
    ISet<Keypad> relevantBindings = new HashSet<Keypad>();
    // The dependent set is built from the mutually exclusive set, which may already be cached.
    var groups = GetMutuallyExclusiveButtons();
    
    foreach(var group in groups) {
      // Collects the peer keypads of every keypad that holds a mutually exclusive button. Each
      // peer then contributes all of its buttons whose effective type is Press.
      relevantBindings.UnionWith(group.Keypad.GetPeerKeypads());
    }
    foreach(var binding in relevantBindings) {
      dependentButtons.UnionWith(binding.Buttons.Where(o => o.EffectiveButton.ButtonType == CurveType.Press));
    }
    bool noGroupButtonWithBinding;

    // A subordinate keypad adds its Press buttons only when no button of this trigger sits on it.
    // Without a trigger, every subordinate keypad adds its Press buttons.
    foreach(var binding in Keypad.GetSubordinateKeypads()) {
      noGroupButtonWithBinding = true;
      if(AssignedTrigger != null) {
        foreach(var groupButton in AssignedTrigger.ScopedItems) {
          if(binding.Buttons.Contains(groupButton)) {
            noGroupButtonWithBinding = false;
            break;
          }
        }
      }
      if(noGroupButtonWithBinding){
        dependentButtons.UnionWith(binding.Buttons.Where(o => o.EffectiveButton.ButtonType == CurveType.Press));
      }
    }
    _dependentButtons = dependentButtons;
    return dependentButtons;
  }

  private byte returnButtonIndex(uint pPortNumber) {
    // Port 1 maps to index 0 and port 4 maps to index 3.
    return (byte)(pPortNumber - 1);
  }
  
  private UInt16 converToLogicMask(AnalogOutputDevice pBinding_, int bit_) {
    // In non-Custom Hold mode the bit is inverted within the port mask. Example with two ports
    // (mask 3): bit 0 gives ~0 & 3 = 3, and bit 1 gives ~1 & 3 = 2. In every other mode the bit is
    // returned unchanged, as 0 or 1.
    if(pBinding_.OpenOrClosedMode != OpenClosedMode.Custom && pBinding_.HardwareConfiguration == HardwareMode.Hold) {
      
      var polarity_ = analogPolarityConverter(pBinding_);
      return (UInt16)(~bit_ & polarity_);
    } else {
      return (UInt16)bit_;
    }
  }

  private UInt16 analogPolarityConverter(AnalogOutputDevice pBinding) {
    // Returns a mask with one low bit set per port. Any port count other than 1 to 3 falls back to
    // four bits (15).
    switch(pBinding.NumberOfPorts) {
      case 1:
        return 1;
      case 2:
        return 3;
      case 3:
        return 7;
      default:
        return 15;
    }
  }
  
  public HashSet<KeypadButton> RelatedButtons() {
    var relatedButtons = new HashSet<KeypadButton>();
    // Each related keypad adds its exclusive buttons. This button is then added, so the set is
    // never empty.
    var dependentButtons = this.Keypad.GetRelatedKeypads();
    foreach (var dependentButton in dependentButtons) {
      relatedButtons.UnionWith(getMutuallyExclusiveButtonsForButtonMembershipInBinding(this, dependentButton));
    }
    relatedButtons.Add(this);
    return relatedButtons;
  }

  public HashSet<KeypadButton> RespondingButtons() {
    var respondingButtons = new HashSet<KeypadButton>();
    var dependentButtons = this.Keypad.GetRelatedKeypads();
    foreach (var dependentButton in dependentButtons) {
      respondingButtons.UnionWith(getRespondingButtonsForBinding(this, dependentButton));
    }

    // For a Press button, every other Press button on its own keypad also responds. The button
    // itself is left out.
    if (this.EffectiveButton.ButtonType == CurveType.Press) {
      respondingButtons.UnionWith(this.Keypad.Buttons.Where(Button => Button.EffectiveButton.ButtonType == CurveType.Press).Where(Button => !Button.Equals(this)));
    }
    return respondingButtons;
  }

  public List<ProgramEntry> relayLogicLinks() {
    var logicLinks = new List<ProgramEntry>();
    // Nothing is emitted unless the keypad has a free alarm slot. After that, a keypad with a lock
    // button links its Cancel buttons as Feedback, and a keypad without one links its Press
    // buttons as PartIn.
    if (Keypad.HasFreeAlarmSlot()) {
      if (Keypad.HasLockButton() && this.EffectiveButton.ButtonType == CurveType.Cancel) {
        logicLinks.Add(
          new ProgramEntry(
            new ProgramAddress(0xFFFF, 0xFFFF, DeviceFamilies.InterfaceType.RelayState, 126, 0xFFFF),
            DeviceFamilies.TLogicType.Feedback,
            DeviceFamilies.TLogicAction.Activate)
        );
      } else if (!Keypad.HasLockButton() && this.EffectiveButton.ButtonType == CurveType.Press) {
        logicLinks.Add(
          new ProgramEntry(
            new ProgramAddress(0xFFFF, 0xFFFF, DeviceFamilies.InterfaceType.RelayState, 126, 0xFFFF),
            DeviceFamilies.TLogicType.PartIn,
            DeviceFamilies.TLogicAction.Activate)
        );
      }
    }
    return logicLinks;
  }

  public void CopyTriggerFrom(KeypadButton pSourceButton)
  {
    // Copying runs only when both buttons are Press buttons and the source has a trigger. The name
    // is copied along with three trigger settings, but the trigger's scoped buttons are not
    // copied.
    if (pSourceButton.ButtonType == CurveType.Press &&
        this.ButtonType == CurveType.Press &&
        pSourceButton.AssignedTrigger != null)
    {
      Name = pSourceButton.Name;
      if (AssignedTrigger == null)
      {
        // A new trigger is created only when this button has none, so an existing trigger keeps
        // its other state.
        AssignedTrigger = new KeypadTrigger(Location);
      }
      AssignedTrigger.ContentType   = pSourceButton.AssignedTrigger.ContentType;
      AssignedTrigger.InitFadeTime  = pSourceButton.AssignedTrigger.InitFadeTime;
      AssignedTrigger.Options       = pSourceButton.AssignedTrigger.Options;
    }
  }

  private HashSet<KeypadButton> getMutuallyExclusiveButtonsForButtonMembershipInBinding(KeypadButton pButton, Keypad pBinding) {
    // Membership checks the binding against this button's Keypad rather than pButton's; the
    // callers always pass this. Bindings that descend from this keypad add nothing, except through
    // the same-trigger rule for Press.
    var membership = pBinding.IsDescendantOf(Keypad);
    var exclusiveButtons = new HashSet<KeypadButton>();                  
    switch(pButton.EffectiveButton.ButtonType) {
      case CurveType.Press:
        if(!membership) {
          // Example: Press button 2 on keypad A, where A is linked above keypad B and B has 4
          // buttons, adds B's button numbered 2. That lookup may add null.
          if(pButton.Keypad.IsLinkedAbove(pBinding) && pButton.ButtonNumber < pBinding.ButtonCount) {
            exclusiveButtons.Add(
              pBinding.Buttons
              .Where(Button => Button.ButtonNumber == pButton.ButtonNumber)
              .FirstOrDefault()
            );
          }
          // When this keypad has no Cancel button of its own, the Cancel buttons of the binding
          // act as its cancel.
          if(Keypad.Buttons.Where(o => o.EffectiveButton.ButtonType == CurveType.Cancel).Count() == 0) {
            exclusiveButtons.UnionWith(
              pBinding.Buttons.Where(o => o.EffectiveButton.ButtonType == CurveType.Cancel));
          }
        }
        // When this keypad descends from the binding, the binding's buttons whose effective button
        // uses the very same trigger instance are added.
        if(pButton.Keypad.IsDescendantOf(pBinding)) {
          var oMasterGroup = pButton.EffectiveButton.AssignedTrigger;
      
          if(oMasterGroup != null) { 
            foreach(var button in pBinding.Buttons.Where(o => ReferenceEquals(o.EffectiveButton.AssignedTrigger, oMasterGroup))) {
              exclusiveButtons.Add(button);
            }
          }
        }
        break;
      case CurveType.Cancel:
        if(!membership) {
          exclusiveButtons.UnionWith(
            pBinding.Buttons.Where(o => o.EffectiveButton.ButtonType == CurveType.Cancel)
          );
        }
        break;
      case CurveType.Analog:
        if(!membership) {
          exclusiveButtons.UnionWith(getRespondingButtonsForButtonAnalogInBinding(pButton, pBinding));
        }
        break;
      case CurveType.Mirror:
        if(!membership) {
          exclusiveButtons.UnionWith(getRespondingButtonsForButtonRelatedToSelfInBinding(pButton, pBinding));
        }
        break;
      case CurveType.Toggle:
        if(!membership) {
          // Toggle takes in both the Press and the Cancel buttons of the binding.
          exclusiveButtons.UnionWith(
            pBinding.Buttons.Where(o => o.EffectiveButton.ButtonType == CurveType.Press));
          exclusiveButtons.UnionWith(
            pBinding.Buttons.Where(o => o.EffectiveButton.ButtonType == CurveType.Cancel)
          );
        }
        break;
      default:
        break;
    }
    return exclusiveButtons;
  }

  private HashSet<KeypadButton> getRespondingButtonsForButtonAnalogInBinding(KeypadButton pButton, Keypad pBinding) {
    var exclusiveButtons = new HashSet<KeypadButton>();
    // These sets are lazy queries, so they are re-evaluated on each use. Unlike the other rules,
    // they read the declared ButtonType and not the effective one.
    var collectionButton = pBinding.Buttons.Where(o => o.ButtonType == CurveType.Analog);
    var containingButton = pButton.Keypad.Buttons.Where(o => o.ButtonType == CurveType.Analog);
    if(collectionButton.Count() != 0) {
      // With exactly one analog button on this keypad, all of the binding's analog buttons
      // respond. Otherwise the sign of Brightness chooses between up and down.
      if(containingButton.Count() == 1) {
        exclusiveButtons.UnionWith(collectionButton);
        // Mirror buttons join only when the binding has an assigned function and this keypad does
        // not.
        if (!pButton.Keypad.HasAssignedFunction() && pBinding.HasAssignedFunction()) {
          exclusiveButtons.UnionWith(pBinding.Buttons.Where(o => o.ButtonType == CurveType.Mirror));
        }
      } else if (pButton.Brightness > 0) {
        if (!collectionButton.Where(Button => Button.Brightness > 0).Count().Equals(0)) {
          exclusiveButtons.Add(collectionButton.Where(Button => Button.Brightness > 0).FirstOrDefault());
        }
        if (!pButton.Keypad.HasAssignedFunction() && pBinding.HasAssignedFunction()) {
          exclusiveButtons.UnionWith(pBinding.Buttons.Where(o => o.ButtonType == CurveType.Mirror));
        }
      } else {
        // Brightness 0 lands here, so it picks the first analog button in the binding that has
        // negative brightness.
        if (!collectionButton.Where(Button => Button.Brightness < 0).Count().Equals(0)) {
          exclusiveButtons.Add(collectionButton.Where(Button => Button.Brightness < 0).FirstOrDefault());
        }
      }
    }
    return exclusiveButtons;
  }
  
  private HashSet<KeypadButton> getRespondingButtonsForButtonRelatedToSelfInBinding(KeypadButton pButton, Keypad pBinding) {
    var exclusiveButtons = new HashSet<KeypadButton>();
    var mirrorButtons = pBinding.Buttons.Where(Button => Button.ButtonType == CurveType.Mirror);
    if(pBinding.HasAssignedFunction()) {
      // Adds the binding's mirror button with the same number. FirstOrDefault can add null when
      // there is no such button.
      exclusiveButtons.Add(mirrorButtons.Where(o => o.ButtonNumber == pButton.ButtonNumber).FirstOrDefault());
    } else {
      exclusiveButtons.UnionWith(pBinding.Buttons.Where(o => o.ButtonType == CurveType.Analog));
    }
    return exclusiveButtons;
  }

  private HashSet<KeypadButton> getRespondingButtonsForBinding(KeypadButton pButton, Keypad pBinding) {
    var membership = pBinding.IsDescendantOf(Keypad);
    var relatedButtons = new HashSet<KeypadButton>();                  

    switch(pButton.EffectiveButton.ButtonType) {
      case CurveType.Press:
        if(!membership) {
          var pressButtonsInBinding = pBinding.Buttons.Where(o => o.EffectiveButton.ButtonType == CurveType.Press);
          // The binding's Press buttons that are already mutually exclusive are left out. The
          // exclusive set is recomputed here.
          relatedButtons.UnionWith(pressButtonsInBinding.Except(getMutuallyExclusiveButtonsForButtonMembershipInBinding(pButton, pBinding)));
          if(Keypad.Buttons.Where(o => o.EffectiveButton.ButtonType == CurveType.Cancel).Count() == 0) {
            relatedButtons.UnionWith(pBinding.Buttons.Where(o => o.EffectiveButton.ButtonType == CurveType.Cancel));
          }
        }
        break;
      case CurveType.Cancel:
        if(!membership) {
          // A Cancel button reaches the binding's Press buttons only when the binding has no
          // Cancel button of its own.
          if(pBinding.Buttons.Where(o => o.EffectiveButton.ButtonType == CurveType.Cancel).Count() == 0) {
            relatedButtons.UnionWith(pBinding.Buttons.Where(o => o.EffectiveButton.ButtonType == CurveType.Press));
          }
        }
        break;
      case CurveType.Toggle:
        if(!membership) {
          relatedButtons.UnionWith(pBinding.Buttons.Where(o => o.EffectiveButton.ButtonType == CurveType.Cancel));
        }
        break;
    }
    return relatedButtons;
  }

  public virtual void Delete() {
    // The master group is found through Location, so it must be detached before Location is
    // cleared below. After that, MasterGroup returns null.
    if (MasterGroup != null) {
      MasterGroup.Detach();
    }
    Location.RemoveChild(this);
    Location = null;
  }

  public void ApplyTemplate() {
    // The template button is searched for in the parent Project, matched on the inherited
    // TemplateId. If the parent is not a Project or nothing matches, the button stays unchanged.
    var project_ = Location.Parent2 as Project;
    if(project_ != null) {
      var compatibleButton_ = project_.KeypadButtons.FirstOrDefault(o => o.Id == this.TemplateId);
      if(compatibleButton_ != null) {
        // ButtonId, the keypad link and the master group id are not copied.
        Name = compatibleButton_.Name;
        ButtonType = compatibleButton_.ButtonType;
        ButtonNumber = compatibleButton_.ButtonNumber;
        Brightness = compatibleButton_.Brightness;
        Editable = compatibleButton_.Editable;
        ButtonMask = compatibleButton_.ButtonMask;
        LedMask = compatibleButton_.LedMask;
        // For Press and Toggle buttons this replaces the current trigger with a new default one.
        AssignDefaultTrigger();
      }
    }
  }

  public void AssignDefaultTrigger() {
    // Other button types keep their current trigger untouched.
    if (ButtonType == CurveType.Press || ButtonType == CurveType.Toggle) {
      AssignedTrigger = new KeypadTrigger(Location);
      // Linear scenes are excluded, and the rest are ordered by descending SceneType value, so the
      // higher enum value wins a tie. Name must be non-null here, since it is lowercased.
      var oOrdinalMasterGroups = Location.Scenes.Where(o => o.SceneType != Scene.Ordinal.Linear).OrderByDescending(o => o.SceneType).ToArray();
      var oMasterGroup = oOrdinalMasterGroups.Where(o => o.ButtonNames.Contains(Name.ToLower())).FirstOrDefault();
      if (oMasterGroup == null) {
        // The fallback matches a string-table prefix followed by the one-based button number. For
        // example, ButtonNumber 0 looks for the prefix followed by "1".
        oMasterGroup = oOrdinalMasterGroups.Where(o => o.ButtonNames.Contains(StringTable.GetString(16037) + (ButtonNumber + 1))).FirstOrDefault();
      }
      if (oMasterGroup != null) {
        AssignedTrigger.Options = oMasterGroup;
        // Master scenes set Alternate and Branching scenes set Extended. Any other scene type
        // leaves the ContentType of the new trigger unchanged.
        if (oMasterGroup.SceneType == Scene.Ordinal.Master) {
          AssignedTrigger.ContentType = KeypadTrigger.TriggerContentType.Alternate;
        } else if (oMasterGroup.SceneType == Scene.Ordinal.Branching) {
          AssignedTrigger.ContentType = KeypadTrigger.TriggerContentType.Extended;
        }
      }
    }
  }
  #endregion
}
