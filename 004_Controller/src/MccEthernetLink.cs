/*
 * Links to a remote host over UDP on port 13107. The constructor prepares the socket and an
 * unstarted receive task. Open binds the socket and starts that task, which loops until the
 * running flag is cleared. Send re-serializes a link frame, sends it as a datagram, and then
 * raises a status event and a locally built ACK frame. Received datagrams are wrapped in an
 * Ethernet link frame and raised through the same message event. Close and Dispose clear the
 * shared running flag so the loop stops.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Net;
using System.Threading.Tasks;

public class MccEthernetLink : MccLink
{
    protected Socket _socket;
    protected IPEndPoint _remoteEndPoint;
    protected string _hostAddress;

    /// <summary>
    /// The field initializer runs before the constructor, so the remote endpoint uses 13107.
    /// Changing Port later does not change the endpoint.
    /// </summary>
    protected int Port = 13107;

    private Task _receiveTask;
    private bool _running = true;

    public MccEthernetLink(string ipaddr) 
        : base()
    {
        _hostAddress = ipaddr;
        // IPAddress.Parse throws here if the address is invalid, because the constructor catches
        // nothing.
        _remoteEndPoint = new IPEndPoint(IPAddress.Parse(ipaddr), Port);
        _socket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
        _receiveTask = new Task(() => RunReceiveTask());
    }

    public override void Open()
    {
        try
        {
            // Port 0 lets the OS pick a local port, and replies to that port arrive on this
            // socket.
            IPEndPoint ep = new IPEndPoint(IPAddress.Any, 0);
            _socket.Bind(ep);

            _receiveTask.Start();
        }
        catch (Exception ex)
        {
            // Bind and Start failures are only logged. A second Open fails here because the socket
            // is already bound.
            Logger.Instance.Write("MCC:Open: Connection Failed: {0}", _hostAddress);
            Logger.Instance.Write(ex.StackTrace);
        }
    }

    public override void Close()
    {
        // Clearing the flag first means the ReceiveFrom that fails after the close ends the loop
        // instead of retrying.
        _running = false;
        _socket.Close();
        _socket = null;
    }

    public override void Dispose()
    {
        _running = false;
        // Unlike Close, Dispose tolerates an already cleared socket.
        if (_socket != null)
        {
            _socket.Close();
            _socket = null;
        }
    }

    public override void Send(List<Byte> bytes)
    {
        Send(0x0, bytes);
    }

    public override void Send(UInt16 wtag, List<Byte> bytes)
    {
        // SendAck copies messageId into the ACK.
        messageId = wtag;

        payloadLength = bytes.Count;

        var packet = LinkFrame.FromBytes(bytes.ToArray());

        // A non-ACK message always gets a command object before serializing.
        if (packet.Response.Packet.MessageType != ProtocolEnums.MessageType.ACK &&
            packet.Response.Packet.Body.Command == null)
        {
            packet.Response.Packet.Body.Command = new DefaultMessageContent();
        }

        // The buffer is sized from the input frame's byte count, and only the inner packet is
        // written into it.
        byte[] stream = new byte[bytes.Count];
        packet.Response.Packet.serialize(stream, 0);

        try
        {
            Logger.Instance.Write("MCC:Send: Network Send: " + wtag);
            _socket.SendTo(stream, SocketFlags.None, _remoteEndPoint);

            // The ACK is raised only when SendTo did not throw.
            SendAck(wtag);
        }
        catch (Exception ex)
        {
            Logger.Instance.Write("MCC:Send: Network Failure: " + ex.Message);
        }
    }

    private void ReceiveLoop()
    {
        while (_running)
        {
            // A fresh buffer each pass keeps the array handed to subscribers from being
            // overwritten by the next receive.
            Byte[] recPayLoad = new Byte[4096];
            EndPoint sender = new IPEndPoint(IPAddress.Any, 0);

            try
            {
                int i = _socket.ReceiveFrom(recPayLoad, recPayLoad.Length, SocketFlags.None, ref sender);
                if (i > 0)
                {
                    var linkPayload = Packet2.Parse(recPayLoad);

                    var linkPacket = new LinkFrame();
                    linkPacket.Opcode = ProtocolEnums.LinkOpcode.ETHERNET;

                    var plInner = new ResponseHeader(
                        new InterfaceHeader(ProtocolEnums.InterfaceType._802Dot3, new InterfaceInfo()),
                        new LinkLayer(),
                        linkPayload
                    );

                    linkPacket.Payload = plInner;

                    // The wrapped frame overwrites the raw datagram from offset 0, so subscribers
                    // receive the reframed bytes.
                    linkPacket.Serialize(recPayLoad, 0);

                    Logger.Instance.Write("MCC:ReceiveLoop: RX: " + linkPayload.Tag);

                    RaiseMessageReceived(this, new FrameReceivedEventArgs(linkPayload.Tag, recPayLoad));
                }
            }
            catch (Exception ex)
            {
                Logger.Instance.Write("MCC:ReceiveLoop: E: Failed");
                // After any failure the loop waits 100 ms and retries while running is still true.
                System.Threading.Thread.Sleep(100);
            }
        }
    }

    /// <summary>
    /// The ACK is delivered to local subscribers as if it had been received, and it is never sent
    /// over the socket.
    /// </summary>
    public void SendAck(UInt16 wtag)
    {
        RaiseStatusReceived(this, new LinkStatusEventArgs(wtag));

        //Generate Link ACK
        AckBody ack = new AckBody();

        ack.MessageId = messageId;
        ack.Status.innerStatus = 0;
        ack.Status.oblaniaStatus = ProtocolEnums.OblaniaStatusCode.OK;

        var ackPacket = new LinkFrame();
        ackPacket.Opcode = ProtocolEnums.LinkOpcode.ACK;

        ackPacket.Payload = ack;

        Byte[] recPayLoad = new byte[ackPacket.GetLength()];
        recPayLoad = ackPacket.ToBytes();

        RaiseMessageReceived(this, new FrameReceivedEventArgs(wtag, recPayLoad));
    }

    private void RunReceiveTask()
    {
        ReceiveLoop();
    }
}
