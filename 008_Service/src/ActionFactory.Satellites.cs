using System.Collections.Generic;
using System.Linq;
using Opcode = EnumCodec.OpcodeType;

/// <summary>
/// A satellite's analog trigger actions (AnalogCommandBuilder), each stored on the satellite as 010's
/// StoreTrigger (OpcodeMessage): the trigger (its interface, channel and state), the target the
/// action goes to, and the action's opcode and record: a scene played (PlayContent, the LampCommand
/// form ContentWrapper reads), a lamp state held for its keep-alive (ControlSetLampStateKeepAlive,
/// after its master action), a keypad button pressed (KeypadCommand), the master brightness
/// (ControlSetMasterBrightness), the emergency state (EmergencyMode). The satellite's role in an emergency is its emergency configuration
/// (SetEmergencyMode); its analog triggers' actions are erased together (EraseTriggers).
/// </summary>
public static partial class ActionFactory
{
    /// <summary>
    /// Erases the actions of every trigger of the device's analog inputs.
    /// </summary>
    public static List<ActionItem> ClearTriggerActions(ChannelAddress device)
    {
        var analogInputs = new InterfaceRecord(EnumCodec.InterfaceType.AnalogIo, 0xffff, 0xffff);
        return device.Command(Opcode.kOpcodeType_EraseTriggers, new LampStateBlock(1, new[] { analogInputs }));
    }

    /// <summary>
    /// The trigger plays the scene on the target with the master action: the scene's id and hash
    /// (none: 0), the master setting, the lamp options and the compression as stored (65535).
    /// </summary>
    public static List<ActionItem> ApplySceneOnTrigger(ChannelAddress device, InterfaceRecord trigger, TargetAddress target, ushort sceneId,
        Oblania.Types.Handle hash, ushort compression, NestedStatePayload master, EnumCodec.SetLampStateOptions options)
    {
        var play = new LampStateMessage(new TaggedPayload2(sceneId, new UInt32Value2(hash == null ? 0u : hash.Value)), 0,
            master.Configuration, options, 0, compression);
        return StoreTrigger(device, trigger, target, Opcode.kOpcodeType_PlayContent, new ContentWrapper(play));
    }

    /// <summary>
    /// The trigger sets the lamp state on the target, after the master action when one is given: the
    /// whole state (chromaticity, brightness, white level, power) with the options, white too with
    /// includeWhite, held for the keep-alive (ms), with the fade time and the context (a record's bytes).
    /// </summary>
    public static List<ActionItem> ApplyLampStateOnTrigger(ChannelAddress device, InterfaceRecord trigger, TargetAddress target, ServiceLampState state,
        EnumCodec.SetLampStateOptions options, uint keepAliveMs, NestedStatePayload master, object context, bool includeWhite, ushort fadeTime)
    {
        var actions = new List<ActionItem>();
        if (master != null)
        {
            actions.AddRange(StoreTrigger(device, trigger, target, Opcode.kOpcodeType_ControlSetMasterBrightness, master));
        }
        if (includeWhite)
            options |= EnumCodec.SetLampStateOptions.kSetLampStateOptions_SetWhiteLevel;
        var record = context as IRecordSerializer;
        var lampState = new LampStateKeepAliveRecord { Request = new LampStateRequest(state.ToCodecBlock(), options), KeepAliveMs = keepAliveMs, FadeTime = fadeTime };
        if (record != null)
        {
            lampState.Context = new byte[record.serialLength()];
            record.serialize(lampState.Context, 0);
        }
        actions.AddRange(StoreTrigger(device, trigger, target, Opcode.kOpcodeType_ControlSetLampStateKeepAlive, lampState));
        return actions;
    }

    /// <summary>
    /// The trigger sends the keypad command with its argument (a button's id and flags) to the target.
    /// </summary>
    public static List<ActionItem> ApplyKeypadPressOnTrigger(ChannelAddress device, InterfaceRecord trigger, TargetAddress target,
        EnumCodec.TKeypadCommand command, int argument)
    {
        return StoreTrigger(device, trigger, target, Opcode.kOpcodeType_KeypadCommand, new KeypadCommandMessage(new KeypadCommandEntry(command, argument)));
    }

    /// <summary>
    /// The trigger sets the target's master brightness from the analog level (applied) or releases it
    /// (ignored).
    /// </summary>
    public static List<ActionItem> SetAsMasterBrightnessTrigger(ChannelAddress device, InterfaceRecord trigger, TargetAddress target, bool applyLevel)
    {
        var master = new LampMasterAction(new Brightness(ushort.MaxValue), applyLevel ? EnumCodec.SetMasterOptions.ApplyLevel : EnumCodec.SetMasterOptions.None, 0, 0);
        return StoreTrigger(device, trigger, target, Opcode.kOpcodeType_ControlSetMasterBrightness, new NestedStatePayload(master));
    }

    /// <summary>
    /// The trigger fades the target's master brightness to the intensity (in percent) over the fade
    /// time (in seconds).
    /// </summary>
    public static List<ActionItem> AddDefaultTransition(ChannelAddress device, InterfaceRecord trigger, TargetAddress target, double intensity, double fadeTime)
    {
        var master = new LampMasterAction(DeviceExtensions.ToIntensity(intensity), EnumCodec.SetMasterOptions.ApplyLevelAndFade,
            DeviceExtensions.ToMilliseconds((float)fadeTime), 0);
        return StoreTrigger(device, trigger, target, Opcode.kOpcodeType_ControlSetMasterBrightness, new NestedStatePayload(master));
    }

    /// <summary>
    /// The trigger puts the target into (or out of) the emergency state.
    /// </summary>
    public static List<ActionItem> AddEmergencyModeTarget(ChannelAddress device, InterfaceRecord trigger, TargetAddress target, EnumCodec.TEmergencyState state)
    {
        return StoreTrigger(device, trigger, target, Opcode.kOpcodeType_EmergencyMode, new EmergencyStateRecord(state, 0));
    }

    /// <summary>
    /// The satellite's emergency input: the location's emergency satellite broadcasts the emergency to
    /// the wireless network, any other keeps it on its wired (GreenPHY) network.
    /// </summary>
    public static List<ActionItem> SetAsEmergencyModeTrigger(ChannelAddress device, bool isLocationEmergencySatellite)
    {
        return device.Command(Opcode.kOpcodeType_SetEmergencyMode, new EmergencyConfigRecord(isLocationEmergencySatellite
            ? EnumCodec.TEmergencyCfg.kEmergencyCfg_broadcast : EnumCodec.TEmergencyCfg.kEmergencyCfg_gphyOnly));
    }

    private static List<ActionItem> StoreTrigger(ChannelAddress device, InterfaceRecord trigger, TargetAddress target, Opcode opcode, IRecordSerializer action)
    {
        return device.Command(Opcode.kOpcodeType_StoreTrigger, new OpcodeMessage(trigger, target.ToMessage4(), opcode, action));
    }
}

public static partial class ServiceInterface
{
    /// <summary>
    /// A lamp state of the parts given (the others left unset), with the options' flags for those parts
    /// added: chromaticity, brightness, white level, on/off.
    /// </summary>
    public static ServiceLampState BuildLampState(ref EnumCodec.SetLampStateOptions options, Coordinates chromaticity, Brightness intensity,
        ShortValue whiteSpectrum, PowerStateRecord power)
    {
        if (chromaticity != null)
            options |= EnumCodec.SetLampStateOptions.kSetLampStateOptions_SetChromaticity;
        if (intensity != null)
            options |= EnumCodec.SetLampStateOptions.kSetLampStateOptions_SetBrightness;
        if (whiteSpectrum != null)
            options |= EnumCodec.SetLampStateOptions.kSetLampStateOptions_SetWhiteLevel;
        if (power != null)
            options |= EnumCodec.SetLampStateOptions.kSetLampStateOptions_SetOnOff;
        return new ServiceLampState(chromaticity, intensity, whiteSpectrum, power);
    }
}
