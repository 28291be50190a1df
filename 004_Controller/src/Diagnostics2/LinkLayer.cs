using System;
using System.Collections.Generic;
using Oblania.Generated;

namespace Diagnostics2
{
    /// <summary>
    /// Debug log of the controller layer; the lines go to the trace listeners.
    /// </summary>
    public static class Logger
    {
        public static void Log(string message)
        {
            System.Diagnostics.Trace.WriteLine(message);
        }

        public static void LogDebug(string format, params object[] args)
        {
            System.Diagnostics.Trace.WriteLine(args == null || args.Length == 0 ? format : string.Format(format, args));
        }

        public static void Debug(string message)
        {
            System.Diagnostics.Trace.WriteLine(message);
        }

        public static void LogInfo(string message)
        {
            System.Diagnostics.Trace.WriteLine(message);
        }

        public static void Verbose(string message)
        {
            System.Diagnostics.Trace.WriteLine(message);
        }

        public static void LogError(string message)
        {
            System.Diagnostics.Trace.TraceError(message);
        }

        public static void Error(string format, params object[] args)
        {
            System.Diagnostics.Trace.TraceError(args == null || args.Length == 0 ? format : string.Format(format, args));
        }

        public static void Write(string message)
        {
            System.Diagnostics.Trace.WriteLine(message);
        }

        public static void DebugFormat(string format, params object[] args)
        {
            LogDebug(format, args);
        }

        /// <summary>An information line, written as a debug line.</summary>
        public static void InfoFormat(string format, params object[] args)
        {
            LogDebug(format, args);
        }
    }
}

/// <summary>
/// The controller layer's log (Logger.Instance.Write, and Logger.Log, also where a file imports
/// Diagnostics2, whose Logger this global name hides); the lines go to Diagnostics2.Logger.
/// </summary>
public partial class Logger
{
    public static void DebugLogMessage(string message)
    {
        Diagnostics2.Logger.Log(message);
    }

    public static Logger Instance { get; } = new Logger();

    public static void Log(string message)
    {
        Diagnostics2.Logger.Log(message);
    }

    public void Write(string format, params object[] args)
    {
        Diagnostics2.Logger.LogDebug(format, args);
    }
}

/// <summary>
/// One frame read from a channel: its sequence number and payload.
/// </summary>
public class IncomingDataEventArgs : EventArgs
{
    public IncomingDataEventArgs(ushort sequenceNumber, byte[] data)
    {
        SequenceNumber = sequenceNumber;
        Data = data;
    }

    public ushort SequenceNumber { get; private set; }

    public byte[] Data { get; private set; }
}

/// <summary>
/// An acknowledgement frame (0xAB): the sequence number, which is the transaction id it acknowledges.
/// </summary>
public class AckEventArgs : EventArgs
{
    public AckEventArgs(ushort transactionId)
    {
        TransactionId = transactionId;
    }

    public ushort TransactionId { get; private set; }
}

/// <summary>
/// The four-byte frame header of the device link: command byte (0xCF data, 0xAB ack), payload
/// length, then the sequence number big-endian.
/// </summary>
public partial class HidPacket
{
    public byte TcpCommandByte { get; set; }

    public byte PacketSize { get; set; }

    public ushort SequenceNumber { get; set; }

    public static HidPacket Parse(byte[] header)
    {
        return new HidPacket
        {
            TcpCommandByte = header[0],
            PacketSize = header[1],
            SequenceNumber = (ushort)((header[2] << 8) | header[3])
        };
    }

    /// <summary>
    /// Reads the four header bytes at offset into this header; returns the offset after them.
    /// </summary>
    public int Read(byte[] data, int offset)
    {
        TcpCommandByte = data[offset];
        PacketSize = data[offset + 1];
        SequenceNumber = (ushort)((data[offset + 2] << 8) | data[offset + 3]);
        return offset + 4;
    }

    public byte[] GetBytes()
    {
        return new byte[] { TcpCommandByte, PacketSize, (byte)(SequenceNumber >> 8), (byte)SequenceNumber };
    }

    /// <summary>Reads the header as Read does (ImportBinary and ParseFrom alike).</summary>
    public int ImportBinary(byte[] data, int offset)
    {
        return Read(data, offset);
    }

    public int ParseFrom(byte[] data, int offset)
    {
        return Read(data, offset);
    }
}

/// <summary>
/// The device link over plain TCP, port 8125.
/// </summary>
public class UnsecuredConnection : SocketChannel
{
    public UnsecuredConnection(string ipAddress) : base(ipAddress, 8125)
    {
    }
}

/// <summary>
/// Link-layer envelope around every frame payload: one opcode byte, then the body. A request
/// carries the transaction id, the destination and the command; a received packet carries a
/// message header and the reply; a packet status carries the transaction id and the send status.
/// </summary>
public class LinkFrame
{
    public LinkFrame(ProtocolEnums.LinkOpcode opcode, RequestPayload request)
    {
        Opcode = opcode;
        Request = request;
    }

    /// <summary>
    /// An empty frame for Read to fill (the TLS link reads each queued frame back before wrapping it).
    /// </summary>
    public LinkFrame()
    {
    }

    private byte[] raw;

    public ProtocolEnums.LinkOpcode Opcode { get; set; }

    public RequestPayload Request { get; private set; }

    public MessageHeader Response { get; private set; }

    public SendConfirmation Confirmation { get; private set; }

    /// <summary>
    /// The body of a packet status frame a channel raises itself (the cloud channel's local ack).
    /// </summary>
    public SendConfirmation Payload
    {
        get { return Confirmation; }
        set { Confirmation = value; }
    }

    public byte[] GetBytes()
    {
        if (Request == null && raw != null)
            return (byte[])raw.Clone();
        List<byte> bytes = new List<byte>();
        bytes.Add((byte)Opcode);
        if (Request == null && Confirmation != null)
        {
            bytes.AddRange(Confirmation.GetBytes());
            return bytes.ToArray();
        }
        bytes.AddRange(Request.GetBytes());
        return bytes.ToArray();
    }

    public static LinkFrame Parse(byte[] data)
    {
        LinkFrame frame = new LinkFrame();
        frame.Opcode = (ProtocolEnums.LinkOpcode)data[0];
        if (frame.Opcode == ProtocolEnums.LinkOpcode.kLinkOpcode_PacketReceived)
        {
            frame.Response = MessageHeader.Parse(data, 1);
        }
        else if (frame.Opcode == ProtocolEnums.LinkOpcode.kLinkOpcode_PacketStatus)
        {
            frame.Confirmation = SendConfirmation.Parse(data, 1);
        }
        return frame;
    }

    /// <summary>
    /// Reads the frame from offset to the end of data, keeping its bytes as they stand (GetBytes
    /// returns them); a received packet or packet status is parsed as Parse does.
    /// </summary>
    public int Read(byte[] data, int offset)
    {
        raw = new byte[Math.Max(0, data.Length - offset)];
        Buffer.BlockCopy(data, offset, raw, 0, raw.Length);
        if (raw.Length > 0)
        {
            LinkFrame parsed = Parse(raw);
            Opcode = parsed.Opcode;
            Response = parsed.Response;
            Confirmation = parsed.Confirmation;
        }
        return data.Length;
    }

    /// <summary>Reads the frame as Read does (ImportBinary and Decode alike).</summary>
    public int ImportBinary(byte[] data, int offset)
    {
        return Read(data, offset);
    }

    public int Decode(byte[] data, int offset)
    {
        return Read(data, offset);
    }

    public byte[] Encode()
    {
        return GetBytes();
    }
}

/// <summary>
/// Body of a request: transaction id (big-endian), destination, message type, the header that type
/// carries (a group's or a broadcast's, CommandMessage.Header), command bytes.
/// </summary>
public class RequestPayload
{
    public RequestPayload(ushort transactionId, Destination destination, CommandMessage message)
    {
        TransactionId = transactionId;
        Destination = destination;
        Message = message;
    }

    public ushort TransactionId { get; private set; }

    public Destination Destination { get; private set; }

    public CommandMessage Message { get; private set; }

    public byte[] GetBytes()
    {
        List<byte> bytes = new List<byte>();
        bytes.Add((byte)(TransactionId >> 8));
        bytes.Add((byte)TransactionId);
        bytes.AddRange(Destination.GetBytes());
        bytes.Add((byte)Message.Type);
        bytes.AddRange(Message.Header);
        bytes.AddRange(Message.Payload);
        return bytes.ToArray();
    }
}

/// <summary>
/// Body of a packet status: the transaction id and how its send went.
/// </summary>
public class SendConfirmation
{
    public ushort TransactionId { get; set; }

    public OblaniaStatus Status { get; set; } = new OblaniaStatus();

    /// <summary>The transaction id and status, the same values as TransactionId and Status.</summary>
    public ushort ResponseSeqNum
    {
        get { return TransactionId; }
        set { TransactionId = value; }
    }

    public OblaniaStatus RequestStatus
    {
        get { return Status; }
        set { Status = value; }
    }

    public ushort SequenceId
    {
        get { return TransactionId; }
        set { TransactionId = value; }
    }

    public byte[] GetBytes()
    {
        List<byte> bytes = new List<byte>();
        bytes.Add((byte)(TransactionId >> 8));
        bytes.Add((byte)TransactionId);
        bytes.AddRange(Status.serialize());
        return bytes.ToArray();
    }

    public static SendConfirmation Parse(byte[] data, int offset)
    {
        return new SendConfirmation
        {
            TransactionId = (ushort)((data[offset] << 8) | data[offset + 1]),
            Status = OblaniaStatus.deserialize_in(data, offset + 2)
        };
    }
}

/// <summary>
/// A reply as it comes off the link: the route it came from, the link quality, the status the
/// device gave and the reply message, whose transaction id names the request it answers.
/// </summary>
public partial class MessageHeader
{
    public MessageHeader()
    {
        Reply = new CommandMessage();
        srcRoute = new Destination();
        connQuality = new FrameHeader();
        Status = new OblaniaStatus();
    }

    public CommandMessage Reply { get; set; }

    public Destination Request { get { return srcRoute; } set { srcRoute = value; } }

    public Destination srcRoute;

    public FrameHeader connQuality;

    public OblaniaStatus Status { get; set; }

    /// <summary>
    /// Layout after the opcode: transaction id (2, big-endian), status, link quality (1), then the
    /// reply's type byte and its bytes.
    /// </summary>
    public static MessageHeader Parse(byte[] data, int offset)
    {
        MessageHeader header = new MessageHeader();
        ushort transactionId = (ushort)((data[offset] << 8) | data[offset + 1]);
        offset += 2;
        header.Status = OblaniaStatus.deserialize_in(data, offset);
        offset += header.Status.serialLength();
        header.connQuality.LinkQuality = data[offset++];
        CommandMessage reply = new CommandMessage();
        reply.Type = (ProtocolEnums.MessageType)data[offset++];
        reply.Payload = new byte[data.Length - offset];
        System.Array.Copy(data, offset, reply.Payload, 0, reply.Payload.Length);
        reply.TransactionId = transactionId;
        header.Reply = reply;
        return header;
    }
}

/// <summary>
/// Link quality of the hop a reply came in on.
/// </summary>
public class FrameHeader
{
    public byte LinkQuality { get; set; }
}

/// <summary>
/// Where a request goes: the interface, and on the mesh the address kind with its addresses.
/// </summary>
public class Destination
{
    public Destination()
    {
        ZigbeeRoutingInformation = new AddressingInfo();
        WmpUnicastMac = new MacRoute();
    }

    public ProtocolEnums.InterfaceType InterfaceType { get; set; }

    public AddressingInfo ZigbeeRoutingInformation { get; set; }

    public MacRoute WmpUnicastMac { get; set; }

    public byte[] GetBytes()
    {
        List<byte> bytes = new List<byte>();
        bytes.Add((byte)InterfaceType);
        bytes.AddRange(ZigbeeRoutingInformation.GetBytes());
        return bytes.ToArray();
    }
}

public class MacRoute
{
    public MacAddress2 RemoteMac { get; set; }
}

/// <summary>
/// Mesh addressing: the kind of address and the entry that kind reads.
/// </summary>
public class AddressingInfo
{
    public AddressingInfo()
    {
        InterPanInitiatorOrUnknownEntry = new MeshAddress();
        NwkAddressWithMac = new MeshAddress();
        Indirect = new MeshAddress();
        LocalEndpoint = new EndpointAddress();
    }

    public ProtocolEnums.ZigbeeAddressType AddressType { get; set; }

    public MeshAddress InterPanInitiatorOrUnknownEntry { get; set; }

    public MeshAddress NwkAddressWithMac { get; set; }

    public MeshAddress Indirect { get; set; }

    public EndpointAddress LocalEndpoint { get; set; }

    /// <summary>
    /// Address kind (1), then the 8-byte MAC and 2-byte network address of the entry the kind
    /// selects, or the endpoint source byte for a broadcast.
    /// </summary>
    public byte[] GetBytes()
    {
        List<byte> bytes = new List<byte>();
        bytes.Add((byte)AddressType);
        MeshAddress entry = null;
        switch (AddressType)
        {
            case ProtocolEnums.ZigbeeAddressType.kZigbeeAddressType_InterpanLong:
                entry = InterPanInitiatorOrUnknownEntry;
                break;
            case ProtocolEnums.ZigbeeAddressType.kZigbeeAddressType_NetworkedLong:
                entry = NwkAddressWithMac;
                break;
            case ProtocolEnums.ZigbeeAddressType.kZigbeeAddressType_NetworkedShort:
                entry = Indirect;
                break;
            case ProtocolEnums.ZigbeeAddressType.kZigbeeAddressType_NetworkedBroadcast:
                bytes.Add(LocalEndpoint.Source);
                break;
        }
        if (entry != null)
        {
            bytes.AddRange(entry.MacAddress != null ? entry.MacAddress.value : new byte[8]);
            bytes.Add((byte)(entry.NwkAddress >> 8));
            bytes.Add((byte)entry.NwkAddress);
        }
        return bytes.ToArray();
    }
}

public class MeshAddress
{
    public OblaniaEUI64 MacAddress { get; set; }

    public ushort NwkAddress { get; set; }
}

public class EndpointAddress
{
    public byte Source { get; set; }
}
