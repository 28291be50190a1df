/*
 * Builds device requests and sends them, one method per operation, giving the caller a handler to
 * read the reply from. Each method creates a response handler of the type that fits the expected
 * reply, asks MessageFactory for a Packet2, and passes both to one of the send paths: Send with a
 * device address, SendRequest with a routed or generic message, SendFrame with no address, or
 * SendBatch for several packets. Some methods call SetTimeout on the handler before sending to
 * replace its default wait. Methods that take a RoutedMessage mostly pass the shared Config to the
 * factory, while direct-address methods usually build packets from their arguments alone.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

public partial class OblaniaController : IDeviceController, IDisposable
{
    /// <summary>
    /// Stores each byte from values into the Settings.Value of the matching item, then builds one
    /// packet from the updated items. Zip stops at the shorter list, so with 3 items and 2 values
    /// the third item keeps its old Settings.Value. The caller's EntryItem objects are changed in
    /// place. The loop must finish before CreatePairedValues runs, because the packet is built from
    /// items and never reads values directly.
    /// </summary>
    public AckResponseHandler SendPairedValues(RoutedMessage message, List<EntryItem> items, List<byte> values)
    {
        AckResponseHandler handler = new AckResponseHandler();
        // encoderFactory is a field that is set on first use and then reused by every later call.
        // Zip needs it to build each Pair from an item and a value.
        if (encoderFactory == null)
        {
            encoderFactory = CreatePair;
        }
        // Zip is lazy, so nothing is paired until the foreach below walks the sequence.
        IEnumerable<Pair<EntryItem, byte>> pairs = items.Zip(values, encoderFactory);
        foreach (Pair<EntryItem, byte> pair in pairs)
        {
            pair.First.Settings.Value = pair.Second;
        }
        // Config is passed with the routed message so the factory can build the routed frame;
        // every routed method here that takes Config does the same.
        Packet2 packet = MessageFactory.CreatePairedValues(message, items, Config);
        // SendRequest routes through the message rather than a bare device address; the returned
        // handler is the same object, so the caller reads the acknowledgement from it.
        SendRequest(message, packet, handler);
        return handler;
    }

    public AckResponseHandler SendBoolFlag(RoutedMessage message, bool flag)
    {
        AckResponseHandler handler = new AckResponseHandler();
        Packet2 packet = MessageFactory.CreateBoolFlag(message, flag, Config);
        SendRequest(message, packet, handler);
        return handler;
    }

    /// <summary>
    /// Wraps the caller's bytes unchanged in a raw frame and sends it to the device. The reply is
    /// read through the returned handler.
    /// </summary>
    public ResponseHandler ParseRawResponse(DeviceAddress2 device, byte[] data)
    {
        ResponseHandler handler = new ResponseHandler();
        Packet2 packet = MessageFactory.CreateRawFrame(data);
        Send(packet, device.Address, handler);
        return handler;
    }

    /// <summary>
    /// This is the routed text write: the message and Config go into the packet. The DeviceAddress2
    /// overload further down sends an unrouted text packet instead.
    /// </summary>
    public ResponseHandler WriteText(IMessage message, string text)
    {
        ResponseHandler handler = new ResponseHandler();
        Packet2 packet = MessageFactory.CreateRoutedWriteText(message, text, Config);
        SendRequest(message, packet, handler);
        return handler;
    }

    public TextHandler ReadText(IMessage message)
    {
        TextHandler handler = new TextHandler();
        Packet2 packet = MessageFactory.CreateRoutedReadText(message, Config);
        SendRequest(message, packet, handler);
        return handler;
    }

    /// <summary>
    /// Takes a device address, unlike ReadDefaultConfig, which reads with a default-constructed
    /// address, and the result is read through a details handler.
    /// </summary>
    public DetailsResponseHandler2 ReadDefaultValue(DeviceAddress2 device)
    {
        DetailsResponseHandler2 handler = new DetailsResponseHandler2();
        Packet2 packet = MessageFactory.CreateReadDefaultValue();
        Send(packet, device.Address, handler);
        return handler;
    }

    /// <summary>
    /// Starts an image transfer with the header fields packed in the order given. It is the first
    /// step of the sequence SendImageHeader, SendImageSection, WriteBlock or WriteBlocks,
    /// ReadPopulationCount, then SendImageEnd, all of which share imageId and section.
    /// </summary>
    public ImageStatusHandler SendImageHeader(DeviceAddress2 device, byte value1, byte value2, byte value3, byte value4, byte value5, byte value6, uint value7, uint value8, ushort value9)
    {
        ImageStatusHandler handler = new ImageStatusHandler();
        Packet2 packet = MessageFactory.CreateImageHeader(value1, value2, value3, value4, value5, value6, value7, value8, value9);
        // The timeout is raised to 15000 and set before the handler goes to Send, so the longer
        // wait is in place when the request goes out.
        handler.SetTimeout(15000);
        Send(packet, device.Address, handler);
        return handler;
    }

    /// <summary>
    /// Opens a section of the image for the block writes that follow. count and flags go into the
    /// packet unchanged.
    /// </summary>
    public StatusResponseHandler2 SendImageSection(DeviceAddress2 device, byte imageId, byte section, ushort count, byte flags)
    {
        StatusResponseHandler2 handler = new StatusResponseHandler2();
        Packet2 packet = MessageFactory.CreateImageSection(imageId, section, count, flags);
        Send(packet, device.Address, handler);
        return handler;
    }

    /// <summary>
    /// Builds one packet and one handler per block, then sends them all at once. handlers[i]
    /// answers packets[i], so the caller can match a reply to the block at the same index. An empty
    /// blocks array sends an empty batch and returns no handlers.
    /// </summary>
    public IEnumerable<ResponseHandler> WriteBlocks(DeviceAddress2 device, byte imageId, byte section, DataBlock[] blocks)
    {
        List<Packet2> packets = new List<Packet2>();
        List<ResponseHandler> handlers = new List<ResponseHandler>();
        foreach (DataBlock block in blocks)
        {
            handlers.Add(new ResponseHandler());
            // The length field is block.Data.Length cast to ushort, so it holds the true length
            // only for blocks of up to 65535 bytes. All blocks in one call share imageId and
            // section.
            packets.Add(MessageFactory.CreateWriteBlock(imageId, section, block.Index, block.SubIndex, block.Offset, block.Checksum, (ushort)block.Data.Length, block.Data));
        }
        // All packets go in one SendBatch call instead of one Send per block.
        SendBatch(device.Address, packets, handlers);
        return handlers;
    }

    /// <summary>
    /// Single-block form of WriteBlocks. Here the caller supplies length directly, and nothing
    /// checks it against data.Length.
    /// </summary>
    public ResponseHandler WriteBlock(DeviceAddress2 device, byte imageId, byte section, ushort index, byte subIndex, uint offset, ushort checksum, ushort length, byte[] data)
    {
        ResponseHandler handler = new ResponseHandler();
        Packet2 packet = MessageFactory.CreateWriteBlock(imageId, section, index, subIndex, offset, checksum, length, data);
        Send(packet, device.Address, handler);
        return handler;
    }

    /// <summary>
    /// Queries the device for a count tied to one block index of an image section, read back
    /// through a PopulationCountHandler.
    /// </summary>
    public PopulationCountHandler ReadPopulationCount(DeviceAddress2 device, byte imageId, byte section, ushort index)
    {
        PopulationCountHandler handler = new PopulationCountHandler();
        Packet2 packet = MessageFactory.CreateReadPopulationCount(imageId, section, index);
        Send(packet, device.Address, handler);
        return handler;
    }

    /// <summary>
    /// Closes the image section opened by SendImageSection with the same imageId and section.
    /// </summary>
    public StatusResponseHandler2 SendImageEnd(DeviceAddress2 device, byte imageId, byte section)
    {
        StatusResponseHandler2 handler = new StatusResponseHandler2();
        Packet2 packet = MessageFactory.CreateImageEnd(imageId, section);
        Send(packet, device.Address, handler);
        return handler;
    }

    /// <summary>
    /// Does not send on the caller's thread. It packs the arguments, the controller and a new
    /// handler into an AsyncRequestState and starts ExecuteWrite on a task. The method returns
    /// before that task has run, so the handler may not have a result yet.
    /// </summary>
    public ResponseHandler SendAsyncRequest(DeviceAddress2 device, byte value, bool flag)
    {
        AsyncRequestState state = new AsyncRequestState();
        state.Device = device;
        state.Value = value;
        state.Flag = flag;
        // Owner gives ExecuteWrite a way back to this controller, since it runs outside this
        // method.
        state.Owner = this;
        state.Handler = new ResponseHandler();
        Task.Factory.StartNew(state.ExecuteWrite);
        // This is the same object stored in state.Handler, so whatever ExecuteWrite records in it
        // is visible to the caller.
        return state.Handler;
    }

    public ResponseCapture SetName(DeviceAddress2 device, AsciiName name)
    {
        ResponseCapture handler = new ResponseCapture();
        Packet2 packet = MessageFactory.CreateSetName(name);
        Send(packet, device.Address, handler);
        return handler;
    }

    public PublishingPropagatorHandler SendPropagation(DeviceAddress2 device, uint value)
    {
        // The handler is built with true. What that argument controls is decided inside
        // PublishingPropagatorHandler.
        PublishingPropagatorHandler handler = new PublishingPropagatorHandler(true);
        Packet2 packet = MessageFactory.CreatePropagation(value);
        Send(packet, device.Address, handler);
        return handler;
    }

    public FlagAndOffsetHandler ReadFlagAndOffset(DeviceAddress2 device)
    {
        FlagAndOffsetHandler handler = new FlagAndOffsetHandler();
        Packet2 packet = MessageFactory.CreateReadFlagAndOffset();
        Send(packet, device.Address, handler);
        return handler;
    }

    /// <summary>
    /// Takes no device and sends to address 0ul. The packet is chosen by the hardware type, and the
    /// reply is read through an AddressIndexHandler.
    /// </summary>
    public AddressIndexHandler ReadHardwareTypeValue(ProtocolEnums.HardwareType hardwareType)
    {
        AddressIndexHandler handler = new AddressIndexHandler();
        Packet2 packet = MessageFactory.CreateReadHardwareType(hardwareType);
        Send(packet, 0ul, handler);
        return handler;
    }

    /// <summary>
    /// Also sent to address 0ul, because no target device is involved.
    /// </summary>
    public SingleResponseHandler ReadVersionInfo()
    {
        SingleResponseHandler handler = new SingleResponseHandler();
        Packet2 packet = MessageFactory.CreateReadVersion();
        Send(packet, 0ul, handler);
        return handler;
    }

    /// <summary>
    /// Uses a timeout of 6000, set before Send like the others that change the wait.
    /// </summary>
    public ReadingResponseHandler ReadDefaultRequest(DeviceAddress2 device)
    {
        ReadingResponseHandler handler = new ReadingResponseHandler();
        Packet2 packet = MessageFactory.CreateReadDefaultRequest();
        handler.SetTimeout(6000);
        Send(packet, device.Address, handler);
        return handler;
    }

    /// <summary>
    /// Passes a default-constructed DeviceAddress2 to ReadDefaultRequest, so whatever Address that
    /// instance holds becomes the target and the 6000 timeout applies.
    /// </summary>
    public ReadingResponseHandler ReadDefaultConfig()
    {
        DeviceAddress2 device = new DeviceAddress2();
        return ReadDefaultRequest(device);
    }

    /// <summary>
    /// The next three methods also send to address 0ul and take no device argument.
    /// </summary>
    public AddressHandler ReadStatusBlock()
    {
        AddressHandler handler = new AddressHandler();
        Packet2 packet = MessageFactory.CreateReadStatusBlock();
        Send(packet, 0ul, handler);
        return handler;
    }

    public ResponseHandler ReadEmptyValue()
    {
        ResponseHandler handler = new ResponseHandler();
        Packet2 packet = MessageFactory.CreateEmptyRequest();
        Send(packet, 0ul, handler);
        return handler;
    }

    /// <summary>
    /// The single byte goes into the packet as given; any range check happens in the factory, not
    /// here.
    /// </summary>
    public ResponseHandler SendByteValue(byte value)
    {
        ResponseHandler handler = new ResponseHandler();
        Packet2 packet = MessageFactory.CreateByteValue(value);
        Send(packet, 0ul, handler);
        return handler;
    }

    /// <summary>
    /// Paired with ReadSignedValue below, which reads the value back through a SignedByteHandler.
    /// </summary>
    public ResponseHandler SetSignedValue(DeviceAddress2 device, sbyte value)
    {
        ResponseHandler handler = new ResponseHandler();
        Packet2 packet = MessageFactory.CreateSetSignedValue(value);
        Send(packet, device.Address, handler);
        return handler;
    }

    public SignedByteHandler ReadSignedValue(DeviceAddress2 device)
    {
        SignedByteHandler handler = new SignedByteHandler();
        Packet2 packet = MessageFactory.CreateReadSignedValue();
        Send(packet, device.Address, handler);
        return handler;
    }

    /// <summary>
    /// Always sends the Normal state and goes through SendFrame with no address, unlike
    /// SetPeripheralState, which targets a device.
    /// </summary>
    public ResponseHandler ReadPeripheralStateDefault()
    {
        ResponseHandler handler = new ResponseHandler();
        ProtocolEnums.OblaniaPeripheralState state = ProtocolEnums.OblaniaPeripheralState.Normal;
        Packet2 packet = MessageFactory.CreatePeripheralState(state);
        SendFrame(packet, handler);
        return handler;
    }

    public ResponseHandler SetPeripheralState(DeviceAddress2 device, ProtocolEnums.OblaniaPeripheralState state)
    {
        ResponseHandler handler = new ResponseHandler();
        Packet2 packet = MessageFactory.CreatePeripheralState(state);
        // Applies the controller's DefaultTimeout explicitly instead of whatever default the
        // handler was created with.
        handler.SetTimeout(DefaultTimeout);
        Send(packet, device.Address, handler);
        return handler;
    }

    public ResponseHandler WritePayload(DeviceAddress2 device, PayloadData2 payload)
    {
        ResponseHandler handler = new ResponseHandler();
        Packet2 packet = MessageFactory.CreateWritePayload(payload);
        Send(packet, device.Address, handler);
        return handler;
    }

    /// <summary>
    /// Read counterpart of WritePayload; the reply arrives in a PayloadResponseHandler.
    /// </summary>
    public PayloadResponseHandler ReadPayload(DeviceAddress2 device)
    {
        PayloadResponseHandler handler = new PayloadResponseHandler();
        Packet2 packet = MessageFactory.CreateReadPayload();
        Send(packet, device.Address, handler);
        return handler;
    }

    /// <summary>
    /// Direct-address version of the target-model write. The RoutedMessage overload below builds a
    /// routed packet with Config.
    /// </summary>
    public ResponseHandler WriteTargetModel(DeviceAddress2 device, TargetModel model)
    {
        ResponseHandler handler = new ResponseHandler();
        Packet2 packet = MessageFactory.CreateWriteTargetModel(model);
        Send(packet, device.Address, handler);
        return handler;
    }

    public ModelResponseHandler ReadTargetModel(DeviceAddress2 device)
    {
        ModelResponseHandler handler = new ModelResponseHandler();
        Packet2 packet = MessageFactory.CreateReadTargetModel();
        Send(packet, device.Address, handler);
        return handler;
    }

    public ResponseHandler WriteTargetModel(RoutedMessage message, TargetModel model)
    {
        ResponseHandler handler = new ResponseHandler();
        Packet2 packet = MessageFactory.CreateRoutedWriteTargetModel(message, model, Config);
        SendRequest(message, packet, handler);
        return handler;
    }

    /// <summary>
    /// Routed read of the target model. It shares ModelResponseHandler with the direct read and
    /// with ReadRange.
    /// </summary>
    public ModelResponseHandler ReadTargetModel(RoutedMessage message)
    {
        ModelResponseHandler handler = new ModelResponseHandler();
        Packet2 packet = MessageFactory.CreateRoutedReadTargetModel(message, Config);
        SendRequest(message, packet, handler);
        return handler;
    }

    /// <summary>
    /// first and second go into the packet in that order. Nothing here checks that first is not
    /// greater than second.
    /// </summary>
    public AckResponseHandler SendRange(RoutedMessage message, ushort first, ushort second)
    {
        AckResponseHandler handler = new AckResponseHandler();
        Packet2 packet = MessageFactory.CreateRange(message, first, second, Config);
        SendRequest(message, packet, handler);
        return handler;
    }

    public ModelResponseHandler ReadRange(RoutedMessage message)
    {
        ModelResponseHandler handler = new ModelResponseHandler();
        Packet2 packet = MessageFactory.CreateReadRange(message, Config);
        SendRequest(message, packet, handler);
        return handler;
    }

    /// <summary>
    /// The routed setters in this part of the file return AckResponseHandler, while their read
    /// counterparts return handlers typed for the value they read back.
    /// </summary>
    public AckResponseHandler SendUIntValue(RoutedMessage message, uint value)
    {
        AckResponseHandler handler = new AckResponseHandler();
        Packet2 packet = MessageFactory.CreateUIntValue(message, value, Config);
        SendRequest(message, packet, handler);
        return handler;
    }

    public ValueResponseHandler ReadUIntValue(RoutedMessage message)
    {
        ValueResponseHandler handler = new ValueResponseHandler();
        Packet2 packet = MessageFactory.CreateReadUIntValue(message, Config);
        SendRequest(message, packet, handler);
        return handler;
    }

    public AckResponseHandler SendTotal(RoutedMessage message, uint total)
    {
        AckResponseHandler handler = new AckResponseHandler();
        Packet2 packet = MessageFactory.CreateTotal(message, total, Config);
        SendRequest(message, packet, handler);
        return handler;
    }

    public TotalResponseHandler ReadTotal(RoutedMessage message)
    {
        TotalResponseHandler handler = new TotalResponseHandler();
        Packet2 packet = MessageFactory.CreateReadTotal(message, Config);
        SendRequest(message, packet, handler);
        return handler;
    }

    public AckResponseHandler WriteBuffer(RoutedMessage message, BufferData buffer)
    {
        AckResponseHandler handler = new AckResponseHandler();
        Packet2 packet = MessageFactory.CreateWriteBuffer(message, buffer, Config);
        SendRequest(message, packet, handler);
        return handler;
    }

    public BufferHandler ReadBuffer(RoutedMessage message)
    {
        BufferHandler handler = new BufferHandler();
        Packet2 packet = MessageFactory.CreateReadBuffer(message, Config);
        SendRequest(message, packet, handler);
        return handler;
    }

    public AckResponseHandler SetThresholdEnabled(RoutedMessage message, bool enabled)
    {
        AckResponseHandler handler = new AckResponseHandler();
        Packet2 packet = MessageFactory.CreateThresholdEnabled(message, enabled, Config);
        SendRequest(message, packet, handler);
        return handler;
    }

    public ThresholdHandler ReadThreshold(RoutedMessage message)
    {
        ThresholdHandler handler = new ThresholdHandler();
        Packet2 packet = MessageFactory.CreateReadThreshold(message, Config);
        SendRequest(message, packet, handler);
        return handler;
    }

    public AckResponseHandler WriteSettings(RoutedMessage message, SettingsData settings)
    {
        AckResponseHandler handler = new AckResponseHandler();
        Packet2 packet = MessageFactory.CreateSettings(message, settings, Config);
        SendRequest(message, packet, handler);
        return handler;
    }

    /// <summary>
    /// Always sends a Start opcode with version 1, with the caller's settings inside it. No method
    /// here sends a stop or any other burn-in opcode.
    /// </summary>
    public AckResponseHandler SetBurnIn(RoutedMessage message, BurnInSettings settings)
    {
        AckResponseHandler handler = new AckResponseHandler();
        BurnInCommand command = new BurnInCommand();
        command.Opcode = ProtocolEnums.TBurnInOpcode.Start;
        command.Version = 1;
        command.Settings = settings;
        Packet2 packet = MessageFactory.CreateBurnIn(message, command, Config);
        SendRequest(message, packet, handler);
        return handler;
    }

    /// <summary>
    /// The read and the write use the same RecordAccess packet and differ by IsWrite: 1 here
    /// carries the record to the device.
    /// </summary>
    public AckResponseHandler WriteRecord(RoutedMessage message, RecordData record)
    {
        AckResponseHandler handler = new AckResponseHandler();
        RecordAccess access = new RecordAccess();
        access.Record = record;
        access.IsWrite = 1;
        Packet2 packet = MessageFactory.CreateRecordAccess(message, access, Config);
        SendRequest(message, packet, handler);
        return handler;
    }

    /// <summary>
    /// IsWrite 0 marks a read. Record is left as the new RecordAccess holds it, because the device
    /// fills the data into the RecordResponseHandler.
    /// </summary>
    public RecordResponseHandler ReadRecord(RoutedMessage message)
    {
        RecordResponseHandler handler = new RecordResponseHandler();
        RecordAccess access = new RecordAccess();
        access.IsWrite = 0;
        Packet2 packet = MessageFactory.CreateRecordAccess(message, access, Config);
        SendRequest(message, packet, handler);
        return handler;
    }

    public ObjectResponseHandler ReadObject(RoutedMessage message)
    {
        ObjectResponseHandler handler = new ObjectResponseHandler();
        Packet2 packet = MessageFactory.CreateReadObject(message, Config);
        SendRequest(message, packet, handler);
        return handler;
    }

    public ScheduleHandler ReadSchedule(RoutedMessage message)
    {
        ScheduleHandler handler = new ScheduleHandler();
        Packet2 packet = MessageFactory.CreateReadSchedule(message, Config);
        SendRequest(message, packet, handler);
        return handler;
    }

    public InfoResponseHandler ReadInfo(RoutedMessage message)
    {
        InfoResponseHandler handler = new InfoResponseHandler();
        Packet2 packet = MessageFactory.CreateReadInfo(message, Config);
        SendRequest(message, packet, handler);
        return handler;
    }

    /// <summary>
    /// SetFlagA and SetFlagB both wait 6000, set before SendRequest.
    /// </summary>
    public AckResponseHandler SetFlagA(RoutedMessage message, bool flag)
    {
        AckResponseHandler handler = new AckResponseHandler();
        Packet2 packet = MessageFactory.CreateFlagA(message, flag, Config);
        handler.SetTimeout(6000);
        SendRequest(message, packet, handler);
        return handler;
    }

    public AckResponseHandler SetFlagB(RoutedMessage message, bool flag)
    {
        AckResponseHandler handler = new AckResponseHandler();
        Packet2 packet = MessageFactory.CreateFlagB(message, flag, Config);
        handler.SetTimeout(6000);
        SendRequest(message, packet, handler);
        return handler;
    }

    /// <summary>
    /// Write and read pairs follow for the enabled state and the status flag, each read using its
    /// own handler type.
    /// </summary>
    public ResponseHandler SetEnabled(DeviceAddress2 device, bool enabled)
    {
        ResponseHandler handler = new ResponseHandler();
        Packet2 packet = MessageFactory.CreateSetEnabled(enabled);
        Send(packet, device.Address, handler);
        return handler;
    }

    public BoolStatusHandler ReadEnabled(DeviceAddress2 device)
    {
        BoolStatusHandler handler = new BoolStatusHandler();
        Packet2 packet = MessageFactory.CreateReadEnabled();
        Send(packet, device.Address, handler);
        return handler;
    }

    public ResponseHandler SetStatusFlag(DeviceAddress2 device, bool flag)
    {
        ResponseHandler handler = new ResponseHandler();
        Packet2 packet = MessageFactory.CreateSetStatusFlag(flag);
        Send(packet, device.Address, handler);
        return handler;
    }

    public StatusFlagHandler ReadStatusFlag(DeviceAddress2 device)
    {
        StatusFlagHandler handler = new StatusFlagHandler();
        Packet2 packet = MessageFactory.CreateReadStatusFlag();
        Send(packet, device.Address, handler);
        return handler;
    }

    public ResponseHandler SendControlA(DeviceAddress2 device)
    {
        ResponseHandler handler = new ResponseHandler();
        Packet2 packet = MessageFactory.CreateControlA();
        Send(packet, device.Address, handler);
        return handler;
    }

    /// <summary>
    /// Sends the same packet and handler twice: once to the device address through Send, and once
    /// through ltrptenalj.SendToCoordinator. Both paths report into the one handler.
    /// </summary>
    public ResponseHandler SendControlB(DeviceAddress2 device)
    {
        ResponseHandler handler = new ResponseHandler();
        Packet2 packet = MessageFactory.CreateControlB();
        Send(packet, device.Address, handler);
        ltrptenalj.SendToCoordinator(packet, handler);
        return handler;
    }

    public ResponseHandler SendControlC(DeviceAddress2 device)
    {
        ResponseHandler handler = new ResponseHandler();
        Packet2 packet = MessageFactory.CreateControlC();
        Send(packet, device.Address, handler);
        return handler;
    }

    public ResponseHandler SendControlD(DeviceAddress2 device)
    {
        ResponseHandler handler = new ResponseHandler();
        Packet2 packet = MessageFactory.CreateControlD();
        Send(packet, device.Address, handler);
        return handler;
    }

    /// <summary>
    /// Builds the same CreateControlD packet as SendControlD and sends it the same way.
    /// </summary>
    public ResponseHandler SendControlDAlt(DeviceAddress2 device)
    {
        ResponseHandler handler = new ResponseHandler();
        Packet2 packet = MessageFactory.CreateControlD();
        Send(packet, device.Address, handler);
        return handler;
    }

    /// <summary>
    /// Sets a calibration stage on the device and waits for an acknowledgement. ReadCalStage below
    /// reads the stage back.
    /// </summary>
    public AckResponseHandler SetCalStage(DeviceAddress2 device, ProtocolEnums.CalStage stage)
    {
        AckResponseHandler handler = new AckResponseHandler();
        Packet2 packet = MessageFactory.CreateCalStage(stage);
        Send(packet, device.Address, handler);
        return handler;
    }

    public CalStageHandler ReadCalStage(DeviceAddress2 device)
    {
        CalStageHandler handler = new CalStageHandler();
        Packet2 packet = MessageFactory.CreateReadCalStage();
        Send(packet, device.Address, handler);
        return handler;
    }

    public DeviceInfoHandler ReadStatus(DeviceAddress2 device)
    {
        DeviceInfoHandler handler = new DeviceInfoHandler();
        Packet2 packet = MessageFactory.CreateReadStatus();
        Send(packet, device.Address, handler);
        return handler;
    }

    /// <summary>
    /// Builds the same status packet as ReadStatus but sends it through SendFrame with no device
    /// address.
    /// </summary>
    public DeviceInfoHandler ReadLocalStatus()
    {
        DeviceInfoHandler handler = new DeviceInfoHandler();
        Packet2 packet = MessageFactory.CreateReadStatus();
        SendFrame(packet, handler);
        return handler;
    }

    /// <summary>
    /// Builds a calibrate request with fixed header Address 16360 and Length 3. The channel depends
    /// on the route mode: Reverse gives 48, and any other mode gives 30. It then hands the request
    /// to SendTpcal with a timeout of 5000.
    /// </summary>
    public CommandResponseHandler SendTpcalCommand(IMessage message, RouteMode mode)
    {
        TpcalRequest request = new TpcalRequest();
        request.Command = ProtocolEnums.TPCALCommand.Calibrate;
        request.Header.Address = 16360;
        request.Header.Length = 3;
        if (mode == RouteMode.Reverse)
        {
            request.Channel = 48;
        }
        else
        {
            request.Channel = 30;
        }
        return SendTpcal(message, request, 5000);
    }

    /// <summary>
    /// Routed read with a timeout of 5000. The Alt version builds its packet without Config.
    /// </summary>
    public ChannelSettingHandler ReadChannelSetting(RoutedMessage message)
    {
        ChannelSettingHandler handler = new ChannelSettingHandler();
        Packet2 packet = MessageFactory.CreateReadChannelSetting(message, Config);
        handler.SetTimeout(5000);
        SendRequest(message, packet, handler);
        return handler;
    }

    public ChannelSettingHandler ReadChannelSettingAlt(RoutedMessage message)
    {
        ChannelSettingHandler handler = new ChannelSettingHandler();
        Packet2 packet = MessageFactory.CreateReadChannelSettingAlt(message);
        handler.SetTimeout(5000);
        SendRequest(message, packet, handler);
        return handler;
    }

    /// <summary>
    /// The block header read and write, SendTimedCommand and SetDeviceType all build routed packets
    /// from the message alone and pass no Config.
    /// </summary>
    public ResponseHandler WriteBlockHeader(RoutedMessage message, BlockHeader header)
    {
        ResponseHandler handler = new ResponseHandler();
        Packet2 packet = MessageFactory.CreateWriteBlockHeader(message, header);
        SendRequest(message, packet, handler);
        return handler;
    }

    public BlockHeaderHandler ReadBlockHeader(RoutedMessage message)
    {
        BlockHeaderHandler handler = new BlockHeaderHandler();
        Packet2 packet = MessageFactory.CreateReadBlockHeader(message);
        SendRequest(message, packet, handler);
        return handler;
    }

    /// <summary>
    /// duration, command and value go into the packet unchanged. What duration measures is decided
    /// where the packet is built.
    /// </summary>
    public ResponseHandler SendTimedCommand(RoutedMessage message, ushort duration, byte command, byte value)
    {
        ResponseHandler handler = new ResponseHandler();
        Packet2 packet = MessageFactory.CreateTimedCommand(message, duration, command, value);
        SendRequest(message, packet, handler);
        return handler;
    }

    public ResponseHandler SetDeviceType(RoutedMessage message, ProtocolEnums.DeviceType deviceType)
    {
        ResponseHandler handler = new ResponseHandler();
        Packet2 packet = MessageFactory.CreateDeviceType(message, deviceType);
        SendRequest(message, packet, handler);
        return handler;
    }

    /// <summary>
    /// The CapturingResponseHandler records the device's reply to the capture packet for the caller
    /// to read.
    /// </summary>
    public CapturingResponseHandler CaptureResponse(DeviceAddress2 device)
    {
        CapturingResponseHandler handler = new CapturingResponseHandler();
        Packet2 packet = MessageFactory.CreateCapture();
        Send(packet, device.Address, handler);
        return handler;
    }

    /// <summary>
    /// persist defaults to false, so callers must pass true explicitly to ask for the persist form
    /// of the packet.
    /// </summary>
    public ResponseHandler SetPaMode(DeviceAddress2 device, ProtocolEnums.PAMode mode, bool persist = false)
    {
        ResponseHandler handler = new ResponseHandler();
        Packet2 packet = MessageFactory.CreatePaMode(mode, persist);
        Send(packet, device.Address, handler);
        return handler;
    }

    public PaModeHandler ReadPaMode(DeviceAddress2 device)
    {
        PaModeHandler handler = new PaModeHandler();
        Packet2 packet = MessageFactory.CreateReadPaMode();
        Send(packet, device.Address, handler);
        return handler;
    }

    public OtpInfoHandler ReadOtpInfo(DeviceAddress2 device)
    {
        OtpInfoHandler handler = new OtpInfoHandler();
        Packet2 packet = MessageFactory.CreateReadOtpInfo();
        Send(packet, device.Address, handler);
        return handler;
    }

    public ResponseHandler SetOtpMode(DeviceAddress2 device, bool enabled)
    {
        ResponseHandler handler = new ResponseHandler();
        Packet2 packet = MessageFactory.CreateOtpMode(enabled);
        Send(packet, device.Address, handler);
        return handler;
    }

    /// <summary>
    /// Sends the 16-bit value for the device to check, and reads the result through an
    /// OtpCheckHandler.
    /// </summary>
    public OtpCheckHandler CheckOtp(DeviceAddress2 device, ushort value)
    {
        OtpCheckHandler handler = new OtpCheckHandler();
        Packet2 packet = MessageFactory.CreateOtpCheck(value);
        Send(packet, device.Address, handler);
        return handler;
    }

    public OtpStatusHandler ReadOtpStatus(DeviceAddress2 device)
    {
        OtpStatusHandler handler = new OtpStatusHandler();
        Packet2 packet = MessageFactory.CreateReadOtpStatus();
        Send(packet, device.Address, handler);
        return handler;
    }

    public ResponseHandler WriteOtpValue(DeviceAddress2 device, uint value)
    {
        ResponseHandler handler = new ResponseHandler();
        Packet2 packet = MessageFactory.CreateOtpValue(value);
        Send(packet, device.Address, handler);
        return handler;
    }

    /// <summary>
    /// The timeout of 10000 is set first, before the packet is even built. It is among the longest
    /// waits here, second only to the image header.
    /// </summary>
    public TimedStatusHandler ReadTimedStatus(DeviceAddress2 device)
    {
        TimedStatusHandler handler = new TimedStatusHandler();
        handler.SetTimeout(10000);
        Packet2 packet = MessageFactory.CreateReadTimedStatus();
        Send(packet, device.Address, handler);
        return handler;
    }

    /// <summary>
    /// SetCounter and SetCounterAck send the same counter packet and differ only in the handler
    /// type used to read the reply.
    /// </summary>
    public ResponseHandler SetCounter(DeviceAddress2 device, uint value)
    {
        ResponseHandler handler = new ResponseHandler();
        Packet2 packet = MessageFactory.CreateCounter(value);
        Send(packet, device.Address, handler);
        return handler;
    }

    public AckResponseHandler SetCounterAck(DeviceAddress2 device, uint value)
    {
        AckResponseHandler handler = new AckResponseHandler();
        Packet2 packet = MessageFactory.CreateCounter(value);
        Send(packet, device.Address, handler);
        return handler;
    }

    public CounterHandler ReadCounter(DeviceAddress2 device)
    {
        CounterHandler handler = new CounterHandler();
        Packet2 packet = MessageFactory.CreateReadCounter();
        Send(packet, device.Address, handler);
        return handler;
    }

    public CounterInfoHandler ReadCounterInfo(DeviceAddress2 device)
    {
        CounterInfoHandler handler = new CounterInfoHandler();
        Packet2 packet = MessageFactory.CreateReadCounterInfo();
        Send(packet, device.Address, handler);
        return handler;
    }

    public ResponseHandler SetLogging(DeviceAddress2 device, bool enabled)
    {
        ResponseHandler handler = new ResponseHandler();
        Packet2 packet = MessageFactory.CreateLogging(enabled);
        Send(packet, device.Address, handler);
        return handler;
    }

    /// <summary>
    /// Direct-address text read: CreateReadText takes no message or Config, unlike the routed
    /// ReadText overload above.
    /// </summary>
    public TextHandler ReadText(DeviceAddress2 device)
    {
        TextHandler handler = new TextHandler();
        Packet2 packet = MessageFactory.CreateReadText();
        Send(packet, device.Address, handler);
        return handler;
    }

    public ResponseHandler WriteText(DeviceAddress2 device, string text)
    {
        ResponseHandler handler = new ResponseHandler();
        Packet2 packet = MessageFactory.CreateWriteText(text);
        Send(packet, device.Address, handler);
        return handler;
    }

    public LogHandler ReadLog(DeviceAddress2 device)
    {
        LogHandler handler = new LogHandler();
        Packet2 packet = MessageFactory.CreateReadLog();
        Send(packet, device.Address, handler);
        return handler;
    }

    public ReportHandler ReadReport(DeviceAddress2 device)
    {
        ReportHandler handler = new ReportHandler();
        Packet2 packet = MessageFactory.CreateReadReport();
        Send(packet, device.Address, handler);
        return handler;
    }

    public TableHandler ReadTable(DeviceAddress2 device)
    {
        TableHandler handler = new TableHandler();
        Packet2 packet = MessageFactory.CreateReadTable();
        Send(packet, device.Address, handler);
        return handler;
    }

    /// <summary>
    /// WriteTable and WriteTableAlt take the same TableData but use different factory methods, so
    /// the packets sent are not the same.
    /// </summary>
    public ResponseHandler WriteTable(DeviceAddress2 device, TableData table)
    {
        ResponseHandler handler = new ResponseHandler();
        Packet2 packet = MessageFactory.CreateWriteTable(table);
        Send(packet, device.Address, handler);
        return handler;
    }

    public ResponseHandler WriteTableAlt(DeviceAddress2 device, TableData table)
    {
        ResponseHandler handler = new ResponseHandler();
        Packet2 packet = MessageFactory.CreateWriteTableAlt(table);
        Send(packet, device.Address, handler);
        return handler;
    }

    /// <summary>
    /// Sends the selector byte straight to a device address.
    /// </summary>
    public ResponseHandler SendSelector(DeviceAddress2 device, byte selector)
    {
        ResponseHandler handler = new ResponseHandler();
        Packet2 packet = MessageFactory.CreateSelector(selector);
        Send(packet, device.Address, handler);
        return handler;
    }

    /// <summary>
    /// Builds the same unrouted selector packet as the overload above, but sends it through
    /// SendRequest with the message. The message decides where the packet goes, while the packet
    /// itself carries no routing data from it.
    /// </summary>
    public ResponseHandler SendSelector(IMessage message, byte selector)
    {
        ResponseHandler handler = new ResponseHandler();
        Packet2 packet = MessageFactory.CreateSelector(selector);
        SendRequest(message, packet, handler);
        return handler;
    }
}
