/*
 * Sends commands to devices and hands back an object that carries each reply. Almost every public
 * method follows the same three steps: create a response handler, have MessageFactory build the
 * request, then pass both to one of three senders. Methods that take a DeviceAddress2 call Send
 * with device.Address. Methods that take a RoutedMessage or IMessage mostly call SendRequest with
 * the message, and some call Send with message.Timestamp. Routed builders also receive the shared
 * Config. The triac and network configuration writes pack a NestedValue and a bit mask into a
 * config payload through a private SendRequest overload. The lamp methods all funnel into
 * SetLampState and then SetLampStateFull.
 */
using System;
using System.Threading.Tasks;

public partial class DeviceApi : IDeviceApi, IDisposable
{
    /// <summary>
    /// The handler is created first and passed to Send with the request, then returned as soon as
    /// Send comes back. Nothing here waits for a reply, so callers read the outcome from the
    /// returned handler.
    /// </summary>
    public TestResponseHandler RunTest(DeviceAddress2 device, byte first, byte second, byte third)
    {
        var result = new TestResponseHandler();
        var request = MessageFactory.BuildRunTest(first, second, third);
        Send(request, device.Address, result);
        return result;
    }

    /// <summary>
    /// offset, length and data go to the builder unchanged. Nothing here checks that data holds
    /// length bytes, or that offset plus length stays within any range.
    /// </summary>
    public FlagByteResponseHandler ReadRegister(
        DeviceAddress2 device,
        byte first,
        byte second,
        ushort offset,
        byte length,
        byte[] data)
    {
        var result = new FlagByteResponseHandler();
        var request = MessageFactory.BuildReadRegister(first, second, offset, length, data);
        Send(request, device.Address, result);
        return result;
    }

    public FlagResponseHandler ReadVersion(DeviceAddress2 device)
    {
        var result = new FlagResponseHandler();
        var request = MessageFactory.BuildReadVersion();
        Send(request, device.Address, result);
        return result;
    }

    /// <summary>
    /// The whole AttributeSet goes to the builder in one request. Any splitting or encoding of its
    /// members happens in MessageFactory.
    /// </summary>
    public CommandResponse SetAttributes(DeviceAddress2 device, AttributeSet attributes)
    {
        var result = new CommandResponse();
        var request = MessageFactory.BuildSetAttributes(attributes);
        Send(request, device.Address, result);
        return result;
    }

    public TimeResponseHandler ReadTime(DeviceAddress2 device)
    {
        var result = new TimeResponseHandler();
        var request = MessageFactory.BuildReadTime();
        Send(request, device.Address, result);
        return result;
    }

    /// <summary>
    /// The [Obsolete] warning matters: the returned CommandResponse is not tied to any task the
    /// caller can await. Task.Factory.StartNew with an async lambda gives back an outer task that
    /// completes at the lambda's first await, and that task is only stored in r. Until the
    /// background transaction finishes, result.Status keeps whatever value a new CommandResponse
    /// starts with.
    /// </summary>
    [Obsolete("Don't await this! Use the async edition")]
    public CommandResponse ReadLegacyStatus(
        DeviceAddress2 device,
        ushort index,
        AttributeValue value)
    {
        var result = new CommandResponse();
        var r = Task.Factory.StartNew(async () =>
        {
            // The fourth argument is fixed at 0 on this path, so callers of the synchronous form
            // cannot choose it.
            var tx = ReadLegacyStatusAsync(device, index, value, 0);
            await tx.WaitAsync();
            // Status is copied only after WaitAsync finishes. It is written from the background
            // task, so a caller polling result may see it change at any later moment.
            result.Status = tx.Status;
        });
        return result;
    }

    /// <summary>
    /// Uses the same fire-and-forget pattern as ReadLegacyStatus. The returned object's Status is
    /// filled later, from a background task, once ReadLegacyCounterAsync's transaction has been
    /// waited on.
    /// </summary>
    [Obsolete("Don't await this! Use the async edition")]
    public CommandResponse ReadLegacyCounter(
        DeviceAddress2 device,
        ushort index,
        uint value)
    {
        var result = new CommandResponse();
        var r = Task.Factory.StartNew(async () =>
        {
            var tx = ReadLegacyCounterAsync(device, index, value);
            await tx.WaitAsync();
            result.Status = tx.Status;
        });
        return result;
    }

    public CommandResponse SetFlag(DeviceAddress2 device, bool flag)
    {
        var result = new CommandResponse();
        var request = MessageFactory.BuildSetFlag(flag);
        Send(request, device.Address, result);
        return result;
    }

    public TimersResponseHandler GetTimers(DeviceAddress2 device)
    {
        var result = new TimersResponseHandler();
        var request = MessageFactory.BuildGetTimers();
        Send(request, device.Address, result);
        return result;
    }

    public CommandResponse SetActive(DeviceAddress2 device, bool active)
    {
        var result = new CommandResponse();
        var request = MessageFactory.BuildSetActive(active);
        Send(request, device.Address, result);
        return result;
    }

    public ReadyHandler GetSettings(DeviceAddress2 device)
    {
        var result = new ReadyHandler();
        var request = MessageFactory.BuildGetSettings();
        Send(request, device.Address, result);
        return result;
    }

    /// <summary>
    /// The new address travels as a payload inside a request that is still sent to the device's
    /// current device.Address.
    /// </summary>
    public CommandResponse SetAddress(DeviceAddress2 device, uint address)
    {
        var result = new CommandResponse();
        var request = MessageFactory.BuildSetAddress(address);
        Send(request, device.Address, result);
        return result;
    }

    public VersionHandler GetAlarms(DeviceAddress2 device)
    {
        var result = new VersionHandler();
        var request = MessageFactory.BuildGetAlarms();
        Send(request, device.Address, result);
        return result;
    }

    public EventsResponseHandler GetEvents(DeviceAddress2 device)
    {
        var result = new EventsResponseHandler();
        var request = MessageFactory.BuildGetEvents();
        Send(request, device.Address, result);
        return result;
    }

    public CommandResponse SetCounter(DeviceAddress2 device, uint counter)
    {
        var result = new CommandResponse();
        var request = MessageFactory.BuildSetCounter(counter);
        Send(request, device.Address, result);
        return result;
    }

    public TotalResponseHandler GetLimits(DeviceAddress2 device)
    {
        var result = new TotalResponseHandler();
        var request = MessageFactory.BuildGetLimits();
        Send(request, device.Address, result);
        return result;
    }

    public CommandResponse SetLimit(DeviceAddress2 device, uint limit)
    {
        var result = new CommandResponse();
        var request = MessageFactory.BuildSetLimit(limit);
        Send(request, device.Address, result);
        return result;
    }

    public RangesResponseHandler GetRanges(DeviceAddress2 device)
    {
        var result = new RangesResponseHandler();
        var request = MessageFactory.BuildGetRanges();
        Send(request, device.Address, result);
        return result;
    }

    public CommandResponse SetProfile(DeviceAddress2 device, AttributeValue profile)
    {
        var result = new CommandResponse();
        var request = MessageFactory.BuildSetProfile(profile);
        Send(request, device.Address, result);
        return result;
    }

    public ScenesResponseHandler GetScenes(DeviceAddress2 device)
    {
        var result = new ScenesResponseHandler();
        var request = MessageFactory.BuildGetScenes();
        Send(request, device.Address, result);
        return result;
    }

    public ItemResponseHandler GetPresets(DeviceAddress2 device)
    {
        var result = new ItemResponseHandler();
        var request = MessageFactory.BuildGetPresets();
        Send(request, device.Address, result);
        return result;
    }

    public DetailResponseHandler GetProfiles(DeviceAddress2 device)
    {
        var result = new DetailResponseHandler();
        var request = MessageFactory.BuildGetProfiles();
        Send(request, device.Address, result);
        return result;
    }

    public CommandResponse SetThreshold(DeviceAddress2 device, ushort threshold)
    {
        var result = new CommandResponse();
        var request = MessageFactory.BuildSetThreshold(threshold);
        Send(request, device.Address, result);
        return result;
    }

    public IndexResponseHandler GetThreshold(
        DeviceAddress2 device)
    {
        var result = new IndexResponseHandler();
        var request = MessageFactory.BuildGetThreshold();
        Send(request, device.Address, result);
        return result;
    }

    public CommandResponse SetEnabled(DeviceAddress2 device, bool enabled)
    {
        var result = new CommandResponse();
        var request = MessageFactory.BuildSetEnabled(enabled);
        Send(request, device.Address, result);
        return result;
    }

    public AlternateFlagHandler GetSensorData(DeviceAddress2 device)
    {
        var result = new AlternateFlagHandler();
        var request = MessageFactory.BuildGetSensorData();
        Send(request, device.Address, result);
        return result;
    }

    public CommandResponse SetMode(
        DeviceAddress2 device,
        PageData page)
    {
        var result = new CommandResponse();
        var request = MessageFactory.BuildSetMode(page);
        Send(request, device.Address, result);
        return result;
    }

    public PageResponseHandler GetDiagnostics(DeviceAddress2 device)
    {
        var result = new PageResponseHandler();
        var request = MessageFactory.BuildGetDiagnostics();
        Send(request, device.Address, result);
        return result;
    }

    public CommandResponse SetPriority(DeviceAddress2 device, ushort priority)
    {
        var result = new CommandResponse();
        var request = MessageFactory.BuildSetPriority(priority);
        Send(request, device.Address, result);
        return result;
    }

    public CodeResponseHandler GetRoutes(DeviceAddress2 device)
    {
        var result = new CodeResponseHandler();
        var request = MessageFactory.BuildGetRoutes();
        Send(request, device.Address, result);
        return result;
    }

    public CommandResponse SetOptions(
        DeviceAddress2 device,
        EntityData options)
    {
        var result = new CommandResponse();
        var request = MessageFactory.BuildSetOptions(options);
        Send(request, device.Address, result);
        return result;
    }

    public EntityResponseHandler GetStatistics(DeviceAddress2 device)
    {
        var result = new EntityResponseHandler();
        var request = MessageFactory.BuildGetStatistics();
        Send(request, device.Address, result);
        return result;
    }

    public GroupTableResponseHandler GetGroupTable(DeviceAddress2 device)
    {
        var result = new GroupTableResponseHandler();
        var request = MessageFactory.BuildGetGroupTable();
        Send(request, device.Address, result);
        return result;
    }

    public CommandResponse SetDelay(DeviceAddress2 device, ushort delay)
    {
        var result = new CommandResponse();
        var request = MessageFactory.BuildSetDelay(delay);
        Send(request, device.Address, result);
        return result;
    }

    public DelayResponseHandler GetDelay(DeviceAddress2 device)
    {
        var result = new DelayResponseHandler();
        var request = MessageFactory.BuildGetDelay();
        Send(request, device.Address, result);
        return result;
    }

    public ClusterListResponseHandler GetClusterList(DeviceAddress2 device)
    {
        var result = new ClusterListResponseHandler();
        var request = MessageFactory.BuildGetClusterList();
        Send(request, device.Address, result);
        return result;
    }

    public CommandResponse SetDuration(DeviceAddress2 device, uint duration)
    {
        var result = new CommandResponse();
        var request = MessageFactory.BuildSetDuration(duration);
        Send(request, device.Address, result);
        return result;
    }

    public DurationResponseHandler GetDuration(DeviceAddress2 device)
    {
        var result = new DurationResponseHandler();
        var request = MessageFactory.BuildGetDuration();
        Send(request, device.Address, result);
        return result;
    }

    /// <summary>
    /// Routed form: the builder gets the message and Config along with the value, and SendRequest
    /// takes its routing from the same message rather than from a device address.
    /// </summary>
    public CommandResponse SetInfo(RoutedMessage message, uint value)
    {
        var result = new CommandResponse();
        var request = MessageFactory.BuildSetInfo(message, value, Config);
        SendRequest(message, request, result);
        return result;
    }

    /// <summary>
    /// Reads back through the routed path, mirroring SetInfo. The reply is parsed by a
    /// SerialNumberHandler.
    /// </summary>
    public SerialNumberHandler GetInfo(RoutedMessage message)
    {
        var result = new SerialNumberHandler();
        var request = MessageFactory.BuildGetInfo(message, Config);
        SendRequest(message, request, result);
        return result;
    }

    public CommandResponse SetTopology(DeviceAddress2 device, uint value)
    {
        var result = new CommandResponse();
        var request = MessageFactory.BuildSetTopology(value);
        Send(request, device.Address, result);
        return result;
    }

    public TopologyResponseHandler GetTopology(DeviceAddress2 device)
    {
        var result = new TopologyResponseHandler();
        var request = MessageFactory.BuildGetTopology();
        Send(request, device.Address, result);
        return result;
    }

    /// <summary>
    /// Follows the routed pattern. Config is passed to the builder, so any change to Config between
    /// calls can change the request built.
    /// </summary>
    public SecurityKeyResponseHandler GetSecurityKey(RoutedMessage message)
    {
        var result = new SecurityKeyResponseHandler();
        var request = MessageFactory.BuildGetSecurityKey(message, Config);
        SendRequest(message, request, result);
        return result;
    }

    public MacAddressResponseHandler GetMacAddress(DeviceAddress2 device)
    {
        var result = new MacAddressResponseHandler();
        var request = MessageFactory.BuildGetMacAddress();
        Send(request, device.Address, result);
        return result;
    }

    /// <summary>
    /// The channel number is part of the request payload. Only a CommandResponse is returned, so
    /// any reply data is limited to what that type exposes.
    /// </summary>
    public CommandResponse GetChannel(DeviceAddress2 device, ushort channel)
    {
        var result = new CommandResponse();
        var request = MessageFactory.BuildGetChannel(channel);
        Send(request, device.Address, result);
        return result;
    }

    public AddressResponseHandler GetAddress(DeviceAddress2 device)
    {
        var result = new AddressResponseHandler();
        var request = MessageFactory.BuildGetAddress();
        Send(request, device.Address, result);
        return result;
    }

    public CommandResponse SetSchedule(DeviceAddress2 device, DescriptorInfo schedule)
    {
        var result = new CommandResponse();
        var request = MessageFactory.BuildSetSchedule(schedule);
        Send(request, device.Address, result);
        return result;
    }

    public LinkQualityResponseHandler GetLinkQuality(DeviceAddress2 device)
    {
        var result = new LinkQualityResponseHandler();
        var request = MessageFactory.BuildGetLinkQuality();
        Send(request, device.Address, result);
        return result;
    }

    /// <summary>
    /// Unlike the other routed builders, BuildSetRuleSet receives only the parameters, not the
    /// message or Config. Routing comes entirely from passing message to SendRequest.
    /// </summary>
    public CommandResponse SetRuleSet(
        IMessage message,
        ParameterSet parameters)
    {
        var result = new CommandResponse();
        var request = MessageFactory.BuildSetRuleSet(parameters);
        SendRequest(message, request, result);
        return result;
    }

    /// <summary>
    /// Builds exactly the same request as SetRuleSet, via BuildSetRuleSet with the same parameters.
    /// The only difference is that the reply goes to a GenericResponseHandler instead of a
    /// CommandResponse.
    /// </summary>
    public GenericResponseHandler GetDeviceRecord(
        IMessage message,
        ParameterSet parameters)
    {
        var result = new GenericResponseHandler();
        var request = MessageFactory.BuildSetRuleSet(parameters);
        SendRequest(message, request, result);
        return result;
    }

    public ReadyFlagHandler GetEndpoint(DeviceAddress2 device)
    {
        var result = new ReadyFlagHandler();
        var request = MessageFactory.BuildGetEndpoint();
        Send(request, device.Address, result);
        return result;
    }

    public CommandResponse SetCapabilityFlag(DeviceAddress2 device, bool flag)
    {
        var result = new CommandResponse();
        var request = MessageFactory.BuildSetCapabilityFlag(flag);
        Send(request, device.Address, result);
        return result;
    }

    public CountHandler GetCapabilities(DeviceAddress2 device)
    {
        var result = new CountHandler();
        var request = MessageFactory.BuildGetCapabilities();
        Send(request, device.Address, result);
        return result;
    }

    public CommandResponse SetFirmwareOption(DeviceAddress2 device, ushort option)
    {
        var result = new CommandResponse();
        var request = MessageFactory.BuildSetFirmwareOption(option);
        Send(request, device.Address, result);
        return result;
    }

    public ActiveFlagHandler GetFirmware(DeviceAddress2 device)
    {
        var result = new ActiveFlagHandler();
        var request = MessageFactory.BuildGetFirmware();
        Send(request, device.Address, result);
        return result;
    }

    public CommandResponse SetFirmwareFlag(DeviceAddress2 device, bool flag)
    {
        var result = new CommandResponse();
        var request = MessageFactory.BuildSetFirmwareFlag(flag);
        Send(request, device.Address, result);
        return result;
    }

    public CommandResponse SetGroupMask(
        RoutedMessage message,
        uint mask)
    {
        var result = new CommandResponse();
        // The builder receives the message, the mask and Config together. The matching read is
        // GetGroupMask below, whose reply is parsed by a TimestampHandler.
        var request = MessageFactory.BuildSetGroupMask(message, mask, Config);
        SendRequest(message, request, result);
        return result;
    }

    public TimestampHandler GetGroupMask(RoutedMessage message)
    {
        var result = new TimestampHandler();
        var request = MessageFactory.BuildGetGroupMask(message, Config);
        SendRequest(message, request, result);
        return result;
    }

    public SequenceNumberHandler GetNodeDescriptor(DeviceAddress2 device)
    {
        var result = new SequenceNumberHandler();
        var request = MessageFactory.BuildGetNodeDescriptor();
        Send(request, device.Address, result);
        return result;
    }

    public CommandResponse SetProductInfo(DeviceAddress2 device, ProductInfoData productInfo)
    {
        var result = new CommandResponse();
        var request = MessageFactory.BuildSetProductInfo(productInfo);
        Send(request, device.Address, result);
        return result;
    }

    public ProductInfoHandler GetPowerMode(DeviceAddress2 device)
    {
        var result = new ProductInfoHandler();
        var request = MessageFactory.BuildGetPowerMode();
        Send(request, device.Address, result);
        return result;
    }

    /// <summary>
    /// index defaults to 0 and is forwarded to the builder. The request goes out through Send with
    /// message.Timestamp, in the position where the device methods pass device.Address, not through
    /// SendRequest.
    /// </summary>
    public OptionsResponse GetBindingTable(RoutedMessage message, byte index = 0)
    {
        var result = new OptionsResponse();
        var request = MessageFactory.BuildGetBindingTable(message, Config, index);
        Send(request, message.Timestamp, result);
        return result;
    }

    /// <summary>
    /// Same sending pattern as GetBindingTable, but with no index argument.
    /// </summary>
    public NeighborTableResponseHandler GetNeighborTable(RoutedMessage message)
    {
        var result = new NeighborTableResponseHandler();
        var request = MessageFactory.BuildGetNeighborTable(message, Config);
        Send(request, message.Timestamp, result);
        return result;
    }

    /// <summary>
    /// Writes a Divert configuration block rather than a plain command. The value and delay
    /// (default 0) are wrapped in DivertSettings and tagged with the Divert header, then
    /// BuildConfigWrite turns that into the request. ReadConfigZero reads the same header back.
    /// </summary>
    public CommandResponse GetRoutingTable(
        RoutedMessage message,
        uint value,
        ushort delay = 0)
    {
        var state = new ConfigPayload(
            ProtocolEnums.TDistributedControllerConfigHeader.Divert,
            new DivertSettings(value, delay));

        var request = MessageFactory.BuildConfigWrite(
            message,
            Config,
            state);

        var result = new CommandResponse();
        Send(request, message.Timestamp, result);
        return result;
    }

    /// <summary>
    /// Only the Alternate* fields carry the caller's values. The primary Fade and Curve get freshly
    /// constructed default objects, so the payload never holds null for them. The write goes
    /// through the private SendRequest overload with mask 64, binary 1000000. That bit lies above
    /// the six bits (1 through 32) that SetTriacConfig uses.
    /// </summary>
    public CommandResponse SetNetworkConfig(
        RoutedMessage message,
        DimmingCurve curve,
        FadeSettings fade,
        ushort low,
        ushort high)
    {
        var result = new CommandResponse();
        var state = new NestedValue
        {
            AlternateHigh = high,
            AlternateLow = low,
            AlternateCurve = curve,
            AlternateFade = fade,
            Fade = new FadeSettings(),
            Curve = new DimmingCurve()
        };

        SendRequest(message, result, state, 64);
        return result;
    }

    /// <summary>
    /// Each optional argument the caller supplies sets one bit in itemRequestMask and copies its
    /// value into the NestedValue; an omitted argument leaves its bit clear. For example, passing
    /// only phaseMode and fade gives a mask of 1 | 8 = 9. If nothing is supplied, the mask is 0 and
    /// the write is still sent.
    /// </summary>
    public CommandResponse SetTriacConfig(
        RoutedMessage message,
        ProtocolEnums.TTriacPhaseMode? phaseMode = null,
        ushort phaseOffset = 65534,
        DimmingCurve curve = null,
        FadeSettings fade = null,
        ushort? minimumLevel = null,
        ushort? maximumLevel = null)
    {
        var result = new CommandResponse();
        // Bit layout built below: 1 phase mode, 2 phase offset, 4 curve, 8 fade, 16 minimum level,
        // 32 maximum level.
        ushort itemRequestMask = 0;
        var state = new NestedValue();
        if (phaseMode != null)
        {
            itemRequestMask |= 1;
            state.PhaseMode = phaseMode.Value;
        }
        // 65534 is the parameter's default and marks the offset as not supplied. A caller who
        // explicitly passes 65534 therefore gets the same result as passing nothing: bit 2 stays
        // clear.
        if (phaseOffset != 65534)
        {
            itemRequestMask |= 2;
            state.PhaseOffset = phaseOffset;
        }
        if (curve != null)
        {
            itemRequestMask |= 4;
            state.Curve = curve;
        }
        else
        {
            // A default DimmingCurve fills the slot when the curve is not requested, so the
            // payload carries an object even with bit 4 clear. The same holds for Fade below with
            // bit 8.
            state.Curve = new DimmingCurve();
        }
        if (fade != null)
        {
            itemRequestMask |= 8;
            state.Fade = fade;
        }
        else
        {
            state.Fade = new FadeSettings();
        }
        if (minimumLevel != null)
        {
            itemRequestMask |= 16;
            state.MinimumLevel = minimumLevel.Value;
        }
        if (maximumLevel != null)
        {
            itemRequestMask |= 32;
            state.MaximumLevel = maximumLevel.Value;
        }

        // The alternate fields are always reset to defaults here, because no bit in this method's
        // mask selects them; only SetNetworkConfig fills them.
        state.AlternateFade = new FadeSettings();
        state.AlternateCurve = new DimmingCurve();

        SendRequest(message, result, state, itemRequestMask);
        return result;
    }

    /// <summary>
    /// Shared by SetNetworkConfig and SetTriacConfig. The mask and NestedValue are wrapped in a
    /// MaskedValue and tagged with the TriacDimming header, then written with BuildConfigWrite and
    /// sent using message.Timestamp. This overload is told apart from the three-argument
    /// SendRequest(message, request, result) by its parameter list.
    /// </summary>
    private void SendRequest(
        RoutedMessage message,
        CommandResponse result,
        NestedValue value,
        ushort mask)
    {
        var item = new MaskedValue(
            mask,
            value);

        var state = new ConfigPayload(
            ProtocolEnums.TDistributedControllerConfigHeader.TriacDimming,
            item);

        var request = MessageFactory.BuildConfigWrite(
            message,
            Config,
            state);

        Send(request, message.Timestamp, result);
    }

    /// <summary>
    /// Generic configuration read: the caller picks the header and supplies the handler, so the
    /// caller also decides how the reply is parsed. The method returns nothing; the outcome arrives
    /// only through handler.
    /// </summary>
    public void ReadConfig(
        RoutedMessage message,
        ProtocolEnums.TDistributedControllerConfigHeader header,
        ResponseHandler handler)
    {
        var request = MessageFactory.BuildConfigRead(
            message,
            Config,
            header);
        Send(request, message.Timestamp, handler);
    }

    /// <summary>
    /// Reads the Divert block that GetRoutingTable writes, parsing it with a
    /// LocationResponseHandler.
    /// </summary>
    public LocationResponseHandler ReadConfigZero(RoutedMessage message)
    {
        var result = new LocationResponseHandler();
        ReadConfig(message, ProtocolEnums.TDistributedControllerConfigHeader.Divert, result);
        return result;
    }

    /// <summary>
    /// Reads the TriacDimming block that the private SendRequest overload writes, parsing it into a
    /// NestedValueResponse.
    /// </summary>
    public NestedValueResponse ReadConfigOne(RoutedMessage message)
    {
        var result = new NestedValueResponse();
        ReadConfig(message, ProtocolEnums.TDistributedControllerConfigHeader.TriacDimming, result);
        return result;
    }

    /// <summary>
    /// Routed pattern: the level byte, the message and Config all go to the builder.
    /// </summary>
    public CommandResponse SetLevel(RoutedMessage message, byte level)
    {
        var result = new CommandResponse();
        var request = MessageFactory.BuildSetLevel(message, level, Config);
        SendRequest(message, request, result);
        return result;
    }

    public StatusResponseHandler GetStatus(RoutedMessage message)
    {
        var result = new StatusResponseHandler();
        var request = MessageFactory.BuildGetStatus(message, Config);
        SendRequest(message, request, result);
        return result;
    }

    public CommandResponse SetInterval(RoutedMessage message, ushort interval)
    {
        var result = new CommandResponse();
        var request = MessageFactory.BuildSetInterval(message, interval, Config);
        SendRequest(message, request, result);
        return result;
    }

    public CodeHandler GetHealth(RoutedMessage message)
    {
        var result = new CodeHandler();
        var request = MessageFactory.BuildGetHealth(message, Config);
        SendRequest(message, request, result);
        return result;
    }

    /// <summary>
    /// BuildGetTimeout is not given Config. The request is sent with message.Timestamp through
    /// Send, as in GetBindingTable, rather than through SendRequest.
    /// </summary>
    public GenericResponseHandler GetTimeout(RoutedMessage message, uint timeout)
    {
        var result = new GenericResponseHandler();
        var request = MessageFactory.BuildGetTimeout(message, timeout);
        Send(request, message.Timestamp, result);
        return result;
    }

    /// <summary>
    /// The builder's argument order differs from this method's: it receives first, second, then
    /// value, then third, then Config. Swapping to match the parameter order would change which
    /// string lands where.
    /// </summary>
    public GenericResponseHandler SendTextMessage(
        IMessage message,
        string first,
        string second,
        string third,
        uint value)
    {
        var result = new GenericResponseHandler();
        var request = MessageFactory.BuildTextMessage(
            message,
            first,
            second,
            value,
            third,
            Config);
        SendRequest(message, request, result);
        return result;
    }

    /// <summary>
    /// The opcode is fixed to GetLinkInfo here, so this method always asks for that one opcode's
    /// information.
    /// </summary>
    public LinkHandler GetOpcodeInfo(
        IMessage message)
    {
        var result = new LinkHandler();
        var request = MessageFactory.BuildOpcodeInfo(message, ProtocolEnums.OpcodeType.GetLinkInfo, Config);
        SendRequest(message, request, result);
        return result;
    }

    public GenericResponseHandler SetRoutingMethod(
        RoutedMessage message,
        ProtocolEnums.ZigbeeRoutingMethod method)
    {
        var request = MessageFactory.BuildSetRoutingMethod(message, method, Config);
        var result = new GenericResponseHandler();
        SendRequest(message, request, result);
        return result;
    }

    /// <summary>
    /// The message's Timestamp picks the transport. A non-zero Timestamp sends through SendRequest
    /// with the message; exactly 0UL sends the bare request through SendFrame. For example, an
    /// IMessage whose Timestamp is 0 never reaches SendRequest.
    /// </summary>
    public DeviceInfoHandler ReadStatus(IMessage message)
    {
        var result = new DeviceInfoHandler();
        var request = MessageFactory.BuildReadStatus(message, Config);
        if (message.Timestamp != 0UL)
        {
            SendRequest(message, request, result);
        }
        else
        {
            SendFrame(request, result);
        }
        return result;
    }

    public GenericResponseHandler EnableDevice(IMessage message)
    {
        return GetDeviceWithTimeout(message, true);
    }

    public GenericResponseHandler DisableDevice(IMessage message)
    {
        return GetDeviceWithTimeout(message, false);
    }

    /// <summary>
    /// Shared by EnableDevice and DisableDevice, which differ only in the enable flag.
    /// SetTimeout(20000) is applied to the handler before the request is sent, so the longer limit
    /// covers the whole exchange.
    /// </summary>
    private GenericResponseHandler GetDeviceWithTimeout(IMessage message, bool enable)
    {
        var result = new GenericResponseHandler();
        result.SetTimeout(20000);
        var request = MessageFactory.BuildDeviceEnable(message, enable, Config);
        SendRequest(message, request, result);
        return result;
    }

    public DeviceDetailsHandler GetDeviceInfo(IMessage message)
    {
        var result = new DeviceDetailsHandler();
        var request = MessageFactory.BuildGetDeviceInfo(message, Config);
        SendRequest(message, request, result);
        return result;
    }

    /// <summary>
    /// GetDefaultDevice and GetDeviceByFamily build the same query, differing only in the selector
    /// argument and the family. This one passes 0 with the enum's default value; the next passes 1
    /// with the caller's family.
    /// </summary>
    public DeviceQueryHandler GetDefaultDevice(IMessage message)
    {
        var result = new DeviceQueryHandler();
        var request = MessageFactory.BuildDeviceQuery(
            message,
            Config,
            0,
            default(ProtocolEnums.DeviceFamilyType));
        SendRequest(message, request, result);
        return result;
    }

    public DeviceQueryHandler GetDeviceByFamily(IMessage message, ProtocolEnums.DeviceFamilyType family)
    {
        var result = new DeviceQueryHandler();
        var request = MessageFactory.BuildDeviceQuery(
            message,
            Config,
            1,
            family);
        SendRequest(message, request, result);
        return result;
    }

    /// <summary>
    /// Direct counterparts of the two queries above: BuildDirectDeviceQuery takes no message or
    /// Config, and the request goes to device.Address. This one uses selector 0 with the default
    /// family.
    /// </summary>
    public DeviceQueryHandler GetDefaultFamily(DeviceAddress2 device)
    {
        var result = new DeviceQueryHandler();
        var request = MessageFactory.BuildDirectDeviceQuery(
            0,
            default(ProtocolEnums.DeviceFamilyType));
        Send(request, device.Address, result);
        return result;
    }

    /// <summary>
    /// Uses selector 1 with the caller's family, matching GetDeviceByFamily's arguments on the
    /// direct path. Replies are parsed by a DeviceQueryHandler.
    /// </summary>
    public DeviceQueryHandler SetFamily(DeviceAddress2 device, ProtocolEnums.DeviceFamilyType family)
    {
        var result = new DeviceQueryHandler();
        var request = MessageFactory.BuildDirectDeviceQuery(
            1,
            family);
        Send(request, device.Address, result);
        return result;
    }

    /// <summary>
    /// GetDeviceList and GetDeviceState share the DualResponseHandler reply type and the routed
    /// path, and differ only in the builder called.
    /// </summary>
    public DualResponseHandler GetDeviceList(IMessage message)
    {
        var result = new DualResponseHandler();
        var request = MessageFactory.BuildGetDeviceList(
            message,
            Config);
        SendRequest(message, request, result);
        return result;
    }

    public DualResponseHandler GetDeviceState(IMessage message)
    {
        var result = new DualResponseHandler();
        var request = MessageFactory.BuildGetDeviceState(
            message,
            Config);
        SendRequest(message, request, result);
        return result;
    }

    /// <summary>
    /// Direct path, but the builder still receives Config even though no message is involved.
    /// GetSystemState below follows the same shape.
    /// </summary>
    public DualResponseHandler GetNetworkState(DeviceAddress2 device)
    {
        var result = new DualResponseHandler();
        var request = MessageFactory.BuildGetNetworkState(
            Config);
        Send(request, device.Address, result);
        return result;
    }

    public DualResponseHandler GetSystemState(DeviceAddress2 device)
    {
        var result = new DualResponseHandler();
        var request = MessageFactory.BuildGetSystemState(
            Config);
        Send(request, device.Address, result);
        return result;
    }

    /// <summary>
    /// Supplies only a ColorSettings carrying PowerState.On. The level, fade and attenuation are
    /// left null for BuildLampState to handle when it works out the options.
    /// </summary>
    public CommandResponse PowerOn(
        IMessage message)
    {
        return SetLampState(
            message,
            null,
            new ColorSettings(ProtocolEnums.PowerState.On),
            null,
            null);
    }

    /// <summary>
    /// Same as PowerOn except the ColorSettings carries PowerState.Off.
    /// </summary>
    public CommandResponse PowerOff(
        IMessage message)
    {
        return SetLampState(
            message,
            null,
            new ColorSettings(ProtocolEnums.PowerState.Off),
            null,
            null);
    }

    /// <summary>
    /// Passes only the AreaLevel into SetLampState's level slot, with the color, fade and
    /// attenuation left null.
    /// </summary>
    public CommandResponse SetLampColor(
        IMessage message,
        AreaLevel level)
    {
        return SetLampState(
            message,
            level,
            null,
            null,
            null);
    }

    public CommandResponse SetLampLevel(
        IMessage message,
        Attenuation attenuation)
    {
        return SetLampState(
            message,
            null,
            null,
            null,
            attenuation);
    }

    public CommandResponse SetLampTiming(
        IMessage message,
        FadeSettings fade)
    {
        return SetLampState(
            message,
            null,
            null,
            fade,
            null);
    }

    /// <summary>
    /// Unpacks a LampState into SetLampState's four parts. state itself must be non-null, because
    /// its properties are read directly and a null state throws a NullReferenceException.
    /// </summary>
    public CommandResponse SetLampStateOptions(
        IMessage message,
        LampState state)
    {
        return SetLampState(
            message,
            state.Level,
            state.Color,
            state.Fade,
            state.Attenuation);
    }

    /// <summary>
    /// Every lamp helper above ends here. BuildLampState returns the lamp payload and, through its
    /// out parameter, the options value derived from whichever parts were given. Note that its
    /// arguments come in the order level, fade, attenuation, color, not this method's order.
    /// </summary>
    public CommandResponse SetLampState(
        IMessage message,
        AreaLevel level = null,
        ColorSettings color = null,
        FadeSettings fade = null,
        Attenuation attenuation = null)
    {
        // Left unassigned on purpose; the out parameter of BuildLampState guarantees it is set
        // before SetLampStateFull reads it.
        ProtocolEnums.SetLampStateOptions options;
        var lampState = MessageFactory.BuildLampState(
            out options,
            level,
            fade,
            attenuation,
            color);

        // Every argument to SetLampStateFull except message, lampState and options is a fixed
        // constant. Callers of SetLampState therefore cannot change those extra settings.
        return SetLampStateFull(
            message,
            lampState,
            null,
            options,
            0u,
            0u,
            65535,
            null,
            false,
            0);
    }
}
