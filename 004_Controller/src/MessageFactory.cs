using Window = Oblania.Controller.Window;
using System;
using System.Collections.Generic;
using System.Linq;
using Opcode = EnumCodec.OpcodeType;
using SetupCommand = EnumCodec.SetupCommand;

/// <summary>
/// Builds the requests the device facade (DeviceController, ControllerSession) sends. Each request
/// is a link command: the message type its target is reached by, and the bytes of the device
/// protocol's message (010): an OpcodePacket (opcode, then its record) or, for the setup commands,
/// a SetupMessage. <paramref name="config"/> is the session the request belongs to; the protocol's
/// records carry no field for it.
/// </summary>
public static partial class MessageFactory
{
    /// <summary>
    /// What kind of thing a target is.
    /// </summary>
    public enum FrameClass
    {
        Device
    }

    /// <summary>
    /// How a target is reached: over the mesh to one device, or the controller itself.
    /// </summary>
    public enum FrameCategory
    {
        Unicast,
        Local
    }

    /// <summary>
    /// A command with its opcode and record, sent the way the target is reached.
    /// </summary>
    private static CommandMessage Request(IMessage target, Opcode opcode, IRecordSerializer record)
    {
        return Message(target, new OpcodePacket(opcode, record).ToBytes());
    }

    /// <summary>
    /// A command whose body is already encoded: the opcode, then the body bytes.
    /// </summary>
    private static CommandMessage Request(IMessage target, Opcode opcode, byte[] body)
    {
        byte[] bytes = new byte[EnumCodec.GetOpcodeLength(opcode) + body.Length];
        int offset = EnumCodec.WriteOpcode(bytes, 0, opcode);
        Array.Copy(body, 0, bytes, offset, body.Length);
        return Message(target, bytes);
    }

    private static CommandMessage Setup(SetupCommand command, IMatrixSerializer payload)
    {
        return new CommandMessage { Type = ProtocolEnums.MessageType.Setup, Payload = new SetupMessage(command, payload).Serialize() };
    }

    private static CommandMessage Message(IMessage target, byte[] bytes)
    {
        ProtocolEnums.MessageType type = target == null ? ProtocolEnums.MessageType.Local : target.GetMessageKind();
        return new CommandMessage { Type = type, Payload = bytes };
    }

    #region Lamp, keypad, logic, content

    /// <summary>
    /// Sets the target's lamp to the level as its brightness, on when the level is above 0 (the lamp
    /// request's state block; its other parts unset). The request holds no channel or fade time: the
    /// target addresses the lamp, and the fade is not sent.
    /// </summary>
    public static Packet2 CreateLampStateRequest(IMessage target, ChannelAddress channel, ushort level, ushort fadeTime, ProtocolEnums.SetLampStateOptions options)
    {
        CodecBlock state = new ServiceLampState(null, new Brightness(level), null,
            new PowerStateRecord(level > 0 ? EnumCodec.PowerState.kPowerStateType_PowerOn : EnumCodec.PowerState.kPowerStateType_PowerOff)).ToCodecBlock();
        return Request(target, Opcode.kOpcodeType_ControlSetLampState, new LampStateRequest(state, options));
    }

    /// <summary>
    /// Runs a keypad command (a button push, identify, lock...) with its argument.
    /// </summary>
    public static Packet2 CreateKeypadCommand(IMessage target, ProtocolEnums.TKeypadCommand command, int argument)
    {
        return Request(target, Opcode.kOpcodeType_KeypadCommand, new KeypadCommandMessage(new KeypadCommandEntry(command, argument)));
    }

    /// <summary>
    /// One logic action on the channel with up to LogicBlock.MaxRules rules (SetLogic's record).
    /// </summary>
    public static Packet2 CreateLogicActionRequest(IMessage target, ChannelAddress address, ProtocolEnums.TLogicAction action, List<LogicAction> items, uint config)
    {
        LogicRule[] rules = new LogicRule[LogicBlock.MaxRules];
        for (int i = 0; i < rules.Length; i++)
            rules[i] = i < items.Count ? items[i] : new LogicRule();
        return Request(target, Opcode.kOpcodeType_SetLogic, new LogicBlock(address.ToInterfaceRecord(), action, (ushort)items.Count, rules));
    }

    /// <summary>
    /// Splits the content into the blocks the device stores, one StoreContent command each (010's
    /// DataBlock: the destination channel as its tag and the device as its value, the content type,
    /// the block's index and the block count, then up to DataBlock.MaxDataLength bytes).
    /// </summary>
    public static List<Packet2> CreateContentPackets(IMessage target, Address destination, ProtocolEnums.ContentType type, byte[] content, uint config)
    {
        List<Packet2> packets = new List<Packet2>();
        int blockSize = (int)Oblania.Types.DataBlock.MaxDataLength;
        ushort count = (ushort)Math.Max(1, (content.Length + blockSize - 1) / blockSize);
        TaggedPayload2 header = new TaggedPayload2(destination.Channel, new UInt32Value2 { Value = destination.Device });
        for (ushort index = 0; index < count; index++)
        {
            byte[] block = content.Skip(index * blockSize).Take(blockSize).ToArray();
            Oblania.Types.DataBlock record = new Oblania.Types.DataBlock(header, type, index, count, (ushort)block.Length, block);
            packets.Add(Request(target, Opcode.kOpcodeType_StoreContent, record));
        }
        return packets;
    }

    #endregion

    #region Generic commands

    /// <summary>
    /// A command given by its opcode and its encoded record.
    /// </summary>
    public static Packet2 CreateCommandRequest(IMessage target, ProtocolEnums.OpcodeType code, byte[] data, uint config)
    {
        return Request(target, code, data ?? new byte[0]);
    }

    /// <summary>
    /// A setup command given by its command and payload.
    /// </summary>
    public static Packet2 CreateSetupRequest(ProtocolEnums.SetupCommand command, IMatrixSerializer payload)
    {
        return Setup(command, payload);
    }

    #endregion

    #region Device management

    /// <summary>
    /// Blinks the device's LEDs (Identify).
    /// </summary>
    public static Packet2 identifyRQ(DeviceAddress2 device, uint config)
    {
        return Setup(SetupCommand.kSetupCommandType_Identify, new LampTarget());
    }

    /// <summary>
    /// A mask of 0 stops the blinking (Unidentify); any other mask blinks them (the protocol's
    /// Identify carries no per-LED mask).
    /// </summary>
    public static Packet2 identifyRQ(DeviceAddress2 device, byte enableMask, uint config)
    {
        return Setup(enableMask == 0 ? SetupCommand.kSetupCommandType_Unidentify : SetupCommand.kSetupCommandType_Identify, new LampTarget());
    }

    public static Packet2 commandEmergencyCfg(IMessage device, ProtocolEnums.TEmergencyCfg cfg, uint config)
    {
        return Request(device, Opcode.kOpcodeType_SetEmergencyMode, new EmergencyConfigRecord(cfg));
    }

    /// <summary>
    /// Enters or leaves the emergency state; the device leaves it by itself after timeout (0: never).
    /// </summary>
    public static Packet2 commandEmergencyState(IMessage device, ProtocolEnums.TEmergencyState state, uint timeout)
    {
        return Request(device, Opcode.kOpcodeType_EmergencyMode, new EmergencyStateRecord(state, timeout));
    }

    public static Packet2 commandStartupConfig(IMessage device, ProtocolEnums.TStartupConfig mode, uint config)
    {
        return Request(device, Opcode.kOpcodeType_ConfigStartup, new StartupRecord2(default(EnumCodec.TStartupCmd), mode, 0, 0));
    }

    /// <summary>
    /// Starts the device's internal calibration of the given type (cold/hot or warm).
    /// </summary>
    public static Packet2 CreateCalculationRequest(IMessage target, uint config, ProtocolEnums.TCalType calType)
    {
        return Request(target, Opcode.kOpcodeType_SetStartInternalCalibration, new CalibrationRecord(calType));
    }

    /// <summary>
    /// Asks the device for the status of its last message.
    /// </summary>
    public static Packet2 CreateStatusRequest(IMessage target, uint config)
    {
        return Request(target, Opcode.kOpcodeType_GetMessageStatus, new byte[0]);
    }

    /// <summary>
    /// Asks again for the parts of a status that did not arrive: their indexes, 16-bit big-endian.
    /// </summary>
    public static Packet2 CreateFollowUpRequest(IMessage target, List<ushort> missing, uint config)
    {
        return Request(target, Opcode.kOpcodeType_GetMessageStatus, missing.SelectMany(DeviceConverter.UInt16ToBigEndian).ToArray());
    }

    public static Packet2 CreateStatusRequest(IMessage target, StatusQuery query, uint config)
    {
        return Request(target, Opcode.kOpcodeType_GetMessageStatus, new byte[] { query.Selector });
    }

    #endregion

    #region Hub requests (the service layer's controller)

    /// <summary>
    /// A setup command that carries no payload (the protocol's request of a Get* setup command).
    /// </summary>
    private class NoPayload : IMatrixSerializer
    {
        public int WriteMatrix(byte[] dest, int offset)
        {
            return offset;
        }

        public int MatrixLength()
        {
            return 0;
        }

        public int ReadMatrix(byte[] src, int offset)
        {
            return offset;
        }
    }

    /// <summary>
    /// A command to the device at the long address (0: the controller itself).
    /// </summary>
    private static CommandMessage Request(ulong address, Opcode opcode, IRecordSerializer record)
    {
        ProtocolEnums.MessageType type = address == 0 ? ProtocolEnums.MessageType.Local : ProtocolEnums.MessageType.Unicast;
        return new CommandMessage { Type = type, Payload = new OpcodePacket(opcode, record).ToBytes() };
    }

    /// <summary>
    /// The heartbeat: a NoOp the device answers with its status.
    /// </summary>
    public static Packet2 CreateHeartbeat(ulong address)
    {
        return Request(address, Opcode.kOpcodeType_NoOp, null);
    }

    /// <summary>
    /// Asks the device at the long address for the status of its last message.
    /// </summary>
    public static Packet2 CreateStatusRequest(ulong address)
    {
        return Request(address, Opcode.kOpcodeType_GetMessageStatus, null);
    }

    /// <summary>
    /// Asks a network interface of the device (its type) for its address mode, address, mask and
    /// gateway.
    /// </summary>
    public static Packet2 CreateNetworkInterfaceRequest(ulong address, ProtocolEnums.TNetworkInterfaceType type)
    {
        return Request(address, Opcode.kOpcodeType_GetNetworkInterfaceParameters, new NetworkInterfaceInfo(type, 0, 0, 0, 0));
    }

    /// <summary>
    /// Reads the entry at the index of the device's neighbor table.
    /// </summary>
    public static Packet2 CreateNeighborTableRequest(ulong address, byte index)
    {
        return Request(address, Opcode.kOpcodeType_DiagnosticReadNeighborTableEntry, new ByteValuePayload(index));
    }

    /// <summary>
    /// A setup command with no payload: GetVersionInfo, GetSatelliteParams, GetNetworkParams, TestTxRx.
    /// </summary>
    public static Packet2 CreateSetupQuery(SetupCommand command)
    {
        return Setup(command, new NoPayload());
    }

    #endregion

    #region Session invocations, window and id batches

    /// <summary>
    /// The session's long-running invocation (InvokeLongRunning, no record).
    /// </summary>
    public static Packet2 CreateLongRunningRequest(IMessage target, uint config)
    {
        return Request(target, Opcode.kOpcodeType_InvokeLongRunning, (IRecordSerializer)null);
    }

    /// <summary>
    /// An invocation on the channel (InvokeWithArgs: the channel's interface record).
    /// </summary>
    public static Packet2 CreateArgsRequest(IMessage target, ChannelAddress address, uint config)
    {
        return Request(target, Opcode.kOpcodeType_InvokeWithArgs, new HeaderRecord2(address.ToInterfaceRecord()));
    }

    /// <summary>
    /// The session's query (InvokeQuery, no record).
    /// </summary>
    public static Packet2 CreateQueryRequest(IMessage target, uint config)
    {
        return Request(target, Opcode.kOpcodeType_InvokeQuery, (IRecordSerializer)null);
    }

    /// <summary>
    /// The window sent after a lamp state or keypad command (SetTargetWindow): the target's id, the area and
    /// the two ranges.
    /// </summary>
    public static Packet2 CreateWindowRequest(IMessage target, ushort targetId, Window lampArea, Range firstBlock, Range secondBlock, uint config)
    {
        return Request(target, Opcode.kOpcodeType_SetTargetWindow, new TargetWindowRecord
        {
            TargetId = targetId, Left = lampArea.Left, Top = lampArea.Top, Right = lampArea.Right, Bottom = lampArea.Bottom,
            First = firstBlock, Second = secondBlock
        });
    }

    /// <summary>
    /// One batch of ids (StoreGuidBatch: a count, then the ids, 16 bytes each).
    /// </summary>
    public static Packet2 CreateGuidBatchRequest(IMessage target, List<Guid> ids, uint config)
    {
        return Request(target, Opcode.kOpcodeType_StoreGuidBatch, new ConnectedPanIds((byte)ids.Count, ids.ToArray()));
    }

    /// <summary>
    /// An invocation with three byte arguments (InvokeWithBytes: 010's ByteTriple).
    /// </summary>
    public static Packet2 CreateBytesRequest(IMessage target, uint config, byte first, byte second, byte third)
    {
        return Request(target, Opcode.kOpcodeType_InvokeWithBytes, new ByteTriple(first, second, third));
    }

    #endregion
}
