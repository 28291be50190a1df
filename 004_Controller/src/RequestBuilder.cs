/*
 * Turns device commands into routing tasks. Each public method builds its payload messages through
 * MessageFactory, using a fresh ZigbeeDeviceMessage each time, and then hands them to ToRouteSets.
 * ToRouteSets wraps them in one RouteSet addressed to the given target. The target is used only
 * for addressing and never goes into message content. The four HAL builders first fill a
 * THalAnalog request and share BuildHalRequest before reaching ToRouteSets.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// A collection of convinience methods to use in messaging.
/// </summary>
public static class RequestBuilder
{
    public const int MaxChannelCount = 4;

    /// <summary>
    /// The general status query is added before the items query, so both go to the target in that
    /// order inside a single route set.
    /// </summary>
    public static List<RouteSet> BuildStatusRequest(IMessage target, List<TStatusItem> items)
    {
        List<ProtocolMessage> messages = new List<ProtocolMessage>();
        messages.Add((ProtocolMessage)MessageFactory.CreateStatusQuery(new ZigbeeDeviceMessage(), null).Content);
        messages.Add((ProtocolMessage)MessageFactory.CreateStatusItemsQuery(new ZigbeeDeviceMessage(), items, null).Content);
        return ToRouteSets(target, messages);
    }

    public static List<RouteSet> BuildBasicStatusRequest(IMessage target)
    {
        List<ProtocolMessage> messages = new List<ProtocolMessage>();
        messages.Add((ProtocolMessage)MessageFactory.CreateStatusQuery(new ZigbeeDeviceMessage(), null).Content);
        return ToRouteSets(target, messages);
    }

    /// <summary>
    /// Builds one channel-config message per tuple, with Item1 as the channel number and Item2 and
    /// Item3 as direction and interface. Message order follows the set's enumeration order. An
    /// empty set gives a route set with no payloads.
    /// </summary>
    public static List<RouteSet> BuildChannelStatusRequest(IMessage target,
        ISet<Tuple<byte, ProtocolEnums.TAIOChannelDirection, ProtocolEnums.TAIOChannelInterface>> channels)
    {
        List<ProtocolMessage> messages = new List<ProtocolMessage>();
        foreach (Tuple<byte, ProtocolEnums.TAIOChannelDirection, ProtocolEnums.TAIOChannelInterface> channel in channels)
        {
            messages.Add((ProtocolMessage)MessageFactory.CreateChannelConfig(new ZigbeeDeviceMessage(),
                channel.Item1, 0, channel.Item2, channel.Item3, null).Content);
        }
        return ToRouteSets(target, messages);
    }

    public static List<RouteSet> BuildOutputModeRequest(IMessage target, ProtocolEnums.DmxFixtureType fixtureType,
        int startAddress, bool extended, bool firstOption, bool secondOption)
    {
        List<ProtocolMessage> messages = new List<ProtocolMessage>();
        // extended picks the message kind. firstOption and secondOption are passed only in the
        // extended form, and the plain form drops them.
        if (extended)
        {
            messages.Add((ProtocolMessage)MessageFactory.CreateExtendedOutputMode(new ZigbeeDeviceMessage(),
                fixtureType, firstOption, secondOption, startAddress, null).Content);
        }
        else
        {
            messages.Add((ProtocolMessage)MessageFactory.CreateOutputMode(new ZigbeeDeviceMessage(),
                fixtureType, startAddress, null).Content);
        }
        return ToRouteSets(target, messages);
    }

    /// <summary>
    /// target decides where the route set is sent, while device is passed into the message content,
    /// so the two can differ.
    /// </summary>
    public static List<RouteSet> BuildDeviceNameRequest(IMessage target, IMessage device)
    {
        List<ProtocolMessage> messages = new List<ProtocolMessage>
        {
            (ProtocolMessage)MessageFactory.CreateDeviceName(new ZigbeeDeviceMessage(), device, null).Content
        };
        return ToRouteSets(target, messages);
    }

    public static List<RouteSet> BuildDeviceInfoRequest(IMessage target)
    {
        List<ProtocolMessage> messages = new List<ProtocolMessage>
        {
            (ProtocolMessage)MessageFactory.CreateDeviceInfo(new ZigbeeDeviceMessage(), null).Content
        };
        return ToRouteSets(target, messages);
    }

    public static List<RouteSet> BuildDimmerLevelRequest(IMessage target, byte lowByte, byte highByte)
    {
        // Joins the bytes little-endian. Because << binds tighter than |, lowByte 0x34 and
        // highByte 0x12 give 0x34 | 0x1200 = 0x1234.
        List<ProtocolMessage> messages = new List<ProtocolMessage>
        {
            (ProtocolMessage)MessageFactory.CreateDimmerLevel(new ZigbeeDeviceMessage(), (ushort)(lowByte | highByte << 8)).Content
        };
        return ToRouteSets(target, messages);
    }

    public static List<RouteSet> BuildFlagRequest(IMessage target, byte flag)
    {
        List<ProtocolMessage> messages = new List<ProtocolMessage>
        {
            (ProtocolMessage)MessageFactory.CreateFlag(new ZigbeeDeviceMessage(), flag, null).Content
        };
        return ToRouteSets(target, messages);
    }

    public static List<RouteSet> BuildResetRequest(IMessage target)
    {
        List<ProtocolMessage> messages = new List<ProtocolMessage>
        {
            (ProtocolMessage)MessageFactory.CreateReset(new ZigbeeDeviceMessage(), null).Content
        };
        return ToRouteSets(target, messages);
    }

    /// <summary>
    /// channelMap is handed to the factory as a whole in one message. Its entries are not checked
    /// or reordered here.
    /// </summary>
    public static List<RouteSet> BuildChannelMapRequest(IMessage target, List<Tuple<int, ushort>> channelMap)
    {
        List<ProtocolMessage> messages = new List<ProtocolMessage>
        {
            (ProtocolMessage)MessageFactory.CreateChannelMap(new ZigbeeDeviceMessage(), channelMap, null).Content
        };
        return ToRouteSets(target, messages);
    }

    /// <summary>
    /// period and enable travel in the same message, so a request with enable false still carries a
    /// period.
    /// </summary>
    public static List<RouteSet> BuildTimingRequest(IMessage target, uint period, bool enable)
    {
        List<ProtocolMessage> messages = new List<ProtocolMessage>
        {
            (ProtocolMessage)MessageFactory.CreateTiming(new ZigbeeDeviceMessage(), period, enable, null).Content
        };
        return ToRouteSets(target, messages);
    }

    public static List<RouteSet> BuildQueryRequest(IMessage target)
    {
        List<ProtocolMessage> messages = new List<ProtocolMessage>
        {
            (ProtocolMessage)MessageFactory.CreateQuery(new ZigbeeDeviceMessage(), null).Content
        };
        return ToRouteSets(target, messages);
    }

    public static List<RouteSet> BuildOptionsRequest(IMessage target, bool enable)
    {
        // Starts from no flags, so enable false sends zero and enable true sends only the Enable
        // flag.
        ProtocolEnums.DmxOptions options = 0;
        if (enable)
        {
            options |= ProtocolEnums.DmxOptions.Enable;
        }
        List<ProtocolMessage> messages = new List<ProtocolMessage>
        {
            (ProtocolMessage)MessageFactory.CreateOptions(new ZigbeeDeviceMessage(), options, null).Content
        };
        return ToRouteSets(target, messages);
    }

    public static List<RouteSet> BuildAnalogSettingsRequest(IMessage target, bool enable)
    {
        TAnalogSettings settings = new TAnalogSettings();
        settings.Command = ProtocolEnums.TAnalogSettingsCommand.SetMode;
        // The bool is encoded as 1 or 0 for the SetMode command.
        settings.Enabled = (uint)(enable ? 1 : 0);
        List<ProtocolMessage> messages = new List<ProtocolMessage>
        {
            (ProtocolMessage)MessageFactory.CreateAnalogSettings(new ZigbeeDeviceMessage(), settings, null).Content
        };
        return ToRouteSets(target, messages);
    }

    public static List<RouteSet> BuildAnalogLevelRequest(IMessage target, uint level)
    {
        TAnalogSettings settings = new TAnalogSettings();
        settings.Command = ProtocolEnums.TAnalogSettingsCommand.SetRange;
        // Only level comes from the caller. Every other range argument is the same on each
        // request.
        settings.Range = new TAnalogRange(1u, level, 27306u, 24575u, ProtocolEnums.TGangedPortPolarity.Positive, 0u);
        List<ProtocolMessage> messages = new List<ProtocolMessage>
        {
            (ProtocolMessage)MessageFactory.CreateAnalogSettings(new ZigbeeDeviceMessage(), settings, null).Content
        };
        return ToRouteSets(target, messages);
    }

    public static List<RouteSet> BuildTimeRequest(IMessage target, uint time)
    {
        List<ProtocolMessage> messages = new List<ProtocolMessage>
        {
            (ProtocolMessage)MessageFactory.CreateTime(new ZigbeeDeviceMessage(), time, null).Content
        };
        return ToRouteSets(target, messages);
    }

    public static List<RouteSet> BuildHalAnalogRequest(IMessage target, uint channel, uint value)
    {
        THalAnalog request = new THalAnalog();
        request.Command = ProtocolEnums.THalAnalogCommand.SetValue;
        request.AnalogValue = value;
        // In the default unchecked context the cast keeps only the low 8 bits, so channel 260
        // becomes 4. The same holds for the other HAL builders.
        request.Channel = (byte)channel;
        return BuildHalRequest(target, request);
    }

    public static List<RouteSet> BuildHalOffsetRequest(IMessage target, uint channel, uint offset)
    {
        THalAnalog request = new THalAnalog();
        request.Command = ProtocolEnums.THalAnalogCommand.SetOffset;
        request.Offset = offset;
        request.Channel = (byte)channel;
        return BuildHalRequest(target, request);
    }

    public static List<RouteSet> BuildHalScaleRequest(IMessage target, uint channel, uint scale)
    {
        THalAnalog request = new THalAnalog();
        request.Command = ProtocolEnums.THalAnalogCommand.SetScale;
        request.Scale = scale;
        request.Channel = (byte)channel;
        return BuildHalRequest(target, request);
    }

    public static List<RouteSet> BuildHalTripleRequest(IMessage target, uint channel, uint index, uint value)
    {
        THalAnalog request = new THalAnalog();
        request.Command = ProtocolEnums.THalAnalogCommand.SetCalibration;
        // index is narrowed to a byte in the same way as channel, so values above 255 wrap.
        request.Calibration.Index = (byte)index;
        request.Calibration.Value = value;
        request.Channel = (byte)channel;
        return BuildHalRequest(target, request);
    }

    /// <summary>
    /// The four public HAL builders differ only in the command and the one field they set before
    /// arriving here.
    /// </summary>
    private static List<RouteSet> BuildHalRequest(IMessage target, THalAnalog request)
    {
        List<ProtocolMessage> messages = new List<ProtocolMessage>();
        messages.Add((ProtocolMessage)MessageFactory.CreateHalAnalog(new ZigbeeDeviceMessage(), request, null).Content);
        return ToRouteSets(target, messages);
    }

    /// <summary>
    /// The result always holds exactly one route set, and that set's address set contains only
    /// target. Its payloads are the given messages in the order they were added.
    /// </summary>
    private static List<RouteSet> ToRouteSets(IMessage target, List<ProtocolMessage> messages)
    {
        List<RouteSet> tasks = new List<RouteSet>();
        RouteSet routeSet = new RouteSet();
        routeSet.Addresses = new HashSet<IMessage> { target };
        routeSet.Payloads = messages;
        tasks.Add(routeSet);
        return tasks;
    }
}
