/*
 * Converts a set of binary message records to and from byte arrays: host settings, DMX packet
 * payloads, a transaction count, an input status, a packet offset table, content search results,
 * IP and DNS settings, and an SSID. Every class follows the same cycle. ToBytes sizes a buffer
 * with serialLength, then serialize writes each field in declared order through PrimitiveCodec or
 * EnumCodec, and each write returns the offset just past it. FromBytes and FromBytesAt build an
 * instance with the parameterless constructor, then call deserialize, which reads the fields back
 * in the same order into the pre-allocated arrays and nested records. Field order must stay
 * identical across serialize, deserialize and serialLength, and ToString prints numbers as
 * zero-padded hex.
 */
using Oblania.Types;
using System;

/// <summary>
/// Host settings whose name takes a variable number of bytes on the wire: a one-byte length, then
/// that many name bytes (at most 64), then the port and two 32-bit timeouts.
/// </summary>
public class HostConfig : SerializableBase {
    /// <summary>
    /// Upper bound on host name bytes, but the serialize, deserialize and serialLength loops repeat
    /// the literal 64 rather than this constant, so a change has to be made in every place.
    /// </summary>
    public const uint MaxHostNameLength = 64;
    private byte enabled;
    /// <summary>
    /// Count of meaningful name bytes; it is serialized as-is even above 64, while at most 64 name
    /// bytes follow it.
    /// </summary>
    private byte hostNameLength;
    /// <summary>
    /// Name buffer; only its first min(hostNameLength, 64) bytes are ever serialized, so any later
    /// bytes are ignored.
    /// </summary>
    private byte[] hostName;
    private ushort port;
    private uint commandTimeoutMs;
    private uint handshakeTimeoutMs;
    public byte Enabled {
        get {
            return this.enabled;
        }
        set {
            this.enabled = value;
        }
    }
    public byte HostNameLength {
        get {
            return this.hostNameLength;
        }
        set {
            this.hostNameLength = value;
        }
    }
    public byte[] HostName {
        get {
            return this.hostName;
        }
        set {
            this.hostName = value;
        }
    }
    public ushort Port {
        get {
            return this.port;
        }
        set {
            this.port = value;
        }
    }
    public uint CommandTimeoutMs {
        get {
            return this.commandTimeoutMs;
        }
        set {
            this.commandTimeoutMs = value;
        }
    }
    public uint HandshakeTimeoutMs {
        get {
            return this.handshakeTimeoutMs;
        }
        set {
            this.handshakeTimeoutMs = value;
        }
    }
    /// <summary>
    /// Allocates the 64-byte buffer that deserialize fills by index; without it, reading any name
    /// byte into a null array would throw.
    /// </summary>
    public HostConfig() {
        this.hostName = new byte[64];
    }
    /// <summary>
    /// Stores the given array reference without copying or checking it, so serialize needs hostName
    /// to hold at least min(hostNameLength, 64) bytes.
    /// </summary>
    public HostConfig(byte enabled, byte hostNameLength, byte[] hostName, ushort port, uint commandTimeoutMs, uint handshakeTimeoutMs) {
        this.enabled = enabled;
        this.hostNameLength = hostNameLength;
        this.hostName = hostName;
        this.port = port;
        this.commandTimeoutMs = commandTimeoutMs;
        this.handshakeTimeoutMs = handshakeTimeoutMs;
    }
    /// <summary>
    /// Allocates exactly serialLength bytes, which varies with HostNameLength, and serializes from
    /// offset 0.
    /// </summary>
    public byte[] ToBytes() {
        byte[] buffer = new byte[this.serialLength()];
        this.serialize(buffer, 0);
        return buffer;
    }
    /// <summary>
    /// Writes the fields in wire order from _cgen_offset and returns the offset just past the last
    /// byte, so callers can chain further writes; _cgen_dest needs serialLength bytes of room from
    /// that offset.
    /// </summary>
    public int serialize(byte[] _cgen_dest, int _cgen_offset) {
        _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, this.Enabled);
        // The raw length byte is written even if it exceeds 64, and deserialize reads it before
        // the name bytes to know how many follow.
        _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, this.HostNameLength);
        // Writes min(HostNameLength, 64) name bytes; for example a length of 5 writes 5 bytes and
        // a length of 200 writes 64.
        for (int i = 0; ((i < this.HostNameLength) && (i < 64)); i++) {
            _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, this.HostName[i]);
        }
        // Port and both timeouts follow the name directly, so their offsets shift with the name
        // length.
        _cgen_offset = PrimitiveCodec.WriteUInt16(_cgen_dest, _cgen_offset, this.Port);
        _cgen_offset = PrimitiveCodec.WriteUInt32(_cgen_dest, _cgen_offset, this.CommandTimeoutMs);
        _cgen_offset = PrimitiveCodec.WriteUInt32(_cgen_dest, _cgen_offset, this.HandshakeTimeoutMs);
        return _cgen_offset;
    }
    /// <summary>
    /// Decodes a record that starts at the first byte of data.
    /// </summary>
    public static HostConfig FromBytes(byte[] data) {
        return HostConfig.FromBytesAt(data, 0);
    }
    /// <summary>
    /// Builds an empty instance so its 64-byte name buffer exists, then fills it from data at
    /// offset; the end offset returned by deserialize is discarded.
    /// </summary>
    public static HostConfig FromBytesAt(byte[] data, int offset) {
        HostConfig result = new HostConfig();
        result.deserialize(data, offset);
        return result;
    }
    /// <summary>
    /// Reads fields in the order serialize wrote them and returns the offset past the record; the
    /// name loop is bounded by the length byte just read, so a wrong length byte shifts every later
    /// field.
    /// </summary>
    public int deserialize(byte[] _cgen_src, int _cgen_offset) {
        _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out this.enabled);
        _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out this.hostNameLength);
        // Reads at most 64 bytes into the existing buffer; positions past the length keep whatever
        // the buffer already held.
        for (int i = 0; ((i < this.HostNameLength) && (i < 64)); i++) {
            _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out this.hostName[i]);
        }
        _cgen_offset = PrimitiveCodec.ReadUInt16(_cgen_src, _cgen_offset, out this.port);
        _cgen_offset = PrimitiveCodec.ReadUInt32(_cgen_src, _cgen_offset, out this.commandTimeoutMs);
        _cgen_offset = PrimitiveCodec.ReadUInt32(_cgen_src, _cgen_offset, out this.handshakeTimeoutMs);
        return _cgen_offset;
    }
    /// <summary>
    /// Computes 1 + 1 + min(HostNameLength, 64) + 2 + 4 + 4; a HostNameLength of 5 gives 17 bytes,
    /// and any length of 64 or more gives 76.
    /// </summary>
    public int serialLength() {
        int length = 0;
        length = (length + 1);
        length = (length + 1);
            length = (length + ((int)(Math.Min(this.HostNameLength, ((uint)(64))))));
            length = (length + 2);
            length = (length + 4);
            length = (length + 4);
        return length;
    }
    /// <summary>
    /// Builds a one-line debug string with every number as zero-padded hex and the name as a byte
    /// list, ending in a newline.
    /// </summary>
    public override string ToString() {
        string text = "{";
        text = (text + "enabled: ");
        text = (text + ("0x" + this.Enabled.ToString("x2")));
        text = (text + ", ");
        text = (text + "hostNameLength: ");
        text = (text + ("0x" + this.HostNameLength.ToString("x2")));
        text = (text + ", ");
        text = (text + "hostName: ");
        string separator = "[";
        int i;
        // Lists the same capped range of name bytes that serialize writes, bounded here by
        // MaxHostNameLength.
        for (i = 0; (i < this.HostNameLength) && (i < MaxHostNameLength); i++) {
            text = (text + separator);
            text = (text + ("0x" + this.HostName[i].ToString("x2")));
            separator = ", ";
        }
        text = (text + "]");
        text = (text + ", ");
        text = (text + "port: ");
        text = (text + ("0x" + this.Port.ToString("x4")));
        text = (text + ", ");
        text = (text + "commandTimeoutMs: ");
        text = (text + ("0x" + this.CommandTimeoutMs.ToString("x8")));
        text = (text + ", ");
        text = (text + "handshakeTimeoutMs: ");
        text = (text + ("0x" + this.HandshakeTimeoutMs.ToString("x8")));
        text = (text + "}\n");
        return text;
    }
}

public partial class DmxPacket : SerializableBase {
    /// <summary>
    /// DmxPacket has a fixed 52-byte layout: packet number, total packets, then exactly this many
    /// buffer bytes regardless of content.
    /// </summary>
    public const uint DmxBufferLength = 50;
    private byte packetNumber;
    private byte totalPackets;
    /// <summary>
    /// Must hold at least 50 bytes whenever serialize or ToString runs, since both index all 50
    /// positions.
    /// </summary>
    private byte[] dmxBuffer;
    public byte PacketNumber {
        get {
            return this.packetNumber;
        }
        set {
            this.packetNumber = value;
        }
    }
    public byte TotalPackets {
        get {
            return this.totalPackets;
        }
        set {
            this.totalPackets = value;
        }
    }
    public byte[] DmxBuffer {
        get {
            return this.dmxBuffer;
        }
        set {
            this.dmxBuffer = value;
        }
    }
    /// <summary>
    /// Allocates the 50-byte buffer that deserialize fills by index.
    /// </summary>
    public DmxPacket() {
        this.dmxBuffer = new byte[50];
    }
    /// <summary>
    /// Keeps the given array reference as is; a shorter array makes serialize throw at the first
    /// missing index.
    /// </summary>
    public DmxPacket(byte packetNumber, byte totalPackets, byte[] dmxBuffer) {
        this.packetNumber = packetNumber;
        this.totalPackets = totalPackets;
        this.dmxBuffer = dmxBuffer;
    }
    public byte[] ToBytes() {
        byte[] buffer = new byte[this.serialLength()];
        this.serialize(buffer, 0);
        return buffer;
    }
    /// <summary>
    /// Writes both header bytes, then all 50 buffer bytes unconditionally, and returns the offset
    /// 52 bytes past the start.
    /// </summary>
    public int serialize(byte[] _cgen_dest, int _cgen_offset) {
        _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, this.PacketNumber);
        _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, this.TotalPackets);
        for (int i = 0; (i < 50); i++) {
            _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, this.DmxBuffer[i]);
        }
        return _cgen_offset;
    }
    public static DmxPacket FromBytes(byte[] data) {
        return DmxPacket.FromBytesAt(data, 0);
    }
    /// <summary>
    /// Creates an instance whose default buffer receives the decoded bytes, so data must contain 52
    /// bytes from offset.
    /// </summary>
    public static DmxPacket FromBytesAt(byte[] data, int offset) {
        DmxPacket result = new DmxPacket();
        result.deserialize(data, offset);
        return result;
    }
    /// <summary>
    /// Overwrites all 50 buffer entries in place; the array reference itself is kept.
    /// </summary>
    public int deserialize(byte[] _cgen_src, int _cgen_offset) {
        _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out this.packetNumber);
        _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out this.totalPackets);
        for (int i = 0; (i < 50); i++) {
            _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out this.dmxBuffer[i]);
        }
        return _cgen_offset;
    }
    /// <summary>
    /// Always 52: two header bytes plus the 50-byte buffer, independent of field values.
    /// </summary>
    public int serialLength() {
        int length = 0;
        length = (length + 1);
        length = (length + 1);
            length = (length + 50);
        return length;
    }
    /// <summary>
    /// Renders both header bytes and all 50 buffer bytes as hex, so the output has the same shape
    /// for every packet.
    /// </summary>
    public override string ToString() {
        string text = "{";
        text = (text + "packetNumber: ");
        text = (text + ("0x" + this.PacketNumber.ToString("x2")));
        text = (text + ", ");
        text = (text + "totalPackets: ");
        text = (text + ("0x" + this.TotalPackets.ToString("x2")));
        text = (text + ", ");
        text = (text + "dmxBuffer: ");
        string separator = "[";
        int i;
        for (i = 0; (i < 50); i++) {
            text = (text + separator);
            text = (text + ("0x" + this.DmxBuffer[i].ToString("x2")));
            separator = ", ";
        }
        text = (text + "]");
        text = (text + "}\n");
        return text;
    }
}

/// <summary>
/// Wraps a single 16-bit count that takes exactly two bytes on the wire.
/// </summary>
public class TxnAllocation : SerializableBase {
    private ushort allocatedTxns;
    public ushort AllocatedTxns {
        get {
            return this.allocatedTxns;
        }
        set {
            this.allocatedTxns = value;
        }
    }
    /// <summary>
    /// Leaves the count at zero until deserialize or the setter fills it.
    /// </summary>
    public TxnAllocation() {
        
    }
    public TxnAllocation(ushort allocatedTxns) {
        this.allocatedTxns = allocatedTxns;
    }
    public byte[] ToBytes() {
        byte[] buffer = new byte[this.serialLength()];
        this.serialize(buffer, 0);
        return buffer;
    }
    /// <summary>
    /// Writes the count through PrimitiveCodec.WriteUInt16 and returns the offset two bytes later.
    /// </summary>
    public int serialize(byte[] _cgen_dest, int _cgen_offset) {
        _cgen_offset = PrimitiveCodec.WriteUInt16(_cgen_dest, _cgen_offset, this.AllocatedTxns);
        return _cgen_offset;
    }
    public static TxnAllocation FromBytes(byte[] data) {
        return TxnAllocation.FromBytesAt(data, 0);
    }
    public static TxnAllocation FromBytesAt(byte[] data, int offset) {
        TxnAllocation result = new TxnAllocation();
        result.deserialize(data, offset);
        return result;
    }
    public int deserialize(byte[] _cgen_src, int _cgen_offset) {
        _cgen_offset = PrimitiveCodec.ReadUInt16(_cgen_src, _cgen_offset, out this.allocatedTxns);
        return _cgen_offset;
    }
    /// <summary>
    /// Fixed size of 2 bytes, matching the single UInt16 field.
    /// </summary>
    public int serialLength() {
        int length = 0;
        length = (length + 2);
        return length;
    }
    public override string ToString() {
        string text = "{";
        text = (text + "allocatedTxns: ");
        // Shown as four hex digits, the full width of a 16-bit value.
        text = (text + ("0x" + this.AllocatedTxns.ToString("x4")));
        text = (text + "}\n");
        return text;
    }
}

/// <summary>
/// Carries one input status value whose encoding and size are left entirely to EnumCodec.
/// </summary>
public class InputStatusReport : SerializableBase {
    private EnumCodec.TDMXInputStatus status;
    public EnumCodec.TDMXInputStatus Status {
        get {
            return this.status;
        }
        set {
            this.status = value;
        }
    }
    public InputStatusReport() {
        
    }
    public InputStatusReport(EnumCodec.TDMXInputStatus status) {
        this.status = status;
    }
    public byte[] ToBytes() {
        byte[] buffer = new byte[this.serialLength()];
        this.serialize(buffer, 0);
        return buffer;
    }
    /// <summary>
    /// The offset advance comes from EnumCodec.WriteDmxInputStatus, so the wire width is whatever
    /// that codec uses.
    /// </summary>
    public int serialize(byte[] _cgen_dest, int _cgen_offset) {
        _cgen_offset = EnumCodec.WriteDmxInputStatus(_cgen_dest, _cgen_offset, this.Status);
        return _cgen_offset;
    }
    public static InputStatusReport FromBytes(byte[] data) {
        return InputStatusReport.FromBytesAt(data, 0);
    }
    public static InputStatusReport FromBytesAt(byte[] data, int offset) {
        InputStatusReport result = new InputStatusReport();
        result.deserialize(data, offset);
        return result;
    }
    public int deserialize(byte[] _cgen_src, int _cgen_offset) {
        _cgen_offset = EnumCodec.ReadDmxInputStatus(_cgen_src, _cgen_offset, out this.status);
        return _cgen_offset;
    }
    /// <summary>
    /// Asks EnumCodec for the encoded width of the current status so ToBytes allocates a matching
    /// buffer.
    /// </summary>
    public int serialLength() {
        int length = 0;
        length = (length + EnumCodec.SizeOfDmxInputStatus(this.Status));
        return length;
    }
    public override string ToString() {
        string text = "{";
        text = (text + "status: ");
        // Prints the enum's name rather than hex, unlike the numeric fields in the other records.
        text = (text + this.Status.ToString());
        text = (text + "}\n");
        return text;
    }
}

/// <summary>
/// Holds a packet number, a total packet count and a fixed table of 25 nested offset entries, each
/// of which encodes itself through WriteTo, ReadFrom and GetSize.
/// </summary>
public class OblaniaPacketIndex : SerializableBase {
    public const uint PacketOffsetCount = 25;
    private byte packetNumber;
    private byte totalPackets;
    /// <summary>
    /// Needs 25 non-null entries, since serialize, deserialize, serialLength and ToString all index
    /// every slot.
    /// </summary>
    private DmxOffsetEntry[] oblaniaPacketOffsets;
    public byte PacketNumber {
        get {
            return this.packetNumber;
        }
        set {
            this.packetNumber = value;
        }
    }
    public byte TotalPackets {
        get {
            return this.totalPackets;
        }
        set {
            this.totalPackets = value;
        }
    }
    public DmxOffsetEntry[] OblaniaPacketOffsets {
        get {
            return this.oblaniaPacketOffsets;
        }
        set {
            this.oblaniaPacketOffsets = value;
        }
    }
    /// <summary>
    /// Fills all 25 slots with fresh entries so deserialize can call ReadFrom on each one in place.
    /// </summary>
    public OblaniaPacketIndex() {
        this.oblaniaPacketOffsets = new DmxOffsetEntry[25];
        for (int i = 0; (i < this.OblaniaPacketOffsets.Length); i = (i + 1)) {
            this.OblaniaPacketOffsets[i] = new DmxOffsetEntry();
        }
    }
    /// <summary>
    /// Stores the caller's array without checking its length or its entries.
    /// </summary>
    public OblaniaPacketIndex(byte packetNumber, byte totalPackets, DmxOffsetEntry[] oblaniaPacketOffsets) {
        this.packetNumber = packetNumber;
        this.totalPackets = totalPackets;
        this.oblaniaPacketOffsets = oblaniaPacketOffsets;
    }
    public byte[] ToBytes() {
        byte[] buffer = new byte[this.serialLength()];
        this.serialize(buffer, 0);
        return buffer;
    }
    public int serialize(byte[] _cgen_dest, int _cgen_offset) {
        _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, this.PacketNumber);
        _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, this.TotalPackets);
        // Each entry writes itself and returns the next offset, so entries are laid out back to
        // back in index order.
        for (int i = 0; (i < 25); i++) {
            _cgen_offset = this.OblaniaPacketOffsets[i].WriteTo(_cgen_dest, _cgen_offset);
        }
        return _cgen_offset;
    }
    public static OblaniaPacketIndex FromBytes(byte[] data) {
        return OblaniaPacketIndex.FromBytesAt(data, 0);
    }
    public static OblaniaPacketIndex FromBytesAt(byte[] data, int offset) {
        OblaniaPacketIndex result = new OblaniaPacketIndex();
        result.deserialize(data, offset);
        return result;
    }
    public int deserialize(byte[] _cgen_src, int _cgen_offset) {
        _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out this.packetNumber);
        _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out this.totalPackets);
        // Reads into the existing entry objects; the array and its elements keep their identity.
        for (int i = 0; (i < 25); i++) {
            _cgen_offset = this.OblaniaPacketOffsets[i].ReadFrom(_cgen_src, _cgen_offset);
        }
        return _cgen_offset;
    }
    /// <summary>
    /// Adds each entry's GetSize to the 2 header bytes, so the total follows whatever sizes the
    /// entries report.
    /// </summary>
    public int serialLength() {
        int length = 0;
        length = (length + 1);
        length = (length + 1);
        for (int i = 0; (i < 25); i++) {
            length = (length + this.OblaniaPacketOffsets[i].GetSize());
        }
        return length;
    }
    public override string ToString() {
        string text = "{";
        text = (text + "packetNumber: ");
        text = (text + ("0x" + this.PacketNumber.ToString("x2")));
        text = (text + ", ");
        text = (text + "totalPackets: ");
        text = (text + ("0x" + this.TotalPackets.ToString("x2")));
        text = (text + ", ");
        text = (text + "oblaniaPacketOffsets: ");
        string separator = "[";
        int i;
        for (i = 0; (i < 25); i++) {
            text = (text + separator);
            text = (text + this.OblaniaPacketOffsets[i].ToString());
            separator = ", ";
        }
        text = (text + "]");
        text = (text + "}\n");
        return text;
    }
}

/// <summary>
/// Describes one content item as a nested handle, a one-byte valid marker and a content type whose
/// width comes from EnumCodec.
/// </summary>
public class ContentEntry : SerializableBase {
    private IdentifiedHandle handle;
    private byte valid;
    private EnumCodec.ContentType kind;
    public IdentifiedHandle Handle {
        get {
            return this.handle;
        }
        set {
            this.handle = value;
        }
    }
    public byte Valid {
        get {
            return this.valid;
        }
        set {
            this.valid = value;
        }
    }
    public EnumCodec.ContentType Kind {
        get {
            return this.kind;
        }
        set {
            this.kind = value;
        }
    }
    /// <summary>
    /// Creates the handle object that deserialize reads into with ReadFrom.
    /// </summary>
    public ContentEntry() {
        this.handle = new IdentifiedHandle();
    }
    public ContentEntry(IdentifiedHandle handle, byte valid, EnumCodec.ContentType kind) {
        this.handle = handle;
        this.valid = valid;
        this.kind = kind;
    }
    public byte[] ToBytes() {
        byte[] buffer = new byte[this.serialLength()];
        this.serialize(buffer, 0);
        return buffer;
    }
    /// <summary>
    /// Writes the handle first, so its size decides where the valid byte and kind are placed.
    /// </summary>
    public int serialize(byte[] _cgen_dest, int _cgen_offset) {
        _cgen_offset = this.Handle.WriteTo(_cgen_dest, _cgen_offset);
        _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, this.Valid);
        _cgen_offset = EnumCodec.WriteContentType(_cgen_dest, _cgen_offset, this.Kind);
        return _cgen_offset;
    }
    public static ContentEntry FromBytes(byte[] data) {
        return ContentEntry.FromBytesAt(data, 0);
    }
    public static ContentEntry FromBytesAt(byte[] data, int offset) {
        ContentEntry result = new ContentEntry();
        result.deserialize(data, offset);
        return result;
    }
    /// <summary>
    /// Reads into the handle this instance already holds, then the valid byte, then the type.
    /// </summary>
    public int deserialize(byte[] _cgen_src, int _cgen_offset) {
        _cgen_offset = this.Handle.ReadFrom(_cgen_src, _cgen_offset);
        _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out this.valid);
        _cgen_offset = EnumCodec.ReadContentType(_cgen_src, _cgen_offset, out this.kind);
        return _cgen_offset;
    }
    /// <summary>
    /// Handle size from GetSize, plus one byte for valid, plus the encoded width of kind.
    /// </summary>
    public int serialLength() {
        int length = 0;
        length = (length + this.Handle.GetSize());
        length = (length + 1);
        length = (length + EnumCodec.ContentTypeSize(this.Kind));
        return length;
    }
    /// <summary>
    /// Labels the kind field as type in the text output.
    /// </summary>
    public override string ToString() {
        string text = "{";
        text = (text + "handle: ");
        text = (text + this.Handle.ToString());
        text = (text + ", ");
        text = (text + "valid: ");
        text = (text + ("0x" + this.Valid.ToString("x2")));
        text = (text + ", ");
        text = (text + "type: ");
        text = (text + this.Kind.ToString());
        text = (text + "}\n");
        return text;
    }
}

/// <summary>
/// A page of search results: a total count, the number of entries carried in this record, and up to
/// ten ContentEntry records encoded one after another.
/// </summary>
public class SearchResults : SerializableBase {
    public const uint MaxResultCount = 10;
    /// <summary>
    /// Overall count reported as-is; it never limits how many entries are encoded.
    /// </summary>
    private ushort totalResults;
    /// <summary>
    /// Decides how many entries are written, read, sized and printed, capped at 10 in each of those
    /// loops.
    /// </summary>
    private ushort numResults;
    private ContentEntry[] results;
    public ushort TotalResults {
        get {
            return this.totalResults;
        }
        set {
            this.totalResults = value;
        }
    }
    public ushort NumResults {
        get {
            return this.numResults;
        }
        set {
            this.numResults = value;
        }
    }
    public ContentEntry[] Results {
        get {
            return this.results;
        }
        set {
            this.results = value;
        }
    }
    /// <summary>
    /// Pre-creates all 10 entries so deserialize can decode into them for any NumResults up to the
    /// cap.
    /// </summary>
    public SearchResults() {
        this.results = new ContentEntry[10];
        for (int i = 0; (i < this.Results.Length); i = (i + 1)) {
            this.Results[i] = new ContentEntry();
        }
    }
    /// <summary>
    /// Takes the given array as is; serialize and serialLength need at least min(numResults, 10)
    /// non-null entries in it.
    /// </summary>
    public SearchResults(ushort totalResults, ushort numResults, ContentEntry[] results) {
        this.totalResults = totalResults;
        this.numResults = numResults;
        this.results = results;
    }
    public byte[] ToBytes() {
        byte[] buffer = new byte[this.serialLength()];
        this.serialize(buffer, 0);
        return buffer;
    }
    public int serialize(byte[] _cgen_dest, int _cgen_offset) {
        _cgen_offset = PrimitiveCodec.WriteUInt16(_cgen_dest, _cgen_offset, this.TotalResults);
        _cgen_offset = PrimitiveCodec.WriteUInt16(_cgen_dest, _cgen_offset, this.NumResults);
        // Writes only the first min(NumResults, 10) entries; later entries are neither written nor
        // counted.
        for (int i = 0; ((i < this.NumResults) 
                    && (i < 10)); i++) {
            _cgen_offset = this.Results[i].serialize(_cgen_dest, _cgen_offset);
        }
        return _cgen_offset;
    }
    public static SearchResults FromBytes(byte[] data) {
        return SearchResults.FromBytesAt(data, 0);
    }
    public static SearchResults FromBytesAt(byte[] data, int offset) {
        SearchResults result = new SearchResults();
        result.deserialize(data, offset);
        return result;
    }
    public int deserialize(byte[] _cgen_src, int _cgen_offset) {
        _cgen_offset = PrimitiveCodec.ReadUInt16(_cgen_src, _cgen_offset, out this.totalResults);
        _cgen_offset = PrimitiveCodec.ReadUInt16(_cgen_src, _cgen_offset, out this.numResults);
        // NumResults is read first and bounds this loop, so a value above 10 stops after 10
        // entries and leaves any later bytes unread.
        for (int i = 0; ((i < this.NumResults) 
                    && (i < 10)); i++) {
            _cgen_offset = this.Results[i].deserialize(_cgen_src, _cgen_offset);
        }
        return _cgen_offset;
    }
    /// <summary>
    /// Four header bytes plus each carried entry's own serialLength; with NumResults 3 this is 4
    /// plus the lengths of the first three entries.
    /// </summary>
    public int serialLength() {
        int length = 0;
        length = (length + 2);
        length = (length + 2);
            for (int i = 0; ((i < this.NumResults) 
                        && (i < 10)); i++) {
                length = (length + this.Results[i].serialLength());
            }
        return length;
    }
    public override string ToString() {
        string text = "{";
        text = (text + "totalResults: ");
        text = (text + ("0x" + this.TotalResults.ToString("x4")));
        text = (text + ", ");
        text = (text + "numResults: ");
        text = (text + ("0x" + this.NumResults.ToString("x4")));
        text = (text + ", ");
        text = (text + "results: ");
        string separator = "[";
        int i;
        for (i = 0; (i < this.NumResults) && (i < MaxResultCount); i++) {
            text = (text + separator);
            // Each nested entry's text ends with a newline, so the printed list spans several
            // lines.
            text = (text + this.Results[i].ToString());
            separator = ", ";
        }
        text = (text + "]");
        text = (text + "}\n");
        return text;
    }
}

/// <summary>
/// Interface address settings: an interface type from EnumCodec, a DHCP byte, and three 32-bit
/// fields for static IP, mask and gateway.
/// </summary>
public class IpConfig : SerializableBase {
    private EnumCodec.TNetworkInterfaceType interfaceType;
    private byte useDhcp;
    /// <summary>
    /// Each address travels as one 32-bit value through PrimitiveCodec, whose byte order decides
    /// how it maps to octets on the wire.
    /// </summary>
    private uint staticIp;
    private uint subnetMask;
    private uint gateway;
    public EnumCodec.TNetworkInterfaceType InterfaceType {
        get {
            return this.interfaceType;
        }
        set {
            this.interfaceType = value;
        }
    }
    public byte UseDhcp {
        get {
            return this.useDhcp;
        }
        set {
            this.useDhcp = value;
        }
    }
    public uint StaticIp {
        get {
            return this.staticIp;
        }
        set {
            this.staticIp = value;
        }
    }
    public uint SubnetMask {
        get {
            return this.subnetMask;
        }
        set {
            this.subnetMask = value;
        }
    }
    public uint Gateway {
        get {
            return this.gateway;
        }
        set {
            this.gateway = value;
        }
    }
    public IpConfig() {
        
    }
    public IpConfig(EnumCodec.TNetworkInterfaceType interfaceType, byte useDhcp, uint staticIp, uint subnetMask, uint gateway) {
        this.interfaceType = interfaceType;
        this.useDhcp = useDhcp;
        this.staticIp = staticIp;
        this.subnetMask = subnetMask;
        this.gateway = gateway;
    }
    public byte[] ToBytes() {
        byte[] buffer = new byte[this.serialLength()];
        this.serialize(buffer, 0);
        return buffer;
    }
    /// <summary>
    /// Writes the interface type first; its EnumCodec width shifts the offsets of the four fields
    /// after it.
    /// </summary>
    public int serialize(byte[] _cgen_dest, int _cgen_offset) {
        _cgen_offset = EnumCodec.WriteNetworkInterfaceType(_cgen_dest, _cgen_offset, this.InterfaceType);
        _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, this.UseDhcp);
        _cgen_offset = PrimitiveCodec.WriteUInt32(_cgen_dest, _cgen_offset, this.StaticIp);
        _cgen_offset = PrimitiveCodec.WriteUInt32(_cgen_dest, _cgen_offset, this.SubnetMask);
        _cgen_offset = PrimitiveCodec.WriteUInt32(_cgen_dest, _cgen_offset, this.Gateway);
        return _cgen_offset;
    }
    public static IpConfig FromBytes(byte[] data) {
        return IpConfig.FromBytesAt(data, 0);
    }
    public static IpConfig FromBytesAt(byte[] data, int offset) {
        IpConfig result = new IpConfig();
        result.deserialize(data, offset);
        return result;
    }
    public int deserialize(byte[] _cgen_src, int _cgen_offset) {
        _cgen_offset = EnumCodec.ReadNetworkInterfaceType(_cgen_src, _cgen_offset, out this.interfaceType);
        _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out this.useDhcp);
        _cgen_offset = PrimitiveCodec.ReadUInt32(_cgen_src, _cgen_offset, out this.staticIp);
        _cgen_offset = PrimitiveCodec.ReadUInt32(_cgen_src, _cgen_offset, out this.subnetMask);
        _cgen_offset = PrimitiveCodec.ReadUInt32(_cgen_src, _cgen_offset, out this.gateway);
        return _cgen_offset;
    }
    /// <summary>
    /// Interface type width plus 1 + 4 + 4 + 4, so 13 bytes on top of the enum encoding.
    /// </summary>
    public int serialLength() {
        int length = 0;
        length = (length + EnumCodec.SizeOfNetworkInterfaceType(this.InterfaceType));
        length = (length + 1);
        length = (length + 4);
        length = (length + 4);
        length = (length + 4);
        return length;
    }
    /// <summary>
    /// Labels the interface type as networkInterface and prints each address as eight hex digits.
    /// </summary>
    public override string ToString() {
        string text = "{";
        text = (text + "networkInterface: ");
        text = (text + this.InterfaceType.ToString());
        text = (text + ", ");
        text = (text + "useDhcp: ");
        text = (text + ("0x" + this.UseDhcp.ToString("x2")));
        text = (text + ", ");
        text = (text + "staticIp: ");
        text = (text + ("0x" + this.StaticIp.ToString("x8")));
        text = (text + ", ");
        text = (text + "subnetMask: ");
        text = (text + ("0x" + this.SubnetMask.ToString("x8")));
        text = (text + ", ");
        text = (text + "gateway: ");
        text = (text + ("0x" + this.Gateway.ToString("x8")));
        text = (text + "}\n");
        return text;
    }
}

/// <summary>
/// DNS server settings for one interface type: the EnumCodec-encoded type followed by two 32-bit
/// server addresses.
/// </summary>
public class DnsConfig : SerializableBase {
    private EnumCodec.TNetworkInterfaceType interfaceType;
    private uint dns1;
    private uint dns2;
    public EnumCodec.TNetworkInterfaceType InterfaceType {
        get {
            return this.interfaceType;
        }
        set {
            this.interfaceType = value;
        }
    }
    public uint Dns1 {
        get {
            return this.dns1;
        }
        set {
            this.dns1 = value;
        }
    }
    public uint Dns2 {
        get {
            return this.dns2;
        }
        set {
            this.dns2 = value;
        }
    }
    public DnsConfig() {
        
    }
    public DnsConfig(EnumCodec.TNetworkInterfaceType interfaceType, uint dns1, uint dns2) {
        this.interfaceType = interfaceType;
        this.dns1 = dns1;
        this.dns2 = dns2;
    }
    public byte[] ToBytes() {
        byte[] buffer = new byte[this.serialLength()];
        this.serialize(buffer, 0);
        return buffer;
    }
    /// <summary>
    /// Uses the same leading interface type encoding as IpConfig, followed by the two addresses in
    /// order.
    /// </summary>
    public int serialize(byte[] _cgen_dest, int _cgen_offset) {
        _cgen_offset = EnumCodec.WriteNetworkInterfaceType(_cgen_dest, _cgen_offset, this.InterfaceType);
        _cgen_offset = PrimitiveCodec.WriteUInt32(_cgen_dest, _cgen_offset, this.Dns1);
        _cgen_offset = PrimitiveCodec.WriteUInt32(_cgen_dest, _cgen_offset, this.Dns2);
        return _cgen_offset;
    }
    public static DnsConfig FromBytes(byte[] data) {
        return DnsConfig.FromBytesAt(data, 0);
    }
    public static DnsConfig FromBytesAt(byte[] data, int offset) {
        DnsConfig result = new DnsConfig();
        result.deserialize(data, offset);
        return result;
    }
    public int deserialize(byte[] _cgen_src, int _cgen_offset) {
        _cgen_offset = EnumCodec.ReadNetworkInterfaceType(_cgen_src, _cgen_offset, out this.interfaceType);
        _cgen_offset = PrimitiveCodec.ReadUInt32(_cgen_src, _cgen_offset, out this.dns1);
        _cgen_offset = PrimitiveCodec.ReadUInt32(_cgen_src, _cgen_offset, out this.dns2);
        return _cgen_offset;
    }
    /// <summary>
    /// Interface type width plus 8 bytes for the two addresses.
    /// </summary>
    public int serialLength() {
        int length = 0;
        length = (length + EnumCodec.SizeOfNetworkInterfaceType(this.InterfaceType));
        length = (length + 4);
        length = (length + 4);
        return length;
    }
    public override string ToString() {
        string text = "{";
        text = (text + "networkInterface: ");
        text = (text + this.InterfaceType.ToString());
        text = (text + ", ");
        text = (text + "dns1: ");
        text = (text + ("0x" + this.Dns1.ToString("x8")));
        text = (text + ", ");
        text = (text + "dns2: ");
        text = (text + ("0x" + this.Dns2.ToString("x8")));
        text = (text + "}\n");
        return text;
    }
}

/// <summary>
/// A fixed 33-byte SSID field copied byte for byte, with no length prefix.
/// </summary>
public class NetworkSsid : SerializableBase {
    public const uint SsidLength = 33;
    /// <summary>
    /// Must hold at least 33 bytes; unused trailing bytes are still serialized.
    /// </summary>
    private byte[] ssid;
    public byte[] Ssid {
        get {
            return this.ssid;
        }
        set {
            this.ssid = value;
        }
    }
    /// <summary>
    /// Allocates the 33-byte buffer that deserialize fills in place.
    /// </summary>
    public NetworkSsid() {
        this.ssid = new byte[33];
    }
    /// <summary>
    /// Keeps the caller's array reference without checking its length.
    /// </summary>
    public NetworkSsid(byte[] ssid) {
        this.ssid = ssid;
    }
    public byte[] ToBytes() {
        byte[] buffer = new byte[this.serialLength()];
        this.serialize(buffer, 0);
        return buffer;
    }
    /// <summary>
    /// Writes all 33 bytes and returns the offset 33 bytes past the start.
    /// </summary>
    public int serialize(byte[] _cgen_dest, int _cgen_offset) {
        for (int i = 0; (i < 33); i++) {
            _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, this.Ssid[i]);
        }
        return _cgen_offset;
    }
    public static NetworkSsid FromBytes(byte[] data) {
        return NetworkSsid.FromBytesAt(data, 0);
    }
    public static NetworkSsid FromBytesAt(byte[] data, int offset) {
        NetworkSsid result = new NetworkSsid();
        result.deserialize(data, offset);
        return result;
    }
    /// <summary>
    /// Overwrites every element of the existing buffer from the source bytes.
    /// </summary>
    public int deserialize(byte[] _cgen_src, int _cgen_offset) {
        for (int i = 0; (i < 33); i++) {
            _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out this.ssid[i]);
        }
        return _cgen_offset;
    }
    public int serialLength() {
        int length = 0;
        length = (length + 33);
        return length;
    }
    /// <summary>
    /// Prints all 33 bytes as hex, including any trailing zero bytes.
    /// </summary>
    public override string ToString() {
        string text = "{";
        text = (text + "SSID: ");
        string separator = "[";
        for (int i = 0; (i < 33); i++) {
            text = (text + separator);
            text = (text + ("0x" + this.Ssid[i].ToString("x2")));
            separator = ", ";
        }
        text = (text + "]");
        text = (text + "}\n");
        return text;
    }
}
