/*
 * Carries the same four-byte framed messages over one TCP connection. Open connects and starts a
 * background task that reads headers and bodies byte by byte and raises acknowledgment or data
 * events. Whenever a read fails while the transport is still running, that task reconnects in
 * place. Send writes one framed message straight to the stream. The running flag, cleared by Close
 * or Dispose, stops both the receive loop and its reconnect attempts.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using System.Net.Sockets;
using System.IO;

public class TcpTransport : Transport
{
    protected TcpClient tcpClient;
    protected NetworkStream stream;
    protected string host;
    protected int port;
    private Task receiveTask;
    private bool running = true;

    public TcpTransport(string hostname, int port)
    {
        host = hostname;
        this.port = port;

        tcpClient = new TcpClient();

        // The task is created here but started only in Open; a task can be started once, so a
        // second Open throws.
        receiveTask = new Task(() => RunReceiveLoop());
    }

    public override void Open()
    {
        try
        {
            tcpClient.Connect(host, port);
            stream = tcpClient.GetStream();
            receiveTask.Start();
        }
        catch(Exception e)
        {
            Logger.Instance.Write(StringTable.Resolve(17520), host);
            Logger.Instance.Write(e.StackTrace);
            throw e;
        }
    }

    public override void Close()
    {
        // Clearing running first means the exception raised by closing the stream under a pending
        // read ends the loop instead of starting a reconnect.
        running = false;
        stream.Close();
        tcpClient.Close();
    }

    public override void Dispose()
    {
        // Like Close but ignores errors, for example when Open never ran and stream is still null.
        running = false;
        try
        {
            stream.Dispose();
            tcpClient.Close();
        }
        catch { }

    }

    public override void Send(List<byte> layer7Bytes)
    {
        Send(0, layer7Bytes);
    }

    /// <summary>
    /// The header goes into the caller's list, which is changed in place. The length byte is read
    /// after 0xCF is inserted, so it equals the original count: a 10-byte payload is sent as CF 0A
    /// followed by the big-endian sequence.
    /// </summary>
    public override void Send(ushort sequenceCount, List<byte> layer7Bytes)
    {
        if (IsReady)
        {
            messageId = sequenceCount;
            payloadLength = layer7Bytes.Count;

            // Build and insert header
            layer7Bytes.Insert(0, (byte)0xCF);
            layer7Bytes.Insert(1, (byte)(layer7Bytes.Count - 1));
            layer7Bytes.InsertRange(2, ByteCodec.UInt16ToBigEndian(sequenceCount));
            try
            {
                stream.Write(layer7Bytes.ToArray(), 0, layer7Bytes.Count);
            }
            catch (Exception e)
            {
                Logger.Instance.Write(StringTable.Resolve(17581) + e.Message);
            }
        }
        else
        {
            Logger.Instance.Write(StringTable.Resolve(17567));
        }
    }

    #region Data Rx

    /// <summary>
    /// Each pass reads a four-byte header; 0xAB raises a status event, 0xCF goes on to read the
    /// body, and other opcodes read nothing further.
    /// </summary>
    private void ReceiveLoop()
    {
        while (running)
        {
            if (stream.CanRead)
            {
                byte[] headerBytes = new byte[4];

                try
                {
                    // Collects the four header bytes even when split across reads; a short count
                    // means the stream closed.
                    if (ReadBytes(4, out headerBytes) < 4)
                    {
                        throw new IOException();
                    }

                    HidPacket headerMessage = HidPacket.Parse(headerBytes);

                    if ((int)headerMessage.Opcode == 0xAB)
                    {
                        HandleAck(headerMessage);
                    }
                    else if ((int)headerMessage.Opcode == 0xCF)
                    {
                        HandleData(headerMessage);
                    }
                }
                catch (Exception e)
                {
                    Logger.Instance.Write(StringTable.Resolve(17627) + e.Message);

                    // While still running, the old connection is closed and new TcpClients are
                    // tried in a loop with 100 ms pauses until one connects or running is cleared.
                    if (running)
                    {
                        stream.Close();
                        tcpClient.Close();
                        while (running)
                        {
                            try
                            {
                                tcpClient = new TcpClient();
                                tcpClient.Connect(host, port);

                                stream = tcpClient.GetStream();
                                break;
                            }
                            catch (Exception ce)
                            {
                                Logger.Instance.Write(StringTable.Resolve(17627) + ce.Message);
                                tcpClient.Close();
                                Thread.Sleep(100);
                            }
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

    /// <summary>
    /// Reads exactly Length body bytes; on a short read the array is logged as hex, zero-filled
    /// tail included, and no event is raised.
    /// </summary>
    private void HandleData(HidPacket headerMessage)
    {
        byte[] readData;
        if (ReadBytes(headerMessage.Length, out readData) == headerMessage.Length)
        {

            RaiseMessageReceived(this, new FrameReceivedEventArgs(headerMessage.SequenceId, readData));
        }
        else
        {
            Logger.Instance.Write(StringTable.Resolve(17679) + BitConverter.ToString(readData));
        }
    }

    /// <summary>
    /// Reads one byte at a time until length bytes arrive or the stream reports its end, and
    /// returns the count; the array keeps the requested size.
    /// </summary>
    private int ReadBytes(int length, out byte[] data)
    {
        data = new byte[length];
        int bytesRx = 0;
        while (bytesRx < length)
        {
            int pReturn = stream.ReadByte();

            if (pReturn != -1)
            {
                data[bytesRx++] = (byte)pReturn;
            }
            else
            {
                Logger.Instance.Write(StringTable.Resolve(17752));
                break;
            }
        }

        return bytesRx;
    }

    /// <summary>
    /// Raises only StatusReceived; there is no subclass hook here.
    /// </summary>
    public void HandleAck(HidPacket headerMessage)
    {
        RaiseStatusReceived(this, new StatusReceivedEventArgs(headerMessage.SequenceId));
    }

    private void RunReceiveLoop()
    {
        ReceiveLoop();
    }
    #endregion
}
