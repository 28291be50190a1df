// The types of the keyed TLS link to a hub (Tcp.cs, port 8124) and its factories:
// Tcp.cs's link base is the Transport stack's Transport; its TCP packet (opcode, 16-byte key, body)
// is 010's TcpMessage, whose batch body for kTcpOpcode_MultiRemoteUsb (frame count, total bytes)
// is ValueRange. ConnectionFactory hands out CommandChannels, DeviceSocketFactory Transports.
global using NetConnection = Transport;
global using OutboundPacket = TcpMessage;
global using BatchPayload = ValueRange;
global using ConnectionBase = CommandChannel;
global using DeviceSocket = Transport;
global using MessageSocket = Transport;

using System;
using System.Collections.Generic;
using System.Threading.Tasks;

/// <summary>
/// One frame of the device link as a TCP packet's body: the four-byte frame header (0xCF, length,
/// sequence number) followed by the link frame's bytes.
/// </summary>
public class EncodedMessage : IRowSerializer
{
    public EncodedMessage(HidPacket frame, LinkFrame link)
    {
        Frame = frame;
        Link = link;
    }

    public HidPacket Frame { get; private set; }

    public LinkFrame Link { get; private set; }

    /// <summary>The frame header and link frame, the same values as Frame and Link.</summary>
    public HidPacket Header { get { return Frame; } }

    public LinkFrame Body { get { return Link; } }

    public byte[] GetBytes()
    {
        return ToBytes();
    }

    public byte[] ToBytes()
    {
        byte[] bytes = new byte[RowLength()];
        WriteRow(bytes, 0);
        return bytes;
    }

    public int WriteRow(byte[] buffer, int offset)
    {
        byte[] header = Frame.GetBytes();
        byte[] link = Link.GetBytes();
        Buffer.BlockCopy(header, 0, buffer, offset, header.Length);
        Buffer.BlockCopy(link, 0, buffer, offset + header.Length, link.Length);
        return offset + header.Length + link.Length;
    }

    public int RowLength()
    {
        return 4 + Link.GetBytes().Length;
    }

    public int ReadRow(byte[] buffer, int offset)
    {
        Frame = new HidPacket();
        offset = Frame.Read(buffer, offset);
        Link = new LinkFrame();
        return Link.Read(buffer, offset);
    }
}

/// <summary>
/// The body of a single-frame TLS packet (kTcpOpcode_RemoteUsb): one encoded frame.
/// </summary>
public class CommandPayload : EncodedMessage
{
    public CommandPayload(HidPacket frame, LinkFrame link) : base(frame, link)
    {
    }
}

/// <summary>
/// Which link DeviceSocketFactory opens: On the plain stream on port 8125, Off the keyed TLS link
/// on port 8124.
/// </summary>
public enum ConnectionMode
{
    On,
    Off
}

/// <summary>
/// Which TCP link ConnectionFactory opens.
/// </summary>
public enum TcpConnectionType
{
    Unsecured,
    Secured
}

/// <summary>
/// The hub's plain TCP link (port 8125) on the Transport stack.
/// </summary>
public class DeviceStreamClient : TcpTransport
{
    public DeviceStreamClient(string host) : base(host, 8125)
    {
    }
}

/// <summary>
/// The hub's keyed TLS link (port 8124) as a CommandChannel, for the TransactionManager: frames and
/// batches go out through Tcp.cs's DeviceSocketClient, whose received frames and acks come back as
/// the channel's packets and acks.
/// </summary>
public class SecuredConnection : CommandChannel
{
    private readonly DeviceSocketClient client;

    public SecuredConnection(string ipAddress, byte[] key)
    {
        client = new DeviceSocketClient(ipAddress, key);
        client.MessageReceived += (sender, args) => OnPacketReceived(this, args);
        client.StatusReceived += (sender, args) => OnAckReceived(this, args);
        SupportsMultiSend = true;
    }

    public override void Open()
    {
        client.Open();
    }

    public override Task OpenAsync()
    {
        return client.OpenAsync();
    }

    public override void Close()
    {
        client.Close();
    }

    public override void Send(List<byte> command)
    {
        client.Send(command);
    }

    public override void Send(ushort txSequenceNumber, List<byte> command)
    {
        client.Send(txSequenceNumber, command);
    }

    public override void SendBatch(IEnumerable<Transaction> specs)
    {
        client.Send(specs);
    }

    public override void Dispose()
    {
        client.Dispose();
    }
}
