/*
 * Builds lists of RouteSet objects, each pairing a set of destination messages with protocol
 * payloads made by MessageFactory, for master-switch, lamp, query and configuration commands. Most
 * public builders wrap one payload with RouteSet.CreateSingle. Master-switch builders go through
 * private helpers that assemble 16-byte source and group addresses. Lamp commands also append an
 * installed-window message, whose window and ranges are validated first and can throw.
 * ZigbeeDeviceMessage supplies a device-frame message whose equality rests on PayloadLength alone.
 * The handler classes store the decoded response, and ResponseProcessor dispatches on the runtime
 * payload type and uses one lock to settle whether a status or a timeout completes it.
 */
using System;
using System.Collections.Generic;
using System.Linq;

public static class MessageBuilder
{
    /// <summary>
    /// SetBit sizes its bitmap from this as 127 / 8 + 1 = 16 bytes, the same length ValidateAddress
    /// demands, so bit ids 0 to 127 fit in an address.
    /// </summary>
    const byte MAX_DEVICE_BIT_ID = 127;

    const byte MAX_GROUP_ID = 126;
    /// <summary>
    /// Upper bound accepted by SetValueChecked and the value SetFlagOn writes.
    /// </summary>
    const byte MAX_GROUP_BIT_ID = 127;
	/// <summary>
	/// Produces exactly one route set: a broadcast group-master payload switching off, with fade
	/// 0xffff.
	/// </summary>
	public static List<RouteSet> BuildMasterOff(RoutedMessage packetlen)
	{
		var tmpMapCmd = new CommandSpec();
		tmpMapCmd.Fade = new FadeSettings(0xffff);
		tmpMapCmd.Option = ProtocolEnums.SetMasterOptions.MASTER_SWITCH_OFF;
		
        var retPackets = new List<RouteSet>();
        retPackets.AddRange(CreateBroadcastMasterRoutes(packetlen, tmpMapCmd));

        return retPackets;
	}
    /// <summary>
    /// Returns two route sets in order: a multicast master payload, then an addressed group-master
    /// payload with a zeroed source address and a group address of 0xFF in every byte.
    /// </summary>
    public static List<RouteSet> BuildMasterOn(RoutedMessage packetlen)
	{
        var tmpMapCmd = new CommandSpec();
        tmpMapCmd.Fade = new FadeSettings(0xffff);
        tmpMapCmd.Option = ProtocolEnums.SetMasterOptions.MASTER_SWITCH_ON;
		
        var broadcastIP = new byte[16];
        var groupIP = new byte[16];
        // Both arrays are 16 bytes long, so the ValidateAddress checks in
        // CreateAddressedMasterRoutes pass.
        for (int i = 0; i < 16; i++) groupIP[i] = 0xFF;
        var retPackets = new List<RouteSet>();
        retPackets.AddRange(CreateMulticastMasterRoutes(packetlen, tmpMapCmd));
        retPackets.AddRange(CreateAddressedMasterRoutes(packetlen, broadcastIP, groupIP, tmpMapCmd));

        return retPackets;
	}
	/// <summary>
	/// Exactly one of three paths builds the lamp payload: keypad wins over scene, and scene wins
	/// over the group command. The installed-window message is then appended in every case. An
	/// invalid window or range throws there, so nothing is returned.
	/// </summary>
	public static List<RouteSet> BuildLampCommands(RoutedMessage packetlen, ushort nodeShName, Window window, Range startRange, Range endRange, IMessage target, ushort groupMask, bool doAllDevices, bool masterOff, bool noColour, bool useKeypad, int keypadValue, bool useScene)
	{
		var retPackets = new List<RouteSet>();

        ByteData masterSwitch;
        // This choice only reaches the group path; the scene path replaces masterSwitch with a
        // release command.
        if (masterOff)
        {
            masterSwitch = new ByteData(new CommandSpec(new FadeSettings(0xffff), ProtocolEnums.SetMasterOptions.MASTER_SWITCH_OFF, 0, 0));
        }
        else
        {
            masterSwitch = new ByteData(new CommandSpec(new FadeSettings(0xffff), ProtocolEnums.SetMasterOptions.MASTER_SWITCH_ON, 0, 0));
        }
        // Default update covers power, level, colour and white. With noColour the colour bit is
        // cleared, leaving LAMPS_POWER_ON | LAMPS_LEVEL | LAMPS_WHITE.
        ProtocolEnums.SetLampStateOptions options = ProtocolEnums.SetLampStateOptions.LAMPS_POWER_ON | ProtocolEnums.SetLampStateOptions.LAMPS_LEVEL | ProtocolEnums.SetLampStateOptions.LAMPS_COLOUR | ProtocolEnums.SetLampStateOptions.LAMPS_WHITE;

        if (noColour)
        {
            options &= ~ProtocolEnums.SetLampStateOptions.LAMPS_COLOUR;
		}
		
        ChannelAddress channel;
		LampState lampState;
        var tmpChannel = new ChannelAddress();
        tmpChannel.Interface = ProtocolEnums.InterfaceType.ZIGBEE;
        tmpChannel.Address = nodeShName;
        channel = tmpChannel;
        
        if (useKeypad)
        {
            retPackets.AddRange(LightingMessages.BuildKeypadCommand(
                packetlen,
                channel,
                target,
                ProtocolEnums.TKeypadCommand.ALL_DEVICES,
                keypadValue));
        } else if (useScene)
        {
            lampState = new LampState(new AreaLevel(), new FadeSettings(0), new Attenuation(), new ColorSettings(ProtocolEnums.PowerState.ON_LAST_STATE));
            // The scene path overwrites options entirely with colour and white, so noColour and
            // the power and level bits have no effect here.
            options = ProtocolEnums.SetLampStateOptions.LAMPS_COLOUR;
			options |= ProtocolEnums.SetLampStateOptions.LAMPS_WHITE;
            // Releases the master switch with zero fade instead of applying the masterOff choice.
            masterSwitch = new ByteData(new CommandSpec(new FadeSettings(0), ProtocolEnums.SetMasterOptions.MASTER_SWITCH_RELEASE, 0, 0));
            retPackets.AddRange(LightingMessages.BuildLampState(
                packetlen,
                channel,
				target,
				lampState,
				options,
                10000,
                masterSwitch,
                null,
                false,
                0));
        }
        else
        {
			retPackets.AddRange(LightingMessages.BuildLampGroup(
				packetlen,
				channel,
				target,
				groupMask,
				null,
				65535,
				masterSwitch,
				options));
        }
        retPackets.AddRange(BuildInstalledMessages(packetlen,
                                              nodeShName,
                                              window,
			startRange,
                                              endRange));

		return retPackets;
	}
    /// <summary>
    /// Only High priority yields a packet; any other priority returns an empty list.
    /// </summary>
    public static List<RouteSet> BuildBitmaskGroup(RoutedMessage packetlen, LinkPriority priority, byte bitId)
    {
        var retPackets = new List<RouteSet>();
        if (priority == LinkPriority.High)
        {
            // Sets one bit in a zeroed 16-byte map. For bitId 10 this is byte 10 / 8 = 1, bit 10 %
            // 8 = 2, giving 0x04 in byte 1. A bitId above 127 leaves the map all zero.
            byte[] groupBits = SetBit(bitId, EmptyAddress());
            var tmpMapCmd = new CommandSpec();
            tmpMapCmd.Fade = new FadeSettings(0xffff);
            tmpMapCmd.Option = ProtocolEnums.SetMasterOptions.MASTER_SWITCH_OFF;
            retPackets.AddRange(CreateAddressedMasterRoutes(packetlen, EmptyAddress(), groupBits, tmpMapCmd));
        }
        return retPackets;
    }
    public static List<RouteSet> BuildStatusQuery(RoutedMessage packetlen)
    {
        var retPackets = new List<RouteSet>();

        retPackets.Add(RouteSet.CreateSingle(packetlen,
			MessageFactory.CreateStatusQuery(new ZigbeeDeviceMessage(), null).DeviceMessage));

        return retPackets;
    }
	
	public static List<RouteSet> BuildHueSaturation(RoutedMessage packetlen,
												HeaderExtension extension,
												double hue, 
												double saturation,
												double level)
    {
        var retPackets = new List<RouteSet>();

        retPackets.Add(RouteSet.CreateSingle(packetlen,
			MessageFactory.CreateHueSaturation(new ZigbeeDeviceMessage(), extension, hue, saturation, level, null).DeviceMessage));

        return retPackets;
    }
	public static List<RouteSet> BuildSetpointRange(RoutedMessage packetlen, Bounds lowerBounds, Bounds upperBounds,
		double setpoint)
    {
        var retPackets = new List<RouteSet>();

        retPackets.Add(RouteSet.CreateSingle(packetlen,
		 	MessageFactory.CreateSetpointRange(new ZigbeeDeviceMessage(), lowerBounds, upperBounds, setpoint, null).DeviceMessage));

        return retPackets;
    }
	public static List<RouteSet> BuildPowerQuery(RoutedMessage packetlen)
    {
        var retPackets = new List<RouteSet>();

        retPackets.Add(RouteSet.CreateSingle(packetlen,
		 	MessageFactory.CreatePowerQuery(new ZigbeeDeviceMessage(), null).DeviceMessage));

        return retPackets;
    }
    public static List<RouteSet> BuildStepCommand(RoutedMessage packetlen, byte step, Filter filter)
    {
        var retPackets = new List<RouteSet>();
        retPackets.Add(RouteSet.CreateSingle(packetlen,
		 	MessageFactory.CreateStepCommand(packetlen, step, filter, null).DeviceMessage));
        return retPackets;
    }
    public static List<RouteSet> BuildOnOffQuery(RoutedMessage packetlen)
    {
        var retPackets = new List<RouteSet>();
        retPackets.Add(RouteSet.CreateSingle(packetlen,
		 	MessageFactory.CreateOnOffQuery(new ZigbeeDeviceMessage(), null).DeviceMessage));
        return retPackets;
    }
    public static List<RouteSet> BuildLevelQuery(RoutedMessage packetlen)
    {
        var retPackets = new List<RouteSet>();
        retPackets.Add(RouteSet.CreateSingle(packetlen,
		 	MessageFactory.CreateLevelQuery(new ZigbeeDeviceMessage(), null).DeviceMessage));
        return retPackets;
    }
    public static List<RouteSet> BuildAttributeRead(RoutedMessage packetlen, ushort attributeId, AttributeSelector selector)
    {
        var retPackets = new List<RouteSet>();
        retPackets.Add(RouteSet.CreateSingle(packetlen,
		 	MessageFactory.CreateAttributeRead(new ZigbeeDeviceMessage(), true, attributeId, selector, null).DeviceMessage));
        return retPackets;
    }
    public static List<RouteSet> BuildIdentifyQuery(RoutedMessage packetlen)
    {
        var retPackets = new List<RouteSet>();
        retPackets.Add(RouteSet.CreateSingle(packetlen,
		 	MessageFactory.CreateIdentifyQuery(new ZigbeeDeviceMessage(), null).DeviceMessage));
        return retPackets;
    }

    /// <summary>
    /// Any length other than 16 throws with a resolved message; a null array throws a
    /// NullReferenceException on the Length read.
    /// </summary>
    private static void ValidateAddress(byte[] address)
    {
        if (address.Length != 16)
        {
            throw new Exception(StringTable.Resolve(25314));
        }
    }

    /// <summary>
    /// Validates both addresses before building, then returns one route set holding one
    /// group-master payload addressed to the single target.
    /// </summary>
    private static List<RouteSet> CreateAddressedMasterRoutes(IMessage target, byte[] sourceAddress, byte[] groupAddress, CommandSpec command)
    {
        ValidateAddress(sourceAddress);
        ValidateAddress(groupAddress);
        var routeSet = new RouteSet();
        routeSet.Addresses = new HashSet<IMessage>(SingleItemSequence.Single<IMessage>(target));
        routeSet.Payloads = new List<ProtocolMessage>(SingleItemSequence.Single<CommandEntry>(MessageFactory.CreateGroupMaster(new ZigbeeDeviceMessage(), sourceAddress, groupAddress, new ByteData(command), null).DeviceMessage));
        return new List<RouteSet>(SingleItemSequence.Single<RouteSet>(routeSet));
    }

    /// <summary>
    /// The group address stays zeroed and only the last source byte is set to 192.
    /// </summary>
    private static List<RouteSet> CreateBroadcastMasterRoutes(IMessage target, CommandSpec command)
    {
        var groupAddress = new byte[16];
        var sourceAddress = new byte[16];
        sourceAddress[15] = 192;
        var routeSet = new RouteSet();
        routeSet.Addresses = new HashSet<IMessage>(SingleItemSequence.Single<IMessage>(target));
        routeSet.Payloads = new List<ProtocolMessage>(SingleItemSequence.Single<CommandEntry>(MessageFactory.CreateGroupMaster(new ZigbeeDeviceMessage(), sourceAddress, groupAddress, new ByteData(command), null).DeviceMessage));
        return new List<RouteSet>(SingleItemSequence.Single<RouteSet>(routeSet));
    }

    /// <summary>
    /// Same address layout as the broadcast helper, since OR-ing 192 into a zeroed byte gives 192.
    /// The payload comes from CreateMaster rather than CreateGroupMaster.
    /// </summary>
    private static List<RouteSet> CreateMulticastMasterRoutes(IMessage target, CommandSpec command)
    {
        var sourceAddress = new byte[16];
        var groupAddress = new byte[16];
        sourceAddress[15] |= 192;
        var retPackets = new List<RouteSet>();
        var routeSet = new RouteSet();
        routeSet.Addresses = new HashSet<IMessage>(SingleItemSequence.Single<IMessage>(target));
        routeSet.Payloads = new List<ProtocolMessage>(SingleItemSequence.Single<CommandEntry>(MessageFactory.CreateMaster(new ZigbeeDeviceMessage(), sourceAddress, groupAddress, new ByteData(command), null).DeviceMessage));
        retPackets.Add(routeSet);
        return retPackets;
    }

    /// <summary>
    /// Checks run in order window, start range, end range, and the first failure throws before any
    /// packet is built.
    /// </summary>
    public static List<RouteSet> BuildInstalledMessages(IMessage packetlen, ushort nodeShName, Window window, Range startRange, Range endRange)
    {
        ValidateWindow(window);
        ValidateRange(startRange);
        ValidateRange(endRange);
        var retPackets = new List<RouteSet>();
        retPackets.Add(RouteSet.CreateSingle(packetlen,
		 	MessageFactory.CreateInstalled(new ZigbeeDeviceMessage(), nodeShName, window, startRange, endRange, null).DeviceMessage));
        return retPackets;
    }

    public static List<RouteSet> BuildFilterMode(RoutedMessage packetlen, ProtocolEnums.TShowFilterMode filterMode)
    {
        var retPackets = new List<RouteSet>();
        retPackets.Add(RouteSet.CreateSingle(packetlen,
		 	MessageFactory.CreateFilterMode(new ZigbeeDeviceMessage(), filterMode, null).DeviceMessage));
        return retPackets;
    }

    public static List<RouteSet> BuildDeviceOptions(RoutedMessage packetlen, SessionData session)
    {
        var retPackets = new List<RouteSet>();
        retPackets.Add(RouteSet.CreateSingle(packetlen,
		 	MessageFactory.CreateDeviceOptions(new ZigbeeDeviceMessage(), session, null).DeviceMessage));
        return retPackets;
    }

    public static List<RouteSet> BuildTimeout(RoutedMessage packetlen, uint timeout)
    {
        var retPackets = new List<RouteSet>();
        retPackets.Add(RouteSet.CreateSingle(packetlen,
		 	MessageFactory.CreateTimeout(new ZigbeeDeviceMessage(), timeout, null).DeviceMessage));
        return retPackets;
    }

    /// <summary>
    /// Works on a new array, so the caller's array is never modified. The input is copied only when
    /// it is exactly 16 bytes; otherwise the result starts zeroed. An out-of-range bitId returns
    /// the copy with no bit set.
    /// </summary>
    private static byte[] SetBit(byte bitId, byte[] returnByteArray)
    {
        var bits = new byte[MAX_DEVICE_BIT_ID / 8 + 1];

        if (returnByteArray.Length == bits.Length)
        {
            Array.Copy(returnByteArray, bits, bits.Length);
        }

        if (bitId > MAX_DEVICE_BIT_ID)
        {
            return bits;
        }

        bits[bitId / 8] |= (byte)(1 << (bitId % 8));

        return bits;
    }

    private static byte[] EmptyAddress()
    {
        var retList = new byte[16];
        System.Array.Clear(retList, 0, retList.Length);
        return retList;
    }

    /// <summary>
    /// True when at least one byte is nonzero; an empty array gives false.
    /// </summary>
    private static bool HasAnyBit(byte[] bytes)
    {
        for (int i = 0; i < bytes.Length; i++)
        {
            if (bytes[i] != 0)
            {
                return true;
            }
        }
        return false;
    }

    private static bool IsSet(byte value)
    {
        if (value != 0)
            return true;
        else
            return false;
    }

    /// <summary>
    /// A nonzero SingleLimit relaxes ValidateBounds so that lower and upper limits are not
    /// required.
    /// </summary>
    private static void ValidateWindow(Window window)
    {
        bool singleLimit = IsSet(window.SingleLimit);
        ValidateBounds(window.Limits, singleLimit);
    }

    /// <summary>
    /// Rules: the primary address needs a nonzero byte, and either PrefixLength or the mask must be
    /// nonzero. Unless singleLimit is set, both Lower and Upper need a nonzero byte. Every rule is
    /// checked before one exception is thrown.
    /// </summary>
    private static void ValidateBounds(Bounds bounds, bool singleLimit)
    {
        bool valid = true;
        if (!HasAnyBit(bounds.Primary.Address)) valid = false;
        if (!IsSet(bounds.Primary.PrefixLength) && !HasAnyBit(bounds.Primary.Mask)) valid = false;
        if (!singleLimit)
        {
            if (!HasAnyBit(bounds.Lower) || !HasAnyBit(bounds.Upper)) valid = false;
        }
        if (!valid)
            throw new Exception(StringTable.Resolve(25300));
    }

    /// <summary>
    /// Only upper limits are checked: day up to 31, day of week up to 6, month up to 12, two-digit
    /// year up to 99. Zero passes every field, and the message appends the range's text.
    /// </summary>
    private static void ValidateRange(Range range)
    {
        if (range.Day > 31
            || range.DayOfWeek > 6
            || range.Month > 12
            || range.Year > 99
            )
        {
            throw new Exception(StringTable.Resolve(25354) + range.ToString());
        }
    }

    /// <summary>
    /// Writes GroupId 127 and returns the window. SetFlagOff writes 126 the same way.
    /// </summary>
    public static Window SetFlagOn(Window window)
    {
        window.GroupId = MAX_GROUP_BIT_ID;
        return window;
    }

    public static Window SetFlagOff(Window window)
    {
        window.GroupId = 126;
        return window;
    }

    /// <summary>
    /// Accepts 0 to 127 and throws InvalidOperationException above that, with the limit appended to
    /// the message.
    /// </summary>
    public static Window SetValueChecked(Window window, byte groupId)
    {
        if (groupId > MAX_GROUP_BIT_ID)
        {
            throw new InvalidOperationException(StringTable.Resolve(25370) + MAX_GROUP_BIT_ID);
        }
        window.GroupId = groupId;
        return window;
    }
}
public class MessageSetBuilder
{
	public MessageSetBuilder()
	{
	}
	
    /// <summary>
    /// The caller's node set becomes Addresses itself, not a copy, so later changes to that set
    /// show in the route.
    /// </summary>
    public List<RouteSet> BuildSubscriptionSet(SubscriptionContext context, HashSet<IMessage> nodes)
    {
        var retPackets = new List<RouteSet>();

        retPackets.Add(new RouteSet
        {
            Addresses = nodes,
            Payloads = new List<ProtocolMessage>() { (ProtocolMessage)MessageFactory.CreateSubscription(new RoutedMessage(), true, null).DeviceMessage }
        });

        return retPackets;
    }

    /// <summary>
    /// The values reach CreateLampGroup with secondValue first and firstValue second, and enabled
    /// is passed negated. The route set addresses only the given target.
    /// </summary>
    public static List<RouteSet> BuildGroupSet(IMessage target, Criteria criteria, ushort firstValue, ushort secondValue, bool enabled)
    {
        var payloads = new List<ProtocolMessage>();
        payloads.Add((ProtocolMessage)MessageFactory.CreateLampGroup(criteria, true, secondValue, firstValue, 0, null, null, null, null, !enabled).LampMessage);
        var retPackets = new List<RouteSet>();
        var routeSet = new RouteSet();
        var addresses = new HashSet<IMessage>();
        addresses.Add(target);
        routeSet.Addresses = addresses;
        routeSet.Payloads = payloads;
        retPackets.Add(routeSet);
        return retPackets;
    }
}
/// <summary>
/// Frame group, category and interface are fixed constants. Equals and GetHashCode use only
/// PayloadLength, so two instances with different ShortAddress values but equal lengths count as
/// one entry in a HashSet.
/// </summary>
public class ZigbeeDeviceMessage : IMessage, IAddressable, IEquatable<IMessage>
{
    private ushort shortAddress;
    private ulong timestamp;
    private ushort payloadLength;
    private ushort sourcePort;
    private ushort targetPort;

    public MessageFactory.FrameClass Group
    {
        get
        {
            return MessageFactory.FrameClass.Device;
        }
    }
    public MessageFactory.FrameCategory Flags
    {
        get
        {
            return MessageFactory.FrameCategory.Unicast;
        }
    }
    public MessageFactory.OBLANIA_MESSAGE_INTERFACE Interface
    {
        get
        {
            return MessageFactory.OBLANIA_MESSAGE_INTERFACE.ZIGBEE;
        }
    }

    public ushort ShortAddress
    {
        get
        {
            return shortAddress;
        }

        set
        {
            shortAddress = value;
        }
    }

    /// <summary>
    /// Always reads 0xffff; the setter discards the value. Sequence behaves the same.
    /// </summary>
    public ushort ReservedShortAddress
    {
        get { return 0xffff; }
        set { }
    }

    public ulong Timestamp
    {
        get { return timestamp; }
        set { timestamp = value; }
    }

    public ushort PayloadLength
    {
        get { return payloadLength; }
        set { payloadLength = value; }
    }

    public ushort Sequence
    {
        get { return 0xffff; }
        set { }
    }

    public ushort SourcePort
    {
        get { return sourcePort; }
        set { sourcePort = value; }
    }

    public ushort TargetPort
    {
        get { return targetPort; }
        set { targetPort = value; }
    }

    public ZigbeeDeviceMessage()
    {
    }

	/// <summary>
	/// Builds a new header from the current PayloadLength on every call.
	/// </summary>
	public AddressDetails GetHeader()
	{
		return new BroadcastAddressDetails(PayloadLength);
	}
	
	public ProtocolEnums.MessageType GetMessageKind()
	{
		return ProtocolEnums.MessageType.ZIGBEE;
	}
	
	/// <summary>
	/// Ignores the argument and always returns a new empty set.
	/// </summary>
	public ISet<DeviceAddress2> GetNodes(ISet<DeviceAddress2> nodes)
	{
		return new HashSet<DeviceAddress2>();
	}
	public string GetDescription()
	{
        return StringTable.Resolve(25416);
	}
    /// <summary>
    /// Sizes the buffer from one header instance and packs a second one at offset 0. Both come from
    /// the same PayloadLength, so the sizes agree.
    /// </summary>
    public byte[] GetPayload()
    {
        var retData = new byte[GetHeader().GetSize()];
        GetHeader().Pack(retData, 0);
        return retData;
    }
    /// <summary>
    /// Requires the exact runtime type, so subclasses never compare equal. Null gives false, and
    /// Equals(object) routes here.
    /// </summary>
    public bool Equals(IMessage other)
    {
        if (other != null && other.GetType() == typeof(ZigbeeDeviceMessage))
        {
            var otherMessage = other as ZigbeeDeviceMessage;
            return PayloadLength == otherMessage.PayloadLength;
        }
        return false;
    }
    public override bool Equals(object obj)
    {
        return Equals(obj as IMessage);
    }
    public override int GetHashCode()
    {
    	return PayloadLength;
    }
}

/// <summary>
/// Starts with a non-null default configuration, which the first response replaces before the
/// status is marked successful.
/// </summary>
public class ConfigurationResponseHandler : ResponseHandler
{
	private DeviceConfiguration configuration;

	public DeviceConfiguration Configuration
	{
		get
		{
			return configuration;
		}
		private set
		{
			configuration = value;
		}
	}
	
	public ConfigurationResponseHandler()
	{
		Configuration = new DeviceConfiguration();
	}
	
    internal override void HandleResponse(ResponseHeader header, DeviceConfiguration response)
    {
        Configuration = response;
        UpdateStatus(ResponseHandlerBase.Success);
    }
}

/// <summary>
/// Payload stays null until a response arrives, so readers must handle null before completion.
/// </summary>
public class ItemResponseHandler2 : ResponseHandler
{
	private ItemData payload;

	public ItemData Payload
	{
		get
		{
			return payload;
		}
		private set
		{
			payload = value;
		}
	}

    public ItemResponseHandler2()
	{
		Payload = null;
	}

    internal override void HandleResponse(ResponseHeader header, ItemData response)
    {
        Payload = response;
        UpdateStatus(ResponseHandlerBase.Success);
    }
}

/// <summary>
/// Details starts as a default instance and is replaced by the response, followed by a success
/// status.
/// </summary>
public class DetailsResponseHandler : ResponseHandler
{
	private DeviceDetails details;

	public DeviceDetails Details
	{
		get
		{
			return details;
		}
		private set
		{
			details = value;
		}
	}

    public DetailsResponseHandler()
	{
    	Details = new DeviceDetails();
	}

    internal override void HandleResponse(ResponseHeader header, DeviceDetails response)
	{
		Details = response;
		UpdateStatus(ResponseHandlerBase.Success);
	}
}

public class ResponseProcessor : ResponseHandlerBase
{
	/// <summary>
	/// Written under statusLock in SetStatus and read by OnTimeout, so a status that arrives first
	/// is kept over the timeout.
	/// </summary>
	public bool IsStatusSet;
	private bool timedOut;
    private InterfaceHeader header;
    private LinkLayer body;
    private object statusLock = new object();
    public InterfaceHeader Header
    {
        get
        {
            return header;
        }
    }
    public LinkLayer Body
    {
        get
        {
            return body;
        }
    }
    /// <summary>
    /// Header and Body are stored before dispatch, so they are set even when handling fails. The
    /// dynamic cast picks the HandleResponse overload from the payload's runtime type. A type with
    /// no matching overload raises a runtime binder exception, which is logged here along with
    /// handler exceptions and not rethrown.
    /// </summary>
    public override void HandleResponse(ResponseHeader response)
    {
        body = response.LinkInfo;
        header = response.InterfaceInfo;
        
        try
        {
            if (response.Envelope.Type == ProtocolEnums.MessageType.LAMP)
                HandleResponse(response, (dynamic)response.Envelope.LampMessage.Payload);
            else
                HandleResponse(response, (dynamic)response.Envelope.DeviceMessage.Payload);
        }
        catch (Exception e)
        {
            Logger.Instance.Write(StringTable.Resolve(25433), new object[] { });
            if (response.Envelope.Type == ProtocolEnums.MessageType.LAMP)
                Logger.Instance.Write(StringTable.Resolve(21494) + response.Envelope.LampMessage.Command.ToString(StringTable.Resolve(21458)), new object[] { });
            else
                Logger.Instance.Write(StringTable.Resolve(21456) + response.Envelope.DeviceMessage.Command.ToString(StringTable.Resolve(21458)), new object[] { });
            Logger.Instance.Write(StringTable.Resolve(23603) + e.Message, new object[] { });
            Logger.Instance.WriteDebug(StringTable.Resolve(23581) + e.StackTrace, new object[] { });
        }
    }
    /// <summary>
    /// Once a timeout has been recorded, later statuses are dropped. Otherwise each call marks the
    /// status as set and completes with it.
    /// </summary>
    public void SetStatus(Oblania.Generated.OblaniaStatus status)
    {
        lock (statusLock)
        {
            if (timedOut)
            {
                return;
            }
            IsStatusSet = true;
            Status = status;
            Complete2(Status);
        }
    }
    /// <summary>
    /// The shared lock keeps this from interleaving with SetStatus. A status stored earlier is kept
    /// and completed again; if none was stored, the completion uses a TIMEOUT status.
    /// </summary>
    protected override void OnTimeout()
    {
        lock (statusLock)
        {
            timedOut = true;
            if (!IsStatusSet)
            {
                Oblania.Generated.OblaniaStatus timeoutStatus = new Oblania.Generated.OblaniaStatus();
                timeoutStatus.oblaniaStatus = ProtocolEnums.OblaniaStatusCode.TIMEOUT;
                Status = timeoutStatus;
            }
            Complete2(Status);
        }
    }
    /// <summary>
    /// Not ready completes at once with NOT_READY. It does not take statusLock, set timedOut or
    /// change Status.
    /// </summary>
    public override void SetReady(bool ready)
    {
        IsReady2 = ready;
        if (!ready)
        {
            Oblania.Generated.OblaniaStatus notReadyStatus = new Oblania.Generated.OblaniaStatus();
            notReadyStatus.oblaniaStatus = ProtocolEnums.OblaniaStatusCode.NOT_READY;
            Complete2(notReadyStatus);
        }
    }
    /// <summary>
    /// The default overloads do nothing, so a response type the subclass does not override is
    /// accepted silently.
    /// </summary>
    internal virtual void HandleResponse(ResponseHeader data, CommandResponse response)
    {
    }
    internal virtual void HandleResponse(ResponseHeader data, StatusResponse response)
    {
    }
    public ResponseProcessor()
    {
    }
}



/// <summary>
/// Forwards the StatusResponse's status to SetStatus, so it completes unless a timeout came first.
/// </summary>
public class OblaniaStatusResponseHandler : ResponseProcessor
{
    internal override void HandleResponse(ResponseHeader header, StatusResponse response)
    {
        SetStatus(response.Status);
	}

    public OblaniaStatusResponseHandler()
    {
    }
}
