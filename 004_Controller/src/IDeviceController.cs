/*
 * Declares the contract for a disposable controller that sends commands to networked devices and
 * gives back a typed handler object for each request. Callers read each reply through the handler
 * type that matches the command. A target is named by a DeviceAddress, a DevicePath or a
 * ClientDeviceWrapper, and many commands accept the same optional cache, schedule, route and
 * action arguments. Several commands come in pairs, one synchronous and one returning a Task. Four
 * events carry state, value, error and disconnect notifications. Serial and Timeout are the only
 * properties a caller can assign through this interface.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Oblania.Controller.Response;

/// <summary>
/// Extends IDisposable, so every implementation exposes Dispose and can be held in a using
/// statement, which calls Dispose when the block exits, including when it exits through an
/// exception.
/// </summary>
public interface IDeviceController : IDisposable
{
    string Name { get; }

    /// <summary>
    /// Typed as IEnumerable&lt;CommandMessage&gt;, so callers can enumerate the entries but cannot
    /// add or remove any through this member. CommandMessage is also the first argument of
    /// OnResponse.
    /// </summary>
    IEnumerable<CommandMessage> Entries { get; }

    /// <summary>
    /// Returns nothing, so unlike most commands here there is no handler through which a caller can
    /// check the outcome.
    /// </summary>
    void Reset();

    /// <summary>
    /// The fuller Configure overload takes channel and interface type explicitly. The overload
    /// below takes only the device, which leaves those two values to the implementation.
    /// </summary>
    void Configure(DeviceAddress device, ushort channel, ProtocolEnums.InterfaceType interfaceType);

    void Configure(DeviceAddress device);

    /// <summary>
    /// Returns a DeviceAddress, the same type Configure(DeviceAddress) accepts, so a value read
    /// here type-checks as an argument to that overload.
    /// </summary>
    DeviceAddress GetInfo();

    DeviceEndpoint GetSettings();

    /// <summary>
    /// Has no setter, so a caller cannot force this value. Only the implementation changes it.
    /// </summary>
    bool IsOnline { get; }

    ControllerBase Status { get; }

    /// <summary>
    /// StateChanged, ValueChanged and ErrorOccurred all use ConnectionEventArgs, so a single method
    /// with the signature (object, ConnectionEventArgs) can be subscribed to all three.
    /// </summary>
    event EventHandler<ConnectionEventArgs> StateChanged;

    event EventHandler<ConnectionEventArgs> ValueChanged;

    event EventHandler<ConnectionEventArgs> ErrorOccurred;

    /// <summary>
    /// Carries plain EventArgs, so subscribers learn only that the event was raised. For detail
    /// they can read IsOnline or Status.
    /// </summary>
    event EventHandler<EventArgs> Disconnected;

    /// <summary>
    /// A ulong with both getter and setter, so callers may overwrite it. It has the same width as
    /// the id returned by TryGetId and GetIdAsync.
    /// </summary>
    ulong Serial { get; set; }

    /// <summary>
    /// An int with a setter. Unlike the timeoutMilliseconds parameters elsewhere, its name does not
    /// state a unit.
    /// </summary>
    int Timeout { get; set; }

    StatusHandler3 SetRoutingMethod(ClientDeviceWrapper device, ProtocolEnums.ZigbeeRoutingMethod method);

    /// <summary>
    /// Follows the Try pattern. The status value is the return, and the id comes back through the
    /// out parameter. C# requires the implementation to assign id before any normal return, so it
    /// is readable even when the status reports failure; in that case it holds whatever the
    /// implementation assigned.
    /// </summary>
    Oblania.Generated.OblaniaStatus TryGetId(out ulong id);

    /// <summary>
    /// The Task-returning way to obtain the id. It carries no status value, unlike TryGetId, so a
    /// caller awaiting it sees only the ulong or an exception from the task.
    /// </summary>
    Task<ulong> GetIdAsync();

    /// <summary>
    /// Discover, Scan and ScanWithCallback share these defaults: 25 retries, channel 0, every
    /// optional filter null and a 200 ms timeout. onFound is typed Action&lt;DeviceAddress&gt;, so
    /// a callback can react to each address it is handed, while the returned DeviceDiscovery is the
    /// overall result.
    /// </summary>
    DeviceDiscovery Discover(byte retries = 25, ushort channel = 0, CacheType cache = null, RouteOptions routeOptions = null, RuleAction action = null, RuleSchedule schedule = null, int timeoutMilliseconds = 200, Action<DeviceAddress> onFound = null, int delayMilliseconds = 0);

    /// <summary>
    /// Takes a device, a ushort key and a byte index. The async variant below takes no arguments,
    /// so it cannot select a device, key or index.
    /// </summary>
    GenericHandler GetValue(DeviceAddress device, ushort key, byte index);

    Task<GenericHandler> GetValueAsync();

    bool IsReachable(DeviceAddress device);

    /// <summary>
    /// Same parameters and defaults as Discover, so a call can switch between the two names without
    /// changing its arguments.
    /// </summary>
    DeviceDiscovery Scan(byte retries = 25, ushort channel = 0, CacheType cache = null, RouteOptions routeOptions = null, RuleAction action = null, RuleSchedule schedule = null, int timeoutMilliseconds = 200, Action<DeviceAddress> onFound = null, int delayMilliseconds = 0);

    /// <summary>
    /// Same parameter list as Scan but without delayMilliseconds, so a caller passing a delay must
    /// use Scan or one of the async scans.
    /// </summary>
    DeviceDiscovery ScanWithCallback(byte retries = 25, ushort channel = 0, CacheType cache = null, RouteOptions routeOptions = null, RuleAction action = null, RuleSchedule schedule = null, int timeoutMilliseconds = 200, Action<DeviceAddress> onFound = null);

    /// <summary>
    /// Takes its duration in milliseconds and yields a GenericHandler through a Task, so it can be
    /// awaited.
    /// </summary>
    Task<GenericHandler> Wait(int milliseconds);

    /// <summary>
    /// Defaults timeoutMilliseconds to 1000, five times the 200 ms default of Scan and
    /// ScanAndWaitAsync. Moving a call from Scan to ScanAsync while relying on defaults therefore
    /// changes the timeout from 200 to 1000.
    /// </summary>
    Task<DeviceDiscovery> ScanAsync(byte retries = 25, ushort channel = 0, CacheType cache = null, RouteOptions routeOptions = null, RuleAction action = null, RuleSchedule schedule = null, int timeoutMilliseconds = 1000, Action<DeviceAddress> onFound = null, int delayMilliseconds = 0);

    /// <summary>
    /// Keeps the 200 ms default of the synchronous Scan. Among the scan members, only ScanAsync
    /// differs there.
    /// </summary>
    Task<DeviceDiscovery> ScanAndWaitAsync(byte retries = 25, ushort channel = 0, CacheType cache = null, RouteOptions routeOptions = null, RuleAction action = null, RuleSchedule schedule = null, int timeoutMilliseconds = 200, Action<DeviceAddress> onFound = null, int delayMilliseconds = 0);

    /// <summary>
    /// Ping and Broadcast share the same optional channel, cache, route, action and schedule
    /// arguments. Broadcast simply has no device parameter.
    /// </summary>
    GenericHandler Ping(DeviceAddress device, ushort channel = 0, CacheType cache = null, RouteOptions routeOptions = null, RuleAction action = null, RuleSchedule schedule = null);

    GenericHandler Broadcast(ushort channel = 0, CacheType cache = null, RouteOptions routeOptions = null, RuleAction action = null, RuleSchedule schedule = null);

    GenericHandler Identify(DeviceAddress device);

    GenericHandler Refresh();

    GenericHandler SetLevel(DeviceAddress device, byte level);

    StatusHandler GetStatus(DeviceAddress device);

    /// <summary>
    /// Marked Obsolete with a message but without the error flag, so existing calls still build.
    /// Its channel is a byte, while most other channel parameters here are ushort.
    /// </summary>
    [Obsolete("Use Network(Location, true, channel) instead!")]
    ConfigurationHandler GetNetworkLegacy(byte channel);

    /// <summary>
    /// The parameterless replacement for the obsolete GetNetworkLegacy. Both return
    /// ConfigurationHandler.
    /// </summary>
    ConfigurationHandler GetNetwork();

    GenericHandler SetGroup(DeviceAddress device, ushort group);

    /// <summary>
    /// Defaults first and second to 0, retain to false and waitForResponse to true. A caller must
    /// pass waitForResponse false explicitly to change that behaviour.
    /// </summary>
    StatusPassthroughHandler Subscribe(DeviceAddress device, NetworkParameters parameters, ushort topic, ushort first = 0, ushort second = 0, CacheType cache = null, RouteOptions routeOptions = null, RuleAction action = null, RuleSchedule schedule = null, bool retain = false, bool waitForResponse = true);

    /// <summary>
    /// Same parameters as Subscribe except waitForResponse, which this variant does not accept.
    /// </summary>
    StatusPassthroughHandler SubscribeOnce(DeviceAddress device, NetworkParameters parameters, ushort topic, ushort first = 0, ushort second = 0, CacheType cache = null, RouteOptions routeOptions = null, RuleAction action = null, RuleSchedule schedule = null, bool retain = false);

    /// <summary>
    /// Defaults retries to 12, not the 25 that the Scan family uses. Both Query members require
    /// NetworkParameters and have no onFound callback.
    /// </summary>
    DeviceDiscovery Query(NetworkParameters parameters, byte retries = 12, ushort channel = 0, CacheType cache = null, RouteOptions routeOptions = null, RuleAction action = null, RuleSchedule schedule = null, int timeoutMilliseconds = 200);

    /// <summary>
    /// Adds includeAll, default false, which the synchronous Query lacks. The other defaults match
    /// Query: 12 retries and a 200 ms timeout.
    /// </summary>
    Task<DeviceDiscovery> QueryAsync(NetworkParameters parameters, byte retries = 12, ushort channel = 0, CacheType cache = null, RouteOptions routeOptions = null, RuleAction action = null, RuleSchedule schedule = null, int timeoutMilliseconds = 200, bool includeAll = false);

    /// <summary>
    /// waitForResponse defaults to true here as well, so only an explicit false changes it.
    /// </summary>
    StatusPassthroughHandler SetEnabled(DeviceAddress device, bool enabled, ushort channel = 0, CacheType cache = null, RouteOptions routeOptions = null, RuleAction action = null, RuleSchedule schedule = null, bool waitForResponse = true);

    GenericHandler Start();

    GenericHandler Stop();

    GenericHandler Send(NetworkParameters parameters);

    GenericHandler Post(NetworkParameters parameters);

    /// <summary>
    /// Combines the Scan family's onFound and delayMilliseconds with Query's default of 12 retries
    /// and QueryAsync's includeAll. It is marked Obsolete without the error flag and returns a
    /// Task.
    /// </summary>
    [Obsolete("The logic in this method should be moved to OblaniaService layer")]
    Task<DeviceDiscovery> SearchLegacy(byte retries = 12, ushort channel = 0, CacheType cache = null, RouteOptions routeOptions = null, RuleAction action = null, RuleSchedule schedule = null, int timeoutMilliseconds = 200, Action<DeviceAddress> onFound = null, int delayMilliseconds = 0, bool includeAll = false);

    StatusPassthroughHandler SetState(DeviceAddress device, bool state, ushort channel = 0, CacheType cache = null, RouteOptions routeOptions = null, RuleAction action = null, RuleSchedule schedule = null);

    /// <summary>
    /// Turns text into NetworkParameters, the type accepted by Send, Post, Query, QueryAsync,
    /// Subscribe, SubscribeOnce and SetEnabled, so its result can feed any of them.
    /// </summary>
    NetworkParameters ParseAddress(string text);

    /// <summary>
    /// Obsolete without the error flag. It takes no arguments and returns a GenericHandler like the
    /// other commands.
    /// </summary>
    [Obsolete("Don't put non-command logic into OblaniaController!")]
    GenericHandler ClearLegacy();

    /// <summary>
    /// Save and Load take no arguments, so they act on no particular device named by the caller.
    /// </summary>
    GenericHandler Save();

    GenericHandler Load();

    AddressInfoResponseHandler GetProfile(DeviceAddress device);

    AddressInfoResponseHandler GetProfiles();

    /// <summary>
    /// Takes a DevicePath rather than a DeviceAddress and returns StatusHandler3, the return type
    /// most path-based setters here use.
    /// </summary>
    StatusHandler3 Attach(DevicePath path);

    ZigbeeSendSetupHandler SetSchedule(DeviceAddress device, byte first, byte second, byte third, byte fourth, byte fifth, byte sixth, uint start, uint end, ushort value);

    SetupStatusHandler GetSchedule(DeviceAddress device, byte first, byte second, ushort offset, byte length);

    /// <summary>
    /// WriteBlock sends size and checksum alongside the data array. ReadBlock below takes the same
    /// two leading bytes and an offset, and returns a ChecksumSetupHandler.
    /// </summary>
    GenericHandler WriteBlock(DeviceAddress device, byte first, byte second, ushort offset, byte length, uint address, ushort size, ushort checksum, byte[] data);

    ChecksumSetupHandler ReadBlock(DeviceAddress device, byte first, byte second, ushort offset);

    SetupStatusHandler ReadRegister(DeviceAddress device, byte first, byte second);

    /// <summary>
    /// Returns IEnumerable&lt;GenericHandler&gt; rather than one handler, so a caller checks each
    /// element of the sequence instead of a single result.
    /// </summary>
    IEnumerable<GenericHandler> WriteRecords(DeviceAddress device, byte first, byte second, RecordEntry[] records);

    GenericHandler SetFlag(DeviceAddress device, byte index, bool value);

    /// <summary>
    /// Takes a ChannelUpdate alongside the address. SetTextVersion and SetTextVersionLegacy also
    /// take this type.
    /// </summary>
    DeviceInfoHandler2 GetDetails(DeviceAddress device, ChannelUpdate update);

    SubscriptionResponseHandler GetAt(DeviceAddress device, uint position);

    /// <summary>
    /// GetByIndex, GetCount and GetByType use a ClientDeviceWrapper, while GetAt uses a
    /// DeviceAddress and GetFirst a DevicePath, although all five return
    /// SubscriptionResponseHandler.
    /// </summary>
    SubscriptionResponseHandler GetByIndex(ClientDeviceWrapper device, int index);

    SubscriptionResponseHandler GetFirst(DevicePath path);

    SubscriptionResponseHandler GetCount(ClientDeviceWrapper device);

    SubscriptionResponseHandler GetByType(ClientDeviceWrapper device, byte type);

    /// <summary>
    /// existing defaults to null. Passing a MultiPartResponseHandler lets the caller hand in a
    /// handler of the same type that the method returns.
    /// </summary>
    MultiPartResponseHandler Resolve(ClientDeviceWrapper device, MultiPartResponseHandler existing = null);

    /// <summary>
    /// The Task-returning form of Resolve, with the same optional existing handler.
    /// </summary>
    Task<MultiPartResponseHandler> ResolveAsync(ClientDeviceWrapper device, MultiPartResponseHandler existing = null);

    ModeStatusHandler GetChannels(DeviceAddress device);

    /// <summary>
    /// Selects by a ProtocolEnums.HardwareType value. GetHardwareList takes no arguments and
    /// returns a different handler type.
    /// </summary>
    StateResponseHandler2 GetHardware(ProtocolEnums.HardwareType hardwareType);

    PayloadResponseHandler GetHardwareList();

    ResultResponseHandler GetFirmware(DeviceAddress device);

    ResultResponseHandler GetFirmwareList();

    AddressInfoResponseHandler GetVersion();

    GenericHandler Upgrade();

    GenericHandler SetMode(byte mode);

    ReadinessResponseHandler GetZone(DevicePath path);

    VersionInfoHandler GetSensor(DeviceAddress device);

    VersionInfoHandler GetSensors();

    OpcodeResponseHandler Bind(DevicePath path, LampMode mode);

    OptionsHandler2 GetRule(ClientDeviceWrapper device);

    OptionsHandler2 GetScene(ClientDeviceWrapper device);

    GenericHandler SetOption(ClientDeviceWrapper device, MacAddress address);

    ValueResponseHandler3 GetPreset(DeviceAddress device);

    GenericHandler Enable(DeviceAddress device);

    GenericHandler Disable(DeviceAddress device);

    GenericHandler Lock(DeviceAddress device);

    GenericHandler Unlock(DeviceAddress device);

    /// <summary>
    /// Takes a ProtocolEnums.CalStage. SetNodeCalStage accepts the same enum for a
    /// ClientDeviceWrapper.
    /// </summary>
    StatusHandler3 Calibrate(DeviceAddress device, ProtocolEnums.CalStage stage);

    CalibrationHandler GetCalibration(DeviceAddress device);

    StatusHandler2 GetSchedules(DeviceAddress device);

    GenericHandler SetPowerState(DeviceAddress device, bool on);

    OtpCheckHandler GetRange(DeviceAddress device, ushort index);

    TimerInfoHandler GetTimer(DeviceAddress device);

    GenericHandler SetTimer(DeviceAddress device, uint value);

    PeripheralStateHandler GetLimits(DeviceAddress device);

    AsciiTextResponseHandler GetOptions(DeviceAddress device);

    GenericHandler SetName(DeviceAddress device, string name);

    ColorHandler GetColor(DeviceAddress device, byte first, byte second, byte third);

    DataWriteHandler SetData(DeviceAddress device, byte first, byte second, ushort offset, byte length, byte[] data);

    FlagResponseHandler GetData(DeviceAddress device);

    InfoResponseHandler GetHistory(DeviceAddress device);

    GenericHandler SetConfig(DeviceAddress device, AttributeTable table);

    FrameHandler3 GetConfig(DeviceAddress device);

    GenericHandler SetMapping(DeviceAddress device, ushort index, AttributeValue value);

    GenericHandler SetValue(DeviceAddress device, ushort key, uint value);

    GenericHandler SetSetting(DeviceAddress device, DataBody body);

    DataResponseHandler GetState(DeviceAddress device);

    PayloadHandler2 GetLinks(ClientDeviceWrapper device);

    GenericHandler SetLink(ClientDeviceWrapper device, EndpointMode mode);

    GroupHandler GetGroups(ClientDeviceWrapper device);

    GenericHandler SetPriority(DeviceAddress device, ushort priority);

    IdResponseHandler GetPriority(DeviceAddress device);

    GenericHandler SetDelay(DeviceAddress device, uint delay);

    VersionHandler GetDelay(DeviceAddress device);

    GenericHandler SetDuration(ClientDeviceWrapper device, uint duration);

    TotalHandler GetDuration(ClientDeviceWrapper device);

    GenericHandler SetInterval(DeviceAddress device, uint interval);

    RecordHandler GetInterval(DeviceAddress device);

    SnapshotHandler GetEvents(ClientDeviceWrapper device);

    FrameHandler2 GetTriggers(DeviceAddress device);

    OffsetHandler GetActions(DeviceAddress device);

    GenericHandler SetThreshold(DeviceAddress device, ushort threshold);

    RangeHandler GetThreshold(DeviceAddress device);

    GenericHandler SetFilter(DeviceAddress device, RangeInfo range);

    LabelHandler GetFilter(DeviceAddress device);

    GenericHandler SetMode2(DevicePath path, LabelInfo label);

    ActiveHandler GetMode(DeviceAddress device);

    GenericHandler SetVisible(DeviceAddress device, bool visible);

    CodeHandler2 GetVisible(DeviceAddress device);

    GenericHandler SetOffset(DeviceAddress device, ushort offset);

    OffsetValueHandler GetOffset(DeviceAddress device);

    GenericHandler SetInverted(DeviceAddress device, bool inverted);

    GenericHandler SetCounter(ClientDeviceWrapper device, uint value);

    StatusHandler3 AddCounter(ClientDeviceWrapper device, uint value);

    StatusHandler3 RemoveCounter(ClientDeviceWrapper device, uint value);

    CounterHandler GetCounter(ClientDeviceWrapper device);

    MeterHandler GetMeter(DeviceAddress device);

    ValueHandler GetReading(DeviceAddress device);

    GenericHandler SetReading(DeviceAddress device, ConfigValue value);

    CodeHandler GetAlarm(ClientDeviceWrapper device);

    GenericHandler SetAlarm(ClientDeviceWrapper device, byte alarm);

    DataHandler RunRadioTest(DeviceAddress device, ProtocolEnums.RadioTestName testName);

    GenericHandler SetLevelCode(ClientDeviceWrapper device, ushort code);

    PortHandler GetLevelCode(ClientDeviceWrapper device);

    GenericHandler SetCalType(ClientDeviceWrapper device, ProtocolEnums.TCalType calType);

    EnabledStateHandler GetCalType(ClientDeviceWrapper device);

    StatusHandler3 SetRgb(ClientDeviceWrapper device, byte red, byte green, byte blue);

    /// <summary>
    /// GetSensorByPath, SetNameByPath and GetOptionsByPath mirror GetSensor, SetName and GetOptions
    /// and share their return types, but target a DevicePath instead of a DeviceAddress.
    /// </summary>
    VersionInfoHandler GetSensorByPath(DevicePath path);

    GenericHandler SetNameByPath(DevicePath path, string name);

    AsciiTextResponseHandler GetOptionsByPath(DevicePath path);

    /// <summary>
    /// Defaults: options All, fadeTime 0, delay 0, duration 65535 (ushort.MaxValue, the largest
    /// value the parameter can hold), endState null, transition false and sequence 0. A call
    /// passing only path and state gets all of these.
    /// </summary>
    GenericHandler SetLampState(DevicePath path, DeviceEndpoint2 state, CommandPayload payload = null, ProtocolEnums.SetLampStateOptions options = ProtocolEnums.SetLampStateOptions.All, uint fadeTime = 0u, uint delay = 0u, ushort duration = 65535, DeviceEndpoint2 endState = null, bool transition = false, ushort sequence = 0);

    /// <summary>
    /// All four optional style arguments default to null, so a call with only a path passes none of
    /// them.
    /// </summary>
    GenericHandler SetLampFilter(DevicePath path, CacheType cache = null, RuleSchedule schedule = null, RouteOptions routeOptions = null, RuleAction action = null);

    GenericHandler SetLampLevel(DevicePath path, RouteOptions routeOptions, uint fadeTime = 0u);

    /// <summary>
    /// maxPacketSize defaults to 1350. The batch is a List of LampCommandBatch.Entry, and a single
    /// GenericHandler comes back for the whole list.
    /// </summary>
    GenericHandler SendBatch(List<LampCommandBatch.Entry> entries, int maxPacketSize = 1350);

    GenericHandler ResetLamp(DevicePath path);

    GenericHandler ToggleLamp(DevicePath path);

    GenericHandler SetLampColor(DevicePath path, CacheType cache);

    GenericHandler SetLampSpeed(DevicePath path, RouteOptions routeOptions);

    GenericHandler SetLampFade(DevicePath path, RuleAction action);

    /// <summary>
    /// Accepts all four optional style arguments plus fadeTime. Each Timed variant below takes just
    /// one of them plus fadeTime, default 0.
    /// </summary>
    GenericHandler SetLampAll(DevicePath path, CacheType cache = null, RuleSchedule schedule = null, RouteOptions routeOptions = null, RuleAction action = null, uint fadeTime = 0u);

    GenericHandler SetLampDelay(DevicePath path, uint delay = 0u);

    GenericHandler SetLampHold(DevicePath path, uint hold = 0u);

    /// <summary>
    /// SetLampColorTimed, SetLampSpeedTimed and SetLampFadeTimed take the same argument as
    /// SetLampColor, SetLampSpeed and SetLampFade, plus a fadeTime that defaults to 0.
    /// </summary>
    GenericHandler SetLampColorTimed(DevicePath path, CacheType cache, uint fadeTime = 0u);

    GenericHandler SetLampSpeedTimed(DevicePath path, RouteOptions routeOptions, uint fadeTime = 0u);

    GenericHandler SetLampFadeTimed(DevicePath path, RuleAction action, uint fadeTime = 0u);

    AckHandler2 GetLampState(DevicePath path, ConfigValue2 value);

    /// <summary>
    /// Publish, Unpublish and Subscribe2 return StatusHandler3, while GetPublishStatus and
    /// GetSubscribeStatus return GenericHandler. All of them take a ushort topic.
    /// </summary>
    StatusHandler3 Publish(DevicePath path, ushort topic, ushort interval, DeviceEndpoint2 state, ProtocolEnums.PublishOptions options, bool enabled);

    ConfigResponseHandler2 GetPublished(DevicePath path);

    StatusHandler3 Unpublish(DevicePath path, ushort topic);

    GenericHandler GetPublishStatus(DevicePath path, ushort topic);

    StatusHandler3 Subscribe2(DevicePath path, ushort topic);

    GenericHandler GetSubscribeStatus(DevicePath path, ushort topic);

    GroupListHandler GetChannel(DevicePath path, byte channel);

    StatusHandler3 SetChannel(DevicePath path, byte channel);

    GenericHandler GetChannelStatus(DevicePath path, byte channel);

    TypedResponseHandler GetPair(DevicePath path, byte first, byte second);

    TypedResponseHandler GetTriple(DevicePath path, byte first, ushort second, byte third);

    /// <summary>
    /// WriteChannel takes a byte offset and WriteChannelWide a ushort offset. With a byte the
    /// largest offset is 255; the wide form reaches 65535.
    /// </summary>
    TypedResponseHandler WriteChannel(DevicePath path, byte channel, byte offset, byte[] data);

    TypedResponseHandler WriteChannelWide(DevicePath path, byte channel, ushort offset, byte[] data);

    /// <summary>
    /// timeoutMilliseconds defaults to 5000, which is 25 times the 200 ms default of Scan and
    /// Discover.
    /// </summary>
    OpcodeResponseHandler WaitForEvent(DevicePath path, TransmitPowerCommand command, int timeoutMilliseconds = 5000);

    GenericHandler SetPeripheralState(DeviceAddress device, ProtocolEnums.OblaniaPeripheralState state);

    GenericHandler SetPeripheralMode(DevicePath path, byte mode);

    GenericHandler GetPeripheralMode(DevicePath path, byte mode);

    /// <summary>
    /// WritePeripheral passes the data array, so its length comes from the array. ReadPeripheral
    /// passes an explicit ushort length instead.
    /// </summary>
    TypedResponseHandler WritePeripheral(DevicePath path, byte peripheral, ushort offset, byte[] data);

    TypedResponseHandler ReadPeripheral(DevicePath path, byte peripheral, ushort offset, ushort length);

    DeviceInfoHandler4 GetStatusByPath(DevicePath path);

    ChannelHandler GetInfoByPath(DevicePath path);

    DeviceInfoHandler4 GetDetailsByPath(DevicePath path);

    /// <summary>
    /// GetSettingsA, GetSettingsB and GetSettingsC all return SignalHandler. Only GetSettingsC
    /// takes an extra int index.
    /// </summary>
    SignalHandler GetSettingsA(DeviceAddress device);

    SignalHandler GetSettingsB(DeviceAddress device);

    SignalHandler GetSettingsC(DeviceAddress device, int index);

    RouteListHandler GetRoutes(DevicePath path);

    FileBlobHandler GetRouteTable(DevicePath path);

    GenericHandler ClearRoutes(DevicePath path);

    GenericHandler RebuildRoutes(DevicePath path);

    GenericHandler ValidateRoutes(DevicePath path);

    /// <summary>
    /// WriteRoutes returns a ByteSequenceCheckHandler, while WriteRouteData, which adds a ushort
    /// offset, returns a plain GenericHandler.
    /// </summary>
    ByteSequenceCheckHandler WriteRoutes(DevicePath path, byte[] data);

    FingerprintHandler ReadRoutes(DevicePath path, ushort offset, byte length);

    GenericHandler WriteRouteData(DevicePath path, ushort offset, byte[] data);

    ReceiptView GetRouteInfo(DevicePath path);

    GenericHandler SetRouteOptions(DevicePath path, RouteSettings settings);

    GenericHandler SetRouteTimeout(DevicePath path, uint timeout);

    CounterHandler3 GetRouteStatus(DevicePath path);

    ConfigHandler3 GetRouteHealth(DevicePath path);

    GenericHandler ResetRoutes(DevicePath path);

    GenericHandler SetRouteKey(DevicePath path, byte[] key);

    /// <summary>
    /// count is passed as a byte separately from the ids array, so nothing in the signature ties it
    /// to ids.Length.
    /// </summary>
    GenericHandler SetRouteIds(DevicePath path, byte count, ushort[] ids);

    PayloadHandler GetRouteCache(DevicePath path);

    AccountHandler GetRouteLog(DevicePath path);

    AddressHandler GetRouteStats(DevicePath path);

    GenericHandler SetRouteFlags(DevicePath path, byte first, byte second);

    StatusHandler3 SetDimmerPhase(ClientDeviceWrapper device, ProtocolEnums.TDimmerPhaseMode phaseMode);

    DetailsHandler2 GetDimmer(DevicePath path);

    GenericHandler SetDimmer(DevicePath path, DetailsData details);

    /// <summary>
    /// Takes a ContentInfo and a ContentFilter. Those are exactly the out value and the return
    /// value of SetLampStateWithOutput and SetLampStateDetailed, so their results type-check as
    /// arguments here.
    /// </summary>
    StatusResultHandler SetAnalogOutput(ClientDeviceWrapper device, ContentInfo info, ContentFilter filter);

    StatusResultHandler SetContent(DevicePath path, ushort address, ChunkLayout layout, byte[] data, ProtocolEnums.ContentType contentType);

    /// <summary>
    /// Returns a ContentFilter and writes a ContentInfo to the out parameter. C# requires the
    /// implementation to assign info before any normal return.
    /// </summary>
    ContentFilter SetLampStateWithOutput(DevicePath path, DeviceEndpoint2 state, uint fadeTime, ushort duration, ProtocolEnums.SetLampStateOptions options, out ContentInfo info);

    /// <summary>
    /// The detailed form takes the four style arguments as required parameters rather than optional
    /// ones, and produces the same ContentFilter and ContentInfo pair as SetLampStateWithOutput.
    /// </summary>
    ContentFilter SetLampStateDetailed(DevicePath path, CacheType cache, RuleSchedule schedule, RouteOptions routeOptions, RuleAction action, uint fadeTime, ushort duration, ProtocolEnums.SetLampStateOptions options, out ContentInfo info);

    /// <summary>
    /// duration defaults to 65535 and options to All, the same defaults SetLampState uses. layout
    /// and payload default to null.
    /// </summary>
    GenericHandler SetLampStateTimed(DevicePath path, ushort address, ChunkLayout layout = null, uint fadeTime = 0u, ushort duration = 65535, CommandPayload payload = null, ProtocolEnums.SetLampStateOptions options = ProtocolEnums.SetLampStateOptions.All);

    StatusResultHandler SetOutput(ClientDeviceWrapper device, ushort address, ChunkLayout layout = null);

    StatusResultHandler GetOutput(DevicePath path);

    StatusResultHandler SetOutputTimed(DevicePath path, ushort address, ChunkLayout layout);

    PayloadHandler3 GetOutputStatus(DevicePath path);

    ContentDataHandler SetOutputMode(ClientDeviceWrapper device, ContentInfo info);

    OutputModeHandler GetOutputMode(ClientDeviceWrapper device);

    /// <summary>
    /// Respond, RespondWith and RespondWithError each take a GenericHandler and return one, so a
    /// caller can hand in an existing handler and receive a handler back.
    /// </summary>
    GenericHandler Respond(DevicePath path, CommandPacket packet, GenericHandler handler);

    GenericHandler RespondWith(DevicePath path, PublishCommand command, GenericHandler handler);

    GenericHandler RespondWithError(DevicePath path, RouteAddress address, GenericHandler handler);

    /// <summary>
    /// Returns nothing. It receives the message, a ulong id and a handler, the same id width as
    /// TryGetId and Serial.
    /// </summary>
    void OnResponse(CommandMessage message, ulong id, GenericHandler handler);

    /// <summary>
    /// devices defaults to null. AddDevices below has no default, so a caller must pass a list to
    /// it.
    /// </summary>
    StatusHandler3 SetDevices(DevicePath path, List<DeviceAddress> devices = null);

    /// <summary>
    /// The Task-returning form of SetDevices, with the same null default for devices.
    /// </summary>
    Task<StatusHandler3> SetDevicesAsync(DevicePath path, List<DeviceAddress> devices = null);

    StatusHandler3 AddDevices(DevicePath path, List<DeviceAddress> devices);

    StatusHandler3 RemoveDevices(DevicePath path);

    StatusHandler3 ClearDevices(DevicePath path);

    DeviceFamilyInfoHandler GetDeviceFamily(DevicePath path);

    DeviceFamilyHandler SetDeviceFamily(DevicePath path, ProtocolEnums.DeviceFamilyType familyType);

    StatusHandler3 SetDeviceIds(DevicePath path, List<ushort> ids);

    StatusHandler3 GetDeviceIds(DevicePath path);

    /// <summary>
    /// Every Link member takes a source path, a CommandHeader and a target path. The variants
    /// differ only in what they attach, such as a delay, lamp state, output, speed, keypad command,
    /// data or emergency state.
    /// </summary>
    StatusHandler3 Link(DevicePath source, CommandHeader header, DevicePath target, CacheType cache = null, RuleSchedule schedule = null, RouteOptions routeOptions = null, RuleAction action = null);

    StatusHandler3 LinkWithDelay(DevicePath source, CommandHeader header, DevicePath target, uint delay, CacheType cache = null, RuleSchedule schedule = null, RouteOptions routeOptions = null, RuleAction action = null);

    /// <summary>
    /// Its defaults match SetLampState: options All, fadeTime 0 and duration 65535. payload and
    /// endState default to null, and transition to false.
    /// </summary>
    StatusHandler3 LinkLampState(DevicePath source, CommandHeader header, DevicePath target, DeviceEndpoint2 state, ProtocolEnums.SetLampStateOptions options = ProtocolEnums.SetLampStateOptions.All, uint fadeTime = 0u, CommandPayload payload = null, DeviceEndpoint2 endState = null, bool transition = false, ushort duration = 65535);

    StatusHandler3 LinkOutput(DevicePath source, CommandHeader header, DevicePath target, ushort address, ChunkLayout layout = null, ushort duration = 65535, CommandPayload payload = null, ProtocolEnums.SetLampStateOptions options = ProtocolEnums.SetLampStateOptions.All);

    StatusHandler3 LinkSpeed(DevicePath source, CommandHeader header, DevicePath target, RouteOptions routeOptions, uint fadeTime = 0u);

    StatusHandler3 LinkKeypadCommand(DevicePath source, CommandHeader header, DevicePath target, ProtocolEnums.TKeypadCommand command, int argument);

    StatusHandler3 LinkData(DevicePath source, CommandHeader header, DevicePath target, byte[] first, byte[] second, CommandPayload payload);

    StatusHandler3 LinkEmergencyState(DevicePath source, CommandHeader header, DevicePath target, ProtocolEnums.TEmergencyState state, uint delay = 0u);

    GenericHandler SetEmergencyState(DevicePath path, ProtocolEnums.TEmergencyState state);

    ListResponseHandler GetEmergencyState(DevicePath path);

    /// <summary>
    /// UnlinkAll takes a list of CommandHeader values. Unlink takes only the path.
    /// </summary>
    StatusHandler3 UnlinkAll(DevicePath path, List<CommandHeader> headers);

    StatusHandler3 Unlink(DevicePath path);

    /// <summary>
    /// minimum defaults to 30.25 and maximum to 97.75, so a call that passes only path, payload and
    /// value uses a span of 67.5 between them.
    /// </summary>
    StatusHandler3 SetTemperature(DevicePath path, PayloadData payload, double value, double minimum = 30.25, double maximum = 97.75);

    StatusHandler3 SetRange(DevicePath path, RangePoint start, RangePoint end, double value);

    /// <summary>
    /// SetRangeSteps takes an int step count and an int interval between the same two RangePoint
    /// values that SetRange takes.
    /// </summary>
    StatusHandler3 SetRangeSteps(DevicePath path, RangePoint start, RangePoint end, int steps, int interval);

    StatusHandler3 GetRange2(DevicePath path);

    /// <summary>
    /// The schedule setters all return Task&lt;StatusHandler3&gt; and take an index, a RuleHeader,
    /// start and end DateValue values and a target path. The variants add a delay, an output
    /// address or a lamp state.
    /// </summary>
    Task<StatusHandler3> SetScheduleAsync(DevicePath path, ushort index, RuleHeader header, DateValue start, DateValue end, DevicePath target, CacheType cache = null, RuleSchedule schedule = null, RouteOptions routeOptions = null, RuleAction action = null);

    Task<StatusHandler3> SetScheduleWithDelayAsync(DevicePath path, ushort index, RuleHeader header, DateValue start, DateValue end, DevicePath target, uint delay, CacheType cache = null, RuleSchedule schedule = null, RouteOptions routeOptions = null, RuleAction action = null);

    Task<StatusHandler3> SetOutputScheduleAsync(DevicePath path, ushort index, RuleHeader header, DateValue start, DateValue end, DevicePath target, ushort address, ChunkLayout layout = null, ushort duration = 65535, CommandPayload payload = null);

    Task<StatusHandler3> SetLampScheduleAsync(DevicePath path, ushort index, RuleHeader header, DateValue start, DateValue end, DevicePath target, DeviceEndpoint2 state, ProtocolEnums.SetLampStateOptions options = ProtocolEnums.SetLampStateOptions.All, uint fadeTime = 0u, CommandPayload payload = null, DeviceEndpoint2 endState = null);

    StatusHandler3 SetIndex(DevicePath path, ushort index);

    StatusHandler3 GetIndex(DevicePath path);

    StatusHandler3 SetChannelMode(DevicePath path, byte channel, ChannelMode mode);

    StatusHandler3 SetChannelLevel(DevicePath path, byte level);

    StatusHandler3 GetChannelLevel(DevicePath path);

    StatusHandler3 SetChannelOptions(DevicePath path, bool enabled, ushort value, ChannelOptions options);

    StatusHandler3 GetChannelOptions(DevicePath path);

    ChannelInfoHandler GetChannelInfo(DevicePath path, ushort channel);

    StatusHandler3 ResetChannel(DevicePath path);

    StatusHandler3 WriteChannelData(DevicePath path, byte[] first, byte[] second, CommandPayload payload);

    StatusHandler3 WriteChannelBytes(DevicePath path, byte[] data);

    StatusHandler3 ReadChannel(DevicePath path);

    ReportHandler GetChannelData(DevicePath path);

    InfoHandler3 GetChannelStatus2(DevicePath path);

    PayloadHandler5 GetInputs(DevicePath path);

    PayloadHandler5 GetOutputs(DevicePath path);

    ConfigHandler4 GetInputState(DevicePath path, ushort input);

    DataHandler4 GetInputMode(DevicePath path, byte input);

    /// <summary>
    /// persist defaults to false, so the value is only persisted when a caller passes true.
    /// </summary>
    StatusHandler3 SetInputEnabled(DevicePath path, bool enabled, bool persist = false);

    ProfileHandler3 GetInputConfig(DevicePath path);

    StatusHandler3 SetInputConfig(DevicePath path, byte config);

    StatusHandler3 ClearInput(DevicePath path);

    /// <summary>
    /// SetInputIds, AddInputIds and RemoveInputId manage ushort ids per input. Only SetInputIds has
    /// an async twin.
    /// </summary>
    StatusHandler3 SetInputIds(DevicePath path, ushort input, List<ushort> ids);

    Task<StatusHandler3> SetInputIdsAsync(DevicePath path, ushort input, List<ushort> ids);

    StatusHandler3 AddInputIds(DevicePath path, ushort input, List<ushort> ids);

    StatusHandler3 RemoveInputId(DevicePath path, ushort input);

    /// <summary>
    /// SetInputLinks and AddInputLinks each have a Task-returning twin. RemoveInputLinks and
    /// ClearInputLinks do not.
    /// </summary>
    StatusHandler3 SetInputLinks(DevicePath path, ushort input, List<CommandHeader> headers);

    Task<StatusHandler3> SetInputLinksAsync(DevicePath path, ushort input, List<CommandHeader> headers);

    StatusHandler3 AddInputLinks(DevicePath path, ushort input, List<CommandHeader> headers);

    Task<StatusHandler3> AddInputLinksAsync(DevicePath path, ushort input, List<CommandHeader> headers);

    StatusHandler3 RemoveInputLinks(DevicePath path, ushort input, List<CommandHeader> headers);

    StatusHandler3 ClearInputLinks(DevicePath path, ushort input);

    ChunkHandler GetInputInfo(DeviceAddress device, ushort input);

    /// <summary>
    /// options defaults to default(ProtocolEnums.DmxOptions), the enum's zero value, which is the
    /// value a call omitting options passes.
    /// </summary>
    StatusHandler3 SetDmxFixture(DevicePath path, Oblania.Controller.Helpers.DmxFixtureTypes fixtureType, ushort address, DevicePath target, ProtocolEnums.DmxOptions options = default(ProtocolEnums.DmxOptions));

    StatusHandler3 Pair(DevicePath first, DevicePath second);

    StatusHandler3 Unpair(DevicePath first, DevicePath second);

    StatusHandler3 Activate(DevicePath path);

    StatusHandler3 Deactivate(DevicePath path);

    StatusHandler3 Wake(DeviceAddress device);

    StatusHandler3 SetActive(DevicePath path, bool active, ushort value);

    StatusHandler3 Assign(DeviceAddress device, DevicePath path);

    StatusHandler3 Reassign(DeviceAddress device, DevicePath path);

    StatusHandler3 SetKeys(DeviceAddress device, List<ushort> keys, List<byte> values);

    /// <summary>
    /// Uses the same DmxFixtureTypes enum as SetDmxFixture, but takes ChannelValues instead of an
    /// address and target.
    /// </summary>
    GenericHandler ConfigureDmx(DevicePath path, Oblania.Controller.Helpers.DmxFixtureTypes fixtureType, ChannelValues values);

    GreenPhyDeviceListHandler GetInterface(DeviceAddress device, ProtocolEnums.InterfaceType interfaceType);

    GreenPhyDeviceListHandler GetInterfaces(DeviceAddress device);

    EntryListHandler GetNodeInfo(ClientDeviceWrapper device);

    DescriptorHandler3 SetKeypadButton(DeviceAddress device, ProtocolEnums.TKeypadButtonType buttonType, byte button, ushort value, int count, List<ushort> first, List<ushort> second);

    DescriptorHandler3 SetKeypadButtonLamp(DeviceAddress device, ProtocolEnums.TKeypadButtonType buttonType, byte button, ushort value, int count, List<ushort> ids, ProtocolEnums.SetLampStateOptions options);

    DescriptorHandler3 SetKeypadLabel(DeviceAddress device, string label, byte button, ushort value, byte first, byte second, byte third, byte fourth);

    DescriptorHandler3 SetFaceplate(DeviceAddress device, string name, byte count, List<ushort> ids, ProtocolEnums.TFaceplateOptions options);

    FaceplateButtonHandler GetFaceplate(DeviceAddress device, uint index);

    KeypadHandler GetKeypad(DeviceAddress device);

    GenericHandler SetKeypadMode(DeviceAddress device, ushort value, byte mode);

    DeviceKindHandler GetKeypadState(DeviceAddress device);

    DescriptorHandler3 SetKeypadNames(DeviceAddress device, uint index, string name, List<string> names);

    StatusHandler3 SetNodeState(ClientDeviceWrapper device, ProtocolEnums.OblaniaPeripheralState state);

    DataResponseHandler2 GetNodeStatus(ClientDeviceWrapper device);

    GenericHandler SetNodeCalStage(ClientDeviceWrapper device, ProtocolEnums.CalStage stage);

    RegionResponseHandler GetNodeCal(ClientDeviceWrapper device);

    StatusHandler3 SetNodeEntries(DeviceAddress device, List<NodeTableEntry> entries);

    StatusHandler3 ClearNode(DeviceAddress device);

    StatusHandler3 SetAnalogChannel(DeviceAddress device, byte bank, byte channel, ProtocolEnums.TAIOChannelDirection direction, ProtocolEnums.TAIOChannelInterface channelInterface);

    /// <summary>
    /// delayMilliseconds has no default, so every call must state the delay. The enabled variant
    /// below also requires autoStart.
    /// </summary>
    StatusHandler3 SetAnalogProfile(DevicePath path, Oblania.Controller.Controller.AnalogProfile profile, int delayMilliseconds);

    StatusHandler3 SetAnalogProfileEnabled(DevicePath path, Oblania.Controller.Controller.AnalogProfile profile, bool autoStart, int delayMilliseconds);

    StatusHandler3 GetAnalogProfile(DevicePath path);

    ObjectResponseHandler GetAnalogChannel(ClientDeviceWrapper device);

    /// <summary>
    /// The SetText family returns DeviceOperation, except SetTextWait and SetTextVersionLegacy,
    /// which return TextWriteHandler.
    /// </summary>
    DeviceOperation SetTextWithDuration(DeviceAddress device, string text, ConfigData2 config, byte index, int duration);

    DeviceOperation SetText(DeviceAddress device, string text, ConfigData2 config, byte index);

    DeviceOperation SetTextSimple(DeviceAddress device, string text, byte index);

    /// <summary>
    /// Takes an IMessageSender instead of a device address or index. It is the only SetText variant
    /// without one of those.
    /// </summary>
    DeviceOperation SetTextByEntity(IMessageSender sender, string text);

    /// <summary>
    /// countdown defaults to null and wait to false. A System.Threading.CountdownEvent lets several
    /// threads block until its count reaches zero; this signature does not say when the
    /// implementation signals it.
    /// </summary>
    TextWriteHandler SetTextWait(DeviceAddress device, string text, ConfigData2 config, byte index, CountdownEvent countdown = null, bool wait = false);

    DeviceOperation SetTextSimpleWait(DeviceAddress device, string text, byte index, CountdownEvent countdown = null, bool wait = false);

    DeviceOperation SetTextVersion(DeviceAddress device, string text, ChannelUpdate update);

    /// <summary>
    /// Obsolete without the error flag. It takes a ConfigData2 that the non-obsolete SetTextVersion
    /// overload does not.
    /// </summary>
    [Obsolete("Use the overload without OblaniaVersion instead!")]
    TextWriteHandler SetTextVersionLegacy(DeviceAddress device, string text, ConfigData2 config, ChannelUpdate update);

    /// <summary>
    /// Takes a List of strings and returns one DeviceOperation for the whole list.
    /// </summary>
    DeviceOperation SetTextList(DeviceAddress device, List<string> texts);

    TextWriteHandler SetBinary(DeviceAddress device, byte[] data);

    StatusHandler3 GetBinary(DeviceAddress device);

    StatusHandler3 ClearBinary(DeviceAddress device);

    ValueHandler2 GetBinaryInfo(DevicePath path);

    /// <summary>
    /// The opcode enum chooses among operations on the stored image, so this single method covers
    /// every value of that enum.
    /// </summary>
    StatusHandler3 UpdateLinears(DeviceAddress device, ProtocolEnums.TUpdateLinearsWithStoredImageOpcode opcode);

    DetailsResponseHandler GetImage(DevicePath path);

    ValueResponseHandler2 GetImageInfo(DevicePath path);

    GenericHandler Restart(DeviceAddress device);

    GenericHandler RestartController(DevicePath path);

    StatusHandler3 SetFlagValue(DevicePath path, FixtureState state, ushort value);

    StatusHandler3 SetEnabledFlag(DevicePath path, bool enabled);

    StatusHandler3 SetLimit(DevicePath path, ushort limit);

    StatusHandler3 ResetLimit(DevicePath path);

    /// <summary>
    /// Shutdown and Flush return nothing. FlushAsync returns a plain Task that carries no result
    /// value.
    /// </summary>
    void Shutdown();

    void Flush();

    Task FlushAsync();

    /// <summary>
    /// Takes only a double and no target, returning a FixedPointValue.
    /// </summary>
    FixedPointValue ConvertValue(double value);

    GenericHandler SetSpeed(DevicePath path, ushort speed);

    StatusSummaryHandler GetSpeed(ClientDeviceWrapper device);

    TimestampStatusHandler CreateName(ClientDeviceWrapper device, string name, string suffix = "");

    NameHandler GetName(ClientDeviceWrapper device);

    StatusHandler3 SetEmergencyConfig(DevicePath path, ProtocolEnums.TEmergencyCfg config);

    StatusHandler3 SetEmergencyEnabled(DevicePath path, bool enabled);

    ResultHandler GetEmergencyConfig(ClientDeviceWrapper device, ushort index);

    /// <summary>
    /// SetIdsAsync and SetIds take a List of Guid. ClearIds takes only the device.
    /// </summary>
    Task<StatusHandler3> SetIdsAsync(ClientDeviceWrapper device, List<Guid> ids);

    StatusHandler3 SetIds(ClientDeviceWrapper device, List<Guid> ids);

    StatusHandler3 ClearIds(ClientDeviceWrapper device);

    NeighborTableEntryResponseHandler GetIdInfo(DeviceAddress device, byte index);

    StatusHandler3 SetRawData(DevicePath path, bool enabled, byte[] data);

    DescriptorHandler2 GetRawData(DevicePath path);

    RawInfoHandler GetRawInfo(ClientDeviceWrapper device);

    GenericHandler SetConfigWithFlag(ClientDeviceWrapper device, AttributeTable table, bool flag);

    FrameHandler3 GetConfigNode(ClientDeviceWrapper device);

    /// <summary>
    /// One method covers every ERamAction value. It takes a uint address, a ushort length and a
    /// data array together.
    /// </summary>
    ExtendedResponseHandler AccessRam(DevicePath path, uint address, ushort length, byte[] data, ProtocolEnums.ERamAction action);

    GenericHandler SetRamOption(DeviceAddress device, ConfigurationData data);

    StatusHandler3 WriteDiagnostic(ClientDeviceWrapper device, byte opcode, byte[] data);

    /// <summary>
    /// data defaults to null. The typed form takes a TGenericDiagnosticOpcode enum, while
    /// ReadDiagnosticRaw takes a plain byte opcode and returns the same handler type.
    /// </summary>
    DiagnosticResponseHandler ReadDiagnostic(ClientDeviceWrapper device, ProtocolEnums.TGenericDiagnosticOpcode opcode, byte[] data = null);

    DiagnosticResponseHandler ReadDiagnosticRaw(ClientDeviceWrapper device, byte opcode, byte[] data = null);

    LogicResponseAggregator GetLogic(ClientDeviceWrapper device, CommandHeader header);

    /// <summary>
    /// SetLogic and SetLogicAsync take a header, an action and a List of NodeEntry.
    /// </summary>
    StatusHandler3 SetLogic(ClientDeviceWrapper device, CommandHeader header, ProtocolEnums.TLogicAction action, List<NodeEntry> entries);

    Task<StatusHandler3> SetLogicAsync(ClientDeviceWrapper device, CommandHeader header, ProtocolEnums.TLogicAction action, List<NodeEntry> entries);

    /// <summary>
    /// Each tuple holds the same three values SetLogic takes, and the result is a sequence of
    /// StatusHandler3 rather than a single handler.
    /// </summary>
    IEnumerable<StatusHandler3> SetLogicBatch(ClientDeviceWrapper device, IEnumerable<Tuple<CommandHeader, ProtocolEnums.TLogicAction, List<NodeEntry>>> items);

    /// <summary>
    /// index defaults to 0, as does the index of SetLogicTimeout.
    /// </summary>
    ModeResponseHandler GetLogicInfo(ClientDeviceWrapper device, byte index = 0);

    StatusResponseHandler GetLogicStatus(ClientDeviceWrapper device);

    GenericHandler SetLogicTimeout(ClientDeviceWrapper device, uint timeout, ushort index = 0);

    GenericHandler SetLogicLamp(ClientDeviceWrapper device, LampLevel level, RouteOptions routeOptions, ushort first, ushort second);

    /// <summary>
    /// phaseMode, minimum and maximum are nullable and default to null, so a caller can leave each
    /// unset. value defaults to 65534, one below ushort.MaxValue.
    /// </summary>
    GenericHandler SetTriacMode(ClientDeviceWrapper device, ProtocolEnums.TTriacPhaseMode? phaseMode = null, ushort value = 65534, LampLevel level = null, RouteOptions routeOptions = null, ushort? minimum = null, ushort? maximum = null);

    /// <summary>
    /// Returns nothing. The GenericHandlerWithResponse argument is the only channel the signature
    /// offers for a result.
    /// </summary>
    void ReadDistributedConfig(ClientDeviceWrapper device, ProtocolEnums.TDistributedControllerConfigHeader header, GenericHandlerWithResponse handler);

    EndpointHandler GetDistributedConfig(ClientDeviceWrapper device);

    NestedValueResponseHandler GetDistributedStatus(ClientDeviceWrapper device);

    DescriptorHandler3 SetDistributedEntry(DeviceAddress device, ButtonSubconfig subconfig);

    DescriptorHandler3 SetDistributedBlock(DeviceAddress device, ButtonNameTable table);

    FaceplateConfigHandler SetFaceplateChunk(DeviceAddress device, ProtocolEnums.TFaceplateStorageHeaderChunk chunk);

    /// <summary>
    /// interfaceType defaults to ProtocolEnums.InterfaceType.Default, so a caller omitting it
    /// passes that named member.
    /// </summary>
    ManifestHandler SetInterfaceEntry(DeviceAddress device, InterfaceEntry entry, ProtocolEnums.InterfaceType interfaceType = ProtocolEnums.InterfaceType.Default);

    StatusHandler3 SetDmxTermination(DeviceAddress device, ProtocolEnums.TDMXTerminationOptions options);

    DmxTerminationHandler GetDmxTermination(DeviceAddress device);

    /// <summary>
    /// ip, netmask and gateway are each a uint, wide enough for a 32-bit IPv4 address. The
    /// signature does not fix their byte order.
    /// </summary>
    StatusHandler3 SetNetworkInterface(DevicePath path, ProtocolEnums.TNetworkInterfaceType interfaceType, bool enabled, uint ip, uint netmask, uint gateway);

    TokenHandler GetNetworkInterface(DevicePath path, ProtocolEnums.TNetworkInterfaceType interfaceType);

    /// <summary>
    /// Takes ip and netmask but no gateway, unlike SetNetworkInterface, and it has no enabled flag.
    /// </summary>
    StatusHandler3 SetNetworkAddress(DevicePath path, ProtocolEnums.TNetworkInterfaceType interfaceType, uint ip, uint netmask);

    NetworkAddressHandler GetNetworkAddress(DevicePath path, ProtocolEnums.TNetworkInterfaceType interfaceType);

    StatusHandler3 SetHostName(DevicePath path, string hostName);

    StatusHandler3 SetWifiCredentials(DevicePath path, string passphrase, ProtocolEnums.TWiFiSecurityType securityType, ProtocolEnums.TWiFiWPAEncryptionType encryptionType);

    /// <summary>
    /// channel here is a ushort, and first and second are uint values alongside the ssid string.
    /// </summary>
    StatusHandler3 SetWifiNetwork(DevicePath path, bool enabled, string ssid, ushort channel, uint first, uint second);

    TextPayloadHandler GetWifiStatus(DevicePath path);

    StatusHandler3 SetNodeEnabled(ClientDeviceWrapper device, bool enabled);

    StatusHandler3 ResetNetwork(DevicePath path);

    FirmwareStatusHandler GetNodeNetwork(ClientDeviceWrapper device);

    SnapshotHandler2 GetDeviceNetwork(DeviceAddress device);

    /// <summary>
    /// Takes user, password and realm as strings together with a uint timeout. ClearCredentials
    /// takes only the path.
    /// </summary>
    StatusHandler3 SetCredentials(DevicePath path, string user, string password, string realm, uint timeout);

    StatusHandler3 ClearCredentials(DevicePath path);

    ReadingHandler GetCredentials(DeviceAddress device);

    StatusHandler3 ReloadCredentials(DevicePath path);

    GenericHandler SetCredentialLevel(DeviceAddress device, byte level);

    SampleHandler GetCredentialInfo(DeviceAddress device);

    StatusHandler3 SetCredentialTimeout(DevicePath path, uint timeout);

    CredentialTimeoutHandler GetCredentialTimeout(DevicePath path);

    StatusHandler3 SetShowFilter(DevicePath path, ProtocolEnums.TShowFilterMode mode);

    FilterModeHandler GetShowFilter(DevicePath path);

    StatusHandler3 SetShow(DevicePath path, PreferencesData data);

    PreferencesHandler GetShow(DevicePath path);

    GenericHandler SetDeviceFlag(DeviceAddress device, bool value);

    GenericHandler SetDeviceFlag2(DeviceAddress device, bool value);

    GenericHandler SetDeviceValue(DeviceAddress device, uint value);

    DeviceInfoHandler GetDeviceInfo(DeviceAddress device);

    GenericHandler SetDeviceEnabled(DeviceAddress device, bool enabled);

    GenericHandler SetControllerValue(DevicePath path, ushort value);

    ValueResponseHandler GetControllerInfo(DevicePath path);

    GenericHandler SetControllerState(DevicePath path, ConfigValue2 value);

    /// <summary>
    /// Returns StatusHandler3 rather than a Task, so it cannot be awaited. SetControllerState
    /// returns a GenericHandler for the same arguments.
    /// </summary>
    StatusHandler3 SetControllerStateAsync(DevicePath path, ConfigValue2 value);

    GenericHandler SetDeviceState(DeviceAddress device, InfoData2 info);

    DeviceStateHandler GetDeviceState(DeviceAddress device);

    GenericHandler SetDeviceMode(DeviceAddress device, bool mode);

    StateHandler GetDeviceMode(DeviceAddress device);

    GenericHandler SetDeviceOption(DeviceAddress device, DetailData detail);

    DetailedResponseHandler GetDeviceOption(DeviceAddress device);

    GenericHandler SetControllerLimits(DevicePath path, CommandArgument first, CommandArgument second, CommandArgument third, CommandArgument fourth);

    SettingsResponseHandler2 GetControllerLimits(DevicePath path);

    StatusHandler3 SetNodeRange(ClientDeviceWrapper device, uint start, uint end);

    NodeRangeHandler GetNodeRange(DeviceAddress device);

    GenericHandler SetDeviceLimit(DeviceAddress device, LimitData limit);

    GenericHandler SetDeviceLimit2(DeviceAddress device, LimitData limit);

    GenericHandler SetDeviceLock(DeviceAddress device, bool locked);

    LockStateHandler GetDeviceLock(DeviceAddress device);

    /// <summary>
    /// SetDeviceRegister sends a ushort value, while SetDeviceBlock sends a byte array. Both return
    /// TypedResponseHandler.
    /// </summary>
    TypedResponseHandler SetDeviceRegister(DevicePath path, byte first, byte second, ushort value);

    TypedResponseHandler SetDeviceBlock(DevicePath path, byte first, byte second, byte[] data);

    GenericHandler SetDeviceTest(DeviceAddress device, bool enabled);

    FlagHandler GetDeviceTest(DeviceAddress device);

    GenericHandler SetDeviceTimeout(DeviceAddress device, uint timeout);

    CounterHandler2 GetDeviceTimeout(DeviceAddress device);

    TimerHandler GetDeviceVersion(DeviceAddress device);

    GenericHandler SetDeviceVersion(DeviceAddress device, uint version);

    SerialHandler GetDeviceSerial(DeviceAddress device);

    GenericHandler SetDeviceSerial(DeviceAddress device, uint serial);

    UIntResponseHandler GetDeviceName(DeviceAddress device);

    GenericHandler SetDeviceMapping(DeviceAddress device, AttributeValue value);

    BlockHandler GetDeviceMapping(DeviceAddress device);

    ScheduleHandler GetDeviceSchedule(DeviceAddress device);

    RecordResponseHandler GetDeviceLimits(DeviceAddress device);

    GenericHandler SetDeviceRange(DeviceAddress device, ushort value);

    IndexedResponseHandler GetDeviceRange(DeviceAddress device);

    GenericHandler SetDeviceRange2(DeviceAddress device, ushort value);

    RangeValueHandler GetDeviceRange2(DeviceAddress device);

    GenericHandler SetDeviceLink(DeviceAddress device, EndpointMode mode);

    GroupHandler GetDeviceLink(DeviceAddress device);

    NetworkInfoHandler GetDeviceLinks(DeviceAddress device);

    ProfileHandler2 GetDeviceNodes(DeviceAddress device);

    GenericHandler RefreshController(DevicePath path);

    /// <summary>
    /// start and end are uint values that bound the request, and the result comes back as a
    /// FileBlobHandler.
    /// </summary>
    FileBlobHandler GetControllerRange(DevicePath path, uint start, uint end);

    StatusHandler3 SetNodeFlag(ClientDeviceWrapper device, bool flag);

    NodeFlagHandler GetNodeFlag(ClientDeviceWrapper device);

    /// <summary>
    /// Takes a ushort key and two bytes. Its result is a plain GenericHandler.
    /// </summary>
    GenericHandler SetNodeValue(ClientDeviceWrapper device, ushort key, byte first, byte second);

    GenericHandler SetNodeType(ClientDeviceWrapper device, ProtocolEnums.DeviceType deviceType);

    GenericHandler SetControllerMode(DevicePath path, byte mode);

    ControllerModeHandler GetControllerMode(DevicePath path);
}
