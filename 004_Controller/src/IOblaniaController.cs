/*
 * Declares the contract for a disposable controller that opens and closes a connection identified
 * by PortName, exposes session, open state and pending packets, and raises four lifecycle events.
 * Most members take a target (a DeviceAddress2, an IMessage or a RoutedMessage) plus arguments and
 * return a response or handler object. Many operations come as a synchronous method and a
 * Task-returning counterpart with matching parameters, or as overload families that share optional
 * arguments. Optional defaults declared here are bound at compile time from the static type used
 * at the call site. So any caller going through this interface gets these values, whatever
 * defaults an implementation declares.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Oblania.Controller.Helpers;

/// <summary>
/// Extending IDisposable makes whoever holds an instance responsible for disposing it. Close, Open
/// and OpenAsync are declared separately below, so disposal and closing are distinct members of the
/// contract.
/// </summary>
public interface IOblaniaController : IDisposable
{
    /// <summary>
    /// Read-only through this contract; callers cannot change the port on an existing instance via
    /// the interface.
    /// </summary>
    string PortName { get; }
    /// <summary>
    /// Exposed as IEnumerable, so callers can only enumerate the pending packets and cannot add or
    /// remove them through this member.
    /// </summary>
    IEnumerable<Packet2> PendingPackets { get; }
    void Reset();
    /// <summary>
    /// This overload and the next share a name: this one takes an address and an interface type,
    /// and the next takes only the device. Both return void, so the outcome cannot be read from a
    /// return value.
    /// </summary>
    void VerifyOperation(DeviceAddress2 device, ushort address, ProtocolEnums.InterfaceType interfaceType);
    void VerifyOperation(DeviceAddress2 device);
    DeviceAddress2 GetTarget();
    ClientContext GetConfig();
    bool IsOpen { get; }
    StackSessionBase Session { get; }
    /// <summary>
    /// Connected, Recovered and Failed carry SessionEventArgs, while Polled below carries only
    /// plain EventArgs. Polled subscribers therefore receive no session data in the arguments.
    /// </summary>
    event EventHandler<SessionEventArgs> Connected;
    event EventHandler<SessionEventArgs> Recovered;
    event EventHandler<SessionEventArgs> Failed;
    event EventHandler<EventArgs> Polled;
    /// <summary>
    /// Both properties are settable through the interface. Timeout is a plain int with no unit in
    /// its name, unlike the timeoutMs parameters elsewhere.
    /// </summary>
    ulong NetworkId { get; set; }
    int Timeout { get; set; }
    GeneralResponseHandler SetRoutingMethod(RoutedMessage message, ProtocolEnums.ZigbeeRoutingMethod routingMethod);
    /// <summary>
    /// The status is returned and the number comes back through an out parameter. C# requires the
    /// out value to be assigned on every normal return, so it is always set. Whether it is
    /// meaningful for a non-success status depends on the implementation.
    /// </summary>
    Oblania.Generated.OblaniaStatus ReadBlocking(out ulong value);
    Task<ulong> GetIdAsync();
    /// <summary>
    /// ReadDeviceVerified, ReadDeviceChecked, ReadDeviceBlocking and ReadDeviceCheckedAsync share
    /// defaults: channel 25, panId 0, timeoutMs 200 and retries 0, plus an optional onDeviceFound
    /// callback. ReadDeviceBlocking is the only member of that family without a retries parameter.
    /// </summary>
    DeviceRegistry ReadDeviceVerified(byte channel = 25, ushort panId = 0, AreaLevel level = null, FadeSettings fade = null, Attenuation attenuation = null, ColorSettings color = null, int timeoutMs = 200, Action<DeviceAddress2> onDeviceFound = null, int retries = 0);
    CommandResponse SendCommand(DeviceAddress2 device, ushort address, byte value);
    Task<CommandResponse> PingAsync();
    bool CheckTarget(DeviceAddress2 device);
    DeviceRegistry ReadDeviceChecked(byte channel = 25, ushort panId = 0, AreaLevel level = null, FadeSettings fade = null, Attenuation attenuation = null, ColorSettings color = null, int timeoutMs = 200, Action<DeviceAddress2> onDeviceFound = null, int retries = 0);
    DeviceRegistry ReadDeviceBlocking(byte channel = 25, ushort panId = 0, AreaLevel level = null, FadeSettings fade = null, Attenuation attenuation = null, ColorSettings color = null, int timeoutMs = 200, Action<DeviceAddress2> onDeviceFound = null);
    /// <summary>
    /// Unlike most timeout parameters here, timeoutMs has no default, so every caller must supply
    /// it.
    /// </summary>
    Task<CommandResponse> SendAsync(int timeoutMs);
    /// <summary>
    /// Same parameter shape as the ReadDevice family, but timeoutMs defaults to 1000 instead of
    /// 200.
    /// </summary>
    Task<DeviceRegistry> ScanNetworksAsync(byte channel = 25, ushort panId = 0, AreaLevel level = null, FadeSettings fade = null, Attenuation attenuation = null, ColorSettings color = null, int timeoutMs = 1000, Action<DeviceAddress2> onDeviceFound = null, int retries = 0);
    Task<DeviceRegistry> ReadDeviceCheckedAsync(byte channel = 25, ushort panId = 0, AreaLevel level = null, FadeSettings fade = null, Attenuation attenuation = null, ColorSettings color = null, int timeoutMs = 200, Action<DeviceAddress2> onDeviceFound = null, int retries = 0);
    /// <summary>
    /// SendWithOptions and SendFrame share the address and the four optional settings objects; only
    /// SendWithOptions takes a device.
    /// </summary>
    CommandResponse SendWithOptions(DeviceAddress2 device, ushort address = 0, AreaLevel level = null, FadeSettings fade = null, Attenuation attenuation = null, ColorSettings color = null);
    CommandResponse SendFrame(ushort address = 0, AreaLevel level = null, FadeSettings fade = null, Attenuation attenuation = null, ColorSettings color = null);
    CommandResponse SendPing(DeviceAddress2 device);
    CommandResponse ReadInfo();
    CommandResponse SendWithPriority(DeviceAddress2 device, byte priority);
    ByteValueHandler ReadNeighbors(DeviceAddress2 device);
    /// <summary>
    /// ObsoleteAttribute with only a message produces a compiler warning, not an error, so existing
    /// callers still build.
    /// </summary>
    [Obsolete("Use Network(Location, true, channel) instead!")]
    OptionsHandler ReadEnergyScan(byte channel);
    OptionsHandler ReadEnergyScanAll();
    CommandResponse SendWithTimeout(DeviceAddress2 device, ushort timeout);
    /// <summary>
    /// FormNetworkLegacy and JoinNetwork take the same parameters except that only
    /// FormNetworkLegacy has verify, which defaults to true. Both default force to false and
    /// address and groupAddress to 0.
    /// </summary>
    PassThroughHandler FormNetworkLegacy(DeviceAddress2 device, Criteria criteria, ushort panId, ushort address = 0, ushort groupAddress = 0, AreaLevel level = null, FadeSettings fade = null, Attenuation attenuation = null, ColorSettings color = null, bool force = false, bool verify = true);
    PassThroughHandler JoinNetwork(DeviceAddress2 device, Criteria criteria, ushort panId, ushort address = 0, ushort groupAddress = 0, AreaLevel level = null, FadeSettings fade = null, Attenuation attenuation = null, ColorSettings color = null, bool force = false);
    /// <summary>
    /// The PrepareAndScan pair defaults channel to 12, not the 25 used by the ReadDevice family.
    /// The async form adds a force flag that defaults to false.
    /// </summary>
    DeviceRegistry PrepareAndScan(Criteria criteria, byte channel = 12, ushort panId = 0, AreaLevel level = null, FadeSettings fade = null, Attenuation attenuation = null, ColorSettings color = null, int timeoutMs = 200);
    Task<DeviceRegistry> PrepareAndScanAsync(Criteria criteria, byte channel = 12, ushort panId = 0, AreaLevel level = null, FadeSettings fade = null, Attenuation attenuation = null, ColorSettings color = null, int timeoutMs = 200, bool force = false);
    /// <summary>
    /// SetJoinPermission has a verify flag defaulting to true; SetJoinPermissionFor on the later
    /// line has the same parameters without it.
    /// </summary>
    PassThroughHandler SetJoinPermission(DeviceAddress2 device, bool permit, ushort address = 0, AreaLevel level = null, FadeSettings fade = null, Attenuation attenuation = null, ColorSettings color = null, bool verify = true);
    CommandResponse ClearPermitJoin();
    CommandResponse ClearPermitJoinBroadcast();
    CommandResponse SendNetworkSettings(Criteria criteria);
    CommandResponse SendNetworkSettingsBroadcast(Criteria criteria);
    /// <summary>
    /// Obsolete with a message only, so calls compile with a warning. Its defaults match
    /// PrepareAndScanAsync, with channel 12 and timeoutMs 200, plus an onDeviceFound callback and
    /// retries.
    /// </summary>
    [Obsolete("The logic in this method should be moved to OblaniaService layer")]
    Task<DeviceRegistry> ScanForNetworksAsync(byte channel = 12, ushort panId = 0, AreaLevel level = null, FadeSettings fade = null, Attenuation attenuation = null, ColorSettings color = null, int timeoutMs = 200, Action<DeviceAddress2> onDeviceFound = null, int retries = 0, bool force = false);
    PassThroughHandler SetJoinPermissionFor(DeviceAddress2 device, bool permit, ushort address = 0, AreaLevel level = null, FadeSettings fade = null, Attenuation attenuation = null, ColorSettings color = null);
    Criteria LoadSettingsFile(string path);
    /// <summary>
    /// Marked obsolete by message only, which causes a compiler warning but no error.
    /// </summary>
    [Obsolete("Don't put non-command logic into OblaniaController!")]
    CommandResponse SendAndWait();
    CommandResponse QueryStatus2();
    CommandResponse BroadcastCommand();
    AddressHandler GetNodeInfo(DeviceAddress2 device);
    AddressHandler GetLocalNodeInfo();
    GeneralResponseHandler PlaceControllerInRepeaterMode(IMessage message);
    /// <summary>
    /// The numbered value parameters carry no meaning in their names, so arguments must be passed
    /// in exact positional order. Their types differ (byte, uint, ushort), and a wrong order can
    /// still compile where implicit conversions allow it.
    /// </summary>
    ImageStatusHandler SeekNextNetwork(DeviceAddress2 device, byte value1, byte value2, byte value3, byte value4, byte value5, byte value6, uint value7, uint value8, ushort value9);
    StatusResponseHandler2 FindNetworkResults(DeviceAddress2 device, byte value1, byte value2, ushort value3, byte value4);
    CommandResponse StoreNetworkID(DeviceAddress2 device, byte value1, byte value2, ushort value3, byte value4, uint value5, ushort value6, ushort value7, byte[] data);
    PopulationCountHandler SetControllerNetworkAuthKey(DeviceAddress2 device, byte value1, byte value2, ushort value3);
    StatusResponseHandler2 StoreCommunicationChannelAndJoin(DeviceAddress2 device, byte value1, byte value2);
    /// <summary>
    /// Takes an array of DataBlock and returns a sequence of responses rather than a single
    /// response, unlike StoreCommunicationChannelAndJoin.
    /// </summary>
    IEnumerable<CommandResponse> StoreAllCommunicationChannelAndJoin(DeviceAddress2 device, byte value1, byte value2, DataBlock[] blocks);
    CommandResponse SendAsyncRequest(DeviceAddress2 device, byte value, bool flag);
    ResponseCapture CoordinatorNetworkChannelScan(DeviceAddress2 device, AsciiName name);
    PublishingPropagatorHandler GetNetworkAddress(DeviceAddress2 device, uint value);
    PublishingPropagatorHandler SetEnableBacklight(RoutedMessage message, int value);
    PublishingPropagatorHandler NetworkHeartbeatDestroy(IMessage message);
    PublishingPropagatorHandler GetEnableBacklight(RoutedMessage message);
    PublishingPropagatorHandler SetIsNotControllableFlag(RoutedMessage message, byte value);
    /// <summary>
    /// Node and NodeAsync both accept an optional ResponseAssembler that defaults to null, and both
    /// return an assembler.
    /// </summary>
    ResponseAssembler Node(RoutedMessage message, ResponseAssembler assembler = null);
    Task<ResponseAssembler> NodeAsync(RoutedMessage message, ResponseAssembler assembler = null);
    FlagAndOffsetHandler BeginFobPairing(DeviceAddress2 device);
    /// <summary>
    /// Takes no target device; the hardware type enum is the only input.
    /// </summary>
    AddressIndexHandler ReadHardwareTypeValue(ProtocolEnums.HardwareType hardwareType);
    SingleResponseHandler ReadVersionInfo();
    ReadingResponseHandler ReadDefaultRequest(DeviceAddress2 device);
    ReadingResponseHandler ReadDefaultConfig();
    AddressHandler ReadStatusBlock();
    CommandResponse ReadEmptyValue();
    CommandResponse SetControllerPairMode(byte mode);
    ErrorResponse QueryConfig(IMessage message);
    DeviceInfoHandler ReadStatus(DeviceAddress2 device);
    DeviceInfoHandler RecallLEDColorAndBrightness();
    CommandResponseHandler SendTpcalCommand(IMessage message, RouteMode routeMode);
    ChannelSettingHandler ReadChannelSetting(RoutedMessage message);
    ChannelSettingHandler ReadChannelSettingAlt(RoutedMessage message);
    CommandResponse NodeSetSleepTime(RoutedMessage message, BlockHeader header);
    CapturingResponseHandler NodePairingRequest(DeviceAddress2 device);
    CommandResponse NodePairingRequested(DeviceAddress2 device);
    CommandResponse StartNodePairingMode(DeviceAddress2 device);
    CommandResponse NodePairingRequestListenMode(DeviceAddress2 device);
    CommandResponse NodePairingRequestedAccept(DeviceAddress2 device);
    GeneralResponseHandler SetCalStage(DeviceAddress2 device, ProtocolEnums.CalStage stage);
    ModeHandler GetSerialNumber(DeviceAddress2 device);
    ResetHandler HandleControllerReset(DeviceAddress2 device);
    CommandResponse SensorPresenceControllerSetMethod(DeviceAddress2 device, bool enabled);
    OtpCheckHandler SendLCDDisplayCommand(DeviceAddress2 device, ushort value);
    ClockHandler ClockSet(DeviceAddress2 device);
    CommandResponse RecallLedBlinkColorState(DeviceAddress2 device, uint value);
    LinkPollHandler ReadTimedStatus(DeviceAddress2 device);
    TextHandler GetControllerPairingID(DeviceAddress2 device);
    CommandResponse ForceControllerPairingRestore(DeviceAddress2 device, string text);
    LevelStateHandler GetDMXLHPState(DeviceAddress2 device, byte value1, byte value2, byte value3);
    /// <summary>
    /// The register read takes an address, a byte length and a byte array alongside two leading
    /// byte values. The contract does not tie length to the array's size.
    /// </summary>
    FlagByteResponseHandler ReadRegister(DeviceAddress2 device, byte value1, byte value2, ushort address, byte length, byte[] data);
    FlagResponseHandler ReadVersion(DeviceAddress2 device);
    DetailsResponseHandler2 ReadDefaultValue(DeviceAddress2 device);
    CommandResponse GetDeviceInactiveState(DeviceAddress2 device, AttributeSet attributes);
    TimeInfoHandler ReadTime(DeviceAddress2 device);
    CommandResponse ReadLegacyStatus(DeviceAddress2 device, ushort address, AttributeValue attribute);
    CommandResponse ReadLegacyCounter(DeviceAddress2 device, ushort address, uint value);
    /// <summary>
    /// The name starts with a lowercase letter, so callers must match that casing exactly.
    /// </summary>
    CommandResponse configurePeripheralState(DeviceAddress2 device, PayloadData2 payload);
    MotionStateHandler GetMotionState(DeviceAddress2 device);
    ScheduleHandler CalInitializeClockRecoveryStateMachine(RoutedMessage message);
    CommandResponse ConfigMotionCalGroupAddress(RoutedMessage message, TargetModel target);
    GroupAddressHandler GetMotionCalGroupAddress(RoutedMessage message);
    CommandResponse SetDelay(DeviceAddress2 device, ushort delay);
    SharedGroupHandler GetMotionSharedGroupAddress(DeviceAddress2 device);
    CommandResponse ConfigMotionFaderTime(DeviceAddress2 device, uint time);
    FadeTimeHandler GetMotionFaderTime(DeviceAddress2 device);
    CommandResponse ConfigMotionHoldTime(RoutedMessage message, uint time);
    SerialNumberHandler GetInfo(RoutedMessage message);
    CommandResponse ConfigMotionSynthTimerTick(DeviceAddress2 device, uint tick);
    TimerTickHandler GetTopology(DeviceAddress2 device);
    TargetAddressHandler GetSecurityKey(RoutedMessage message);
    SharedTickHandler GetMotionSharedTimerTick(DeviceAddress2 device);
    SharedTargetHandler GetMacAddress(DeviceAddress2 device);
    CommandResponse GetChannel(DeviceAddress2 device, ushort channel);
    LuxThresholdHandler GetAddress(DeviceAddress2 device);
    CommandResponse SetSchedule(DeviceAddress2 device, DescriptorInfo descriptor);
    PirThresholdHandler GetLinkQuality(DeviceAddress2 device);
    CommandResponse SetRuleSet(IMessage message, ParameterSet parameters);
    ReadyFlagHandler GetEndpoint(DeviceAddress2 device);
    CommandResponse ConfigMotionForceOutOfTest(DeviceAddress2 device, bool enabled);
    CountHandler GetCapabilities(DeviceAddress2 device);
    CommandResponse ConfigMotionFastPollTicks(DeviceAddress2 device, ushort ticks);
    ActiveFlagHandler GetFirmware(DeviceAddress2 device);
    CommandResponse ConfigMotionFastPollSwitch(DeviceAddress2 device, bool enabled);
    CommandResponse SetGroupMask(RoutedMessage message, uint mask);
    GeneralResponseHandler QueryHistory(RoutedMessage message, uint value);
    GeneralResponseHandler GetTimeout(RoutedMessage message, uint value);
    TimestampHandler GetGroupMask(RoutedMessage message);
    SequenceNumberHandler GetNodeDescriptor(DeviceAddress2 device);
    ProductInfoHandler GetPowerMode(DeviceAddress2 device);
    CommandResponse SetDeviceSensorCalibration(DeviceAddress2 device, ProductInfoData productInfo);
    InhibitTimeHandler GetStatus(RoutedMessage message);
    CommandResponse SetLevel(RoutedMessage message, byte level);
    StatusResponseHandler RunRadioTestCommand(DeviceAddress2 device, ProtocolEnums.RadioTestName testName);
    CommandResponse SetInterval(RoutedMessage message, ushort interval);
    CodeHandler GetHealth(RoutedMessage message);
    CommandResponse InvokeCalculation(RoutedMessage message, ProtocolEnums.TCalType calType);
    ScaleFactorHandler InvokeQuery(RoutedMessage message);
    GeneralResponseHandler InvokeWithBytes(RoutedMessage message, byte value1, byte value2, byte value3);
    /// <summary>
    /// Overloads of ReadStatus, ForceControllerPairingRestore and GetControllerPairingID that take
    /// an IMessage instead of the DeviceAddress2 forms declared earlier, with the same return
    /// types.
    /// </summary>
    DeviceInfoHandler ReadStatus(IMessage message);
    CommandResponse ForceControllerPairingRestore(IMessage message, string text);
    TextHandler GetControllerPairingID(IMessage message);
    /// <summary>
    /// Options default to the combination Enable | Reliable | XYBri | Ctrgb, and groupAddress
    /// defaults to 0xFFFF. Several SetLampState and SetMasterState members repeat both defaults.
    /// Passing any explicit options value replaces the whole combination, so a caller adding one
    /// flag must also list the four default flags.
    /// </summary>
    CommandResponse SetLampStateFull(IMessage message, LampState state, ByteData data = null, ProtocolEnums.SetLampStateOptions options = ProtocolEnums.SetLampStateOptions.Enable | ProtocolEnums.SetLampStateOptions.Reliable | ProtocolEnums.SetLampStateOptions.XYBri | ProtocolEnums.SetLampStateOptions.Ctrgb, uint fadeTime = 0, uint delay = 0, ushort groupAddress = 0xFFFF, LampState secondaryState = null, bool flag = false, ushort sequence = 0);
    /// <summary>
    /// This overload and the one with a trailing fadeTime have identical leading optional
    /// parameters. Only a call that supplies fadeTime is guaranteed to reach the later overload.
    /// </summary>
    CommandResponse SetLampState(IMessage message, AreaLevel level = null, ColorSettings color = null, FadeSettings fade = null, Attenuation attenuation = null);
    CommandResponse SetBrightness(IMessage message, FadeSettings fade, uint fadeTime = 0);
    /// <summary>
    /// batchSize defaults to 1350 when not supplied.
    /// </summary>
    CommandResponse SendBatched(List<TrackQueries.ResultRecord> records, int batchSize = 1350);
    /// <summary>
    /// PowerOn(message) and PowerOff(message) also have overloads with an optional fadeTime. For a
    /// call with only the message, C# prefers the overload that needs no default substituted. So
    /// the one-argument call binds here, and the fadeTime overloads are reached only when fadeTime
    /// is passed.
    /// </summary>
    CommandResponse PowerOn(IMessage message);
    CommandResponse PowerOff(IMessage message);
    CommandResponse SetLampColor(IMessage message, AreaLevel level);
    CommandResponse SetLampTiming(IMessage message, FadeSettings fade);
    CommandResponse SetLampLevel(IMessage message, Attenuation attenuation);
    CommandResponse SetLampState(IMessage message, AreaLevel level = null, ColorSettings color = null, FadeSettings fade = null, Attenuation attenuation = null, uint fadeTime = 0);
    CommandResponse PowerOff(IMessage message, uint fadeTime = 0);
    CommandResponse PowerOn(IMessage message, uint fadeTime = 0);
    CommandResponse SetColor(IMessage message, AreaLevel level, uint fadeTime = 0);
    CommandResponse SetBrightnessRamp(IMessage message, FadeSettings fade, uint fadeTime = 0);
    CommandResponse SetTransition(IMessage message, Attenuation attenuation, uint fadeTime = 0);
    CompletingHandler SetConfig(IMessage message, ConfigData2 config);
    GeneralResponseHandler PublishMessage(IMessage message, ushort address, ushort groupAddress, LampState state, ProtocolEnums.PublishOptions options, bool flag);
    ObjectValueHandler QueryGroups(IMessage message);
    GeneralResponseHandler RequestSingleItem(IMessage message, ushort index);
    CommandResponse ReadZone(IMessage message, ushort zone);
    GeneralResponseHandler RequestSingleEntry(IMessage message, ushort index);
    CommandResponse WriteZone(IMessage message, ushort zone);
    BitmapHandler QueryLevel(IMessage message, byte value);
    GeneralResponseHandler QueryDeviceHealth(IMessage message, byte value);
    CommandResponse QueryEndpoint(IMessage message, byte value);
    TypedResponseHandler QueryRange(IMessage message, byte value1, byte value2);
    TypedResponseHandler QueryRecord(IMessage message, byte value1, ushort address, byte value2);
    TypedResponseHandler SendRawPayload(IMessage message, byte value1, byte value2, byte[] payload);
    TypedResponseHandler SendSecurePayload(IMessage message, byte value, ushort address, byte[] payload);
    /// <summary>
    /// timeoutMs defaults to 5000 here, much longer than the 200 used by the device-read family.
    /// </summary>
    CommandResponseHandler DeviceOpMode(IMessage message, OperatingMode mode, int timeoutMs = 5000);
    CommandResponse SetPeripheralState(DeviceAddress2 device, ProtocolEnums.OblaniaPeripheralState state);
    CommandResponse DeviceReset(IMessage message, byte value);
    CommandResponse DeviceVtrim(IMessage message, byte value);
    TypedResponseHandler PotentiometerDevicePotConfigure(IMessage message, byte value, ushort address, byte[] data);
    TypedResponseHandler PotentiometerDevicePotConfiguration(IMessage message, byte value, ushort address, ushort length);
    DualStateHandler QueryFirmwareVersion(IMessage message);
    RelativeLevelHandler QueryVersion(IMessage message);
    DualStateHandler QueryFirmwareInfo(IMessage message);
    EuiDeviceState QueryDeviceAddress(DeviceAddress2 device);
    EuiDeviceState QueryDeviceEui(DeviceAddress2 device);
    /// <summary>
    /// Same signature as QueryDeviceEui plus a delayMs argument, and the same return type.
    /// </summary>
    EuiDeviceState QueryDeviceEuiAfter(DeviceAddress2 device, int delayMs);
    DescriptorHandler QueryInfo2(IMessage message);
    FileDownload QueryNetworkInfo(IMessage message);
    CommandResponse QueryRouting(IMessage message);
    CommandResponse QueryAlarms(IMessage message);
    CommandResponse QuerySchedule(IMessage message);
    ByteSequenceMatcher SetKey(IMessage message, byte[] key);
    DataResponseHandler3 SendFixtureLevel(IMessage message, ushort address, byte level);
    CommandResponse SendFixtureData(IMessage message, ushort address, byte[] data);
    StatusView SendDefaultPayload(IMessage message);
    CommandResponse SendPayload(IMessage message, DataBlob blob);
    CommandResponse SendTimestamp(IMessage message, uint timestamp);
    CounterResponseHandler QueryVersion2(IMessage message);
    PowerRangeHandler GetMinMaxPowerRelayFwProp(IMessage message);
    CommandResponse SetRelayFwProp(IMessage message);
    CommandResponse SetRelayBlinkFw(IMessage message, byte[] data);
    CommandResponse DeviceOffsetsFWProp(IMessage message, byte value, ushort[] offsets);
    BufferHandler TriacReadSSR(IMessage message);
    InfoHandler FanSpeedSetLevelOffsetReceivedRequest(IMessage message);
    TokenHandler FanSpeedReadFifo(IMessage message);
    CommandResponse FanSpeedSendAlert(IMessage message, byte value1, byte value2);
    GeneralResponseHandler FanSpeedSetDimmerPhaseMode(RoutedMessage message, ProtocolEnums.TDimmerPhaseMode phaseMode);
    PhaseModeHandler FanSpeedGetDimmerPhaseMode(IMessage message);
    CommandResponse DeviceSetInputMode(IMessage message, DetailData3 detail);
    StatusHandler IO1SetOutputSource(RoutedMessage message, Address address, InstructionGroup instructions);
    StatusHandler SendIoModuleCommand(IMessage message, ushort address, DeviceId deviceId, byte[] data, ProtocolEnums.ContentType contentType);
    /// <summary>
    /// Both builders return an InstructionGroup and hand back an Address through an out parameter,
    /// which C# guarantees is assigned on normal return. The detailed form takes the four settings
    /// objects instead of a LampState.
    /// </summary>
    InstructionGroup BuildLevelInstruction(IMessage message, LampState state, uint fadeTime, ushort groupAddress, ProtocolEnums.SetLampStateOptions options, out Address address);
    InstructionGroup BuildLevelInstructionDetailed(IMessage message, AreaLevel level, ColorSettings color, FadeSettings fade, Attenuation attenuation, uint fadeTime, ushort groupAddress, ProtocolEnums.SetLampStateOptions options, out Address address);
    CommandResponse SetLampState(IMessage message, ushort address, DeviceId deviceId = null, uint fadeTime = 0, ushort groupAddress = 0xFFFF, ByteData data = null, ProtocolEnums.SetLampStateOptions options = ProtocolEnums.SetLampStateOptions.Enable | ProtocolEnums.SetLampStateOptions.Reliable | ProtocolEnums.SetLampStateOptions.XYBri | ProtocolEnums.SetLampStateOptions.Ctrgb);
    StatusHandler SendKeypadCommand(RoutedMessage message, ushort address, DeviceId deviceId = null);
    StatusHandler WaitForResponse(IMessage message);
    StatusHandler SendWithParam(IMessage message, ushort address, DeviceId deviceId);
    FaceplateHandler GetVersion(IMessage message);
    ByteBlockAssembler P8GetGPIOValue(RoutedMessage message, Address address);
    ListResponseAggregator P8GetGPIODirection(RoutedMessage message);
    /// <summary>
    /// Three overloads differ only in the second argument (ProtocolMessage, CommandEntry or
    /// SetupPacket). Each takes a CommandResponse and returns one.
    /// </summary>
    CommandResponse ApplyStatusEffect(IMessage message, ProtocolMessage protocolMessage, CommandResponse response);
    CommandResponse ApplyStatusEffect(IMessage message, CommandEntry entry, CommandResponse response);
    CommandResponse ApplyStatusEffect(IMessage message, SetupPacket packet, CommandResponse response);
    /// <summary>
    /// Returns void but receives a CommandResponse, so any result must be delivered through that
    /// passed-in object or through side effects, not a return value.
    /// </summary>
    void Send(Packet2 packet, ulong destination, CommandResponse response);
    /// <summary>
    /// The sync and async forms both default devices to null, and the null case is left to the
    /// implementation. SendLimitedBatch below requires the list.
    /// </summary>
    GeneralResponseHandler SendInChunks(IMessage message, List<DeviceAddress2> devices = null);
    Task<GeneralResponseHandler> SendInChunksAsync(IMessage message, List<DeviceAddress2> devices = null);
    GeneralResponseHandler SendLimitedBatch(IMessage message, List<DeviceAddress2> devices);
    GeneralResponseHandler EnableDevice(IMessage message);
    GeneralResponseHandler DisableDevice(IMessage message);
    DestinationTableHandler GetDeviceInfo(IMessage message);
    DeviceListResponse GetDeviceByFamily(IMessage message, ProtocolEnums.DeviceFamilyType familyType);
    GeneralResponseHandler SendItemsInChunks(IMessage message, List<ushort> items);
    GeneralResponseHandler QueryInterfaceStatus(IMessage message);
    /// <summary>
    /// The SetMasterState family shares the message, channel and target leading parameters. The
    /// variants differ by an explicit fadeTime, a raw LampState with options, or an address with a
    /// device id.
    /// </summary>
    GeneralResponseHandler SetMasterState(IMessage message, ChannelAddress channel, IMessage target, AreaLevel level = null, ColorSettings color = null, FadeSettings fade = null, Attenuation attenuation = null);
    GeneralResponseHandler SetMasterStateWithTime(IMessage message, ChannelAddress channel, IMessage target, uint fadeTime, AreaLevel level = null, ColorSettings color = null, FadeSettings fade = null, Attenuation attenuation = null);
    GeneralResponseHandler SetMasterStateRaw(IMessage message, ChannelAddress channel, IMessage target, LampState state, ProtocolEnums.SetLampStateOptions options = ProtocolEnums.SetLampStateOptions.Enable | ProtocolEnums.SetLampStateOptions.Reliable | ProtocolEnums.SetLampStateOptions.XYBri | ProtocolEnums.SetLampStateOptions.Ctrgb, uint fadeTime = 0, ByteData data = null, LampState secondaryState = null, bool flag = false, ushort groupAddress = 0xFFFF);
    GeneralResponseHandler SetLampState(IMessage message, ChannelAddress channel, IMessage target, ushort address, DeviceId deviceId = null, ushort groupAddress = 0xFFFF, ByteData data = null, ProtocolEnums.SetLampStateOptions options = ProtocolEnums.SetLampStateOptions.Enable | ProtocolEnums.SetLampStateOptions.Reliable | ProtocolEnums.SetLampStateOptions.XYBri | ProtocolEnums.SetLampStateOptions.Ctrgb);
    GeneralResponseHandler SendLampCommandWithDelay(IMessage message, ChannelAddress channel, IMessage target, FadeSettings fade, uint fadeTime = 0);
    GeneralResponseHandler SendKeypadCommand(IMessage message, ChannelAddress channel, IMessage target, ProtocolEnums.TKeypadCommand command, int value);
    GeneralResponseHandler SetSecureKeys(IMessage message, ChannelAddress channel, IMessage target, byte[] key1, byte[] key2, ByteData data);
    GeneralResponseHandler SetEmergencyState(IMessage message, ChannelAddress channel, IMessage target, ProtocolEnums.TEmergencyState state, uint fadeTime = 0);
    CommandResponse SetEmergencyState(IMessage message, ProtocolEnums.TEmergencyState state);
    ModelResponseHandler SendStartup(IMessage message);
    GeneralResponseHandler SendRequestList(IMessage message, List<ChannelAddress> channels);
    GeneralResponseHandler GetStatus(IMessage message);
    /// <summary>
    /// minimum and maximum default to 30.25 and 97.75. A caller overriding one bound keeps the
    /// other's default.
    /// </summary>
    GeneralResponseHandler SetNetworkEmergencyStateIndividual(IMessage message, HeaderExtension header, double value, double minimum = 30.25, double maximum = 97.75);
    /// <summary>
    /// Two SetNetworkTaps overloads: this one takes two Bounds and a double, and the later one
    /// takes only the message.
    /// </summary>
    GeneralResponseHandler SetNetworkTaps(IMessage message, Bounds first, Bounds second, double value);
    GeneralResponseHandler SetNetworkRelays(IMessage message, Bounds first, Bounds second, int value1, int value2);
    GeneralResponseHandler SetNetworkTaps(IMessage message);
    /// <summary>
    /// Four async overloads differ only in what follows target. An integer literal at that position
    /// converts to both uint and ushort, and C# prefers ushort because ushort converts implicitly
    /// to uint. So a call like (…, target, 5) binds to the targetAddress overload, not the fadeTime
    /// one, unless the argument is typed as uint.
    /// </summary>
    Task<GeneralResponseHandler> SetNetworkBridgeTapsAsync(IMessage message, ushort address, Window window, Range first, Range second, IMessage target, AreaLevel level = null, ColorSettings color = null, FadeSettings fade = null, Attenuation attenuation = null);
    Task<GeneralResponseHandler> SetNetworkBridgeTapsAsync(IMessage message, ushort address, Window window, Range first, Range second, IMessage target, uint fadeTime, AreaLevel level = null, ColorSettings color = null, FadeSettings fade = null, Attenuation attenuation = null);
    Task<GeneralResponseHandler> SetNetworkBridgeTapsAsync(IMessage message, ushort address, Window window, Range first, Range second, IMessage target, ushort targetAddress, DeviceId deviceId = null, ushort groupAddress = 0xFFFF, ByteData data = null);
    Task<GeneralResponseHandler> SetNetworkBridgeTapsAsync(IMessage message, ushort address, Window window, Range first, Range second, IMessage target, LampState state, ProtocolEnums.SetLampStateOptions options = ProtocolEnums.SetLampStateOptions.Enable | ProtocolEnums.SetLampStateOptions.Reliable | ProtocolEnums.SetLampStateOptions.XYBri | ProtocolEnums.SetLampStateOptions.Ctrgb, uint fadeTime = 0, ByteData data = null, LampState secondaryState = null);
    GeneralResponseHandler EnableAutoCommissionDevice(IMessage message, ushort value);
    GeneralResponseHandler AutoCommissionDeviceNotification(IMessage message);
    GeneralResponseHandler FastPollResponse(IMessage message, byte value, Filter filter);
    GeneralResponseHandler FactoryReset(IMessage message, byte value);
    GeneralResponseHandler IdentifyDevice(IMessage message);
    GeneralResponseHandler ReportAutoDiscoveryData(IMessage message, bool enabled, ushort address, DiscoveryData data);
    GeneralResponseHandler RequestAutoDiscoveryData(IMessage message);
    ObjectResponse2 RequestNodeStatusData(IMessage message, ushort address);
    GeneralResponseHandler MiscStmEepromWriteEnableSectors(IMessage message);
    GeneralResponseHandler MiscStmEepromWriteRecord(IMessage message, byte[] key, byte[] value, ByteData data);
    GeneralResponseHandler MiscStmEepromReadRecord(IMessage message, byte[] key);
    GeneralResponseHandler PowerMeterEstimatedPowerLog(IMessage message);
    LatestValueHandler GetControllerTime(IMessage message);
    ConfigHandler PowerMeterChannelOperations(IMessage message);
    ConfigurationHandler3 DeviceManufactureDateTime(IMessage message);
    ConfigurationHandler3 ExternalSupplyInformation(IMessage message);
    InfoHandler2 ExternalSupplyLoadCapacity(IMessage message, ushort value);
    ParameterHandler DeviceIdentification(IMessage message, byte value);
    GeneralResponseHandler AutoReporting(IMessage message, bool enabled, bool flag = false);
    RelayHandler HostWirelessDataRelay(IMessage message);
    GeneralResponseHandler HostHardWireMode(IMessage message, byte mode);
    GeneralResponseHandler SetRelayTimeout(IMessage message);
    /// <summary>
    /// The On and Off forms share the same parameters. The async member on the next line carries
    /// neither suffix in its name.
    /// </summary>
    GeneralResponseHandler SendUshortRangeOn(IMessage message, ushort address, List<ushort> values);
    Task<GeneralResponseHandler> SendUshortRangeAsync(IMessage message, ushort address, List<ushort> values);
    GeneralResponseHandler SendUshortRangeOff(IMessage message, ushort address, List<ushort> values);
    GeneralResponseHandler GetChannelValue(IMessage message, ushort channel);
    GeneralResponseHandler SendItemsLatched(IMessage message, ushort address, List<ChannelAddress> channels);
    Task<GeneralResponseHandler> SendItemsLatchedAsync(IMessage message, ushort address, List<ChannelAddress> channels);
    GeneralResponseHandler SendItemsPulsed(IMessage message, ushort address, List<ChannelAddress> channels);
    Task<GeneralResponseHandler> SendItemsPulsedAsync(IMessage message, ushort address, List<ChannelAddress> channels);
    GeneralResponseHandler SendItemsReverse(IMessage message, ushort address, List<ChannelAddress> channels);
    GeneralResponseHandler SetChannelWithDelay(IMessage message, ushort channel);
    DriverInfoHandler QueryFadeStep(DeviceAddress2 device, ushort step);
    /// <summary>
    /// options defaults to DmxOptions.None.
    /// </summary>
    GeneralResponseHandler SetDmxFixtureWithTimeout(IMessage message, Oblania.Controller.Helpers.DmxFixtureTypes fixtureType, ushort address, IMessage target, ProtocolEnums.DmxOptions options = ProtocolEnums.DmxOptions.None);
    /// <summary>
    /// SetCircuitOn and SetCircuitOff each have a NoWait twin with identical parameters. Only the
    /// On pair takes a target message.
    /// </summary>
    GeneralResponseHandler SetCircuitOn(IMessage message, IMessage target);
    GeneralResponseHandler SetCircuitOnNoWait(IMessage message, IMessage target);
    GeneralResponseHandler SetCircuitOff(IMessage message);
    GeneralResponseHandler SetCircuitOffNoWait(IMessage message);
    GeneralResponseHandler SetCircuitOffFromId(DeviceAddress2 device);
    GeneralResponseHandler SetChannelFlag(IMessage message, bool enabled, ushort channel);
    GeneralResponseHandler SendDmxMessage(DeviceAddress2 device, IMessage message);
    GeneralResponseHandler SendAnalogIoMessage(DeviceAddress2 device, IMessage message);
    GeneralResponseHandler SendSatelliteMessage(DeviceAddress2 device, List<ushort> addresses, List<byte> values);
    CommandResponse SendFixtureValues(IMessage message, Oblania.Controller.Helpers.DmxFixtureTypes fixtureType, ChannelValues values);
    DeviceListHandler SendInterfaceType(DeviceAddress2 device, ProtocolEnums.InterfaceType interfaceType);
    DeviceListHandler SendInterfaceTypeDefault(DeviceAddress2 device);
    AuthCodeHandler ReadDescriptor(RoutedMessage message);
    KeypadResponseHandler SendKeypadButton(DeviceAddress2 device, ProtocolEnums.TKeypadButtonType buttonType, byte button, ushort address, int value, List<ushort> first, List<ushort> second);
    KeypadResponseHandler SendKeypadButtonWithOptions(DeviceAddress2 device, ProtocolEnums.TKeypadButtonType buttonType, byte button, ushort address, int value, List<ushort> addresses, ProtocolEnums.SetLampStateOptions options);
    KeypadResponseHandler SendKeypadText(DeviceAddress2 device, string text, byte button, ushort address, byte value1, byte value2, byte value3, byte value4);
    KeypadResponseHandler SendFaceplateText(DeviceAddress2 device, string text, byte button, List<ushort> addresses, ProtocolEnums.TFaceplateOptions options);
    StorageHeaderHandler GetFaceplateVirtualSlaveNodeStatus(DeviceAddress2 device, uint value);
    FaceplateInfoHandler FaceplateExtendOffset(DeviceAddress2 device);
    CommandResponse SetAioValue(DeviceAddress2 device, ushort address, byte value);
    ScenePressHandler FpGetScenePressStatus(DeviceAddress2 device);
    KeypadResponseHandler SendKeypadLabel(DeviceAddress2 device, uint value, string label, List<string> labels);
    GeneralResponseHandler sendOutOfBoxStateRequest(RoutedMessage message, ProtocolEnums.OblaniaPeripheralState state);
    ConfigurationResponseHandler GetHFPIRMode(RoutedMessage message);
    CommandResponse PlaceNodeInCalibrationMode(RoutedMessage message, ProtocolEnums.CalStage stage);
    DeviceResponseHandler UpdateBAPMemoryMap(RoutedMessage message);
    GeneralResponseHandler SendAnalogIo(DeviceAddress2 device, List<PingTarget> targets);
    GeneralResponseHandler SendAnalogIoDefault(DeviceAddress2 device);
    GeneralResponseHandler SetAioChannel(DeviceAddress2 device, byte channel, byte value, ProtocolEnums.TAIOChannelDirection direction, ProtocolEnums.TAIOChannelInterface channelInterface);
    GeneralResponseHandler SendAnalogProfile(IMessage message, Oblania.Controller.Controller.AnalogProfile profile, int value);
    GeneralResponseHandler SendAnalogProfileFlagged(IMessage message, Oblania.Controller.Controller.AnalogProfile profile, bool flag, int value);
    GeneralResponseHandler SendFixturePing(IMessage message);
    SummaryResponseHandler UnprotectDevice(RoutedMessage message);
    /// <summary>
    /// Four RadioTestPRBS overloads: the first three take progressively fewer arguments, dropping
    /// count and then address. The fourth takes a RadioTestTarget. All return IDevice.
    /// </summary>
    IDevice RadioTestPRBS(DeviceAddress2 device, string name, AddressValue address, byte channel, int count);
    IDevice RadioTestPRBS(DeviceAddress2 device, string name, AddressValue address, byte channel);
    IDevice RadioTestPRBS(DeviceAddress2 device, string name, byte channel);
    IDevice RadioTestPRBS(RadioTestTarget target, string name);
    /// <summary>
    /// This RadioTestBER overload, with an AddressValue, returns RadioTestResult. The next one,
    /// without it, returns IDevice, so the static result type depends on which overload a call
    /// binds to. Both default the CountdownEvent to null and the flag to false.
    /// </summary>
    RadioTestResult RadioTestBER(DeviceAddress2 device, string name, AddressValue address, byte channel, System.Threading.CountdownEvent countdown = null, bool flag = false);
    IDevice RadioTestBER(DeviceAddress2 device, string name, byte channel, System.Threading.CountdownEvent countdown = null, bool flag = false);
    IDevice RadioTestCarrier(DeviceAddress2 device, string name, AsciiName carrierName);
    /// <summary>
    /// The warning message steers callers to the three-argument RadioTestCarrier, which returns
    /// IDevice instead of RadioTestResult.
    /// </summary>
    [Obsolete("Use the overload without OblaniaVersion instead!")]
    RadioTestResult RadioTestCarrier(DeviceAddress2 device, string name, AddressValue address, AsciiName carrierName);
    IDevice RadioFindNeighbors(DeviceAddress2 device, List<string> names);
    RadioTestResult RadioTestBERAll(DeviceAddress2 device, byte[] channels);
    GeneralResponseHandler GetDeviceADCData(DeviceAddress2 device);
    GeneralResponseHandler GetDeviceCutoffDelta(DeviceAddress2 device);
    PortSelectHandler _1910SelectPorts(IMessage message);
    GeneralResponseHandler AerosUpdateLineCommands(DeviceAddress2 device, ProtocolEnums.TUpdateLinearsWithStoredImageOpcode opcode);
    DescriptorResponseHandler LinPSyncCmd(IMessage message);
    ResultResponseHandler RobotNextCmd(IMessage message);
    CommandResponse RobotProfileSelect(DeviceAddress2 device);
    CommandResponse RobotProfileSelect(IMessage message);
    GeneralResponseHandler RobotMove(IMessage message, FixtureValues values, ushort address);
    GeneralResponseHandler SetChannelFlagTimed(IMessage message, bool enabled);
    GeneralResponseHandler RobotPenPress(IMessage message, ushort value);
    GeneralResponseHandler RobotPenRting(IMessage message);
    /// <summary>
    /// Close, Open and OpenAsync control the connection; IsOpen reports its state.
    /// </summary>
    void Close();
    void Open();
    Task OpenAsync();
    ColorPoint OptoCurveConvertXYToKXYYY(double value);
    CommandResponse GetLevel(IMessage message, ushort address);
    ConfigResponseHandler REGGetNetworkStats(RoutedMessage message);
    TimestampResponseHandler SetRegInfo(RoutedMessage message, string key, string value = "");
    StringResponseHandler GetRegInfo(RoutedMessage message);
    GeneralResponseHandler SetEmergencyConfig(IMessage message, ProtocolEnums.TEmergencyCfg config);
    GeneralResponseHandler SetEmergencyFlag(IMessage message, bool enabled);
    DiagnosticStringHandler SendWithDelay(RoutedMessage message, ushort delay);
    Task<GeneralResponseHandler> PublishSensorOccupanyStatusAsync(RoutedMessage message, List<Guid> ids);
    GeneralResponseHandler PublishSensorOccupanyStatus(RoutedMessage message, List<Guid> ids);
    GeneralResponseHandler DeviceIdentifyDIM(RoutedMessage message);
    ChecksumHandler GetPropertyMD5Sum(DeviceAddress2 device, byte property);
    GeneralResponseHandler SendKeyedCommand(IMessage message, bool enabled, byte[] key);
    LifetimeHandler SendStatusRequest(IMessage message);
    ThresholdHandler GetHoldTimesAppliedBool(RoutedMessage message);
    /// <summary>
    /// A RoutedMessage overload of GetDeviceInactiveState that adds a required bool to the
    /// DeviceAddress2 form declared earlier.
    /// </summary>
    CommandResponse GetDeviceInactiveState(RoutedMessage message, AttributeSet attributes, bool enabled);
    TimeInfoHandler InvokeLongRunning(RoutedMessage message);
    InfoResponseHandler RamAction(IMessage message, uint address, ushort length, byte[] data, ProtocolEnums.ERamAction action);
    CommandResponse SendPolicy(DeviceAddress2 device, PolicySettings policy);
    GeneralResponseHandler PersonalityFramework(RoutedMessage message, byte value, byte[] data);
    /// <summary>
    /// The two GenericDiagnostic overloads differ only in taking the opcode as an enum or as a raw
    /// byte. Both default data to null.
    /// </summary>
    DeviceInfoResponse2 GenericDiagnostic(RoutedMessage message, ProtocolEnums.TGenericDiagnosticOpcode opcode, byte[] data = null);
    DeviceInfoResponse2 GenericDiagnostic(RoutedMessage message, byte opcode, byte[] data = null);
    ButtonDataHandler InvokeWithArgs(RoutedMessage message, ChannelAddress channel);
    GeneralResponseHandler InvokeWithActionList(RoutedMessage message, ChannelAddress channel, ProtocolEnums.TLogicAction action, List<LogicAction> actions);
    Task<GeneralResponseHandler> InvokeWithActionListAsync(RoutedMessage message, ChannelAddress channel, ProtocolEnums.TLogicAction action, List<LogicAction> actions);
    /// <summary>
    /// Each tuple pairs a channel, an action code and its list of actions, matching the arguments
    /// of InvokeWithActionList. The result is a sequence of handlers rather than a single one.
    /// </summary>
    IEnumerable<GeneralResponseHandler> InvokeBatch(RoutedMessage message, IEnumerable<Tuple<ChannelAddress, ProtocolEnums.TLogicAction, List<LogicAction>>> items);
    OptionsResponse GetBindingTable(RoutedMessage message, byte index = 0);
    DeviceDetailsHandler GetNeighborTable(RoutedMessage message);
    CommandResponse GetRoutingTable(RoutedMessage message, uint value, ushort index = 0);
    CommandResponse SetNetworkConfig(RoutedMessage message, ForwardingSettings forwarding, FadeSettings fade, ushort value1, ushort value2);
    /// <summary>
    /// phaseMode, minimum and maximum are nullable and default to null, so callers can leave them
    /// unset rather than passing a concrete value. holdTime defaults to 65534.
    /// </summary>
    CommandResponse SetTriacConfig(RoutedMessage message, System.Nullable<ProtocolEnums.TTriacPhaseMode> phaseMode = default(System.Nullable<ProtocolEnums.TTriacPhaseMode>), ushort holdTime = 65534, ForwardingSettings forwarding = null, FadeSettings fade = null, System.Nullable<ushort> minimum = default(System.Nullable<ushort>), System.Nullable<ushort> maximum = default(System.Nullable<ushort>));
    /// <summary>
    /// Returns void and takes the ResponseHandler as an argument, so results arrive through that
    /// handler instead of a return value.
    /// </summary>
    void ReadConfig(RoutedMessage message, ProtocolEnums.TDistributedControllerConfigHeader header, ResponseHandler handler);
    LocationResponseHandler ReadConfigZero(RoutedMessage message);
    NestedValueResponse ReadConfigOne(RoutedMessage message);
    KeypadResponseHandler SendKeypadOptions(DeviceAddress2 device, ButtonConfigBlock config);
    KeypadResponseHandler SendKeypadClear(DeviceAddress2 device, KeypadLabel label);
    FaceplateResponse ReadFaceplateHeader(DeviceAddress2 device, ProtocolEnums.TFaceplateStorageHeaderChunk chunk);
    /// <summary>
    /// interfaceType defaults to InterfaceType.Serial.
    /// </summary>
    ContextHandler SpecialAction(DeviceAddress2 device, SpecialActionType actionType, ProtocolEnums.InterfaceType interfaceType = ProtocolEnums.InterfaceType.Serial);
    GeneralResponseHandler SetupDmxTerminatorOptions(DeviceAddress2 device, ProtocolEnums.TDMXTerminationOptions options);
    InterfaceCountHandler GetNetworkCountPerInterface(DeviceAddress2 device);
    GeneralResponseHandler NetworkInterfaceSetup(IMessage message, ProtocolEnums.TNetworkInterfaceType interfaceType, bool enabled, uint value1, uint value2, uint value3);
    RecordHandler GetWirelessContestedMode(IMessage message, ProtocolEnums.TNetworkInterfaceType interfaceType);
    GeneralResponseHandler ConfigureWirelessContestedMode(IMessage message, ProtocolEnums.TNetworkInterfaceType interfaceType, uint value1, uint value2);
    EntryHandler GetWirelessContentionPriority(IMessage message, ProtocolEnums.TNetworkInterfaceType interfaceType);
    GeneralResponseHandler ConfigureWirelessContentionPriority(IMessage message, string value);
    GeneralResponseHandler WiFiSetupWPA(IMessage message, string ssid, ProtocolEnums.TWiFiSecurityType securityType, ProtocolEnums.TWiFiWPAEncryptionType encryptionType);
    GeneralResponseHandler NetworkInterfaceMonitoring(IMessage message, bool enabled, string host, ushort port, uint value1, uint value2);
    PathConfigHandler PthGetConfiguration(IMessage message);
    GeneralResponseHandler ConfigureAutoRoute(RoutedMessage message, bool enabled);
    GeneralResponseHandler QueryLinkStatus(IMessage message);
    WirelessChannelHandler GetMasterWirelessChannel(RoutedMessage message);
    DmxChannelHandler GetDmxDataChannels(DeviceAddress2 device);
    GeneralResponseHandler SendTextMessage(IMessage message, string text1, string text2, string text3, uint value);
    GeneralResponseHandler SetMaxLevel(IMessage message);
    LedReportHandler ReportLEDofFixture(DeviceAddress2 device);
    GeneralResponseHandler FaceplateGlobalReset(IMessage message);
    CommandResponse FaceplateModeTCalModeSwitch(DeviceAddress2 device, byte mode);
    ReportHandler FaceplateModeDataStreamRefresh(DeviceAddress2 device);
    GeneralResponseHandler QueryState(IMessage message, uint value);
    SizeHandler QueryInfo3(IMessage message);
    GeneralResponseHandler QueryStateFiltered(IMessage message, ProtocolEnums.TShowFilterMode filterMode);
    FilterModeHandler QueryConfig2(IMessage message);
    GeneralResponseHandler QueryStateWithMode(IMessage message, SessionData session);
    ShowFilterHandler QueryStatus(IMessage message);
    CommandResponse PersistBrightnessLevelToMemory(DeviceAddress2 device, bool enabled);
    CommandResponse PersistBrightnessLevelForceImage(DeviceAddress2 device, bool enabled);
    CommandResponse ForceFactoryReset(DeviceAddress2 device, uint value);
    FlagUpdateHandler UpdateFlagNoFactoryLps(DeviceAddress2 device);
    CommandResponse SetCTrgbSourceUse(DeviceAddress2 device, bool enabled);
    CommandResponse ForceAecStorageHistoryClear(IMessage message, ushort value);
    DetailsResponseHandler EnableCalibrationOutputDeviceLed(IMessage message);
    CommandResponse QueryConfig(IMessage message, ConfigData2 config);
    GeneralResponseHandler QueryConfigResult(IMessage message, ConfigData2 config);
    CommandResponse SetMode(DeviceAddress2 device, PageData page);
    PageResponseHandler GetDiagnostics(DeviceAddress2 device);
    CommandResponse SetEnabled(DeviceAddress2 device, bool enabled);
    AlternateFlagHandler GetSensorData(DeviceAddress2 device);
    CommandResponse SetOptions(DeviceAddress2 device, EntityData entity);
    EntityResponseHandler GetStatistics(DeviceAddress2 device);
    /// <summary>
    /// All four AioLevel arguments are required and positional.
    /// </summary>
    CommandResponse SetFourLevels(IMessage message, AioLevel level1, AioLevel level2, AioLevel level3, AioLevel level4);
    ConfigurationResponseHandler2 GetFlags(IMessage message);
    GeneralResponseHandler AeosTDimmer(RoutedMessage message, uint value1, uint value2);
    SetPointHandler AOutSetPoint(DeviceAddress2 device);
    CommandResponse ForcePoints(DeviceAddress2 device, ForcePointData points);
    CommandResponse SetForcePoints(DeviceAddress2 device, ForcePointData points);
    CommandResponse SetActive(DeviceAddress2 device, bool active);
    ReadyHandler GetSettings(DeviceAddress2 device);
    /// <summary>
    /// IMessage overloads of ForcePoints and SetForcePoints that take byte values and an address or
    /// data array instead of ForcePointData. They return TypedResponseHandler rather than
    /// CommandResponse.
    /// </summary>
    TypedResponseHandler ForcePoints(IMessage message, byte value1, byte value2, ushort address);
    TypedResponseHandler SetForcePoints(IMessage message, byte value1, byte value2, byte[] data);
    CommandResponse SetFlag(DeviceAddress2 device, bool enabled);
    RgbStateHandler GetTimers(DeviceAddress2 device);
    CommandResponse SetAddress(DeviceAddress2 device, uint address);
    VersionHandler GetAlarms(DeviceAddress2 device);
    OverrideColorHandler GetEvents(DeviceAddress2 device);
    CommandResponse SetCounter(DeviceAddress2 device, uint value);
    TotalResponseHandler GetLimits(DeviceAddress2 device);
    CommandResponse SetLimit(DeviceAddress2 device, uint limit);
    PwmHandler GetRanges(DeviceAddress2 device);
    CommandResponse SetProfile(DeviceAddress2 device, AttributeValue attribute);
    ComponentEnableHandler GetScenes(DeviceAddress2 device);
    ItemResponseHandler GetPresets(DeviceAddress2 device);
    DetailResponseHandler GetProfiles(DeviceAddress2 device);
    CommandResponse SetThreshold(DeviceAddress2 device, ushort threshold);
    IndexResponseHandler GetState(DeviceAddress2 device);
    CommandResponse SetPriority(DeviceAddress2 device, ushort priority);
    CodeResponseHandler GetRoutes(DeviceAddress2 device);
    CommandResponse ConfigureFixtureCapabilities(DeviceAddress2 device, TargetModel target);
    GroupAddressHandler GetMotionNetworkGroupMakeup(DeviceAddress2 device);
    SensorGroupHandler GetGroupTable(DeviceAddress2 device);
    GroupingNumbersHandler GetClusterList(DeviceAddress2 device);
    CommandResponse QueryClock(IMessage message);
    FileDownload QueryTimeRange(IMessage message, uint start, uint end);
    GeneralResponseHandler CycleDevicePower(RoutedMessage message, bool enabled);
    OutputUnitHandler GetOutputUnitType(RoutedMessage message);
    CommandResponse SendTimedCommand(RoutedMessage message, ushort address, byte value1, byte value2);
    CommandResponse SetDeviceType(RoutedMessage message, ProtocolEnums.DeviceType deviceType);
    /// <summary>
    /// Setup takes a single byte value, and the matching getter on the next line takes only the
    /// message.
    /// </summary>
    CommandResponse Setup_24V_Trac_DriverTypeReservedForFutureFunctions(IMessage message, byte value);
    FlagsHandler Get_24V_Trac_OutputReservedForFutureFunctions(IMessage message);
}
