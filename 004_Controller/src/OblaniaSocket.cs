using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;

public class DeviceException: Exception
{
    public DeviceException() { }
    public DeviceException(string message) : base(message) { }
    public DeviceException(string message, Exception inner) : base(message, inner) { }
}

/// <summary>
/// Base for transports that carry numbered command frames. Incoming device packets arrive through
/// PacketReceived and acknowledgements through AckReceived; subclasses raise both through the On*
/// methods.
/// </summary>
public abstract class CommandChannel : IDisposable
{
    public bool CanSend { get; protected set; }

    public delegate void PacketReceivedHandler(object sender, IncomingDataEventArgs args);
    public event PacketReceivedHandler PacketReceived;
    internal virtual void OnPacketReceived(object sender, IncomingDataEventArgs args)
    {
        // The handler is copied to a local first, so a subscriber that detaches between the null
        // check and the call cannot cause a null dereference.
        var handler = PacketReceived;
        handler?.Invoke(this, args);
    }

    public delegate void AckReceivedHandler(object sender, AckEventArgs args);
    public event AckReceivedHandler AckReceived;
    internal virtual void OnAckReceived(object sender, AckEventArgs args)
    {
        var handler = AckReceived;
        handler?.Invoke(this, args);
    }
    /// <summary>
    /// These are overwritten by every Send, so they only describe the most recent command.
    /// </summary>
    public int PayloadLength = 0;
    public UInt16 CommandId = 0;

    public CommandChannel()
    {
        CanSend = true;
        SupportsMultiSend = false;
    }

    public virtual Task OpenAsync()
    {
        Open();
        return Task.FromResult(0);
    }
    /// <summary>
    /// When multi-send is not supported, this does nothing and the specs are dropped without error.
    /// A channel that sets SupportsMultiSend must override this method, or every batch throws.
    /// </summary>
    public virtual void SendBatch(IEnumerable<Transaction> specs)
    {
        if (SupportsMultiSend)
        {
            throw new Exception("Override SendCommand if you support multi-send");
        }
    }

    public bool SupportsMultiSend { get; protected set; }
    public abstract void Open();
    public abstract void Close();
    public abstract void Send(List<byte> command);
    public abstract void Send(UInt16 txSequenceNumber, List<byte> command);
    public abstract void Dispose();
}

public class SocketChannel : CommandChannel
{
    protected TcpClient tcpClient;
    protected NetworkStream stream;
    protected string host;
    protected int port;

    private Task ListeningTask;
    private Boolean Connecting = true;

    public SocketChannel(string ipAddress, int port)
    {
        host = ipAddress;
        this.port = port;

        tcpClient = new TcpClient();
        // The listener is created but not started; Open starts it after the stream exists. Calling
        // Open a second time throws, because a Task can only be started once.
        ListeningTask = new Task(() => ListeningMethod());
    }

    public override void Open()
    {
        try
        {
            tcpClient.Connect(host, port);
            stream = tcpClient.GetStream();
            ListeningTask.Start();
        }
        catch (Exception e)
        {
            Diagnostics2.Logger.LogDebug("OblaniaSocket: unable to connect to host {0}", host);
            Diagnostics2.Logger.LogDebug(e.StackTrace);
            // Rethrowing with "throw e" resets the stack trace, so the trace was logged first.
            throw e;
        }
    }

    public override void Close()
    {
        // This clears the loop flag before the stream is closed. The read that then fails in the
        // listener sees the flag and does not try to reconnect.
        Connecting = false;
        stream.Close();
        tcpClient.Close();
    }

    public override void Dispose()
    {
        Connecting = false;
        try
        {
            stream.Dispose();
            tcpClient.Close();
        }
        catch
        {
            // ignored
        }
    }

    public override void Send(List<byte> command)
    {
        Send(0, command);
    }

    /// <summary>
    /// The frame is 0xCF, then one byte equal to the payload length, then the sequence number as
    /// big-endian, then the payload. A 10-byte payload with sequence 5 gives CF 0A 00 05 followed
    /// by the 10 bytes. The caller's list is modified in place, and payloads longer than 255 bytes
    /// wrap the length byte.
    /// </summary>
    public override void Send(UInt16 txSequenceNumber, List<byte> command)
    {
        if (CanSend)
        {
            CommandId = txSequenceNumber;
            PayloadLength = command.Count;

            // Prepend 0xCF and size
            command.Insert(0, (byte)0xCF);
            // Count already includes the 0xCF byte that was just inserted, so subtracting one
            // leaves the payload length.
            command.Insert(1, (byte)(command.Count - 1));

            // Add the sequence ID
            command.InsertRange(2, DeviceConverter.UInt16ToBigEndian(txSequenceNumber));
            try
            {
                // Write failures are only logged. The caller gets no signal, and no
                // acknowledgement will follow.
                stream.Write(command.ToArray(), 0, command.Count);
            }
            catch (Exception e)
            {
                Diagnostics2.Logger.LogDebug("OblaniaSocket: socket.Write raised exception - " + e.Message);
            }

        }
        else
        {
            Diagnostics2.Logger.LogDebug("}: Command cannot be sent because the Serial layer is busy.");
        }
    }

    /// <summary>
    /// This runs on the listener task until Close or Dispose clears Connecting, or the hub can't be
    /// reached again after a read failure. Every frame starts with a four-byte header, and its
    /// command byte selects what follows: 0xAB is an acknowledgement with no body, and 0xCF is
    /// followed by PacketSize payload bytes.
    /// </summary>
    private void ListeningMethod()
    {
        while (Connecting)
        {
            if (stream.CanRead)
            {
                byte[] headerBuffer = new byte[4];
                try
                {
                    // The four header bytes are collected even when split across reads; a short
                    // count is the hub closing the link, a read failure like any other.
                    if (OblaniaRead(4, out headerBuffer) < 4) // Read in the first four bytes
                    {
                        throw new System.IO.IOException("The link was closed by the hub.");
                    }
                    HidPacket header = HidPacket.Parse(headerBuffer);
                    if (header.TcpCommandByte == 0xAB)
                    {
                        HandleAck(header);
                    }
                    else if (header.TcpCommandByte == 0xCF)
                    {
                        HandleOblaniaCommand(header);
                    }
                }
                catch (Exception e)
                {
                    // Just in case we have some funky state with the TCP socket.  
                    Diagnostics2.Logger.LogDebug("OblaniaSocket: socket stream.Read raised exception - " + e.Message);
                    // If we're not trying to close the socket, then try to ... negotiate our way back in?
                    if (Connecting)
                    {
                        // After a read failure the connection is rebuilt in place. If the hub
                        // can't be reached again, the failure is logged, the listener ends and
                        // the channel can no longer send (CanSend is false).
                        stream.Close();
                        tcpClient.Close();
                        tcpClient = new TcpClient();
                        try
                        {
                            tcpClient.Connect(host, port);
                            stream = tcpClient.GetStream();
                        }
                        catch (Exception reconnectError)
                        {
                            Diagnostics2.Logger.LogDebug("OblaniaSocket: unable to reconnect to host {0} - {1}", host, reconnectError.Message);
                            Connecting = false;
                            CanSend = false;
                        }
                        Thread.Sleep(100);

                    }

                }
            }
            else
            {
                Thread.Sleep(100);
            }
        }
    }

    private void HandleOblaniaCommand(HidPacket info)
    {
        byte[] rawResponseBytes;
        // The loop reads byte by byte until the count is reached or the stream ends, so a closed
        // connection gives a count below PacketSize and the packet is dropped.
        int numBytesRead = OblaniaRead(info.PacketSize, out rawResponseBytes);
        if (numBytesRead == info.PacketSize)
        {
            OnPacketReceived(this, new IncomingDataEventArgs(info.SequenceNumber, rawResponseBytes));
        }
        else
        {
            Diagnostics2.Logger.LogDebug("Oblania Serial (Legacy): Did not successfully read serial packet. Bytes read -- " + BitConverter.ToString(rawResponseBytes));
        }

    }


    private int OblaniaRead(int length, out byte[] msgBuffer)
    {
        msgBuffer = new byte[length];
        int counter = 0;
        while (counter < length)
        {
            int b = stream.ReadByte();
            if (b != -1)
            {
                msgBuffer[counter++] = (byte)b;
            }
            else
            {
                // read returns -1 if the stream is closed
                Diagnostics2.Logger.LogDebug("We could not read a byte from the input buffer.");
                break;
            }
        }
        return counter;
    }

    public void HandleAck(HidPacket respHeader)
    {
        OnAckReceived(this, new AckEventArgs(respHeader.SequenceNumber));

    }

}
