using System.Collections.Generic;
using System.Linq;
using Oblania.Data.Entities;
using Oblania.Types;
using Opcode = EnumCodec.OpcodeType;

/// <summary>
/// The location publish's content messages (DeviceMessageBuilder, LocalAddressPublisher), as 010
/// requests. A scene's steps are stored on the devices under the scene's id, one record an
/// output: a lamp's or group's step (StoreSceneLampStep: 010's LampStateTransition holds the state,
/// the state it fades from and the master brightness), an analog output's and a dimmer's
/// (StoreSceneAnalogStep / StoreSceneDimmerStep, the same record), a DMX fixture's
/// (StoreSceneDmxStep), a step on a dimming curve (its curves stored first as DimCurve / DtwCurve
/// content under their ids, then StoreSceneCurveStep) and the trigger that recalls them in a show
/// (StoreSceneTrigger). A group's place among the location's groups is SetGroupHierarchy; a
/// content-sending device's stored content is cleared (RemoveAllContent) before the location's is
/// published. The messages are addressed to their targets by GroupHierarchyTable / ZigBeeParentTable, and
/// go through the device they are queued at, which the targets name (so its address and the
/// ack and ZigBee parent flags select no field).
/// </summary>
public static partial class ActionFactory
{
    public static DeviceMessage GroupHierarchy(ushort logicalAddress, List<ushort> subgroups, List<ushort> supergroups)
    {
        return new DeviceMessage(Opcode.kOpcodeType_SetGroupHierarchy, new GroupHierarchyRecord(logicalAddress, subgroups.ToArray(), supergroups.ToArray()).ToBytes());
    }

    public static List<ActionItem> GroupHierarchyTable(DeviceAddress device, Dictionary<DeviceMessage, ISet<MessageTarget>> messages, bool ack)
    {
        return Addressed(messages);
    }

    public static List<ActionItem> ZigBeeParentTable(DeviceAddress parent, Dictionary<DeviceMessage, ISet<MessageTarget>> messages, bool supportsZigBeeParent)
    {
        return Addressed(messages);
    }

    public static List<ActionItem> RemoveAllContent(ChannelAddress target)
    {
        return Addressed(new Dictionary<DeviceMessage, ISet<MessageTarget>>
        {
            { new DeviceMessage(Opcode.kOpcodeType_RemoveAllContent, new byte[0]), new HashSet<MessageTarget> { target } }
        });
    }

    /// <summary>
    /// A lamp's or group's step: the state, and the state it fades from when given (else the step
    /// goes to the state from wherever the output is).
    /// </summary>
    public static DeviceMessage StoreSceneLampStep(MessageTarget output, ushort sceneId, LampStateCommand state, EnumCodec.SetLampStateOptions options,
        LampStateCommand initState, Brightness master, uint transitionTimeMs)
    {
        return new DeviceMessage(Opcode.kOpcodeType_StoreSceneLampStep,
            new SceneLampStep(sceneId, Output(output), Transition(state, initState, options, master, transitionTimeMs)).ToBytes());
    }

    public static DeviceMessage StoreSceneDmxStep(ushort channel, ushort logicalAddress, ushort fadeSeconds, ushort sceneId, DmxSceneData scene, DmxSceneData initScene,
        EnumCodec.SetLampStateOptions options)
    {
        scene.DurationMs = fadeSeconds * 1000u;
        return new DeviceMessage(Opcode.kOpcodeType_StoreSceneDmxStep, new SceneDmxStep(sceneId, new OutputAddress(0, logicalAddress, channel, 0), options, scene,
            (byte)(initScene != null ? 1 : 0), initScene != null ? initScene.Data : new ColorValues()).ToBytes());
    }

    public static DeviceMessage StoreSceneAnalogStep(DeviceAddress satellite, ushort channel, ushort sceneId, LightSettings state, uint fadeSeconds,
        EnumCodec.SetLampStateOptions options, LightSettings initState)
    {
        return new DeviceMessage(Opcode.kOpcodeType_StoreSceneAnalogStep, new SceneLampStep(sceneId, new OutputAddress(0, satellite.LogicalAddress, channel, 0),
            Transition(state, initState, options, null, fadeSeconds * 1000)).ToBytes());
    }

    public static DeviceMessage StoreSceneDimmerStep(DeviceAddress device, ushort port, ushort sceneId, LightSettings state, uint fadeSeconds,
        EnumCodec.SetLampStateOptions options, LightSettings initState)
    {
        return new DeviceMessage(Opcode.kOpcodeType_StoreSceneDimmerStep, new SceneLampStep(sceneId, new OutputAddress(0, device.LogicalAddress, port, 0),
            Transition(state, initState, options, null, fadeSeconds * 1000)).ToBytes());
    }

    /// <summary>
    /// The step's two curves as content (the dim curve's 12 curve words and 9 fixed values; the
    /// dim-to-warm curve's 11 cool, 8 warm and 8 start words), then the step that runs them.
    /// </summary>
    public static ISet<DeviceMessage> StoreSceneCurveStep(MessageTarget output, ushort sceneId, CCTDefinition dimCurve, ushort dimCurveId, DtwDefinition dtwCurve,
        ushort dtwCurveId, Brightness intensity, ShortValue whiteLevel, EnumCodec.SetLampStateOptions options, uint transitionTimeMs)
    {
        var messages = new HashSet<DeviceMessage>();
        messages.UnionWith(Content(dimCurveId, EnumCodec.ContentType.kContentType_DimCurve, dimCurve.Curve.dimmingCurve.Concat(dimCurve.Curve.fixedValues)));
        messages.UnionWith(Content(dtwCurveId, EnumCodec.ContentType.kContentType_DtwCurve,
            dtwCurve.Curve.dtwCurveCool.Concat(dtwCurve.Curve.dtwCurveWarm).Concat(dtwCurve.Curve.dtwStart)));
        messages.Add(new DeviceMessage(Opcode.kOpcodeType_StoreSceneCurveStep,
            new SceneCurveStep(sceneId, Output(output), dimCurveId, dtwCurveId, intensity.Level, whiteLevel.Value, options, transitionTimeMs).ToBytes()));
        return messages;
    }

    public static DeviceMessage StoreSceneTrigger(MessageTarget output, ushort sceneId, byte triggerGroup, ushort delayMs)
    {
        return new DeviceMessage(Opcode.kOpcodeType_StoreSceneTrigger, new SceneTrigger(sceneId, Output(output), triggerGroup, delayMs).ToBytes());
    }

    /// <summary>
    /// A channel or group target as a step's output (mode 1 a group).
    /// </summary>
    internal static OutputAddress Output(MessageTarget target)
    {
        var address = (TargetAddress)target;
        return new OutputAddress((byte)(address.AddressType == ServiceInterface.AddressMode.Group ? 1 : 0), address.LogicalAddress, address.Channel, address.SubChannel);
    }

    private static LampStateTransition Transition(LightSettings state, LightSettings initState, EnumCodec.SetLampStateOptions options, Brightness master, uint transitionTimeMs)
    {
        MasterSettings masterSettings = master == null
            ? new MasterSettings(new ShortData(), EnumCodec.SetMasterOptions.kSetMasterOptions_Ignore, 0, 0)
            : new MasterSettings(new ShortData(master.Level), EnumCodec.SetMasterOptions.kSetMasterOptions_Apply, transitionTimeMs, 0);
        return new LampStateTransition(new global::LampState(EnumCodec.LampStateType.kLampStateType_VLS, state), (byte)(initState != null ? 1 : 0),
            new global::LampState(EnumCodec.LampStateType.kLampStateType_VLS, initState ?? new LightSettings()), options, transitionTimeMs,
            EnumCodec.FadeType.kFadeType_Linear, masterSettings, 0, 0, 0);
    }

    private static IEnumerable<DeviceMessage> Content(ushort id, EnumCodec.ContentType type, IEnumerable<ushort> words)
    {
        ushort[] values = words.ToArray();
        byte[] content = new byte[values.Length * 2];
        for (int i = 0; i < values.Length; i++)
        {
            BigEndianCodec.WriteUInt16(content, i * 2, values[i]);
        }
        return MessageFactory.CreateContentPackets(null, new Address { Channel = id }, type, content, 0).Select(packet => new DeviceMessage(packet));
    }

    private static List<ActionItem> Addressed(Dictionary<DeviceMessage, ISet<MessageTarget>> messages)
    {
        return messages.Select(message => new ActionItem
        {
            Targets = new HashSet<ControlTarget>(message.Value.Cast<ControlTarget>()),
            Commands = new List<CommandItem> { new CommandItem(message.Key.Command) }
        }).ToList();
    }
}

/// <summary>
/// An output's content trigger (SetContentTrigger: the output), sent to the output.
/// </summary>
public static class ContentTriggerActions
{
    public static List<ActionItem> SetContentTrigger(MessageTarget target)
    {
        return new List<ActionItem>
        {
            new ActionItem
            {
                Targets = new HashSet<ControlTarget> { (ControlTarget)target },
                Commands = new List<CommandItem> { new CommandItem(MessageFactory.CreateCommandRequest(null, Opcode.kOpcodeType_SetContentTrigger, ActionFactory.Output(target).ToBytes(), 0)) }
            }
        };
    }
}
