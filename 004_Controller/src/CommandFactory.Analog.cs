using System;
using System.Collections.Generic;
using System.Linq;
using Opcode = EnumCodec.OpcodeType;

/// <summary>
/// The commands of a satellite's analog I/O publish (008's AnalogCommandBuilder), each one 010 request
/// queued on the device as a batch indexed by its target: the analog ports' channels (SetupAnalogIOPorts,
/// four a message) and modes (ForceAnalogPortConfiguration, one a channel), their reset
/// (ResetAnalogPorts), the inputs' enable (SetAnalogInputOptions), an output's fixture following an
/// analog input (SetupAnalogIOFixture), the trigger links' reset (EraseAllTriggers), a contact-closure
/// output's polarity (SetCCOutputNormalState), the inputs' calibration (SetStartInternalCalibration),
/// a dimmer control's second channel and the configuration value (AnalogSettingsCommand), a channel's
/// functions (HalAnalogCommand), an output's default intensity (SetDefaultSettingsOpts, as
/// CpuMessageBuilder writes it), and, in 010 records of their own: the emergency master group, an
/// output's trims, the inputs' confidence and the dimmer's reset on an emergency.
/// </summary>
public static partial class CommandFactory
{
    public static List<ActionItem> ConfigureChannels(ChannelAddress address, List<AnalogChannelInfo> channels)
    {
        var actions = new List<ActionItem>();
        // No channel configured still clears the ports: one empty list.
        int start = 0;
        do
        {
            AioChannel[] chunk = channels.Skip(start).Take(4).Select(c => c.ToAioChannel()).ToArray();
            actions.AddRange(address.Command(Opcode.kOpcodeType_SetupAnalogIOPorts, new ItemList((byte)chunk.Length, chunk)));
            start += 4;
        }
        while (start < channels.Count);
        return actions;
    }

    public static List<ActionItem> ClearAnalogConfiguration(ChannelAddress address)
    {
        return address.Command(Opcode.kOpcodeType_ResetAnalogPorts, new NullPayloadMessage());
    }

    /// <summary>
    /// Each channel's mode: its channel, direction and interface.
    /// </summary>
    public static List<ActionItem> SetChannelModes(ChannelAddress address, ISet<Tuple<byte, EnumCodec.TAIOChannelDirection, EnumCodec.TAIOChannelInterface>> channels)
    {
        return channels.SelectMany(c => address.Command(Opcode.kOpcodeType_ForceAnalogPortConfiguration,
            new PrefixedEntry(0, new AioChannelInfo(c.Item1, c.Item2, c.Item3)))).ToList();
    }

    /// <summary>
    /// The record's first option bit enables the analog inputs.
    /// </summary>
    public static List<ActionItem> SetAnalogInputEnabled(ChannelAddress address, bool enabled)
    {
        return address.Command(Opcode.kOpcodeType_SetAnalogInputOptions,
            new DmxOptionsRecord(enabled ? (EnumCodec.DmxOptions)1 : EnumCodec.DmxOptions.kDMX_none));
    }

    /// <summary>
    /// The target output follows the analog channel as a fixture of the type: its four values are the
    /// analog channel, the output's channel and sub-channel, and the options (1 always apply, 2
    /// brightness override, 4 every device of the location supports the satellite feature).
    /// </summary>
    public static List<ActionItem> SetDimmerLevelTarget(ChannelAddress target, EnumCodec.DmxFixtureType fixtureType, byte channel,
        bool satelliteFeature, bool alwaysApply, bool brightnessOverride)
    {
        byte options = (byte)((alwaysApply ? 1 : 0) | (brightnessOverride ? 2 : 0) | (satelliteFeature ? 4 : 0));
        return target.Command(Opcode.kOpcodeType_SetupAnalogIOFixture,
            new FixtureData(fixtureType, new[] { channel, (byte)target.Channel, (byte)target.SubChannel, options }));
    }

    public static List<ActionItem> SetEmergencyMasterAddress(ChannelAddress address, GroupAddress masterGroup)
    {
        return address.Command(Opcode.kOpcodeType_SetEmergencyMasterAddress, new UShortValueMessage(masterGroup.LogicalAddress));
    }

    public static List<ActionItem> ClearLinkTable(ChannelAddress address)
    {
        return address.Command(Opcode.kOpcodeType_EraseAllTriggers, new NullPayloadMessage());
    }

    /// <summary>
    /// The output's low and high trims, in percent.
    /// </summary>
    public static List<ActionItem> SetTrims(ChannelAddress target, byte lowTrim, byte highTrim)
    {
        return target.Command(Opcode.kOpcodeType_SetIntensityTrims, new IntensityTrims(target.ToTargetRecord(), lowTrim, highTrim));
    }

    /// <summary>
    /// Each analog input channel's confidence, one word a channel (0 to 3).
    /// </summary>
    public static List<ActionItem> SetConfidence(ChannelAddress address, List<Tuple<int, ushort>> confidences)
    {
        var words = new ushort[4];
        foreach (Tuple<int, ushort> confidence in confidences.Where(c => c.Item1 >= 0 && c.Item1 < words.Length))
        {
            words[confidence.Item1] = confidence.Item2;
        }
        return address.Command(Opcode.kOpcodeType_SetAnalogInputConfidence, new WordQuad(words));
    }

    /// <summary>
    /// An active-high output is normally open, an active-low one normally closed.
    /// </summary>
    public static List<ActionItem> SetOutputPolarity(ChannelAddress address, uint channel, bool activeHigh)
    {
        return address.Command(Opcode.kOpcodeType_SetCCOutputNormalState, new NormalStateRecord((byte)channel,
            activeHigh ? EnumCodec.CcOutputNormalState.kCCOutputNormalState_NormallyOpen : EnumCodec.CcOutputNormalState.kCCOutputNormalState_NormallyClosed));
    }

    public static List<ActionItem> Calibrate(ChannelAddress address)
    {
        return address.Command(MessageFactory.CreateCalculationRequest(null, 0, EnumCodec.TCalType.kCalType_coldOrHot));
    }

    public static List<ActionItem> SetResetDimmerOnEmergency(ChannelAddress address, bool reset)
    {
        return address.Command(Opcode.kOpcodeType_SetResetDimmerOnEmergency, new ChannelFlag(reset ? (byte)1 : (byte)0));
    }

    /// <summary>
    /// A dimmer control's two ports ganged: the second channel, with the trigger input's thresholds.
    /// </summary>
    public static List<ActionItem> SetChannelConfiguration(ChannelAddress channel, uint secondChannel)
    {
        var ganged = new GangedPortSettings(1, secondChannel, 27306, 24575, EnumCodec.TGangedPortPolarity.kGangedPortPolarity_aboveValue, 0);
        return channel.Command(Opcode.kOpcodeType_AnalogSettingsCommand, new AnalogSettingsMessage(
            new AnalogSettingsPayload(EnumCodec.TAnalogSettingsCommand.kAnalogSettingsCommand_setGangedPortSettings, ganged)));
    }

    /// <summary>
    /// The analog inputs' sample period, in milliseconds (0 for the default).
    /// </summary>
    public static List<ActionItem> SetConfigurationValue(ChannelAddress address, uint value)
    {
        return address.Command(Opcode.kOpcodeType_AnalogSettingsCommand, new AnalogSettingsMessage(
            new AnalogSettingsPayload(EnumCodec.TAnalogSettingsCommand.kAnalogSettingsCommand_setSamplePeriod, value)));
    }

    /// <summary>
    /// A channel's relay mode.
    /// </summary>
    public static List<ActionItem> SetChannelModeFunction(ChannelAddress address, uint channel, uint function)
    {
        return HalCommand(address, new AnalogCommandMessage { Channel = (byte)channel, Command = EnumCodec.THalAnalogCommand.kHalAnalogCommand_setRelay, RelaySet = function });
    }

    /// <summary>
    /// Whether the channel is powered.
    /// </summary>
    public static List<ActionItem> SetChannelEnableFunction(ChannelAddress address, uint channel, uint function)
    {
        return HalCommand(address, new AnalogCommandMessage { Channel = (byte)channel, Command = EnumCodec.THalAnalogCommand.kHalAnalogCommand_enablePower, PowerEnable = function });
    }

    /// <summary>
    /// Whether the channel sources its current.
    /// </summary>
    public static List<ActionItem> SetChannelSourceFunction(ChannelAddress address, uint channel, uint function)
    {
        return HalCommand(address, new AnalogCommandMessage { Channel = (byte)channel, Command = EnumCodec.THalAnalogCommand.kHalAnalogCommand_enableCurrentSource, CurrentSourceEnable = function });
    }

    /// <summary>
    /// The channel's regulator: whether it regulates, and its level.
    /// </summary>
    public static List<ActionItem> SetChannelLevelFunction(ChannelAddress address, uint channel, uint function, uint level)
    {
        return HalCommand(address, new AnalogCommandMessage { Channel = (byte)channel, Command = EnumCodec.THalAnalogCommand.kHalAnalogCommand_setRegulator, Regulator = new TaggedCounter((byte)function, level) });
    }

    /// <summary>
    /// The output's default intensity, in percent, switched on.
    /// </summary>
    public static List<ActionItem> SetDefaultIntensity(ChannelAddress target, byte intensity)
    {
        var state = new ServiceLampState { Intensity = DeviceExtensions.ToIntensity(intensity), IsOn = DeviceExtensions.CreatePowerState(true) };
        return CpuMessageBuilder.BuildMessages(target.Device, new Dictionary<CurveSettings, List<ControlTarget>>
        {
            { new CurveSettings(state), new List<ControlTarget> { target } }
        });
    }

    private static List<ActionItem> HalCommand(ChannelAddress address, AnalogCommandMessage command)
    {
        return address.Command(Opcode.kOpcodeType_HalAnalogCommand, new AnalogCommandPacket(command));
    }
}
