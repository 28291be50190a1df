using System.Collections.Generic;
using System.Linq;
using ActionDevice = InterfaceRecord;
using ActionWrapper = NestedStatePayload;
using Opcode = EnumCodec.OpcodeType;

/// <summary>
/// The keypad publish's triggers (KeypadLogicBuilder), as the device protocol's requests to the
/// keypad: the buttons whose presses it reports (SetButtonSubscriptions), and a button's scene
/// trigger, stored as StoreTrigger's OpcodeMessage: pressing the button (its source) plays the
/// scene's content to the master group with the master brightness and lamp options given.
/// </summary>
public static partial class ActionFactory
{
    public static List<ActionItem> BuildButtonSubscriptions(ChannelAddress target, List<ActionDevice> buttons)
    {
        return KeypadAction(target, Opcode.kOpcodeType_SetButtonSubscriptions, new ButtonSubscriptions(buttons.ToArray()).ToBytes());
    }

    /// <summary>
    /// The scene (its id, with the intensity it plays at) on the group when the source is pressed,
    /// over the duration given or the scene's own fade (none given).
    /// </summary>
    public static List<ActionItem> BuildSceneTriggerActions(ChannelAddress target, ActionDevice source, GroupAddress group, ushort sceneId, uint? duration,
        ushort intensity, ActionWrapper master, EnumCodec.SetLampStateOptions options)
    {
        var content = new LampStateMessage(new TaggedPayload2(sceneId, new UInt32Value2 { Value = intensity }), 0, master.Configuration, options, duration ?? 0, 0);
        var groupcast = new Message4(EnumCodec.MessageType.kMessageType_Groupcast, new DualWordPayload(0xffff, group.LogicalAddress));
        var trigger = new OpcodeMessage(source, groupcast, Opcode.kOpcodeType_PlayContent, new ContentWrapper(content));
        return KeypadAction(target, Opcode.kOpcodeType_StoreTrigger, trigger.ToBytes());
    }

    private static List<ActionItem> KeypadAction(ChannelAddress target, Opcode opcode, byte[] payload)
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
