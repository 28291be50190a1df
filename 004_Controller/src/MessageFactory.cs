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
/// A request that no opcode or setup command of the protocol carries throws NotSupportedException
/// naming it.
/// </summary>
public static partial class MessageFactory
{
    /// <summary>
    /// The part of a device a command is for.
    /// </summary>
    public enum OBLANIA_MESSAGE_INTERFACE
    {
        ZIGBEE,
        ANALOG_IO,
        BUTTON,
        CLOCK,
        CONTACT_CLOSURE,
        DALI_IN,
        DALI_OUT,
        DMX,
        ETHERNET,
        GREEN_PHY,
        KEYPAD,
        MEMORY,
        SATELLITE,
        SPI,
        TIMER,
        TRIAC,
        USB,
        DMX_INPUT,
        ANALOG_INPUT,
        WIFI,
        Belridor
    }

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

    private static NotSupportedException Unsupported(string request)
    {
        return new NotSupportedException("No opcode or setup command of the device protocol carries the " + request + " request.");
    }

    #region Lamp, keypad, logic, content

    /// <summary>
    /// Sets the lamp at the channel (its index is the lamp's id) to the level, fading over fadeTime.
    /// </summary>
    public static Packet2 CreateLampStateRequest(IMessage target, ChannelAddress channel, ushort level, ushort fadeTime, ProtocolEnums.SetLampStateOptions options)
    {
        CodecBlock state = new CodecBlock(new Range(level, level), new ShortId(channel.Index), new Counter(fadeTime),
            new PowerStatus(level > 0 ? EnumCodec.PowerState.kPowerStateType_PowerOn : EnumCodec.PowerState.kPowerStateType_PowerOff));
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
    /// One logic action on the channel with up to LogicCommandMessage.MaxEntries entries.
    /// </summary>
    public static Packet2 CreateLogicActionRequest(IMessage target, ChannelAddress address, ProtocolEnums.TLogicAction action, List<LogicAction> items, uint config)
    {
        LogicCommandMessage message = new LogicCommandMessage(address.ToInterfaceChannel(), action, (ushort)items.Count, items.ToArray());
        return Request(target, Opcode.kOpcodeType_SetLogic, message.SerializeToBytes());
    }

    /// <summary>
    /// Splits the content into the blocks the device stores, one StoreContent command each.
    /// </summary>
    public static List<Packet2> CreateContentPackets(IMessage target, Address destination, ProtocolEnums.ContentType type, byte[] content, uint config)
    {
        List<Packet2> packets = new List<Packet2>();
        int blockSize = ContentBlockSize;
        ushort count = (ushort)Math.Max(1, (content.Length + blockSize - 1) / blockSize);
        for (ushort index = 0; index < count; index++)
        {
            byte[] block = content.Skip(index * blockSize).Take(blockSize).ToArray();
            List<byte> body = new List<byte>();
            body.AddRange(DeviceConverter.UInt16ToBigEndian(destination.Channel));
            body.AddRange(DeviceConverter.UInt16ToBigEndian(destination.Device));
            body.Add((byte)type);
            body.AddRange(DeviceConverter.UInt16ToBigEndian(index));
            body.AddRange(DeviceConverter.UInt16ToBigEndian(count));
            body.Add((byte)block.Length);
            body.AddRange(block);
            packets.Add(Request(target, Opcode.kOpcodeType_StoreContent, body.ToArray()));
        }
        return packets;
    }

    /// <summary>
    /// Content bytes per StoreContent command: what is left of a 255-byte link frame after the
    /// link envelope, the destination and the block header.
    /// </summary>
    public const int ContentBlockSize = 200;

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
    /// A mask of 0 stops the blinking (Unidentify); set bits blink those LEDs.
    /// </summary>
    public static Packet2 identifyRQ(DeviceAddress2 device, byte enableMask, uint config)
    {
        if (enableMask == 0)
        {
            return Setup(SetupCommand.kSetupCommandType_Unidentify, new LampTarget());
        }
        return Setup(SetupCommand.kSetupCommandType_Identify, new LampTarget(enableMask, new CodecBlock(), ProtocolEnums.SetLampStateOptions.kSetLampStateOptions_SetAll));
    }

    public static Packet2 commandEmergencyCfg(IMessage device, ProtocolEnums.TEmergencyCfg cfg, uint config)
    {
        return Request(device, Opcode.kOpcodeType_SetEmergencyMode, new EmergencyConfigRecord(cfg));
    }

    public static Packet2 commandEmergencyState(IMessage device, ProtocolEnums.TEmergencyState state, uint config)
    {
        return Request(device, Opcode.kOpcodeType_EmergencyMode, new byte[] { (byte)state });
    }

    public static Packet2 commandStartupConfig(IMessage device, ProtocolEnums.TStartupConfig mode, uint config)
    {
        return Request(device, Opcode.kOpcodeType_ConfigStartup, new StartupRecord2(default(EnumCodec.TStartupCmd), mode, 0, 0));
    }

    /// <summary>
    /// Asks the calibration of the given type (cold/hot or warm).
    /// </summary>
    public static Packet2 CreateCalculationRequest(IMessage target, uint config, ProtocolEnums.TCalType calType)
    {
        return Request(target, Opcode.kOpcodeType_ForceCalTableTransfer, new CalTypeMessage(calType).ToBytes());
    }

    /// <summary>
    /// Asks the device for the status of its last message.
    /// </summary>
    public static Packet2 CreateStatusRequest(IMessage target, uint config)
    {
        return Request(target, Opcode.kOpcodeType_GetMessageStatus, new byte[0]);
    }

    public static Packet2 CreateStatusRequest(IMessage target, StatusQuery query, uint config)
    {
        return Request(target, Opcode.kOpcodeType_GetMessageStatus, new byte[] { query.Selector });
    }

    #endregion

    #region Requests the protocol has no command for

    public static Packet2 CreateLongRunningRequest(IMessage target, uint config)
    {
        throw Unsupported("long-running invocation");
    }

    public static Packet2 CreateArgsRequest(IMessage target, ChannelAddress address, uint config)
    {
        throw Unsupported("invocation with channel arguments");
    }

    public static Packet2 CreateQueryRequest(IMessage target, uint config)
    {
        throw Unsupported("session query");
    }

    public static Packet2 CreateBytesRequest(IMessage target, uint config, byte first, byte second, byte third)
    {
        throw Unsupported("three-byte invocation");
    }

    #endregion
}
