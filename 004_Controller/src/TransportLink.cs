// The types of the Transport link stack (Transport, TcpTransport, HidUartTransport) are the
// CommandChannel stack's: a transport's base is Transport, a received frame
// is IncomingDataEventArgs, an acknowledged sequence number AckEventArgs, a queued message a
// Transaction, and the big-endian codec DeviceConverter.
global using PortController = Transport;
global using OutboundMessage = Transaction;
global using FrameReceivedEventArgs = IncomingDataEventArgs;
global using StatusReceivedEventArgs = AckEventArgs;
global using KeyPressArgs = AckEventArgs;
global using ByteCodec = DeviceConverter;

using System;

/// <summary>
/// More accessors of the frame header: the command byte (Opcode,
/// LLP), the payload length (Length, Size) and the sequence number (SequenceId, EndPoint, MessageId).
/// </summary>
public partial class HidPacket
{
    public byte Opcode { get { return TcpCommandByte; } }

    public byte LLP { get { return TcpCommandByte; } }

    public byte Length { get { return PacketSize; } }

    public byte Size { get { return PacketSize; } }

    public ushort SequenceId { get { return SequenceNumber; } }

    public ushort EndPoint { get { return SequenceNumber; } }

    public ushort MessageId { get { return SequenceNumber; } }
}

/// <summary>
/// A transaction's message id: its transaction id.
/// </summary>
public partial class Transaction
{
    public ushort MessageId { get { return TransactionId; } }
}

/// <summary>
/// No USB HID-to-UART bridge with the transport's vendor and product id is attached, or it could
/// not be opened.
/// </summary>
public class PortControllerDeviceNotFoundException : Exception
{
}
