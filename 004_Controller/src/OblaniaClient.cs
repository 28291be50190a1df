/*
 * Builds request commands for devices, sends them, and returns one response handler per request
 * for the caller to await. Nearly every method runs the same steps in order: create the handler,
 * build the command (usually through CommandFactory), optionally give the handler a custom
 * timeout, send, then return the handler. How the command is sent depends on how the target is
 * named. A DeviceAddress goes to OnResponse with its PeripheralUid, and unaddressed requests pass
 * 0 there instead. A ClientDeviceWrapper or DevicePath goes to SendPacket, usually with the shared
 * Session given to the factory. Other paths are SendCommand with no address, SendRoutes for a
 * batch, WaitForEvent, and one SetFlag overload that sends from a background task. ParseAddress is
 * separate: it reads NetworkParameters from an XML file and sends nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Oblania.Controller.Response;
using Oblania.Generated;

public partial class OblaniaClient : IDeviceController, IDisposable
{
    /// <summary>
    /// Reads the basic info of the device at the given address.
    /// </summary>
    /// <param name="h">The destination <see cref="DeviceAddress"/></param>
    /// <returns>The <see cref="BasicInfoHandler"/> "future" which can be awaited</returns>
    public BasicInfoHandler ReadBasicInfo(DeviceAddress h)
    {
        // Create our new future
        BasicInfoHandler f = new BasicInfoHandler();

        // Create our command.  We don't need to specify any arguments.
        var cmd = CommandFactory.CreateReadBasicInfo();

        // Send it.
        OnResponse(cmd, h.PeripheralUid, f);

        // Return the "future".
        return f;
    }

    /// <summary>
    /// Reads the extended info of the device at the given address.
    /// </summary>
    /// <param name="h">The destination <see cref="DeviceAddress"/></param>
    /// <returns>The <see cref="EuiAddressHandler"/> "future" which can be awaited</returns>
    public EuiAddressHandler ReadExtendedInfo(DeviceAddress h)
    {
        // Create our new future
        EuiAddressHandler f = new EuiAddressHandler();

        // Create our command.  We don't need to specify any arguments.
        var cmd = CommandFactory.CreateReadExtendedInfo();

        // Send it.
        OnResponse(cmd, h.PeripheralUid, f);

        // Return the "future".
        return f;
    }

    /// <summary>
    /// Loads Zigbee network parameters from an XML file.
    /// </summary>
    /// <param name="fmt">The Network XML filename to attempt to open</param>
    /// <returns><see cref="NetworkParameters"/> if successful, null if the file could not be read</returns>
    public NetworkParameters ParseAddress(string fmt)
    {
        // The serializer is built for NetworkParameters, so the file's root element must match
        // that type. If it does not, Deserialize throws, and the catch below turns that into a
        // null result.
        var xs = new System.Xml.Serialization.XmlSerializer(typeof(NetworkParameters));
        // DTD processing is prohibited and no resolver is set. A file that contains a DOCTYPE
        // makes the reader throw during deserialization, and no external resource is fetched. That
        // exception also reaches the catch and yields null.
        var settings = new System.Xml.XmlReaderSettings { DtdProcessing = System.Xml.DtdProcessing.Prohibit, XmlResolver = null };

        // The file is opened outside the try. An exception from the StreamReader constructor, such
        // as for a path that does not exist, goes to the caller instead of producing null. Both
        // readers are disposed when the using blocks exit, including after the catch returns.
        using (var reader = new System.IO.StreamReader(fmt))
        using (var xmlReader = System.Xml.XmlReader.Create(reader, settings))
        {
            try
            {
                // The cast cannot fail on a successful Deserialize, because the serializer was
                // created for exactly this type.
                return (NetworkParameters)xs.Deserialize(xmlReader);
            }
            catch (Exception e)
            {
                // Only the exception message is logged. The caller just receives null and has to
                // check for it before using the result.
                Diagnostics2.Logger.LogError("Failed to load ZigbeeNetworkParameters: " + e.Message);
                return null;
            }
        }
    }

    /// <summary>
    /// Wraps the given ConfigurationData in a set-RAM-option command. The command and handler go to
    /// OnResponse keyed by h.PeripheralUid, the same dispatch the other DeviceAddress methods here
    /// use.
    /// </summary>
    public GenericHandler SetRamOption(DeviceAddress h, ConfigurationData data)
    {
        GenericHandler f = new GenericHandler();
        var cmd = CommandFactory.CreateSetRamOption(data);
        OnResponse(cmd, h.PeripheralUid, f);
        return f;
    }

    /// <summary>
    /// Asks the device for the devices on the provided interface type.
    /// </summary>
    /// <param name="h">The destination header</param>
    /// <param name="ifType">The interface type to be queried - <see cref="ProtocolEnums.InterfaceType"/></param>
    /// <returns>A <see cref="GreenPhyDeviceListHandler"/> future which can be awaited</returns>
    public GreenPhyDeviceListHandler GetInterface(DeviceAddress h, ProtocolEnums.InterfaceType ifType)
    {
        GreenPhyDeviceListHandler f = new GreenPhyDeviceListHandler();

        // Create our command.  We specify the InterfaceType we are going to query.
        var cmd = CommandFactory.CreateGetInterface(ifType);

        // Send it.
        OnResponse(cmd, h.PeripheralUid, f);

        // Return "future".
        return f;
    }

    /// <summary>
    /// Passes through <see cref="GetInterface"/> for all interface types.
    /// </summary>
    /// <param name="h">The destination header</param>
    /// <returns>A <see cref="GreenPhyDeviceListHandler"/> future which can be awaited</returns>
    public GreenPhyDeviceListHandler GetInterfaces(DeviceAddress h)
    {
        // Delegates with InterfaceType.AllDevices, so this shares GetInterface's command builder,
        // dispatch and handler type, and the whole answer comes back in that single handler.
        return GetInterface(h, ProtocolEnums.InterfaceType.AllDevices);
    }

    /// <summary>
    /// Methods that take a ClientDeviceWrapper follow a second pattern. The factory also receives
    /// the device and the current Session, and the packet goes out through SendPacket, addressed by
    /// the wrapper rather than by a peripheral uid.
    /// </summary>
    public EntryListHandler GetNodeInfo(ClientDeviceWrapper device)
    {
        EntryListHandler f = new EntryListHandler();
        var cmd = CommandFactory.CreateGetNodeInfo(device, Session);
        SendPacket(device, cmd, f);
        return f;
    }

    /// <summary>
    /// Pairs every key with its length and sends the keys to the device.
    /// </summary>
    /// <param name="device">The destination device</param>
    /// <param name="keys">The info the host is interested in.</param>
    /// <param name="lengths">The length of each requested info.</param>
    /// <returns>A <see cref="StatusHandler3"/> "future" which can be awaited</returns>
    public StatusHandler3 SendPairedValues(ClientDeviceWrapper device, List<DeviceInfo> keys, List<byte> lengths)
    {
        StatusHandler3 f = new StatusHandler3();

        // We need to zip our enumerables
        if (cachedZipSelector == null)
        {
            // The selector is stored in a field on first use and reused on later calls. It is the
            // MakeRoutePair method group, whose result exposes the First and Second members read
            // below.
            cachedZipSelector = MakeRoutePair;
        }
        // Zip pairs items by position and stops at the shorter list. With three keys and two
        // lengths, only the first two keys get a new Tlv.Length; the third keeps its previous
        // value, and extra lengths are dropped. A null list makes Zip throw ArgumentNullException.
        // Zip is lazy, so the foreach below is what writes the lengths, and it runs before
        // CreatePairedValues reads keys.
        var zipped = keys.Zip(lengths, cachedZipSelector);

        // And then associate them.
        foreach (var x in zipped)
            x.First.Tlv.Length = x.Second;

        // Generate our command
        var cmd = CommandFactory.CreatePairedValues(device, keys, Session);

        // Send it.
        SendPacket(device, cmd, f);
        return f;
    }

    /// <summary>
    /// This overload takes a wrapper and goes through CreateSetFlag and SendPacket with the
    /// Session. The DeviceAddress overload of SetFlag further down sends from a background task
    /// instead.
    /// </summary>
    public StatusHandler3 SetFlag(ClientDeviceWrapper device, bool enabled)
    {
        StatusHandler3 f = new StatusHandler3();
        var cmd = CommandFactory.CreateSetFlag(device, enabled, Session);
        SendPacket(device, cmd, f);
        return f;
    }

    /// <summary>
    /// The payload array is passed to the factory unchanged. This method does no length or content
    /// checks.
    /// </summary>
    public GenericHandler SendRawPayload(DeviceAddress h, byte[] payload)
    {
        GenericHandler f = new GenericHandler();
        var cmd = CommandFactory.CreateRawPayload(payload);
        OnResponse(cmd, h.PeripheralUid, f);
        return f;
    }

    /// <summary>
    /// Path-addressed methods pass the DevicePath both to the factory, together with the Session,
    /// and to SendPacket, mirroring the wrapper-addressed methods.
    /// </summary>
    public GenericHandler SetNameByPath(DevicePath path, string name)
    {
        GenericHandler f = new GenericHandler();
        var cmd = CommandFactory.CreateSetName(path, name, Session);
        SendPacket(path, cmd, f);
        return f;
    }

    /// <summary>
    /// The reply for this path is read by an AsciiTextResponseHandler rather than the
    /// GenericHandler used by SetNameByPath.
    /// </summary>
    public AsciiTextResponseHandler GetOptionsByPath(DevicePath path)
    {
        AsciiTextResponseHandler f = new AsciiTextResponseHandler();
        var cmd = CommandFactory.CreateGetOptions(path, Session);
        SendPacket(path, cmd, f);
        return f;
    }

    public InfoResponseHandler GetHistory(DeviceAddress h)
    {
        InfoResponseHandler f = new InfoResponseHandler();
        var cmd = CommandFactory.CreateGetHistory();
        OnResponse(cmd, h.PeripheralUid, f);
        return f;
    }

    /// <summary>
    /// The six byte fields and three numeric values reach CreateSetSchedule in the order received.
    /// Their meaning is fixed by that factory method, not here.
    /// </summary>
    public ZigbeeSendSetupHandler SetSchedule(DeviceAddress h, byte field1, byte field2, byte field3, byte field4, byte field5, byte field6, uint value1, uint value2, ushort value3)
    {
        ZigbeeSendSetupHandler f = new ZigbeeSendSetupHandler();
        var cmd = CommandFactory.CreateSetSchedule(field1, field2, field3, field4, field5, field6, value1, value2, value3);
        new OblaniaEUI64();
        // The custom timeout of 15000 is set on this handler instance before it is handed to
        // OnResponse, so the value is already in place when the send begins.
        f.SetCustomTimeout(15000);
        OnResponse(cmd, h.PeripheralUid, f);
        return f;
    }

    /// <summary>
    /// index and count go to the factory unchanged. No range checks are done here, so a count of
    /// zero is sent as given.
    /// </summary>
    public SetupStatusHandler GetSchedule(DeviceAddress h, byte field1, byte field2, ushort index, byte count)
    {
        SetupStatusHandler f = new SetupStatusHandler();
        var cmd = CommandFactory.CreateGetSchedule(field1, field2, index, count);
        new OblaniaEUI64();
        OnResponse(cmd, h.PeripheralUid, f);
        return f;
    }

    /// <summary>
    /// Writes each of the given records as its own block and returns one future per record.
    /// </summary>
    /// <param name="h">The destination <see cref="DeviceAddress"/></param>
    /// <param name="bank">The bank to write to</param>
    /// <param name="slot">The slot to write to</param>
    /// <param name="records">The records to write</param>
    /// <returns>An IEnumerable of <see cref="GenericHandler"/> futures to check for results</returns>
    public IEnumerable<GenericHandler> WriteRecords(DeviceAddress h, byte bank, byte slot, BlockRecord[] records)
    {
        // some commands...
        List<CommandMessage> cmds = new List<CommandMessage>();

        // and some futures...
        List<GenericHandler> fs = new List<GenericHandler>();

        // Each record adds one handler and one command in the same step, so fs[i] matches cmds[i]
        // when both lists reach SendRoutes. The length is cast to ushort: a 70000-byte Data array
        // is sent with length 70000 − 65536 = 4464. A record with null Data throws before anything
        // is sent. An empty records array yields two empty lists.
        foreach (var record in records)
        {
            // new future...
            fs.Add(new GenericHandler());

            // add command...
            cmds.Add(CommandFactory.CreateWriteBlock(bank, slot, record.Address, record.Page, record.Offset, record.Crc, (ushort)record.Data.Length, record.Data));
        }

        // All commands go to SendRoutes in one call with the shared peripheral uid from h, rather
        // than one OnResponse per record.
        SendRoutes(h.PeripheralUid, cmds, fs);
        // The list itself is returned, so the handlers are in record order and each can be awaited
        // on its own.
        return fs;
    }

    /// <summary>
    /// This is the single-block form of the write. Here the caller supplies length separately
    /// instead of having it derived from data, and it is forwarded unchanged.
    /// </summary>
    public GenericHandler WriteBlock(DeviceAddress h, byte bank, byte slot, ushort address, byte page, uint offset, ushort crc, ushort length, byte[] data)
    {
        GenericHandler f = new GenericHandler();
        var cmd = CommandFactory.CreateWriteBlock(bank, slot, address, page, offset, crc, length, data);
        new OblaniaEUI64();
        OnResponse(cmd, h.PeripheralUid, f);
        return f;
    }

    /// <summary>
    /// Reads a block back by bank, slot and address. The reply goes to a ChecksumSetupHandler
    /// rather than the GenericHandler used for writes.
    /// </summary>
    public ChecksumSetupHandler ReadBlock(DeviceAddress h, byte bank, byte slot, ushort address)
    {
        ChecksumSetupHandler f = new ChecksumSetupHandler();
        var cmd = CommandFactory.CreateReadBlock(bank, slot, address);
        new OblaniaEUI64();
        OnResponse(cmd, h.PeripheralUid, f);
        return f;
    }

    /// <summary>
    /// Only bank and register identify the read. The reply handler type is shared with GetSchedule.
    /// </summary>
    public SetupStatusHandler ReadRegister(DeviceAddress h, byte bank, byte register)
    {
        SetupStatusHandler f = new SetupStatusHandler();
        var cmd = CommandFactory.CreateReadRegister(bank, register);
        new OblaniaEUI64();
        OnResponse(cmd, h.PeripheralUid, f);
        return f;
    }

    public GenericHandler SetFlag(DeviceAddress h, byte channel, bool secure)
    {
        // No command is built here. The address, channel, secure flag, this client and a fresh
        // handler are stored together, so SendFrame has everything it needs on another thread.
        AsyncRequestState state = new AsyncRequestState();
        state.Device = h;
        state.Channel = channel;
        state.Secure = secure;
        // Owner gives SendFrame a route back to this client instance.
        state.Owner = this;
        state.Handler = new GenericHandler();
        // The started task is neither stored nor awaited, so the handler is returned before the
        // frame is necessarily sent. Exceptions inside SendFrame do not reach this caller through
        // the task.
        Task.Factory.StartNew(new Action(state.SendFrame));
        return state.Handler;
    }

    /// <summary>
    /// The ChannelUpdate is passed to the factory as is, and the reply is routed by
    /// h.PeripheralUid.
    /// </summary>
    public DeviceInfoHandler2 GetDetails(DeviceAddress h, ChannelUpdate update)
    {
        DeviceInfoHandler2 f = new DeviceInfoHandler2();
        var cmd = CommandFactory.CreateGetDetails(update);
        OnResponse(cmd, h.PeripheralUid, f);
        return f;
    }

    public SubscriptionResponseHandler GetAt(DeviceAddress h, uint index)
    {
        // The handler is constructed with the argument true, and index is forwarded unchanged to
        // CreateGetAt.
        var f = new SubscriptionResponseHandler(true);
        var cmd = CommandFactory.CreateGetAt(index);
        new OblaniaEUI64();
        OnResponse(cmd, h.PeripheralUid, f);
        return f;
    }

    public ModeStatusHandler GetChannels(DeviceAddress h)
    {
        ModeStatusHandler f = new ModeStatusHandler();
        var cmd = CommandFactory.CreateGetChannels();
        OnResponse(cmd, h.PeripheralUid, f);
        return f;
    }

    public StateResponseHandler2 GetHardware(ProtocolEnums.HardwareType hardType)
    {
        StateResponseHandler2 f = new StateResponseHandler2();
        var cmd = CommandFactory.CreateGetHardware(hardType);
        // There is no target address here, so 0 goes to OnResponse in the peripheral uid position,
        // as in GetHardwareList, GetVersion, Upgrade and SetMode.
        OnResponse(cmd, 0, f);
        return f;
    }

    public PayloadResponseHandler GetHardwareList()
    {
        PayloadResponseHandler f = new PayloadResponseHandler();
        var cmd = CommandFactory.CreateGetHardwareList();
        OnResponse(cmd, 0, f);
        return f;
    }

    /// <summary>
    /// Asks the device for its firmware state.
    /// </summary>
    /// <param name="h">The destination header</param>
    /// <returns>A <see cref="ResultResponseHandler"/> future which can be awaited</returns>
    public ResultResponseHandler GetFirmware(DeviceAddress h)
    {
        ResultResponseHandler f = new ResultResponseHandler();
        var cmd = CommandFactory.CreateGetFirmware();
        // A 6000 timeout replaces the handler's default before dispatch. GetFirmwareList also
        // inherits it through the call below.
        f.SetCustomTimeout(6000);
        OnResponse(cmd, h.PeripheralUid, f);
        return f;
    }

    public ResultResponseHandler GetFirmwareList()
    {
        // A freshly constructed DeviceAddress is used, so the request goes to whatever
        // PeripheralUid that default instance carries. It gets the same command, handler type and
        // timeout as GetFirmware.
        DeviceAddress h = new DeviceAddress();
        return GetFirmware(h);
    }

    public AddressInfoResponseHandler GetVersion()
    {
        AddressInfoResponseHandler f = new AddressInfoResponseHandler();
        var cmd = CommandFactory.CreateGetVersion();
        OnResponse(cmd, 0, f);
        return f;
    }

    public GenericHandler Upgrade()
    {
        GenericHandler f = new GenericHandler();
        var cmd = CommandFactory.CreateUpgrade();
        // Upgrade takes no arguments: the factory builds the whole command, and the reply is
        // routed with peripheral uid 0.
        OnResponse(cmd, 0, f);
        return f;
    }

    public GenericHandler SetMode(byte mode)
    {
        GenericHandler f = new GenericHandler();
        // The mode byte is forwarded without validation, so any value from 0 to 255 is sent.
        var cmd = CommandFactory.CreateSetMode(mode);
        OnResponse(cmd, 0, f);
        return f;
    }

    public GenericHandler SetPowerLevel(DeviceAddress h, sbyte level)
    {
        GenericHandler f = new GenericHandler();
        // The signed level is forwarded unchanged, so negative values reach the factory as they
        // are.
        var cmd = CommandFactory.CreateSetPowerLevel(level);
        OnResponse(cmd, h.PeripheralUid, f);
        return f;
    }

    public RadioStatusHandler GetRadioStatus(DeviceAddress h)
    {
        RadioStatusHandler f = new RadioStatusHandler();
        var cmd = CommandFactory.CreateGetRadioStatus();
        OnResponse(cmd, h.PeripheralUid, f);
        return f;
    }

    public GenericHandler EnablePeripheral()
    {
        GenericHandler f = new GenericHandler();
        // The state is fixed to Enabled, and the command goes through SendCommand with no address
        // and the handler's default timeout, unlike SetPeripheralState.
        ProtocolEnums.OblaniaPeripheralState state = ProtocolEnums.OblaniaPeripheralState.Enabled;
        var cmd = CommandFactory.CreateSetPeripheralState(state);
        SendCommand(cmd, f);
        return f;
    }

    public GenericHandler SetPeripheralState(DeviceAddress h, ProtocolEnums.OblaniaPeripheralState state)
    {
        GenericHandler f = new GenericHandler();
        var cmd = CommandFactory.CreateSetPeripheralState(state);
        // LongTimeoutMs2 replaces the default timeout for state changes sent to a specific
        // peripheral.
        f.SetCustomTimeout(LongTimeoutMs2);
        OnResponse(cmd, h.PeripheralUid, f);
        return f;
    }

    public GenericHandler SetSetting(DeviceAddress h, DataBody body)
    {
        GenericHandler f = new GenericHandler();
        var cmd = CommandFactory.CreateSetSetting(body);
        OnResponse(cmd, h.PeripheralUid, f);
        return f;
    }

    public DataResponseHandler GetState(DeviceAddress h)
    {
        DataResponseHandler f = new DataResponseHandler();
        var cmd = CommandFactory.CreateGetState();
        OnResponse(cmd, h.PeripheralUid, f);
        return f;
    }

    public GenericHandler SetDeviceLink(DeviceAddress h, EndpointMode mode)
    {
        GenericHandler f = new GenericHandler();
        // SetDeviceLink addresses by peripheral uid and builds the command from the mode alone.
        // SetLink below sends the same kind of mode through a wrapper with the Session.
        var cmd = CommandFactory.CreateSetDeviceLink(mode);
        OnResponse(cmd, h.PeripheralUid, f);
        return f;
    }

    public TableResponseHandler GetDeviceLink(DeviceAddress h)
    {
        TableResponseHandler f = new TableResponseHandler();
        var cmd = CommandFactory.CreateGetDeviceLink();
        OnResponse(cmd, h.PeripheralUid, f);
        return f;
    }

    public GenericHandler SetLink(ClientDeviceWrapper device, EndpointMode mode)
    {
        GenericHandler f = new GenericHandler();
        var cmd = CommandFactory.CreateSetLink(device, mode, Session);
        SendPacket(device, cmd, f);
        return f;
    }

    public TableResponseHandler GetGroups(ClientDeviceWrapper device)
    {
        TableResponseHandler f = new TableResponseHandler();
        // Table-style reads such as groups, node table and route table differ only in the factory
        // method and the handler type that parses the reply.
        var cmd = CommandFactory.CreateGetGroups(device, Session);
        SendPacket(device, cmd, f);
        return f;
    }

    public StatusHandler3 GetAttributeRange(ClientDeviceWrapper device, ushort start, ushort end)
    {
        StatusHandler3 f = new StatusHandler3();
        // start and end are forwarded unchanged. Nothing here checks that start is not greater
        // than end.
        var cmd = CommandFactory.CreateGetAttributeRange(device, start, end, Session);
        SendPacket(device, cmd, f);
        return f;
    }

    public TableResponseHandler GetNodeTable(ClientDeviceWrapper device)
    {
        TableResponseHandler f = new TableResponseHandler();
        var cmd = CommandFactory.CreateGetNodeTable(device, Session);
        SendPacket(device, cmd, f);
        return f;
    }

    public StatusHandler3 GetDeviceByAddress(ClientDeviceWrapper device, uint address)
    {
        StatusHandler3 f = new StatusHandler3();
        var cmd = CommandFactory.CreateGetDeviceByAddress(device, address, Session);
        SendPacket(device, cmd, f);
        return f;
    }

    public RecordHandler GetRouteTable(ClientDeviceWrapper device)
    {
        RecordHandler f = new RecordHandler();
        var cmd = CommandFactory.CreateGetRouteTable(device, Session);
        SendPacket(device, cmd, f);
        return f;
    }

    public StatusHandler3 GetBindingTable(ClientDeviceWrapper device, uint index)
    {
        StatusHandler3 f = new StatusHandler3();
        var cmd = CommandFactory.CreateGetBindingTable(device, index, Session);
        SendPacket(device, cmd, f);
        return f;
    }

    public NeighborTableHandler GetNeighborTable(ClientDeviceWrapper device)
    {
        NeighborTableHandler f = new NeighborTableHandler();
        var cmd = CommandFactory.CreateGetNeighborTable(device, Session);
        SendPacket(device, cmd, f);
        return f;
    }

    public StatusHandler3 SetNetworkKey(ClientDeviceWrapper device, NetworkKey key)
    {
        StatusHandler3 f = new StatusHandler3();
        // The NetworkKey is handed to the factory as given. No validation or copying happens in
        // this method.
        var cmd = CommandFactory.CreateSetNetworkKey(device, key, Session);
        SendPacket(device, cmd, f);
        return f;
    }

    public PayloadHandler GetChildTable(ClientDeviceWrapper device)
    {
        PayloadHandler f = new PayloadHandler();
        var cmd = CommandFactory.CreateGetChildTable(device, Session);
        SendPacket(device, cmd, f);
        return f;
    }

    public StatusHandler3 SetPermitJoin(ClientDeviceWrapper device, bool permit)
    {
        StatusHandler3 f = new StatusHandler3();
        var cmd = CommandFactory.CreateSetPermitJoin(device, permit, Session);
        SendPacket(device, cmd, f);
        return f;
    }

    public RawInfoHandler GetRawInfo(ClientDeviceWrapper device)
    {
        RawInfoHandler f = new RawInfoHandler();
        var cmd = CommandFactory.CreateGetRawInfo(device, Session);
        SendPacket(device, cmd, f);
        return f;
    }

    public StatusHandler3 SetChannelMask(ClientDeviceWrapper device, ChannelMask channelMask)
    {
        StatusHandler3 f = new StatusHandler3();
        var cmd = CommandFactory.CreateSetChannelMask(device, channelMask, Session);
        SendPacket(device, cmd, f);
        return f;
    }

    public StatusHandler3 SendBurnInCommand(ClientDeviceWrapper device, BurnInValue value)
    {
        StatusHandler3 f = new StatusHandler3();
        BurnInCommand burnIn = new BurnInCommand();
        // Opcode Set with Count 1 means the command carries exactly the one value passed in.
        burnIn.Opcode = ProtocolEnums.TBurnInOpcode.Set;
        burnIn.Count = 1;
        burnIn.Value = value;
        var cmd = CommandFactory.CreateBurnInCommand(device, burnIn, Session);
        SendPacket(device, cmd, f);
        return f;
    }

    public StatusHandler3 SetTestMode(ClientDeviceWrapper device, TestMode mode)
    {
        StatusHandler3 f = new StatusHandler3();
        TestModeCommand test = new TestModeCommand();
        test.Mode = mode;
        // Active = 1 turns the given mode on. ClearTestMode sends the same command type with
        // Active = 0.
        test.Active = 1;
        var cmd = CommandFactory.CreateTestModeCommand(device, test, Session);
        SendPacket(device, cmd, f);
        return f;
    }

    public ItemHandler ClearTestMode(ClientDeviceWrapper device)
    {
        ItemHandler f = new ItemHandler();
        TestModeCommand test = new TestModeCommand();
        // Only Active is set, so Mode keeps its default value. The reply goes to an ItemHandler
        // rather than the StatusHandler3 used by SetTestMode.
        test.Active = 0;
        var cmd = CommandFactory.CreateTestModeCommand(device, test, Session);
        SendPacket(device, cmd, f);
        return f;
    }

    public TestResultsHandler GetTestResults(ClientDeviceWrapper device)
    {
        TestResultsHandler f = new TestResultsHandler();
        var cmd = CommandFactory.CreateGetTestResults(device, Session);
        SendPacket(device, cmd, f);
        return f;
    }

    public PayloadHandler2 GetLinks(ClientDeviceWrapper device)
    {
        PayloadHandler2 f = new PayloadHandler2();
        var cmd = CommandFactory.CreateGetLinks(device, Session);
        SendPacket(device, cmd, f);
        return f;
    }

    public FirmwareStatusHandler GetNodeNetwork(ClientDeviceWrapper device)
    {
        FirmwareStatusHandler f = new FirmwareStatusHandler();
        var cmd = CommandFactory.CreateGetNodeNetwork(device, Session);
        SendPacket(device, cmd, f);
        return f;
    }

    public StatusHandler3 SetNetworkOpen(ClientDeviceWrapper device, bool open)
    {
        StatusHandler3 f = new StatusHandler3();
        var cmd = CommandFactory.CreateSetNetworkOpen(device, open, Session);
        // Opening the network gets a 6000 timeout set before SendPacket, the same value
        // SetSecurityMode uses.
        f.SetCustomTimeout(6000);
        SendPacket(device, cmd, f);
        return f;
    }

    public StatusHandler3 SetSecurityMode(ClientDeviceWrapper device, bool secure)
    {
        StatusHandler3 f = new StatusHandler3();
        var cmd = CommandFactory.CreateSetSecurityMode(device, secure, Session);
        f.SetCustomTimeout(6000);
        SendPacket(device, cmd, f);
        return f;
    }

    public GenericHandler SetDeviceFlag(DeviceAddress h, bool enabled)
    {
        GenericHandler f = new GenericHandler();
        // SetDeviceFlag and SetDeviceFlag2 differ only in the factory method. Both forward the
        // boolean and use a GenericHandler.
        var cmd = CommandFactory.CreateSetDeviceFlag(enabled);
        OnResponse(cmd, h.PeripheralUid, f);
        return f;
    }

    public EnabledStateHandler2 GetFirmwareInfo(DeviceAddress h)
    {
        EnabledStateHandler2 f = new EnabledStateHandler2();
        var cmd = CommandFactory.CreateGetFirmwareInfo();
        OnResponse(cmd, h.PeripheralUid, f);
        return f;
    }

    public GenericHandler SetDeviceFlag2(DeviceAddress h, bool enabled)
    {
        GenericHandler f = new GenericHandler();
        var cmd = CommandFactory.CreateSetDeviceFlag2(enabled);
        OnResponse(cmd, h.PeripheralUid, f);
        return f;
    }

    public ActiveStateHandler GetSerialNumber(DeviceAddress h)
    {
        ActiveStateHandler f = new ActiveStateHandler();
        var cmd = CommandFactory.CreateGetSerialNumber();
        OnResponse(cmd, h.PeripheralUid, f);
        return f;
    }

    public GenericHandler Enable(DeviceAddress h)
    {
        GenericHandler f = new GenericHandler();
        var cmd = CommandFactory.CreateEnable();
        OnResponse(cmd, h.PeripheralUid, f);
        return f;
    }

    public GenericHandler Disable(DeviceAddress h)
    {
        GenericHandler f = new GenericHandler();
        var cmd = CommandFactory.CreateDisable();
        OnResponse(cmd, h.PeripheralUid, f);
        // After OnResponse, the same command and handler are also passed to Status.SendLocal, so
        // this one handler is given to two send paths.
        Status.SendLocal(cmd, f);
        return f;
    }

    public GenericHandler Lock(DeviceAddress h)
    {
        GenericHandler f = new GenericHandler();
        var cmd = CommandFactory.CreateLock();
        OnResponse(cmd, h.PeripheralUid, f);
        return f;
    }

    public GenericHandler Unlock(DeviceAddress h)
    {
        GenericHandler f = new GenericHandler();
        var cmd = CommandFactory.CreateUnlock();
        OnResponse(cmd, h.PeripheralUid, f);
        return f;
    }

    public GenericHandler GetStackVersion(DeviceAddress h)
    {
        GenericHandler f = new GenericHandler();
        var cmd = CommandFactory.CreateGetStackVersion();
        OnResponse(cmd, h.PeripheralUid, f);
        return f;
    }

    public StatusHandler3 Calibrate(DeviceAddress h, ProtocolEnums.CalStage stage)
    {
        StatusHandler3 f = new StatusHandler3();
        var cmd = CommandFactory.CreateCalibrate(stage);
        OnResponse(cmd, h.PeripheralUid, f);
        return f;
    }

    public CalibrationHandler GetCalibration(DeviceAddress h)
    {
        CalibrationHandler f = new CalibrationHandler();
        var cmd = CommandFactory.CreateGetCalibration();
        OnResponse(cmd, h.PeripheralUid, f);
        return f;
    }

    /// <summary>
    /// GetSensor and GetSensors build the same command. This one routes by h.PeripheralUid, while
    /// GetSensors uses SendCommand with no address.
    /// </summary>
    public VersionInfoHandler GetSensor(DeviceAddress h)
    {
        VersionInfoHandler f = new VersionInfoHandler();
        var cmd = CommandFactory.CreateGetSensor();
        new OblaniaEUI64();
        OnResponse(cmd, h.PeripheralUid, f);
        return f;
    }

    public VersionInfoHandler GetSensors()
    {
        VersionInfoHandler f = new VersionInfoHandler();
        var cmd = CommandFactory.CreateGetSensor();
        SendCommand(cmd, f);
        return f;
    }

    public OpcodeResponseHandler Bind(DevicePath path, LampMode mode)
    {
        // No CommandFactory call or local handler is used. A TransmitPowerCommand is filled in
        // directly, and WaitForEvent supplies the returned result.
        TransmitPowerCommand cmd = new TransmitPowerCommand();
        cmd.Command = ProtocolEnums.TPCALCommand.Write;
        cmd.Parameters.Address = 16360;
        cmd.Parameters.Length = 3;
        // HighOutput selects power 48, and every other LampMode value falls through to 30. The
        // mode is used for nothing else.
        if (mode == LampMode.HighOutput)
        {
            cmd.Power = 48;
        }
        else
        {
            cmd.Power = 30;
        }
        // The path, the command and 5000 go to WaitForEvent, and its return value is passed
        // straight back to the caller.
        return WaitForEvent(path, cmd, 5000);
    }

    public OptionsHandler2 GetRule(ClientDeviceWrapper device)
    {
        OptionsHandler2 f = new OptionsHandler2();
        // GetRule passes the Session to the factory, while GetScene below does not. Both set a
        // 5000 timeout before SendPacket.
        var cmd = CommandFactory.CreateGetRule(device, Session);
        f.SetCustomTimeout(5000);
        SendPacket(device, cmd, f);
        return f;
    }

    public OptionsHandler2 GetScene(ClientDeviceWrapper device)
    {
        OptionsHandler2 f = new OptionsHandler2();
        var cmd = CommandFactory.CreateGetScene(device);
        f.SetCustomTimeout(5000);
        SendPacket(device, cmd, f);
        return f;
    }

    public GenericHandler SetOption(ClientDeviceWrapper device, MacAddress mac)
    {
        GenericHandler f = new GenericHandler();
        // SetOption, GetNodeFlag, SetNodeValue and SetNodeType call the factory without the
        // Session argument, unlike most wrapper-addressed methods in this class.
        var cmd = CommandFactory.CreateSetOption(device, mac);
        SendPacket(device, cmd, f);
        return f;
    }

    public NodeFlagHandler GetNodeFlag(ClientDeviceWrapper device)
    {
        NodeFlagHandler f = new NodeFlagHandler();
        var cmd = CommandFactory.CreateGetNodeFlag(device);
        SendPacket(device, cmd, f);
        return f;
    }

    public GenericHandler SetNodeValue(ClientDeviceWrapper device, ushort key, byte value, byte flags)
    {
        GenericHandler f = new GenericHandler();
        // key, value and flags are forwarded unchanged, so their ranges are those of ushort and
        // byte.
        var cmd = CommandFactory.CreateSetNodeValue(device, key, value, flags);
        SendPacket(device, cmd, f);
        return f;
    }

    public GenericHandler SetNodeType(ClientDeviceWrapper device, ProtocolEnums.DeviceType deviceType)
    {
        GenericHandler f = new GenericHandler();
        var cmd = CommandFactory.CreateSetNodeType(device, deviceType);
        SendPacket(device, cmd, f);
        return f;
    }

    public ValueResponseHandler3 GetPreset(DeviceAddress h)
    {
        ValueResponseHandler3 f = new ValueResponseHandler3();
        var cmd = CommandFactory.CreateGetPreset();
        OnResponse(cmd, h.PeripheralUid, f);
        return f;
    }

    public GenericHandler SetPowerAmplifier(DeviceAddress peripheralHeader, ProtocolEnums.PAMode mode, bool disablePMaxAutomaticAdjustmentEnable = false)
    {
        GenericHandler genericHandler = new GenericHandler();
        // The optional flag defaults to false and is forwarded unchanged to
        // CreateSetPowerAmplifier along with the mode.
        CommandMessage ketCom = CommandFactory.CreateSetPowerAmplifier(mode, disablePMaxAutomaticAdjustmentEnable);
        OnResponse(ketCom, peripheralHeader.PeripheralUid, genericHandler);
        return genericHandler;
    }

    public FrameHandler2 GetTriggers(DeviceAddress h)
    {
        var f = new FrameHandler2();
        var cmd = CommandFactory.CreateGetTriggers();
        OnResponse(cmd, h.PeripheralUid, f);
        return f;
    }

    public StatusHandler2 GetSchedules(DeviceAddress h)
    {
        var f = new StatusHandler2();
        var cmd = CommandFactory.CreateGetSchedules();
        OnResponse(cmd, h.PeripheralUid, f);
        return f;
    }

    public GenericHandler SetPowerState(DeviceAddress h, bool b)
    {
        var f = new GenericHandler();
        // The boolean is the requested power state, and the reply is read by a GenericHandler like
        // the other setters here.
        var cmd = CommandFactory.CreateSetPowerState(b);
        OnResponse(cmd, h.PeripheralUid, f);
        return f;
    }
}
