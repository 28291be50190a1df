// Plain stand-in for a lighting hub on the device link, so that the project's own controller code
// (004's SocketChannel, TransactionManager, GenericHandler) runs on this machine: no device is rebuilt
// here. It listens on TCP 127.0.0.1 (the plain port 8125 path) and answers 006's discovery probe on
// UDP 4934 (sent to this host or by broadcast). Each 0xCF frame (length, sequence, payload) is acked (0xAB); its link envelope (request
// opcode, transaction id, destination, message type, a group's or broadcast's header, command) is
// unwrapped, the command is read with 010's codecs (SetupMessage for the Setup message type, else OpcodePacket), and the answer goes back
// as a received packet and a packet status with the same transaction id and a success status. It keeps what a set-request (Set*/ControlSet*/Store*) sets
// and returns it on the matching query (Get*/Query* answered by its *Response or *Resp command), or what it holds from its
// making (Hold: its versions, chips, a keypad's factory faceplate). It records every command
// it receives (Received) and how it was addressed (Routes), the way a test sees what reached the device.
// It takes firmware images as a device does (the setup commands of a firmware file transfer: see
// FirmwareStep): it stores the blocks it is sent, answers each step with the transfer's status, checks
// the whole image's CRC-32 and commits it to the hardware named (an image with a firmware header gives the device its
// version, which its version record then reports).
// With --broker host:port it also takes the requests the cloud's broker carries (MqttSide.cs).
// Start: mono DeviceStandIn.exe [--port 8125] [--serial 2A] [--broker host:port]
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Oblania.Generated;
using Opcode = EnumCodec.OpcodeType;

public partial class DeviceStandIn : IDisposable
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
    readonly List<KeyValuePair<string, byte[]>> received = new List<KeyValuePair<string, byte[]>>();
    readonly List<KeyValuePair<EnumCodec.MessageType, byte[]>> routes = new List<KeyValuePair<EnumCodec.MessageType, byte[]>>();
    volatile bool stopped;

    public DeviceStandIn(int port = 8125, string serial = "2A")
    {
        listener = new TcpListener(IPAddress.Loopback, port);
        discovery = new UdpClient(new IPEndPoint(IPAddress.Any, DiscoveryPort));
        this.serial = serial;
    }

    public int Port { get { return ((IPEndPoint)listener.LocalEndpoint).Port; } }

    /// <summary>
    /// The commands received so far, in order: the protocol's name of each and its body.
    /// </summary>
    public List<KeyValuePair<string, byte[]>> Received { get { lock (sync) return received.ToList(); } }

    /// <summary>
    /// How each received command was addressed, in the order of Received: its message type and the
    /// header that type carries (a group's pan and group, a broadcast's pan; empty for the others).
    /// </summary>
    public List<KeyValuePair<EnumCodec.MessageType, byte[]>> Routes { get { lock (sync) return routes.ToList(); } }

    /// <summary>
    /// What the device holds from its making, which no command of the link sets (its versions, its chips, a
    /// keypad's faceplate factory settings, its memory): the record a query or read (named as Received names it) is
    /// answered with, for the query's own record given, else for any.
    /// </summary>
    public void Hold(string query, byte[] response, byte[] request = null)
    {
        string prefix = query.StartsWith(SetupCommands.Prefix) ? SetupCommands.Prefix : Opcodes.Prefix;
        string bare = query.Substring(prefix.Length);
        string key = prefix + (Topic(bare, QueryPrefixes) ?? bare) + (request != null ? "/" + BitConverter.ToString(request) : "");
        lock (sync) state[key] = response;
    }

    public static void Main(string[] args)
    {
        int port = 8125;
        string serial = "2A";
        string broker = null;
        for (int i = 0; i + 1 < args.Length; i++)
        {
            if (args[i] == "--port") port = int.Parse(args[i + 1]);
            if (args[i] == "--serial") serial = args[i + 1];
            if (args[i] == "--broker") broker = args[i + 1];
        }
        using (var device = new DeviceStandIn(port, serial))
        {
            device.Start();
            if (broker != null) device.ConnectBroker(broker);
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
        DisconnectBroker();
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
            int header = HeaderLength((EnumCodec.MessageType)type);
            byte[] route = payload.Skip(offset + 1).Take(header).ToArray();
            byte[] command = payload.Skip(offset + 1 + header).ToArray();
            try { reply = Reply(command, type == (byte)EnumCodec.MessageType.kMessageType_Setup, new KeyValuePair<EnumCodec.MessageType, byte[]>((EnumCodec.MessageType)type, route)); }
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

    /// <summary>
    /// The header a message type carries before the command (010's DataPacket2: a groupcast's pan and
    /// group, a broadcast's pan); the link's other types carry none.
    /// </summary>
    static int HeaderLength(EnumCodec.MessageType type)
    {
        switch (type)
        {
            case EnumCodec.MessageType.kMessageType_Groupcast:
                return new DualWordPayload().ColumnLength();
            case EnumCodec.MessageType.kMessageType_Broadcast:
                return new WordPayload().ColumnLength();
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
    /// One of 010's two command codecs: the enum that names its commands, how the command code is
    /// read, and how a code with body bytes is written as the record the codec reads for that code.
    /// </summary>
    sealed class Codec
    {
        public Type Names;
        public string Prefix;
        public Func<byte[], int> Read;
        public Func<int, int> Length;
        public Func<int, byte[], byte[]> Write;
    }

    static readonly Codec Opcodes = new Codec
    {
        Names = typeof(Opcode), Prefix = "kOpcodeType_",
        Read = bytes => (int)OpcodePacket.FromBytes(bytes).Opcode,
        Length = code => EnumCodec.GetOpcodeLength((Opcode)code),
        Write = (code, body) => OpcodePacket.FromBytes(Padded(EnumCodec.WriteOpcode, (Opcode)code, body)).ToBytes()
    };

    static readonly Codec SetupCommands = new Codec
    {
        Names = typeof(EnumCodec.SetupCommand), Prefix = "kSetupCommandType_",
        Read = bytes => (int)SetupMessage.Deserialize(bytes).Command,
        Length = code => EnumCodec.GetSetupCommandSize((EnumCodec.SetupCommand)code),
        Write = (code, body) =>
        {
            var message = SetupMessage.Deserialize(Padded(EnumCodec.WriteSetupCommand, (EnumCodec.SetupCommand)code, body));
            return message.Payload != null ? message.Serialize() : new[] { (byte)code };
        }
    };

    /// <summary>
    /// The code, then the body, then zeros (a record's zero state where the body ends).
    /// </summary>
    static byte[] Padded<T>(Func<byte[], int, T, int> write, T code, byte[] body)
    {
        byte[] bytes = new byte[8 + body.Length + 256];
        int at = write(bytes, 0, code);
        Array.Copy(body, 0, bytes, at, body.Length);
        return bytes;
    }

    /// <summary>
    /// The reply to one command (a setup message when the link's message type is Setup, else an
    /// OpcodePacket): a query (Get*/Query*) gets its *Response with the state last set under the
    /// same name (the record's zero state before any set); a set-request keeps its record and, like
    /// any other command, gets a success OblaniaStatusResponse.
    /// </summary>
    byte[] Reply(byte[] command, bool setup, KeyValuePair<EnumCodec.MessageType, byte[]> route)
    {
        Codec codec = setup ? SetupCommands : Opcodes;
        int code = codec.Read(command);
        byte[] body = command.Skip(codec.Length(code)).ToArray();
        lock (sync)
        {
            received.Add(new KeyValuePair<string, byte[]>(Enum.GetName(codec.Names, code), body));
            routes.Add(route);
            if (setup && FirmwareCommands.Contains((EnumCodec.SetupCommand)code))
                return FirmwareStep(SetupMessage.Deserialize(command));
        }
        foreach (string name in Enum.GetNames(codec.Names).Where(n => Convert.ToInt32(Enum.Parse(codec.Names, n)) == code))
        {
            string bare = name.Substring(codec.Prefix.Length);
            string topic = Topic(bare, QueryPrefixes);
            // A read of what the device holds from its making (Hold) named as no query is (a memory read) is one too.
            lock (sync)
                if (topic == null && state.Keys.Any(k => k == codec.Prefix + bare || k.StartsWith(codec.Prefix + bare + "/")))
                    topic = bare;
            string response = topic == null ? null : new[] { bare }.Concat(QueryPrefixes.Select(p => p + topic))
                .Select(n => Enum.GetNames(codec.Names).FirstOrDefault(m => m.Equals(codec.Prefix + n + "Response", StringComparison.OrdinalIgnoreCase)
                    || m.Equals(codec.Prefix + n + "Resp", StringComparison.OrdinalIgnoreCase)))
                .FirstOrDefault(m => m != null);
            if (response != null)
            {
                byte[] kept;
                lock (sync)
                    if (!state.TryGetValue(codec.Prefix + topic + "/" + BitConverter.ToString(body), out kept))
                        state.TryGetValue(codec.Prefix + topic, out kept);
                return codec.Write(Convert.ToInt32(Enum.Parse(codec.Names, response)), kept ?? new byte[0]);
            }
            topic = Topic(bare, SetPrefixes);
            if (topic != null)
                lock (sync) state[codec.Prefix + topic] = codec.Write(code, body).Skip(codec.Length(code)).ToArray();
        }
        var status = new OblaniaStatusResponsePayload(new OblaniaStatus(EnumCodec.OblaniaStatusCode.kStatus_Success, 0),
            EnumCodec.OblaniaStatusPayloadType.oblaniaStatusPayloadType_none, new UpgradeTargetFirmwareStatusPayload());
        return new OpcodePacket(Opcode.kOpcodeType_OblaniaStatusResponse, status).ToBytes();
    }

    static byte[] StatusReply(EnumCodec.OblaniaStatusCode code)
    {
        var status = new OblaniaStatusResponsePayload(new OblaniaStatus(code, 0),
            EnumCodec.OblaniaStatusPayloadType.oblaniaStatusPayloadType_none, new UpgradeTargetFirmwareStatusPayload());
        return new OpcodePacket(Opcode.kOpcodeType_OblaniaStatusResponse, status).ToBytes();
    }

    // The device's side of a firmware image transfer, in 010's setup records: the transfer's begin
    // (FirmwareInfo: hardware type, device number, revision, version, length, CRC-32, page count), each
    // page's begin (PageHeader), its blocks (DataBlock3: stored at their offset), its end (the status
    // and a ledger with a bit for each block held), the transfer's end (the image checked against
    // its length, pages and CRC-32) and the commit. Statuses are the transfer's setup status codes.
    static readonly EnumCodec.SetupCommand[] FirmwareCommands =
    {
        EnumCodec.SetupCommand.kSetupCommandType_BeginFirmwareFileTransfer,
        EnumCodec.SetupCommand.kSetupCommandType_BeginFirmwareFileTransferPage,
        EnumCodec.SetupCommand.kSetupCommandType_FirmwareFileTransferBlock,
        EnumCodec.SetupCommand.kSetupCommandType_EndFirmwareFileTransferPage,
        EnumCodec.SetupCommand.kSetupCommandType_EndFirmwareFileTransfer,
        EnumCodec.SetupCommand.kSetupCommandType_CommitFirmwareUpdate
    };

    sealed class ImageTransfer
    {
        public byte Hardware;
        public byte[] Data;
        public uint Crc;
        public int Pages;
        public int NextPage;
        public int Page = -1;
        public int BlocksInPage;
        public byte[] Ledger = new byte[KeyedPacket.KeyLength];
    }

    readonly HashSet<EnumCodec.HardwareType> chips = new HashSet<EnumCodec.HardwareType>(
        ((EnumCodec.HardwareType[])Enum.GetValues(typeof(EnumCodec.HardwareType))).Where(h => h != EnumCodec.HardwareType.kHardwareType_Unknown));
    readonly Dictionary<byte, byte[]> images = new Dictionary<byte, byte[]>();
    readonly Dictionary<byte, byte[]> committed = new Dictionary<byte, byte[]>();
    ImageTransfer transfer;

    /// <summary>
    /// The hardware this device holds (every type of the protocol's but Unknown); an image for
    /// other hardware is refused at its begin (INVALID_TARGET_HARDWARE).
    /// </summary>
    public ICollection<EnumCodec.HardwareType> Chips { get { return chips; } }

    /// <summary>
    /// Blocks the mesh loses on their way to the device: the next that many blocks are reported sent
    /// but never reach the image, so the page's end reports them missing.
    /// </summary>
    public int LostBlocks { get; set; }

    /// <summary>The image received whole (its CRC-32 checked) for the hardware, or null.</summary>
    public byte[] ReceivedImage(EnumCodec.HardwareType hardware)
    {
        byte[] image;
        lock (sync) return images.TryGetValue((byte)hardware, out image) ? image : null;
    }

    /// <summary>The image the hardware was last committed to, or null.</summary>
    public byte[] CommittedImage(EnumCodec.HardwareType hardware)
    {
        byte[] image;
        lock (sync) return committed.TryGetValue((byte)hardware, out image) ? image : null;
    }

    byte[] FirmwareStep(SetupMessage request)
    {
        switch (request.Command)
        {
            case EnumCodec.SetupCommand.kSetupCommandType_BeginFirmwareFileTransfer:
                return SetupReply(EnumCodec.SetupCommand.kSetupCommandType_BeginFirmwareFileTransferResponse,
                    new ModeByteMessage(BeginTransfer((DeviceDescriptorMessage)request.Payload)));
            case EnumCodec.SetupCommand.kSetupCommandType_BeginFirmwareFileTransferPage:
                return SetupReply(EnumCodec.SetupCommand.kSetupCommandType_BeginFirmwareFileTransferPageResponse,
                    new StatusPacket(BeginPage((PacketHeader3)request.Payload)));
            case EnumCodec.SetupCommand.kSetupCommandType_FirmwareFileTransferBlock:
                if (LostBlocks > 0 && LostBlocks-- > 0)
                    return StatusReply(EnumCodec.OblaniaStatusCode.kStatus_Success);
                return StatusReply(StoreBlock((DataPacket3)request.Payload) ? EnumCodec.OblaniaStatusCode.kStatus_Success : EnumCodec.OblaniaStatusCode.kStatus_Error);
            case EnumCodec.SetupCommand.kSetupCommandType_EndFirmwareFileTransferPage:
                return SetupReply(EnumCodec.SetupCommand.kSetupCommandType_EndFirmwareFileTransferPageResponse,
                    EndPage((ControlPacket)request.Payload));
            case EnumCodec.SetupCommand.kSetupCommandType_EndFirmwareFileTransfer:
                return SetupReply(EnumCodec.SetupCommand.kSetupCommandType_EndFirmwareFileTransferResponse,
                    EndTransfer((VersionPacket)request.Payload));
            default:
                return StatusReply(Commit((RangePacket)request.Payload) ? EnumCodec.OblaniaStatusCode.kStatus_Success : EnumCodec.OblaniaStatusCode.kStatus_Error);
        }
    }

    static byte[] SetupReply(EnumCodec.SetupCommand command, IMatrixSerializer record)
    {
        return new SetupMessage(command, record).Serialize();
    }

    byte BeginTransfer(DeviceDescriptorMessage info)
    {
        if (!chips.Contains((EnumCodec.HardwareType)info.FirstByte))
            return (byte)SetupStatusHandler.STATUS_CODE.INVALID_TARGET_HARDWARE;
        transfer = new ImageTransfer { Hardware = info.FirstByte, Data = new byte[info.FirstWord], Crc = info.SecondWord, Pages = info.ShortValue };
        return (byte)SetupStatusHandler.STATUS_CODE.SUCCESS;
    }

    byte BeginPage(PacketHeader3 page)
    {
        if (transfer == null || transfer.Hardware != page.Channel)
            return (byte)SetupStatusHandler.STATUS_CODE.NO_TRANSFER;
        if (page.Sequence > transfer.NextPage || page.Sequence >= transfer.Pages || page.Flags > KeyedPacket.KeyLength * 8)
            return (byte)SetupStatusHandler.STATUS_CODE.UNEXPECTED_PAGE;
        transfer.Page = page.Sequence;
        transfer.BlocksInPage = page.Flags;
        transfer.Ledger = new byte[KeyedPacket.KeyLength];
        return (byte)SetupStatusHandler.STATUS_CODE.SUCCESS;
    }

    /// <summary>A block of the page begun, inside the image: stored, and marked in the page's ledger.</summary>
    bool StoreBlock(DataPacket3 block)
    {
        int length = Math.Min(block.DataLength, block.Data.Length);
        if (transfer == null || block.Command != transfer.Hardware || block.Id != transfer.Page || block.Mode >= transfer.BlocksInPage
            || block.Timestamp + (long)length > transfer.Data.Length)
            return false;
        Array.Copy(block.Data, 0, transfer.Data, block.Timestamp, length);
        transfer.Ledger[block.Mode / 8] |= (byte)(1 << (block.Mode % 8));
        return true;
    }

    KeyedPacket EndPage(ControlPacket page)
    {
        if (transfer == null || transfer.Hardware != page.Type)
            return new KeyedPacket((byte)SetupStatusHandler.STATUS_CODE.NO_TRANSFER, new byte[KeyedPacket.KeyLength]);
        if (page.Length != transfer.Page)
            return new KeyedPacket((byte)SetupStatusHandler.STATUS_CODE.UNEXPECTED_PAGE, (byte[])transfer.Ledger.Clone());
        int held = Enumerable.Range(0, transfer.BlocksInPage).Count(b => (transfer.Ledger[b / 8] & (1 << (b % 8))) != 0);
        if (held < transfer.BlocksInPage)
            return new KeyedPacket((byte)SetupStatusHandler.STATUS_CODE.MISSING_BLOCKS, (byte[])transfer.Ledger.Clone());
        transfer.NextPage = Math.Max(transfer.NextPage, transfer.Page + 1);
        return new KeyedPacket((byte)SetupStatusHandler.STATUS_CODE.SUCCESS, (byte[])transfer.Ledger.Clone());
    }

    TaggedPacket EndTransfer(VersionPacket end)
    {
        if (transfer == null || transfer.Hardware != end.Major)
            return new TaggedPacket((byte)SetupStatusHandler.STATUS_CODE.NO_TRANSFER, 0);
        ushort pages = (ushort)transfer.NextPage;
        if (transfer.NextPage < transfer.Pages)
            return new TaggedPacket((byte)SetupStatusHandler.STATUS_CODE.MISSING_PAGE, pages);
        if (FirmwareChecksums.Crc32(transfer.Data, 0, transfer.Data.Length) != transfer.Crc)
            return new TaggedPacket((byte)SetupStatusHandler.STATUS_CODE.CRC_MISMATCH, pages);
        images[transfer.Hardware] = transfer.Data;
        transfer = null;
        return new TaggedPacket((byte)SetupStatusHandler.STATUS_CODE.SUCCESS, pages);
    }

    /// <summary>
    /// The hardware's received image becomes the one it runs; without one the commit is refused. An image that begins
    /// with a firmware header gives the device its version: the version record (GetVersionInfo's) takes the header's.
    /// </summary>
    bool Commit(RangePacket commit)
    {
        byte[] image;
        if (!images.TryGetValue(commit.Low, out image))
            return false;
        committed[commit.Low] = image;
        var header = new HardwareDescriptor();
        try { header.Read(image, 0); }
        catch (IndexOutOfRangeException) { return true; }
        if (header.MagicNumber != (ushort)EnumCodec.FirmwareHeaderMagicNumber.NormalHeader && header.MagicNumber != (ushort)EnumCodec.FirmwareHeaderMagicNumber.SecureHeader)
            return true;
        byte[] held;
        WrapperRecord version = state.TryGetValue(SetupCommands.Prefix + "VersionInfo", out held) ? WrapperRecord.FromBytes(held) : new WrapperRecord();
        version.Body.Route = new PacketHeader2(header.Version.Major, header.Version.Minor, header.Version.Patch, header.Version.Build);
        state[SetupCommands.Prefix + "VersionInfo"] = version.ToBytes();
        return true;
    }

    static string Topic(string name, string[] prefixes)
    {
        if (name.EndsWith("Response", StringComparison.OrdinalIgnoreCase)) return null;
        string prefix = prefixes.FirstOrDefault(p => name.StartsWith(p, StringComparison.OrdinalIgnoreCase));
        return prefix == null || name.Length == prefix.Length ? null : name.Substring(prefix.Length);
    }
}
