using System.Collections.Generic;
using System.Linq;
using Opcode = EnumCodec.OpcodeType;
using PublishOptions = EnumCodec.PublishOptions;

/// <summary>
/// Builds the publish's messages for a device's CPU (EmitterGroupPlanner): the default setting of
/// each target (a group or an emitter's channel) of a device, as the device protocol's
/// SetDefaultSettingsOpts (010's PublishHeader): the target's id (a group's logical address, a
/// channel's channel) and the channel's dimming curve id, then the state block of a lamp request
/// (010's CodecBlock: the chromaticity, the intensity, the white spectrum and the power state; a
/// curve channel has no chromaticity and is on), the tables the setting runs (PublishInfo's rule: a
/// dim curve or the factory dim, a dim-to-warm curve with brightness and white level, or Vls) and the
/// target's address mode.
/// </summary>
public static partial class CpuMessageBuilder
{
    /// <summary>
    /// One batch a target: its default setting, indexed by the target.
    /// </summary>
    public static List<ActionItem> BuildMessages(DeviceAddress device, Dictionary<CurveSettings, List<ControlTarget>> channels)
    {
        return channels.SelectMany(channel => channel.Value.Select(target => new ActionItem
        {
            Targets = new HashSet<ControlTarget> { target },
            Commands = new List<CommandItem> { new CommandItem(DefaultSettings(channel.Key, target)) }
        })).ToList();
    }

    private static CommandMessage DefaultSettings(CurveSettings channel, ControlTarget target)
    {
        ServiceLampState state = channel.State;
        CurveDefinition curve = channel.Curve;
        CodecBlock details = (state ?? new ServiceLampState(null, curve.Intensity, curve.WhiteSpectrum,
            new PowerStateRecord(EnumCodec.PowerState.kPowerStateType_PowerOn))).ToCodecBlock();
        PublishOptions options = curve != null && curve.DimCurve != null && curve.DimCurve.dimmingCurve.Any(v => v != 0) ? PublishOptions.kPublishOption_Dim : PublishOptions.kPublishOption_FactoryDim;
        options |= curve != null && curve.DtwCurve != null && curve.DtwCurve.dtwCurveWarm.Any(v => v != 0)
            ? PublishOptions.kPublishOption_Dtw | PublishOptions.kPublishOption_Brightness | PublishOptions.kPublishOption_WhiteLevel
            : PublishOptions.kPublishOption_Vls;
        ushort id = target.AddressType == ServiceInterface.AddressMode.Group ? target.LogicalAddress : target.Channel;
        return MessageFactory.CreateCommandRequest(null, Opcode.kOpcodeType_SetDefaultSettingsOpts,
            new PublishHeader(id, channel.CurveId, details, options, (byte)target.AddressType).ToBytes(), 0);
    }
}
