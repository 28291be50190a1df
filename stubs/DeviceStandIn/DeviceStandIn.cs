// Plain stand-in for a lighting hub on the device link, so that the project's own controller code
// (004's SocketChannel, TransactionManager, GenericHandler) runs on this machine: no device is rebuilt
// here. It listens on TCP 127.0.0.1 (the plain port 8125 path) and answers 006's discovery probe on
// UDP 4934. Each 0xCF frame (length, sequence, payload) is acked (0xAB); its link envelope (request
// opcode, transaction id, destination, message type, command) is unwrapped, the command is read with
// 010's OpcodePacket codec, and the answer goes back as a received packet and a packet status with the
// same transaction id and a success status. It keeps what a set-request (Set*/ControlSet*/Store*) sets
// and returns it on the matching query (Get*/Query* answered by the *Response opcode).
// Start: mono DeviceStandIn.exe [--port 8125] [--serial 2A]
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Oblania.Generated;
using Opcode = EnumCodec.OpcodeType;

public class DeviceStandIn : IDisposable
{
    public const int DiscoveryPort = 4934;

    static readonly string[] SetPrefixes = { "ControlSet", "Set", "Store" };
    static readonly string[] QueryPrefixes = { "Get", "Query" };

    readonly TcpListener listener;
    readonly UdpClient discovery;
    readonly string serial;
    readonly object sync = new object();
    readonly Dictionary<string, byte[]> state = new Dictionary<string, byte[]>(StringComparer.OrdinalIgnoreCase);
    readonly List<TcpClient> clients = new List<TcpClient>();
    volatile bool stopped;

    public DeviceStandIn(int port = 8125, string serial = "2A")
    {
        listener = new TcpListener(IPAddress.Loopback, port);
        discovery = new UdpClient(new IPEndPoint(IPAddress.Loopback, DiscoveryPort));
        this.serial = serial;
    }

    public int Port { get { return ((IPEndPoint)listener.LocalEndpoint).Port; } }

    public static void Main(string[] args)
    {
        int port = 8125;
        string serial = "2A";
        for (int i = 0; i + 1 < args.Length; i++)
        {
            if (args[i] == "--port") port = int.Parse(args[i + 1]);
            if (args[i] == "--serial") serial = args[i + 1];
        }
        using (var device = new DeviceStandIn(port, serial))
        {
            device.Start();
            Console.WriteLine("Device stand-in on 127.0.0.1:" + device.Port + " (discovery UDP " + DiscoveryPort + ")");
            Thread.Sleep(Timeout.Infinite);
        }
    }

    public void Start()
    {
        listener.Start();
        new Thread(AcceptLoop) { IsBackground = true }.Start();
        new Thread(DiscoveryLoop) { IsBackground = true }.Start();
    }

    public void Dispose()
    {
        stopped = true;
        listener.Stop();
        discovery.Close();
        lock (clients) clients.ForEach(c => c.Close());
    }

    void DiscoveryLoop()
    {
        try
        {
            while (!stopped)
            {
                IPEndPoint from = new IPEndPoint(IPAddress.Any, 0);
                byte[] probe = discovery.Receive(ref from);
                if (probe.Length != 1 || probe[0] != 42) continue;
                byte[] reply = Encoding.ASCII.GetBytes("version=Device stand-in\nproduct=" + serial + "\nserialNumber=" + serial + "\nid=" + Port + "\n");
                discovery.Send(reply, reply.Length, from);
            }
        }
        catch (ObjectDisposedException) { }
        catch (SocketException) { }
    }

    void AcceptLoop()
    {
        try
        {
            while (!stopped)
            {
                TcpClient client = listener.AcceptTcpClient();
                lock (clients) clients.Add(client);
                new Thread(() => Serve(client)) { IsBackground = true }.Start();
            }
        }
        catch (SocketException) { }
        catch (ObjectDisposedException) { }
    }

    void Serve(TcpClient client)
    {
        try
        {
            NetworkStream stream = client.GetStream();
            byte[] header;
            while ((header = ReadExact(stream, 4)) != null)
            {
                if (header[0] == 0xAB) continue;
                if (header[0] != 0xCF) break;
                byte[] payload = ReadExact(stream, header[1]);
                if (payload == null) break;
                ushort sequence = (ushort)((header[2] << 8) | header[3]);
                foreach (byte[] frame in Answer(sequence, payload))
                    stream.Write(frame, 0, frame.Length);
            }
        }
        catch (System.IO.IOException) { }
        catch (ObjectDisposedException) { }
        finally
        {
            lock (clients) clients.Remove(client);
            client.Close();
        }
    }

    static byte[] ReadExact(NetworkStream stream, int count)
    {
        byte[] buffer = new byte[count];
        for (int read = 0; read < count; )
        {
            int n = stream.Read(buffer, read, count - read);
            if (n == 0) return null;
            read += n;
        }
        return buffer;
    }

    /// <summary>
    /// The frames that answer one request frame: the ack, then the send status, then the reply.
    /// A frame that is no request or whose command does not decode gets the ack and an
    /// invalid-command status.
    /// </summary>
    List<byte[]> Answer(ushort sequence, byte[] payload)
    {
        var frames = new List<byte[]> { new byte[] { 0xAB, 0, (byte)(sequence >> 8), (byte)sequence } };
        if (payload.Length < 6 || payload[0] != (byte)EnumCodec.LinkOpcode.kLinkOpcode_SendPacket) return frames;
        ushort transaction = (ushort)((payload[1] << 8) | payload[2]);
        // Destination: interface, address kind, then the entry that kind carries (LinkLayer.cs).
        int offset = 5 + AddressEntryLength((EnumCodec.ZigbeeAddressType)payload[4]);
        byte[] reply = null;
        byte type = 0;
        if (offset < payload.Length)
        {
            type = payload[offset];
            byte[] command = payload.Skip(offset + 1).ToArray();
            try { reply = Reply(command); }
            catch (IndexOutOfRangeException) { }
            catch (ArgumentException) { }
        }
        var ok = new OblaniaStatus(EnumCodec.OblaniaStatusCode.kStatus_Success, 0).serialize();
        if (reply == null)
        {
            var invalid = new OblaniaStatus(EnumCodec.OblaniaStatusCode.kStatus_InvalidCommand, 0).serialize();
            frames.Add(Frame(sequence, Link(EnumCodec.LinkOpcode.kLinkOpcode_PacketStatus, transaction, invalid)));
            return frames;
        }
        // The reply goes before the send status: a plain GenericHandler completes on the status and
        // its transaction is then dropped; a handler waiting for both takes them in either order.
        frames.Add(Frame(sequence, Link(EnumCodec.LinkOpcode.kLinkOpcode_PacketReceived, transaction,
            ok.Concat(new byte[] { 255, type }).Concat(reply).ToArray())));
        frames.Add(Frame(sequence, Link(EnumCodec.LinkOpcode.kLinkOpcode_PacketStatus, transaction, ok)));
        return frames;
    }

    static int AddressEntryLength(EnumCodec.ZigbeeAddressType kind)
    {
        switch (kind)
        {
            case EnumCodec.ZigbeeAddressType.kZigbeeAddressType_InterpanLong:
            case EnumCodec.ZigbeeAddressType.kZigbeeAddressType_NetworkedLong:
            case EnumCodec.ZigbeeAddressType.kZigbeeAddressType_NetworkedShort:
                return 10;
            case EnumCodec.ZigbeeAddressType.kZigbeeAddressType_NetworkedBroadcast:
                return 1;
            default:
                return 0;
        }
    }

    static byte[] Link(EnumCodec.LinkOpcode opcode, ushort transaction, byte[] body)
    {
        return new[] { (byte)opcode, (byte)(transaction >> 8), (byte)transaction }.Concat(body).ToArray();
    }

    static byte[] Frame(ushort sequence, byte[] body)
    {
        return new byte[] { 0xCF, (byte)body.Length, (byte)(sequence >> 8), (byte)sequence }.Concat(body).ToArray();
    }

    /// <summary>
    /// The reply to one command (010 OpcodePacket bytes): a query gets its *Response opcode with the
    /// state last set under the same name (the record's zero state before any set); a set-request
    /// keeps its payload and, like any other command, gets a success status response.
    /// </summary>
    byte[] Reply(byte[] command)
    {
        OpcodePacket request = OpcodePacket.FromBytes(command);
        byte[] body = command.Skip(EnumCodec.GetOpcodeLength(request.Opcode)).ToArray();
        foreach (string name in NamesOf(request.Opcode))
        {
            string topic = Topic(name, QueryPrefixes);
            Opcode response;
            if (topic != null && (Find(name + "Response", out response) || QueryPrefixes.Any(p => Find(p + topic + "Response", out response))))
            {
                byte[] kept;
                lock (sync) state.TryGetValue(topic, out kept);
                return Packet(response, kept ?? new byte[0]);
            }
            topic = Topic(name, SetPrefixes);
            if (topic != null)
                lock (sync) state[topic] = request.Payload != null ? request.ToBytes().Skip(command.Length - body.Length).ToArray() : body;
        }
        var status = new OblaniaStatusResponsePayload(new OblaniaStatus(EnumCodec.OblaniaStatusCode.kStatus_Success, 0),
            EnumCodec.OblaniaStatusPayloadType.oblaniaStatusPayloadType_none, new UpgradeTargetFirmwareStatusPayload());
        return new OpcodePacket(Opcode.kOpcodeType_OblaniaStatusResponse, status).ToBytes();
    }

    /// <summary>
    /// Encodes the bytes as the record the codec reads for this opcode (zero-filled where they end).
    /// </summary>
    static byte[] Packet(Opcode opcode, byte[] body)
    {
        byte[] bytes = new byte[EnumCodec.GetOpcodeLength(opcode) + body.Length + 256];
        int at = EnumCodec.WriteOpcode(bytes, 0, opcode);
        Array.Copy(body, 0, bytes, at, body.Length);
        return OpcodePacket.FromBytes(bytes).ToBytes();
    }

    static IEnumerable<string> NamesOf(Opcode opcode)
    {
        return Enum.GetNames(typeof(Opcode)).Where(n => (Opcode)Enum.Parse(typeof(Opcode), n) == opcode)
            .Select(n => n.Substring("kOpcodeType_".Length));
    }

    static bool Find(string name, out Opcode opcode)
    {
        return Enum.TryParse("kOpcodeType_" + name, true, out opcode);
    }

    static string Topic(string name, string[] prefixes)
    {
        if (name.EndsWith("Response", StringComparison.OrdinalIgnoreCase)) return null;
        string prefix = prefixes.FirstOrDefault(p => name.StartsWith(p, StringComparison.OrdinalIgnoreCase));
        return prefix == null || name.Length == prefix.Length ? null : name.Substring(prefix.Length);
    }
}
