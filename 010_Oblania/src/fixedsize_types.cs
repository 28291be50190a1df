/*
 * Defines fixed-layout binary messages that turn their fields into a byte array and back, using
 * BigEndianCodec for each primitive field. TelemetryPacket is the large one: it holds 20 scalar
 * fields and 11 fixed-length arrays, and writes them in a set order. Its reads, writes, size and
 * text all follow that same order. StatusMessage3 carries a single byte, and CounterMessage2
 * carries nothing on the wire. Each class follows the same cycle: ToBytes sizes a new array, then
 * calls the writer at offset 0. FromBytes calls Parse, which builds an empty instance and fills it
 * with the reader.
 */
using System;
using System.Text;

/// <summary>
/// A packet with a fixed wire size of 167 bytes. WriteTo, ReadFrom, GetSize and ToString each walk
/// the fields in the same sequence: DeviceId, PacketType, Timestamp, SequenceNumber, Value1 to
/// Value13, Total1 to Total3, then the arrays from Samples through Reserve. Adding, removing or
/// reordering a field means changing all four methods and the default constructor together.
/// Otherwise written bytes no longer line up with what is read back.
/// </summary>
public class TelemetryPacket {
    /// <summary>
    /// These element counts match the array sizes in the default constructor and the loop bounds in
    /// WriteTo, ReadFrom, GetSize and ToString. Those places use literal numbers rather than these
    /// constants, so each must be edited by hand when a count changes.
    /// </summary>
    public const uint SamplesLength = 4;
    public const uint OffsetsLength = 4;
    public const uint CodesLength = 5;
    public const uint MasksLength = 5;
    public const uint ReadingsLength = 5;
    public const uint ThresholdsLength = 5;
    public const uint BuffersLength = 10;
    public const uint CountersLength = 6;
    public const uint RatingsLength = 5;
    public const uint LimitsLength = 5;
    public const uint ReserveLength = 10;
    /// <summary>
    /// ReadFrom fills this and the other scalar backing fields directly through out arguments, so
    /// property setters are not run while a packet is parsed.
    /// </summary>
    private ushort deviceId;
    public ushort DeviceId {
        get {
            return deviceId;
        }
        set {
            deviceId = value;
        }
    }
    private byte packetType;
    public byte PacketType {
        get {
            return packetType;
        }
        set {
            packetType = value;
        }
    }
    private uint timestamp;
    public uint Timestamp {
        get {
            return timestamp;
        }
        set {
            timestamp = value;
        }
    }
    private uint sequenceNumber;
    public uint SequenceNumber {
        get {
            return sequenceNumber;
        }
        set {
            sequenceNumber = value;
        }
    }
    private ushort value1;
    public ushort Value1 {
        get {
            return value1;
        }
        set {
            value1 = value;
        }
    }
    private ushort value2;
    public ushort Value2 {
        get {
            return value2;
        }
        set {
            value2 = value;
        }
    }
    private ushort value3;
    public ushort Value3 {
        get {
            return value3;
        }
        set {
            value3 = value;
        }
    }
    private ushort value4;
    public ushort Value4 {
        get {
            return value4;
        }
        set {
            value4 = value;
        }
    }
    private ushort value5;
    public ushort Value5 {
        get {
            return value5;
        }
        set {
            value5 = value;
        }
    }
    private ushort value6;
    public ushort Value6 {
        get {
            return value6;
        }
        set {
            value6 = value;
        }
    }
    private ushort value7;
    public ushort Value7 {
        get {
            return value7;
        }
        set {
            value7 = value;
        }
    }
    private ushort value8;
    public ushort Value8 {
        get {
            return value8;
        }
        set {
            value8 = value;
        }
    }
    private ushort value9;
    public ushort Value9 {
        get {
            return value9;
        }
        set {
            value9 = value;
        }
    }
    private ushort value10;
    public ushort Value10 {
        get {
            return value10;
        }
        set {
            value10 = value;
        }
    }
    private ushort value11;
    public ushort Value11 {
        get {
            return value11;
        }
        set {
            value11 = value;
        }
    }
    private ushort value12;
    public ushort Value12 {
        get {
            return value12;
        }
        set {
            value12 = value;
        }
    }
    private ushort value13;
    public ushort Value13 {
        get {
            return value13;
        }
        set {
            value13 = value;
        }
    }
    private uint total1;
    public uint Total1 {
        get {
            return total1;
        }
        set {
            total1 = value;
        }
    }
    private uint total2;
    public uint Total2 {
        get {
            return total2;
        }
        set {
            total2 = value;
        }
    }
    private uint total3;
    public uint Total3 {
        get {
            return total3;
        }
        set {
            total3 = value;
        }
    }
    /// <summary>
    /// The setters on this and the other array properties accept any array, with no length check.
    /// WriteTo and ReadFrom index a fixed number of elements, here 4. An array that is shorter, or
    /// null, makes them throw when they reach it. Extra elements past the count are ignored.
    /// </summary>
    private ushort[] samples;
    public ushort[] Samples {
        get {
            return samples;
        }
        set {
            samples = value;
        }
    }
    private ushort[] offsets;
    public ushort[] Offsets {
        get {
            return offsets;
        }
        set {
            offsets = value;
        }
    }
    private byte[] codes;
    public byte[] Codes {
        get {
            return codes;
        }
        set {
            codes = value;
        }
    }
    private byte[] masks;
    public byte[] Masks {
        get {
            return masks;
        }
        set {
            masks = value;
        }
    }
    private ushort[] readings;
    public ushort[] Readings {
        get {
            return readings;
        }
        set {
            readings = value;
        }
    }
    private ushort[] thresholds;
    public ushort[] Thresholds {
        get {
            return thresholds;
        }
        set {
            thresholds = value;
        }
    }
    private ushort[] buffers;
    public ushort[] Buffers {
        get {
            return buffers;
        }
        set {
            buffers = value;
        }
    }
    private ushort[] counters;
    public ushort[] Counters {
        get {
            return counters;
        }
        set {
            counters = value;
        }
    }
    private ushort[] ratings;
    public ushort[] Ratings {
        get {
            return ratings;
        }
        set {
            ratings = value;
        }
    }
    private ushort[] limits;
    public ushort[] Limits {
        get {
            return limits;
        }
        set {
            limits = value;
        }
    }
    private ushort[] reserve;
    public ushort[] Reserve {
        get {
            return reserve;
        }
        set {
            reserve = value;
        }
    }
    /// <summary>
    /// Allocates every array at its fixed length, zero-filled. ReadFrom depends on this, because it
    /// writes into existing array slots rather than creating arrays. Parse therefore always starts
    /// from this constructor.
    /// </summary>
    public TelemetryPacket() {
        this.samples = new ushort[4];
        this.offsets = new ushort[4];
        this.codes = new byte[5];
        this.masks = new byte[5];
        this.readings = new ushort[5];
        this.thresholds = new ushort[5];
        this.buffers = new ushort[10];
        this.counters = new ushort[6];
        this.ratings = new ushort[5];
        this.limits = new ushort[5];
        this.reserve = new ushort[10];
    }
    /// <summary>
    /// Stores each argument as given. The arrays are kept by reference, so later changes the caller
    /// makes to them show up in this packet and in what it writes. Array lengths are not checked
    /// here. They must be at least the matching *Length constant for WriteTo to succeed.
    /// </summary>
    public TelemetryPacket(ushort deviceId, byte packetType, uint timestamp, uint sequenceNumber, ushort value1, ushort value2, ushort value3, ushort value4, ushort value5, ushort value6, ushort value7, ushort value8, ushort value9, ushort value10, ushort value11, ushort value12, ushort value13, uint total1, uint total2, uint total3, ushort[] samples, ushort[] offsets, byte[] codes, byte[] masks, ushort[] readings, ushort[] thresholds, ushort[] buffers, ushort[] counters, ushort[] ratings, ushort[] limits, ushort[] reserve) {
        this.deviceId = deviceId;
        this.packetType = packetType;
        this.timestamp = timestamp;
        this.sequenceNumber = sequenceNumber;
        this.value1 = value1;
        this.value2 = value2;
        this.value3 = value3;
        this.value4 = value4;
        this.value5 = value5;
        this.value6 = value6;
        this.value7 = value7;
        this.value8 = value8;
        this.value9 = value9;
        this.value10 = value10;
        this.value11 = value11;
        this.value12 = value12;
        this.value13 = value13;
        this.total1 = total1;
        this.total2 = total2;
        this.total3 = total3;
        this.samples = samples;
        this.offsets = offsets;
        this.codes = codes;
        this.masks = masks;
        this.readings = readings;
        this.thresholds = thresholds;
        this.buffers = buffers;
        this.counters = counters;
        this.ratings = ratings;
        this.limits = limits;
        this.reserve = reserve;
    }
    /// <summary>
    /// Builds a new array of exactly GetSize() bytes, which is 167, and fills it from offset 0. The
    /// result therefore holds only this packet, with no spare bytes. If GetSize and WriteTo ever
    /// disagree, the write overruns the array or leaves zero bytes at its end.
    /// </summary>
    public byte[] ToBytes() {
        byte[] data = new byte[this.GetSize()];
        this.WriteTo(data, 0);
        return data;
    }
    /// <summary>
    /// Writes the packet into buffer starting at offset. It returns the offset just past the last
    /// byte written, which is offset + 167, so a caller can place further data right after it. Each
    /// BigEndianCodec call gets the running offset and returns the advanced one. Every line must
    /// therefore use the value the previous line returned. The caller must supply at least 167
    /// bytes of room from offset onward.
    /// </summary>
    public int WriteTo(byte[] buffer, int offset) {
        // Header order is 2 bytes of DeviceId, 1 byte of PacketType, then two 4-byte values. This
        // puts Value1 at relative offset 11.
        offset = BigEndianCodec.WriteUInt16(buffer, offset, this.DeviceId);
        offset = BigEndianCodec.WriteByte(buffer, offset, this.PacketType);
        offset = BigEndianCodec.WriteUInt32(buffer, offset, this.Timestamp);
        offset = BigEndianCodec.WriteUInt32(buffer, offset, this.SequenceNumber);
        // Value1 to Value13 take 2 bytes each, 26 bytes in all, occupying relative offsets 11 to
        // 36.
        offset = BigEndianCodec.WriteUInt16(buffer, offset, this.Value1);
        offset = BigEndianCodec.WriteUInt16(buffer, offset, this.Value2);
        offset = BigEndianCodec.WriteUInt16(buffer, offset, this.Value3);
        offset = BigEndianCodec.WriteUInt16(buffer, offset, this.Value4);
        offset = BigEndianCodec.WriteUInt16(buffer, offset, this.Value5);
        offset = BigEndianCodec.WriteUInt16(buffer, offset, this.Value6);
        offset = BigEndianCodec.WriteUInt16(buffer, offset, this.Value7);
        offset = BigEndianCodec.WriteUInt16(buffer, offset, this.Value8);
        offset = BigEndianCodec.WriteUInt16(buffer, offset, this.Value9);
        offset = BigEndianCodec.WriteUInt16(buffer, offset, this.Value10);
        offset = BigEndianCodec.WriteUInt16(buffer, offset, this.Value11);
        offset = BigEndianCodec.WriteUInt16(buffer, offset, this.Value12);
        offset = BigEndianCodec.WriteUInt16(buffer, offset, this.Value13);
        // The three totals take 4 bytes each. They fill relative offsets 37 to 48, so Samples
        // begins at relative offset 49.
        offset = BigEndianCodec.WriteUInt32(buffer, offset, this.Total1);
        offset = BigEndianCodec.WriteUInt32(buffer, offset, this.Total2);
        offset = BigEndianCodec.WriteUInt32(buffer, offset, this.Total3);
        // The arrays are written element by element in index order, with no length prefix. The
        // reader must therefore know each count in advance, which is why the counts are fixed.
        for (int i = 0; (i < 4); i = (i + 1)) {
            offset = BigEndianCodec.WriteUInt16(buffer, offset, this.Samples[i]);
        }
        for (int i = 0; (i < 4); i = (i + 1)) {
            offset = BigEndianCodec.WriteUInt16(buffer, offset, this.Offsets[i]);
        }
        for (int i = 0; (i < 5); i = (i + 1)) {
            // Codes and Masks are byte arrays and take one byte per element. Every other array
            // takes two bytes per element.
            offset = BigEndianCodec.WriteByte(buffer, offset, this.Codes[i]);
        }
        for (int i = 0; (i < 5); i = (i + 1)) {
            offset = BigEndianCodec.WriteByte(buffer, offset, this.Masks[i]);
        }
        for (int i = 0; (i < 5); i = (i + 1)) {
            offset = BigEndianCodec.WriteUInt16(buffer, offset, this.Readings[i]);
        }
        for (int i = 0; (i < 5); i = (i + 1)) {
            offset = BigEndianCodec.WriteUInt16(buffer, offset, this.Thresholds[i]);
        }
        for (int i = 0; (i < 10); i = (i + 1)) {
            offset = BigEndianCodec.WriteUInt16(buffer, offset, this.Buffers[i]);
        }
        for (int i = 0; (i < 6); i = (i + 1)) {
            offset = BigEndianCodec.WriteUInt16(buffer, offset, this.Counters[i]);
        }
        for (int i = 0; (i < 5); i = (i + 1)) {
            offset = BigEndianCodec.WriteUInt16(buffer, offset, this.Ratings[i]);
        }
        for (int i = 0; (i < 5); i = (i + 1)) {
            offset = BigEndianCodec.WriteUInt16(buffer, offset, this.Limits[i]);
        }
        for (int i = 0; (i < 10); i = (i + 1)) {
            offset = BigEndianCodec.WriteUInt16(buffer, offset, this.Reserve[i]);
        }
        // The returned offset equals the starting offset plus GetSize(). Callers chaining several
        // messages rely on this.
        return offset;
    }
    /// <summary>
    /// Parses a packet from the start of data. Any bytes after the first 167 are ignored.
    /// </summary>
    public static TelemetryPacket FromBytes(byte[] data) {
        return Parse(data, 0);
    }
    /// <summary>
    /// Creates a default packet so all arrays exist at their fixed lengths, then fills it from data
    /// at offset. The end offset that ReadFrom returns is discarded, so a caller who needs to know
    /// where the next message starts should call GetSize or use ReadFrom directly.
    /// </summary>
    public static TelemetryPacket Parse(byte[] data, int offset) {
        TelemetryPacket ret = new TelemetryPacket();
        ret.ReadFrom(data, offset);
        return ret;
    }
    /// <summary>
    /// Reverses WriteTo, overwriting this instance's fields in place and returning the offset just
    /// past the 167 bytes consumed. The arrays must already exist with at least the fixed element
    /// counts, as the default constructor ensures. An array swapped in through a setter is written
    /// into directly, so the caller's array is modified too.
    /// </summary>
    public int ReadFrom(byte[] buffer, int offset) {
        // Each read stores straight into a backing field through out and returns the advanced
        // offset. The sequence must mirror WriteTo exactly, field for field and width for width.
        offset = BigEndianCodec.ReadUInt16(buffer, offset, out this.deviceId);
        offset = BigEndianCodec.ReadByte(buffer, offset, out this.packetType);
        offset = BigEndianCodec.ReadUInt32(buffer, offset, out this.timestamp);
        offset = BigEndianCodec.ReadUInt32(buffer, offset, out this.sequenceNumber);
        offset = BigEndianCodec.ReadUInt16(buffer, offset, out this.value1);
        offset = BigEndianCodec.ReadUInt16(buffer, offset, out this.value2);
        offset = BigEndianCodec.ReadUInt16(buffer, offset, out this.value3);
        offset = BigEndianCodec.ReadUInt16(buffer, offset, out this.value4);
        offset = BigEndianCodec.ReadUInt16(buffer, offset, out this.value5);
        offset = BigEndianCodec.ReadUInt16(buffer, offset, out this.value6);
        offset = BigEndianCodec.ReadUInt16(buffer, offset, out this.value7);
        offset = BigEndianCodec.ReadUInt16(buffer, offset, out this.value8);
        offset = BigEndianCodec.ReadUInt16(buffer, offset, out this.value9);
        offset = BigEndianCodec.ReadUInt16(buffer, offset, out this.value10);
        offset = BigEndianCodec.ReadUInt16(buffer, offset, out this.value11);
        offset = BigEndianCodec.ReadUInt16(buffer, offset, out this.value12);
        offset = BigEndianCodec.ReadUInt16(buffer, offset, out this.value13);
        offset = BigEndianCodec.ReadUInt32(buffer, offset, out this.total1);
        offset = BigEndianCodec.ReadUInt32(buffer, offset, out this.total2);
        offset = BigEndianCodec.ReadUInt32(buffer, offset, out this.total3);
        // Elements go into the existing arrays rather than new ones. Any earlier reference a
        // caller took to, for example, Samples sees the new values after this loop.
        for (int i = 0; (i < 4); i = (i + 1)) {
            offset = BigEndianCodec.ReadUInt16(buffer, offset, out this.samples[i]);
        }
        for (int i = 0; (i < 4); i = (i + 1)) {
            offset = BigEndianCodec.ReadUInt16(buffer, offset, out this.offsets[i]);
        }
        for (int i = 0; (i < 5); i = (i + 1)) {
            offset = BigEndianCodec.ReadByte(buffer, offset, out this.codes[i]);
        }
        for (int i = 0; (i < 5); i = (i + 1)) {
            offset = BigEndianCodec.ReadByte(buffer, offset, out this.masks[i]);
        }
        for (int i = 0; (i < 5); i = (i + 1)) {
            offset = BigEndianCodec.ReadUInt16(buffer, offset, out this.readings[i]);
        }
        for (int i = 0; (i < 5); i = (i + 1)) {
            offset = BigEndianCodec.ReadUInt16(buffer, offset, out this.thresholds[i]);
        }
        for (int i = 0; (i < 10); i = (i + 1)) {
            offset = BigEndianCodec.ReadUInt16(buffer, offset, out this.buffers[i]);
        }
        for (int i = 0; (i < 6); i = (i + 1)) {
            offset = BigEndianCodec.ReadUInt16(buffer, offset, out this.counters[i]);
        }
        for (int i = 0; (i < 5); i = (i + 1)) {
            offset = BigEndianCodec.ReadUInt16(buffer, offset, out this.ratings[i]);
        }
        for (int i = 0; (i < 5); i = (i + 1)) {
            offset = BigEndianCodec.ReadUInt16(buffer, offset, out this.limits[i]);
        }
        for (int i = 0; (i < 10); i = (i + 1)) {
            offset = BigEndianCodec.ReadUInt16(buffer, offset, out this.reserve[i]);
        }
        // With offset 0 on entry, this returns 167.
        return offset;
    }
    /// <summary>
    /// Adds each field's byte width in wire order. This gives 2 + 1 + 4 + 4 = 11 for the header,
    /// plus 13 × 2 = 26 for the values (37), plus 3 × 4 = 12 for the totals (49). The arrays add 8
    /// + 8 + 5 + 5 + 10 + 10 + 20 + 12 + 10 + 10 + 20 = 118, for a total of 167. The result is the
    /// same for every instance, because no field has a variable length.
    /// </summary>
    public int GetSize() {
        int l = 0;
        l = (l + 2);
        l = (l + 1);
        l = (l + 4);
        l = (l + 4);
        // These 13 additions of 2 cover Value1 through Value13.
        l = (l + 2);
        l = (l + 2);
        l = (l + 2);
        l = (l + 2);
        l = (l + 2);
        l = (l + 2);
        l = (l + 2);
        l = (l + 2);
        l = (l + 2);
        l = (l + 2);
        l = (l + 2);
        l = (l + 2);
        l = (l + 2);
        l = (l + 4);
        l = (l + 4);
        l = (l + 4);
        // The array widths are element count times element width. Samples and Offsets are 4 × 2 =
        // 8 each, and Codes and Masks are 5 × 1 = 5 each.
        l = (l + 8);
        l = (l + 8);
        l = (l + 5);
        l = (l + 5);
        // Readings and Thresholds are 5 × 2 = 10 each, Buffers is 10 × 2 = 20, Counters is 6 × 2 =
        // 12, Ratings and Limits are 5 × 2 = 10 each, and Reserve is 10 × 2 = 20.
        l = (l + 10);
        l = (l + 10);
        l = (l + 20);
        l = (l + 12);
        l = (l + 10);
        l = (l + 10);
        l = (l + 20);
        return l;
    }
    /// <summary>
    /// Builds a text form by plain string concatenation. All literal text and numeric format
    /// strings come from StringLookup.GetString by integer key. The output therefore depends
    /// entirely on what those keys return. The ushort fields share one format key, the byte fields
    /// another and the uint fields a third.
    /// </summary>
    public override string ToString() {
        // The opening text comes from key 23614, the same key that opens the other classes'
        // ToString output.
        string n = StringLookup.GetString(23614);
        n = (n + StringLookup.GetString(94145));
        // Each scalar field follows one pattern: a per-field key, then key 23326, the formatted
        // value, and key 23589 as a trailer.
        n = (((n + StringLookup.GetString(23326)) 
                    + (this.DeviceId.ToString(StringLookup.GetString(23325)) + StringLookup.GetString(23589))));
        n = (n + StringLookup.GetString(92384));
        n = (((n + StringLookup.GetString(23326)) 
                    + (this.PacketType.ToString(StringLookup.GetString(23495)) + StringLookup.GetString(23589))));
        n = (n + StringLookup.GetString(94087));
        n = (((n + StringLookup.GetString(23326)) 
                    + (this.Timestamp.ToString(StringLookup.GetString(23549)) + StringLookup.GetString(23589))));
        n = (n + StringLookup.GetString(92272));
        n = (((n + StringLookup.GetString(23326)) 
                    + (this.SequenceNumber.ToString(StringLookup.GetString(23549)) + StringLookup.GetString(23589))));
        n = (n + StringLookup.GetString(92266));
        n = (((n + StringLookup.GetString(23326)) 
                    + (this.Value1.ToString(StringLookup.GetString(23325)) + StringLookup.GetString(23589))));
        n = (n + StringLookup.GetString(92368));
        n = (((n + StringLookup.GetString(23326)) 
                    + (this.Value2.ToString(StringLookup.GetString(23325)) + StringLookup.GetString(23589))));
        n = (n + StringLookup.GetString(19993));
        n = (((n + StringLookup.GetString(23326)) 
                    + (this.Value3.ToString(StringLookup.GetString(23325)) + StringLookup.GetString(23589))));
        n = (n + StringLookup.GetString(97201));
        n = (((n + StringLookup.GetString(23326)) 
                    + (this.Value4.ToString(StringLookup.GetString(23325)) + StringLookup.GetString(23589))));
        n = (n + StringLookup.GetString(92353));
        n = (((n + StringLookup.GetString(23326)) 
                    + (this.Value5.ToString(StringLookup.GetString(23325)) + StringLookup.GetString(23589))));
        n = (n + StringLookup.GetString(92349));
        n = (((n + StringLookup.GetString(23326)) 
                    + (this.Value6.ToString(StringLookup.GetString(23325)) + StringLookup.GetString(23589))));
        n = (n + StringLookup.GetString(92333));
        n = (((n + StringLookup.GetString(23326)) 
                    + (this.Value7.ToString(StringLookup.GetString(23325)) + StringLookup.GetString(23589))));
        n = (n + StringLookup.GetString(92304));
        n = (((n + StringLookup.GetString(23326)) 
                    + (this.Value8.ToString(StringLookup.GetString(23325)) + StringLookup.GetString(23589))));
        n = (n + StringLookup.GetString(92295));
        n = (((n + StringLookup.GetString(23326)) 
                    + (this.Value9.ToString(StringLookup.GetString(23325)) + StringLookup.GetString(23589))));
        n = (n + StringLookup.GetString(92299));
        n = (((n + StringLookup.GetString(23326)) 
                    + (this.Value10.ToString(StringLookup.GetString(23325)) + StringLookup.GetString(23589))));
        n = (n + StringLookup.GetString(92536));
        n = (((n + StringLookup.GetString(23326)) 
                    + (this.Value11.ToString(StringLookup.GetString(23325)) + StringLookup.GetString(23589))));
        n = (n + StringLookup.GetString(92520));
        n = (((n + StringLookup.GetString(23326)) 
                    + (this.Value12.ToString(StringLookup.GetString(23325)) + StringLookup.GetString(23589))));
        n = (n + StringLookup.GetString(92492));
        n = (((n + StringLookup.GetString(23326)) 
                    + (this.Value13.ToString(StringLookup.GetString(23325)) + StringLookup.GetString(23589))));
        n = (n + StringLookup.GetString(92478));
        n = (((n + StringLookup.GetString(23326)) 
                    + (this.Total1.ToString(StringLookup.GetString(23549)) + StringLookup.GetString(23589))));
        n = (n + StringLookup.GetString(92456));
        n = (((n + StringLookup.GetString(23326)) 
                    + (this.Total2.ToString(StringLookup.GetString(23549)) + StringLookup.GetString(23589))));
        n = (n + StringLookup.GetString(92419));
        n = (((n + StringLookup.GetString(23326)) 
                    + (this.Total3.ToString(StringLookup.GetString(23549)) + StringLookup.GetString(23589))));
        n = (n + StringLookup.GetString(92657));
        // The array sections use a first-element marker. arrayPrefix starts as the key 23497
        // string before element 0, and is swapped to the key 23589 string for every later element.
        // The string for key 23589 therefore appears between elements but not before the first.
        string arrayPrefix = StringLookup.GetString(23497);
        int sampleIndex;
        for (sampleIndex = 0; (sampleIndex < 4); sampleIndex = (sampleIndex + 1)) {
            n = (n + arrayPrefix);
            n = ((n + StringLookup.GetString(23326)) 
                        + this.Samples[sampleIndex].ToString(StringLookup.GetString(23325)));
            // After this, every later element of the same array is preceded by the key 23589
            // string. The prefix is reset to the key 23497 string before each new array section.
            arrayPrefix = StringLookup.GetString(23589);
        }
        // Each array section closes with the key 23479 string, followed by the same key 23589
        // trailer that the scalar fields use.
        n = (n + StringLookup.GetString(23479));
        n = (n + StringLookup.GetString(23589));
        n = (n + StringLookup.GetString(92649));
        arrayPrefix = StringLookup.GetString(23497);
        int offsetIndex;
        for (offsetIndex = 0; (offsetIndex < 4); offsetIndex = (offsetIndex + 1)) {
            n = (n + arrayPrefix);
            n = ((n + StringLookup.GetString(23326)) 
                        + this.Offsets[offsetIndex].ToString(StringLookup.GetString(23325)));
            arrayPrefix = StringLookup.GetString(23589);
        }
        n = (n + StringLookup.GetString(23479));
        n = (n + StringLookup.GetString(23589));
        n = (n + StringLookup.GetString(92609));
        arrayPrefix = StringLookup.GetString(23497);
        int codeIndex;
        // Codes and Masks elements are bytes, so they use the byte format key 23495 rather than
        // the ushort key used by the other arrays.
        for (codeIndex = 0; (codeIndex < 5); codeIndex = (codeIndex + 1)) {
            n = (n + arrayPrefix);
            n = ((n + StringLookup.GetString(23326)) 
                        + this.Codes[codeIndex].ToString(StringLookup.GetString(23495)));
            arrayPrefix = StringLookup.GetString(23589);
        }
        n = (n + StringLookup.GetString(23479));
        n = (n + StringLookup.GetString(23589));
        n = (n + StringLookup.GetString(94140));
        arrayPrefix = StringLookup.GetString(23497);
        int maskIndex;
        for (maskIndex = 0; (maskIndex < 5); maskIndex = (maskIndex + 1)) {
            n = (n + arrayPrefix);
            n = ((n + StringLookup.GetString(23326)) 
                        + this.Masks[maskIndex].ToString(StringLookup.GetString(23495)));
            arrayPrefix = StringLookup.GetString(23589);
        }
        n = (n + StringLookup.GetString(23479));
        n = (n + StringLookup.GetString(23589));
        n = (n + StringLookup.GetString(94133));
        arrayPrefix = StringLookup.GetString(23497);
        int readingIndex;
        for (readingIndex = 0; (readingIndex < 5); readingIndex = (readingIndex + 1)) {
            n = (n + arrayPrefix);
            n = ((n + StringLookup.GetString(23326)) 
                        + this.Readings[readingIndex].ToString(StringLookup.GetString(23325)));
            arrayPrefix = StringLookup.GetString(23589);
        }
        n = (n + StringLookup.GetString(23479));
        n = (n + StringLookup.GetString(23589));
        n = (n + StringLookup.GetString(32499));
        arrayPrefix = StringLookup.GetString(23497);
        int thresholdIndex;
        for (thresholdIndex = 0; (thresholdIndex < 5); thresholdIndex = (thresholdIndex + 1)) {
            n = (n + arrayPrefix);
            n = ((n + StringLookup.GetString(23326)) 
                        + this.Thresholds[thresholdIndex].ToString(StringLookup.GetString(23325)));
            arrayPrefix = StringLookup.GetString(23589);
        }
        n = (n + StringLookup.GetString(23479));
        n = (n + StringLookup.GetString(23589));
        n = (n + StringLookup.GetString(92594));
        arrayPrefix = StringLookup.GetString(23497);
        int bufferIndex;
        for (bufferIndex = 0; (bufferIndex < 10); bufferIndex = (bufferIndex + 1)) {
            n = (n + arrayPrefix);
            n = ((n + StringLookup.GetString(23326)) 
                        + this.Buffers[bufferIndex].ToString(StringLookup.GetString(23325)));
            arrayPrefix = StringLookup.GetString(23589);
        }
        n = (n + StringLookup.GetString(23479));
        n = (n + StringLookup.GetString(23589));
        n = (n + StringLookup.GetString(93480));
        arrayPrefix = StringLookup.GetString(23497);
        int counterIndex;
        for (counterIndex = 0; (counterIndex < 6); counterIndex = (counterIndex + 1)) {
            n = (n + arrayPrefix);
            n = ((n + StringLookup.GetString(23326)) 
                        + this.Counters[counterIndex].ToString(StringLookup.GetString(23325)));
            arrayPrefix = StringLookup.GetString(23589);
        }
        n = (n + StringLookup.GetString(23479));
        n = (n + StringLookup.GetString(23589));
        n = (n + StringLookup.GetString(92583));
        arrayPrefix = StringLookup.GetString(23497);
        int ratingIndex;
        for (ratingIndex = 0; (ratingIndex < 5); ratingIndex = (ratingIndex + 1)) {
            n = (n + arrayPrefix);
            n = ((n + StringLookup.GetString(23326)) 
                        + this.Ratings[ratingIndex].ToString(StringLookup.GetString(23325)));
            arrayPrefix = StringLookup.GetString(23589);
        }
        n = (n + StringLookup.GetString(23479));
        n = (n + StringLookup.GetString(23589));
        n = (n + StringLookup.GetString(92566));
        arrayPrefix = StringLookup.GetString(23497);
        int limitIndex;
        for (limitIndex = 0; (limitIndex < 5); limitIndex = (limitIndex + 1)) {
            n = (n + arrayPrefix);
            n = ((n + StringLookup.GetString(23326)) 
                        + this.Limits[limitIndex].ToString(StringLookup.GetString(23325)));
            arrayPrefix = StringLookup.GetString(23589);
        }
        n = (n + StringLookup.GetString(23479));
        n = (n + StringLookup.GetString(23589));
        n = (n + StringLookup.GetString(92549));
        arrayPrefix = StringLookup.GetString(23497);
        int reserveIndex;
        for (reserveIndex = 0; (reserveIndex < 10); reserveIndex = (reserveIndex + 1)) {
            n = (n + arrayPrefix);
            n = ((n + StringLookup.GetString(23326)) 
                        + this.Reserve[reserveIndex].ToString(StringLookup.GetString(23325)));
            arrayPrefix = StringLookup.GetString(23589);
        }
        n = (n + StringLookup.GetString(23479));
        // The closing text comes from key 24020, the same closing key the other classes use.
        n = (n + StringLookup.GetString(24020));
        return n;
    }
}

/// <summary>
/// A message with no wire content. Its length is 0, writing and reading leave the offset unchanged,
/// and its text form holds only the shared opening and closing strings.
/// </summary>
public class CounterMessage2 : IMatrixSerializer {
    /// <summary>
    /// Index lives only in memory. WriteMatrix and ReadMatrix never touch it, so it is 0 after
    /// FromBytes or Parse whatever the input bytes hold.
    /// </summary>
    private int index;

    public int Index {
        get {
            return index;
        }
        set {
            index = value;
        }
    }
    
    public CounterMessage2() {
    }
    
    /// <summary>
    /// MatrixLength() is 0, so this always returns an empty array.
    /// </summary>
    public byte[] ToBytes() {
        byte[] data = new byte[this.MatrixLength()];
        this.WriteMatrix(data, 0);
        return data;
    }
    
    /// <summary>
    /// Writes nothing and returns offset as given, so it is valid even at the very end of a buffer.
    /// </summary>
    public int WriteMatrix(byte[] buffer, int offset) {
        return offset;
    }
    
    public static CounterMessage2 FromBytes(byte[] data) {
        return Parse(data, 0);
    }
    
    /// <summary>
    /// The input bytes are never read. The result is always a fresh instance with Index 0.
    /// </summary>
    public static CounterMessage2 Parse(byte[] data, int offset) {
        CounterMessage2 ret = new CounterMessage2();
        ret.ReadMatrix(data, offset);
        return ret;
    }
    
    /// <summary>
    /// Consumes no bytes, so the returned offset equals the one passed in.
    /// </summary>
    public int ReadMatrix(byte[] buffer, int offset) {
        return offset;
    }
    
    public int MatrixLength() {
        int l = 0;
        return l;
    }
    
    /// <summary>
    /// The output contains only the opening key 23614 string and the closing key 24020 string,
    /// because there are no serialized fields to list.
    /// </summary>
    public override string ToString() {
        string n = StringLookup.GetString(23614);
        n = (n + StringLookup.GetString(24020));
        return n;
    }
}

/// <summary>
/// A one-byte message, whose Status byte is its entire wire form.
/// </summary>
public class StatusMessage3 : IMatrixSerializer {
    private byte status;

    public byte Status {
        get {
            return status;
        }
        set {
            status = value;
        }
    }
    
    public StatusMessage3() {
    }
    
    public StatusMessage3(byte status) {
        this.status = status;
    }
    
    /// <summary>
    /// Allocates exactly 1 byte and writes Status into it.
    /// </summary>
    public byte[] ToBytes() {
        byte[] data = new byte[this.MatrixLength()];
        this.WriteMatrix(data, 0);
        return data;
    }
    
    /// <summary>
    /// Writes Status at offset and returns offset + 1. The buffer must have at least one byte free
    /// at offset.
    /// </summary>
    public int WriteMatrix(byte[] buffer, int offset) {
        offset = BigEndianCodec.WriteByte(buffer, offset, this.Status);
        return offset;
    }
    
    public static StatusMessage3 FromBytes(byte[] data) {
        return Parse(data, 0);
    }
    
    /// <summary>
    /// Reads the single Status byte found at offset. Bytes after it are not examined.
    /// </summary>
    public static StatusMessage3 Parse(byte[] data, int offset) {
        StatusMessage3 ret = new StatusMessage3();
        ret.ReadMatrix(data, offset);
        return ret;
    }
    
    /// <summary>
    /// Fills the status field directly through out, bypassing the property setter, and returns
    /// offset + 1.
    /// </summary>
    public int ReadMatrix(byte[] buffer, int offset) {
        offset = BigEndianCodec.ReadByte(buffer, offset, out this.status);
        return offset;
    }
    
    /// <summary>
    /// The size is a constant 1, matching the single WriteByte in WriteMatrix and ReadByte in
    /// ReadMatrix.
    /// </summary>
    public int MatrixLength() {
        int l = 0;
        l = (l + 1);
        return l;
    }
    
    /// <summary>
    /// Same layout as TelemetryPacket's scalar entries: the opening key string, the key 22349
    /// string, then the key 23326 string and Status formatted with byte format key 23495. No
    /// trailing key 23589 string follows, because Status is the only field before the closing key
    /// 24020 string.
    /// </summary>
    public override string ToString() {
        string n = StringLookup.GetString(23614);
        n = (n + StringLookup.GetString(22349));
        n = ((n + StringLookup.GetString(23326)) 
                    + this.Status.ToString(StringLookup.GetString(23495)));
        n = (n + StringLookup.GetString(24020));
        return n;
    }
}
