using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using ActionDevice = InterfaceRecord;
using ButtonType = Oblania.Data.Entities.EnumKeypadButtonType;
using Opcode = EnumCodec.OpcodeType;

/// <summary>
/// The keypad publish's configuration (KeypadLogicBuilder), as the device protocol's requests. The
/// faceplate (SetFaceplateConfig) and each button (SetButtonConfig) go as FaceplateStorageRecord's
/// tagged chunks: a keypad's faceplate with its four flags (FaceplateV1Chunk) and its buttons with
/// their synced and exclusive buttons (ButtonV1Chunk), or, for an Ember keypad, the faceplate with its
/// options word (FaceplateChunk) and the buttons with their four master groups and lamp options
/// (ButtonChunk). Logic actions go as SetLogic (LogicBlock: the button, the action and its rules), the
/// timer buttons' show groups as SetKeypadTimeTriggers.
/// </summary>
public static class KeypadConfigFactory
{
    public static List<ActionItem> BuildKeypadConfig(DeviceAddress device, string name, int buttonCount, ushort masterGroup,
        bool useTriggerBrightness, bool allowPowerDown, bool allowLock, bool allPower)
    {
        var chunk = new FaceplateV1Chunk(Name(name), (byte)buttonCount, MasterGroups(masterGroup), Flag(useTriggerBrightness), Flag(allowPowerDown), Flag(allowLock), Flag(allPower));
        return Config(device, Opcode.kOpcodeType_SetFaceplateConfig, EnumCodec.TFaceplateStorageHeaderChunk.kFaceplateStorageHeader_faceplate_ver1, chunk);
    }

    public static List<ActionItem> BuildEmberKeypadConfig(DeviceAddress device, string name, int buttonCount, ushort masterGroup,
        bool useTriggerBrightness, bool allowPowerDown, bool allowLock, bool allPower, bool canLock, bool programmingMode, bool addPower, bool updateRequired)
    {
        EnumCodec.TFaceplateOptions options = 0;
        if (useTriggerBrightness) options |= EnumCodec.TFaceplateOptions.kFaceplateCfg_useTriggerBrightness;
        if (allowPowerDown) options |= EnumCodec.TFaceplateOptions.kFaceplateCfg_allowPowerDown;
        if (allowLock) options |= EnumCodec.TFaceplateOptions.kFaceplateCfg_allowLock;
        if (allPower) options |= EnumCodec.TFaceplateOptions.kFaceplateCfg_allPower;
        if (canLock) options |= EnumCodec.TFaceplateOptions.kFaceplateCfg_canLock;
        if (programmingMode) options |= EnumCodec.TFaceplateOptions.kFaceplateCfg_programmingMode;
        if (addPower) options |= EnumCodec.TFaceplateOptions.kFaceplateCfg_addPower;
        if (updateRequired) options |= EnumCodec.TFaceplateOptions.kFaceplateCfg_updateRequired;
        var chunk = new FaceplateChunk(Name(name), (byte)buttonCount, MasterGroups(masterGroup), options);
        return Config(device, Opcode.kOpcodeType_SetFaceplateConfig, EnumCodec.TFaceplateStorageHeaderChunk.kFaceplateStorageHeader_faceplate, chunk);
    }

    public static List<ActionItem> BuildButtonConfig(DeviceAddress device, ButtonType type, ushort buttonNumber, ushort buttonId, int brightness, bool editable,
        List<ushort> sync, List<ushort> exclusive)
    {
        var chunk = new ButtonV1Chunk(ButtonKind(type), (byte)buttonNumber, buttonId, brightness, Flag(editable),
            (byte)sync.Count, Padded(sync, 32), (byte)exclusive.Count, Padded(exclusive, 32));
        return Config(device, Opcode.kOpcodeType_SetButtonConfig, EnumCodec.TFaceplateStorageHeaderChunk.kFaceplateStorageHeader_button_ver1, chunk);
    }

    public static List<ActionItem> BuildEmberButtonConfig(DeviceAddress device, ButtonType type, ushort buttonNumber, ushort buttonId, int brightness,
        List<ushort> masterGroups, EnumCodec.SetLampStateOptions lampOptions)
    {
        var chunk = new ButtonChunk(ButtonKind(type), (byte)buttonNumber, buttonId, brightness, (byte)lampOptions, Padded(masterGroups, 4));
        return Config(device, Opcode.kOpcodeType_SetButtonConfig, EnumCodec.TFaceplateStorageHeaderChunk.kFaceplateStorageHeader_button, chunk);
    }

    /// <summary>
    /// One logic action of the button (or of the keypad, for an empty source) with its entries as
    /// the action's rules.
    /// </summary>
    public static List<ActionItem> BuildLogicAction(ChannelAddress target, ActionDevice source, EnumCodec.TLogicAction action, List<LogicEntry> entries)
    {
        return Action(target, Opcode.kOpcodeType_SetLogic, LogicRecord(source, action, entries).ToBytes());
    }

    /// <summary>The SetLogic record: the source, the action and the entries as its rules.</summary>
    internal static LogicBlock LogicRecord(ActionDevice source, EnumCodec.TLogicAction action, List<LogicEntry> entries)
    {
        LogicRule[] rules = new LogicRule[Math.Max((int)LogicBlock.MaxRules, entries.Count)];
        for (int i = 0; i < rules.Length; i++)
        {
            rules[i] = i < entries.Count ? Rule(entries[i]) : new LogicRule();
        }
        return new LogicBlock(source, action, (ushort)entries.Count, rules);
    }

    /// <summary>
    /// The timer buttons (each a button number and the show group it runs) of the master group.
    /// </summary>
    public static List<ActionItem> BuildTimeTriggers(ChannelAddress target, ushort masterGroup, List<Tuple<ushort, int>> timerButtons)
    {
        var record = new KeypadTimeTriggers(masterGroup, timerButtons.Select(b => b.Item1).ToArray(), timerButtons.Select(b => (byte)b.Item2).ToArray());
        return Action(target, Opcode.kOpcodeType_SetKeypadTimeTriggers, record.ToBytes());
    }

    private static LogicRule Rule(LogicEntry entry)
    {
        ExtendedAddress address = entry.Address;
        return new LogicRule(new InterfaceDescriptor(address.Pan, address.LogicalAddress, address.Interface, address.Channel, address.SubChannel), entry.EntryType, entry.Action);
    }

    /// <summary>
    /// The keypad button kinds as the faceplate stores them: scene buttons, intensity buttons
    /// (brightness up and down, sliders), step, power and lock buttons; any other is a scene button.
    /// </summary>
    private static EnumCodec.TKeypadButtonType ButtonKind(ButtonType type)
    {
        switch (type)
        {
            case ButtonType.Power:
                return EnumCodec.TKeypadButtonType.kKeypadButtonType_power;
            case ButtonType.Step:
                return EnumCodec.TKeypadButtonType.kKeypadButtonType_step;
            case ButtonType.Lock:
                return EnumCodec.TKeypadButtonType.kKeypadButtonType_lock;
            case ButtonType.BrightnessUp:
            case ButtonType.BrightnessDown:
            case ButtonType.Slider:
            case ButtonType.VirtualSlider:
            case ButtonType.IntensityButton:
                return EnumCodec.TKeypadButtonType.kKeypadButtonType_intensity;
            default:
                return EnumCodec.TKeypadButtonType.kKeypadButtonType_scene;
        }
    }

    private static byte[] Name(string name)
    {
        byte[] bytes = new byte[FaceplateChunk.NameLength];
        Encoding.ASCII.GetBytes(name, 0, Math.Min(name.Length, bytes.Length - 1), bytes, 0);
        return bytes;
    }

    private static ushort[] MasterGroups(ushort masterGroup)
    {
        return new ushort[] { masterGroup, 0, 0, 0 };
    }

    private static ushort[] Padded(List<ushort> values, int length)
    {
        return values.Concat(Enumerable.Repeat((ushort)0, Math.Max(0, length - values.Count))).ToArray();
    }

    private static byte Flag(bool value)
    {
        return value ? (byte)1 : (byte)0;
    }

    private static List<ActionItem> Config(DeviceAddress device, Opcode opcode, EnumCodec.TFaceplateStorageHeaderChunk header, ICursorCodec chunk)
    {
        return Action(new ChannelAddress(device), opcode, new FaceplateStorageRecord(header, chunk).ToBytes());
    }

    private static List<ActionItem> Action(ChannelAddress target, Opcode opcode, byte[] payload)
    {
        return new List<ActionItem>
        {
            new ActionItem
            {
                Targets = new HashSet<ControlTarget> { target },
                Commands = new List<CommandItem> { new CommandItem(MessageFactory.CreateCommandRequest(null, opcode, payload, 0)) }
            }
        };
    }
}
