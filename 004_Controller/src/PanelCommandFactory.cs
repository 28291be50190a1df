/*
 * Builds keypad and panel commands as lists holding one RouteSet each. The faceplate, display,
 * output and lamp-state builders turn flags and ids into one keypad payload and route it to a
 * RoutedMessage made from the target with endpoint and profile zero on the KEYPAD interface. The
 * channel builder composes group command packets from 128-bit masks produced through SetBit, and
 * fills their reply address with GetMessageType and GetAddressDetails, which classify each
 * IMessage type the same way.
 */
using System;
using System.Collections.Generic;
using System.Linq;

public static class PanelCommandFactory
{
    /// <summary>
    /// Collects the gesture and behaviour flags into one options value; exactly one of LONG_HOLD
    /// and NO_LONG_HOLD is always set, and MASTER is added whatever the arguments.
    /// </summary>
    public static List<RouteSet> CreateFaceplateMessage(DeviceAddress2 target,
        string buttonLabel, int buttonId, ushort presetId,
        bool mainColorOn, bool blackout, bool tap, bool hold, bool release, bool autoOff, bool doubletap, bool longHold)
    {
        List<RouteSet> fragments = new List<RouteSet>();

        var buttonOptions = ProtocolEnums.TFaceplateOptions.NONE;

        if (longHold)
        {
            buttonOptions |= ProtocolEnums.TFaceplateOptions.LONG_HOLD;
        }
        else
        {
            buttonOptions |= ProtocolEnums.TFaceplateOptions.NO_LONG_HOLD;
        }
        if (blackout)
        {
            buttonOptions |= ProtocolEnums.TFaceplateOptions.BLACKOUT;
        }
        if (hold)
        {
            buttonOptions |= ProtocolEnums.TFaceplateOptions.HOLD;
        }
        if (release)
        {
            buttonOptions |= ProtocolEnums.TFaceplateOptions.RELEASE;
        }
        if (mainColorOn)
        {
            buttonOptions |= ProtocolEnums.TFaceplateOptions.MAIN_LIGHT_ON;
        }
        if (autoOff)
        {
            buttonOptions |= ProtocolEnums.TFaceplateOptions.AUTO_OFF;
        }
        if (doubletap)
        {
            buttonOptions |= ProtocolEnums.TFaceplateOptions.DOUBLETAP;
        }
        if (tap)
        {
            buttonOptions |= ProtocolEnums.TFaceplateOptions.TAP;
        }

        // This is always on.
        buttonOptions |= ProtocolEnums.TFaceplateOptions.MASTER;

        var presetIds = new List<ushort>();

        // The preset id is repeated into four slots, e.g. presetId 7 gives [7, 7, 7, 7].
        for (int i = 0; i < 4; i++)
        {
            presetIds.Add(presetId);
        }

        // The payload uses the target's own endpoint and profile, while the route below uses a
        // second message with both zeroed; Convert.ToByte throws OverflowException when buttonId
        // is outside 0 to 255.
        RoutedMessage prototype = new RoutedMessage(target, target.Endpoint, target.Profile, MessageFactory.OBLANIA_MESSAGE_INTERFACE.KEYPAD);
        var payloads = new List<ProtocolMessage>() { (ProtocolMessage)MessageFactory.SetKeypadButtonFaceplateConfiguration(prototype, null, buttonLabel, Convert.ToByte(buttonId), presetIds, buttonOptions).Message };

        var prototypeBroadcast = new RoutedMessage(target, (ushort)0, (ushort)0, MessageFactory.OBLANIA_MESSAGE_INTERFACE.KEYPAD);

        fragments.Add(new RouteSet { Addresses = new HashSet<IMessage>() { prototypeBroadcast }, Payloads = payloads });
        return fragments;
    }

    public static List<RouteSet> CreateDisplayMessage(DeviceAddress2 target, string buttonLabel, int buttonId, ushort presetId,
        bool tapEnable, bool doubleTapEnable, bool holdEnable, bool releaseEnable)
    {
        List<RouteSet> fragments = new List<RouteSet>();

        // Each enable flag becomes byte 1 or 0; here the payload is built on the target directly
        // and only the route uses the zeroed endpoint and profile.
        var payloads = new List<ProtocolMessage>() { (ProtocolMessage)MessageFactory.SetButtonFaceplateGestures(target, null, buttonLabel, Convert.ToByte(buttonId), presetId, Convert.ToByte(tapEnable), Convert.ToByte(doubleTapEnable), Convert.ToByte(holdEnable), Convert.ToByte(releaseEnable)).Message };

        RoutedMessage prototype = new RoutedMessage(target, (ushort)0, (ushort)0, MessageFactory.OBLANIA_MESSAGE_INTERFACE.KEYPAD);

        fragments.Add(new RouteSet { Addresses = new HashSet<IMessage>() { prototype }, Payloads = payloads });
        return fragments;
    }

    public static List<RouteSet> CreateChannelMessages(IMessage target, ushort replyAddress, IEnumerable<Tuple<ushort, int>> channelBits)
    {
        List<RouteSet> fragments = new List<RouteSet>();
        List<ProtocolMessage> payloads = new List<ProtocolMessage>();

        // Deduplicated bits of all entries, shared as every command's group mask. For entries (1,
        // 3), (2, 10) and (5, 3) it holds {3, 10}, so each group mask has byte 0 = 0x08 and byte 1
        // = 0x04, while the first entry's target mask has only byte 0 = 0x08.
        IEnumerable<int> combinedBits = new HashSet<int>(channelBits.Select(entry => entry.Item2));

        // channelBits is enumerated twice, so it must yield the same items both times; each entry,
        // duplicates included, becomes its own command on a Group-interface ChannelAddress built
        // from Item1.
        foreach (var entry in channelBits)
        {
            var address = new ChannelAddress(ProtocolEnums.InterfaceType.Group, entry.Item1, (ushort)0);
            byte[] targetMask = ToBitmask(entry.Item2);
            byte[] groupMask = ToCombinedBitmask(combinedBits);
            var data = new ByteData(new CommandSpec(new FadeSettings((ushort)65535), ProtocolEnums.SetMasterOptions.Immediate, 0u, (byte)0));
            var command = CreateCommandPacket(target, address, new NodeAddress(replyAddress), targetMask, groupMask, data);
            payloads.Add((ProtocolMessage)MessageFactory.SendCommand(new ZigbeeDeviceMessage(), command, null).Message);
        }

        fragments.Add(new RouteSet { Addresses = new HashSet<IMessage>() { target }, Payloads = payloads });
        return fragments;
    }

    public static List<RouteSet> CreateOutputMessage(DeviceAddress2 target, DeviceFunction buttonAssignment, ushort buttonNumber, ushort presetID, int faceplateAddress, bool enabled, List<ushort> faceplateOptions, List<ushort> buttonOptions)
    {
        List<RouteSet> fragments = new List<RouteSet>();

        // Each option list may hold at most 32 items; 33 in either throws CommandException naming
        // both counts.
        if (faceplateOptions.Count() > 32 || buttonOptions.Count() > 32)
        {
            throw new CommandException("Bad button configuration.  Number of options must be <= 32.  faceplateOptions " + faceplateOptions.Count() + " buttonOptions " + buttonOptions.Count());
        }

        // enabled becomes 1 or 0, and buttonNumber must fit in a byte or Convert.ToByte throws
        // OverflowException.
        var payloads = new List<ProtocolMessage>() { (ProtocolMessage)MessageFactory.SetKeypadButtonConfiguration(target, null, GetButtonType(buttonAssignment), Convert.ToByte(buttonNumber), presetID, faceplateAddress, Convert.ToByte(enabled), faceplateOptions, buttonOptions).Message };
        RoutedMessage prototype = new RoutedMessage(target, (ushort)0, (ushort)0, MessageFactory.OBLANIA_MESSAGE_INTERFACE.KEYPAD);

        fragments.Add(new RouteSet { Addresses = new HashSet<IMessage>() { prototype }, Payloads = payloads });
        return fragments;
    }

    public static List<RouteSet> CreateLampStateMessage(DeviceAddress2 target, DeviceFunction buttonAssignment, ushort buttonNumber, ushort presetID, int faceplateAddress, List<ushort> buttonOptions, ProtocolEnums.SetLampStateOptions lampStateOptions = ProtocolEnums.SetLampStateOptions.All)
    {
        List<RouteSet> fragments = new List<RouteSet>();
        RoutedMessage prototype = new RoutedMessage(target, (ushort)0, (ushort)0, MessageFactory.OBLANIA_MESSAGE_INTERFACE.KEYPAD);
        // The lamp-state option bits are sent inverted: the int value is complemented and
        // truncated to its low byte, so a value of 0x05 is sent as 0xFA.
        var payloads = new List<ProtocolMessage>() { (ProtocolMessage)MessageFactory.SetLampBehaviorConfiguration(prototype, null, GetButtonType(buttonAssignment), Convert.ToByte(buttonNumber), presetID, faceplateAddress, buttonOptions, (byte)~(int)lampStateOptions).Message };

        fragments.Add(new RouteSet { Addresses = new HashSet<IMessage>() { prototype }, Payloads = payloads });
        return fragments;
    }

    public static List<RouteSet> CreateLogicActionMessages(RoutedMessage dest, ChannelAddress address, ProtocolEnums.TLogicAction action, List<LogicAction> outStates)
    {
        List<RouteSet> fragments = new List<RouteSet>();
        List<ProtocolMessage> payloads = new List<ProtocolMessage>();

        // An empty list still sends one query with no states; otherwise states go out in chunks of
        // 16, so 40 states give three payloads of 16, 16 and 8, all routed to dest.
        if (outStates.Count() == 0)
        {
            payloads.Add((ProtocolMessage)MessageFactory.GetLogicAssemblyState(dest, address, action, outStates, null).Message);
        }
        else
        {
            for (int i = 0; i < outStates.Count; i += 16)
            {
                payloads.Add((ProtocolMessage)MessageFactory.GetLogicAssemblyState(dest, address, action, outStates.Skip(i).Take(16).ToList(), null).Message);
            }
        }

        fragments.Add(new RouteSet { Addresses = new HashSet<IMessage>() { dest }, Payloads = payloads });
        return fragments;
    }

    /// <summary>
    /// Sensor and Gateway share the switch button type, while None, Alarm and any unlisted value
    /// give kbtvNone.
    /// </summary>
    private static ProtocolEnums.TKeypadButtonType GetButtonType(DeviceFunction function)
    {
        switch (function)
        {
            case DeviceFunction.Sensor:  return ProtocolEnums.TKeypadButtonType.kbtvSwitch;
            case DeviceFunction.None:    return ProtocolEnums.TKeypadButtonType.kbtvNone;
            case DeviceFunction.Lamp:    return ProtocolEnums.TKeypadButtonType.kbtvLamp;
            case DeviceFunction.Dimmer:  return ProtocolEnums.TKeypadButtonType.kbtvDimmer;
            case DeviceFunction.Alarm:   return ProtocolEnums.TKeypadButtonType.kbtvNone;
            case DeviceFunction.Gateway: return ProtocolEnums.TKeypadButtonType.kbtvSwitch;
            default: return ProtocolEnums.TKeypadButtonType.kbtvNone;
        }
    }

    /// <summary>
    /// The bit is narrowed to a byte first, so in an unchecked context 260 becomes 4 and -1 becomes
    /// 255, which SetBit skips, leaving all 16 bytes zero.
    /// </summary>
    public static byte[] ToBitmask(int bit)
    {
        byte[] mask = new byte[16];
        return SetBit((byte)bit, mask);
    }

    public static byte[] ToCombinedBitmask(IEnumerable<int> bits)
    {
        byte[] mask = new byte[16];
        // ORs every bit into one mask; an empty sequence gives all zeros and a repeated bit
        // changes nothing.
        foreach (int bit in bits)
        {
            mask = SetBit((byte)bit, mask);
        }
        return mask;
    }

    /// <summary>
    /// The channel address fields are copied over, the tag comes from a payload MessageFactory
    /// builds from the source, masks and data, and the reply address pairs the reply message's type
    /// with its matching details.
    /// </summary>
    private static CommandPacket CreateCommandPacket(IMessage source, ChannelAddress address, IMessage replyTo, byte[] targetMask, byte[] groupMask, ByteData data)
    {
        CommandPacket packet = new CommandPacket();
        packet.Opcode = ProtocolEnums.OpcodeType.GroupCommand;
        packet.Address.Channel = address.Channel;
        packet.Address.Index = address.Index;
        packet.Address.Interface = address.Interface;
        Packet2 payload = MessageFactory.CreateCommandPayload(source, targetMask, groupMask, data, null);
        packet.Tag = (CommandTag)payload.Message.Tag;
        packet.ReplyAddress = new AddressPair(GetMessageType(replyTo), GetAddressDetails(replyTo));
        return packet;
    }

    /// <summary>
    /// Returns a new 16-byte array rather than changing mask; mask is copied only when exactly 16
    /// bytes long, otherwise the result starts from zeros. Bits above 127 are skipped, and bit 10
    /// lands in result[1] as 0x04, lowest bit first within each byte.
    /// </summary>
    private static byte[] SetBit(byte bit, byte[] mask)
    {
        byte[] result = new byte[16];
        if (mask.Length == result.Length)
        {
            Array.Copy(mask, result, result.Length);
        }
        if (bit > 127)
        {
            return result;
        }
        result[bit / 8] |= (byte)(1 << bit % 8);
        return result;
    }

    /// <summary>
    /// Compares exact runtime types, so a subclass of RoutedMessage or ZigbeeMessage is classified
    /// as Unicast.
    /// </summary>
    internal static ProtocolEnums.MessageType GetMessageType(IMessage message)
    {
        if (message.GetType() == typeof(RoutedMessage))
        {
            return ProtocolEnums.MessageType.Routed;
        }
        if (message.GetType() == typeof(ZigbeeMessage))
        {
            return ProtocolEnums.MessageType.Broadcast;
        }
        return ProtocolEnums.MessageType.Unicast;
    }

    /// <summary>
    /// Uses the same type checks as GetMessageType so details match the type: routed messages copy
    /// ports, interface and sequence, ZigbeeMessage gets empty broadcast details, and anything else
    /// keeps only the sequence.
    /// </summary>
    internal static AddressDetails GetAddressDetails(IMessage message)
    {
        if (message.GetType() == typeof(RoutedMessage))
        {
            ClientContext context = new ClientContext();
            context.SourcePort = message.SourcePort;
            context.Interface = message.Interface;
            context.TargetPort = message.TargetPort;
            context.Sequence = message.Sequence;
            return context;
        }
        if (message.GetType() == typeof(ZigbeeMessage))
        {
            BroadcastAddressDetails broadcast = new BroadcastAddressDetails();
            return broadcast;
        }
        AddressPacket packet = new AddressPacket();
        packet.Sequence = message.Sequence;
        return packet;
    }
}
