/*
 * Defines small message types that each turn their fields into bytes and read them back. Each
 * class follows one pattern. A length method (MatrixLength, or GetSize in BytePairMessage4) sums
 * the field widths, ToBytes allocates exactly that many bytes and writes from offset 0, and
 * FromBytes/FromBytesAt build a default instance that the read method fills in place. The write
 * and read methods pass an offset from call to call through BigEndianCodec, EnumCodec or a nested
 * message, and each call returns the offset after the bytes it handled, so fields sit back to back
 * in declaration order. Default constructors pre-allocate arrays and nested objects because
 * reading writes into them rather than creating them, and ToString assembles display text from
 * StringLookup entries.
 */
using System;
using System.Linq;
using System.Text;

public class ByteValueMessage2 : IMatrixSerializer {
    /// <summary>
    /// Backing field that ReadMatrix passes as an out argument, so decoding stores into it directly
    /// instead of going through the Value setter.
    /// </summary>
    private byte byteValue;

    public byte Value
    {
        get { return byteValue; }
        set { this.byteValue = value; }
    }

    ///  Constructor which sets all fields to zero/null

    public ByteValueMessage2() {
    }

    ///  Constructor with all values set, for member fields

    public ByteValueMessage2(byte initialValue) {
        this.byteValue = initialValue;
    }

    /// <summary>
    /// Sizes the buffer with MatrixLength (one byte here) and encodes into it from offset 0.
    /// MatrixLength and WriteMatrix must agree on the byte count, or the buffer is too short or
    /// keeps unused tail bytes.
    /// </summary>
    public byte[] ToBytes() {
        byte[] data = new byte[MatrixLength()];
        this.WriteMatrix(data, 0);
        return data;
    }

    /// <summary>
    /// Writes Value as one byte and returns the next free position, e.g. offset 5 comes back as 6,
    /// so a caller can chain further fields after it.
    /// </summary>
    public int WriteMatrix(byte[] buffer, int offset) {
        offset = BigEndianCodec.WriteByte(buffer, offset, this.Value);
        return offset;
    }

    public static ByteValueMessage2 FromBytes(byte[] data) {
        return FromBytesAt(data, 0);
    }

    /// <summary>
    /// Decodes from any position inside a larger buffer. The offset that ReadMatrix returns is
    /// dropped here, so a caller that needs the next field's position should add MatrixLength to
    /// offset.
    /// </summary>
    public static ByteValueMessage2 FromBytesAt(byte[] data, int offset) {
        ByteValueMessage2 result = new ByteValueMessage2();
        result.ReadMatrix(data, offset);
        return result;
    }

    /// <summary>
    /// Fills byteValue in place and returns the offset just past it. The buffer must hold at least
    /// offset + 1 bytes.
    /// </summary>
    public int ReadMatrix(byte[] buffer, int offset) {
        offset = BigEndianCodec.ReadByte(buffer, offset, out byteValue);
        return offset;
    }

    /// <summary>
    /// Fixed width of one byte, whatever the value.
    /// </summary>
    public int MatrixLength() {
        int length = 0;
        length++;
        return length;
    }

    /// <summary>
    /// Joins looked-up text pieces around the value, which is formatted with a format string that
    /// also comes from StringLookup.
    /// </summary>
    public override string ToString() {
        string _retval = StringLookup.GetString(23614);
        _retval += StringLookup.GetString(22406);
        _retval += StringLookup.GetString(23326) + this.Value.ToString(StringLookup.GetString(23495));
        _retval += StringLookup.GetString(24020);
        return _retval;
    }
}

/// <summary>
/// Same shape as ByteValueMessage2 but carries a two-byte unsigned value, so every offset moves on
/// by 2.
/// </summary>
public class UShortValueMessage2 : IMatrixSerializer {
    private ushort ushortValue;

    public ushort Value
    {
        get { return ushortValue; }
        set { this.ushortValue = value; }
    }

    ///  Constructor which sets all fields to zero/null

    public UShortValueMessage2() {
    }

    ///  Constructor with all values set, for member fields

    public UShortValueMessage2(ushort initialValue) {
        this.ushortValue = initialValue;
    }

    public byte[] ToBytes() {
        byte[] data = new byte[MatrixLength()];
        this.WriteMatrix(data, 0);
        return data;
    }

    public int WriteMatrix(byte[] buffer, int offset) {
        // Encodes the 16-bit value through BigEndianCodec; a call at offset 0 returns 2.
        offset = BigEndianCodec.WriteUInt16(buffer, offset, this.Value);
        return offset;
    }

    public static UShortValueMessage2 FromBytes(byte[] data) {
        return FromBytesAt(data, 0);
    }

    public static UShortValueMessage2 FromBytesAt(byte[] data, int offset) {
        UShortValueMessage2 result = new UShortValueMessage2();
        result.ReadMatrix(data, offset);
        return result;
    }

    public int ReadMatrix(byte[] buffer, int offset) {
        // Reads two bytes into ushortValue, so the buffer needs offset + 2 bytes.
        offset = BigEndianCodec.ReadUInt16(buffer, offset, out ushortValue);
        return offset;
    }

    public int MatrixLength() {
        int length = 0;
        length += 2;
        return length;
    }

    public override string ToString() {
        string _retval = StringLookup.GetString(23614);
        _retval += StringLookup.GetString(22282);
        _retval += StringLookup.GetString(23326) + this.Value.ToString(StringLookup.GetString(23325));
        _retval += StringLookup.GetString(24020);
        return _retval;
    }
}

/// <summary>
/// Encodes a counted list as a 2-byte Count, then min(Count, 64) items of 2 bytes each, then one
/// trailing byte.
/// </summary>
public class UShortArrayMessage : IMatrixSerializer {
    /// <summary>
    /// Matches the 64-item cap that the default constructor, WriteMatrix, ReadMatrix and
    /// MatrixLength each write as a literal. Changing the cap in one place but not the others makes
    /// the size, write and read disagree.
    /// </summary>
    public const uint MaxItemCount = 64;

    /// <summary>
    /// Holds the count as given or as read, even above 64. Only the item loops and the length are
    /// capped, so Count can exceed the number of items actually encoded.
    /// </summary>
    private ushort count;
    private ushort[] items;
    private byte trailingByte;

    public ushort Count
    {
        get { return count; }
        set { this.count = value; }
    }

    public ushort[] Items
    {
        get { return items; }
        set { this.items = value; }
    }

    public byte TrailingByte
    {
        get { return trailingByte; }
        set { this.trailingByte = value; }
    }

    ///  Constructor which sets all fields to zero/null

    public UShortArrayMessage() {
        // Pre-sizes Items to the 64-item cap so ReadMatrix can store into items[i] for any count
        // it accepts.
        this.items = new ushort[64];
    }

    ///  Constructor with all values set, for member fields

    public UShortArrayMessage(ushort initialCount, ushort[] initialItems, byte initialTrailingByte) {
        this.count = initialCount;
        this.items = initialItems;
        this.trailingByte = initialTrailingByte;
    }

    public byte[] ToBytes() {
        byte[] data = new byte[MatrixLength()];
        this.WriteMatrix(data, 0);
        return data;
    }

    public int WriteMatrix(byte[] buffer, int offset) {
        // The count comes first so a reader knows how many items follow before it reads them.
        offset = BigEndianCodec.WriteUInt16(buffer, offset, this.Count);
        // Stops at 64 even when Count is larger. For example, Count 100 writes 100 as the prefix
        // but only items 0 through 63.
        for (int i = 0; (i < this.Count && i < 64); i++) {
            offset = BigEndianCodec.WriteUInt16(buffer, offset, this.items[i]);
        }
        // The trailing byte follows the items directly, so its position depends on Count: with
        // Count 3 it lands at the starting offset + 8.
        offset = BigEndianCodec.WriteByte(buffer, offset, this.trailingByte);
        return offset;
    }

    public static UShortArrayMessage FromBytes(byte[] data) {
        return FromBytesAt(data, 0);
    }

    public static UShortArrayMessage FromBytesAt(byte[] data, int offset) {
        UShortArrayMessage result = new UShortArrayMessage();
        result.ReadMatrix(data, offset);
        return result;
    }

    public int ReadMatrix(byte[] buffer, int offset) {
        // Reads the prefix straight into count; that value then bounds the item loop below.
        offset = BigEndianCodec.ReadUInt16(buffer, offset, out count);
        // Fills the existing items array in place. A prefix above 64 still consumes only 64 items
        // before the trailing byte is read, which matches the layout WriteMatrix produces.
        for (int i = 0; (i < this.Count && i < 64); i++) {
            offset = BigEndianCodec.ReadUInt16(buffer, offset, out items[i]);
        }
        offset = BigEndianCodec.ReadByte(buffer, offset, out trailingByte);
        return offset;
    }

    public int MatrixLength() {
        int length = 0;
        length += 2;
        // The ushort is widened to uint so Math.Min compares it with 64 unsigned. Count 3 gives 2
        // + 3*2 + 1 = 9 bytes, and Count 100 gives 2 + 64*2 + 1 = 131.
        length += (((int)(System.Math.Min((uint)(this.Count), 64))) * 2);
        length++;
        return length;
    }

    /// <summary>
    /// Unlike the encoders, this loop has no 64 cap; it walks up to Count items, stopping at the
    /// end of Items.
    /// </summary>
    public override string ToString() {
        string _retval = StringLookup.GetString(23614);
        _retval += StringLookup.GetString(22282);
        _retval += StringLookup.GetString(23326) + this.Count.ToString(StringLookup.GetString(23325));
        _retval += StringLookup.GetString(23589);
        _retval += StringLookup.GetString(21871);
        // The first item is preceded by one separator string; after the first pass tempFormat2
        // switches to the string placed between later items.
        string tempFormat2 = StringLookup.GetString(23497);
        for (int i = 0; (i < this.Count && i < this.Items.Length); i++) {
            _retval += tempFormat2;
            _retval += StringLookup.GetString(23326) + this.Items[i].ToString(StringLookup.GetString(23325));
            tempFormat2 = StringLookup.GetString(23589);
        }
        _retval += StringLookup.GetString(23479);
        _retval += StringLookup.GetString(23589);
        _retval += StringLookup.GetString(91684);
        // The trailing byte is shown with the same format lookup the byte-valued classes use.
        _retval += StringLookup.GetString(23326) + this.TrailingByte.ToString(StringLookup.GetString(23495));
        _retval += StringLookup.GetString(24020);
        return _retval;
    }
}

/// <summary>
/// Encodes a test-name enum through EnumCodec, followed by exactly 20 raw data bytes.
/// </summary>
public class RadioTestInfo : IMatrixSerializer {
    public const uint ByteCount = 20;

    private EnumCodec.RadioTestName testName;
    private byte[] data;

    public EnumCodec.RadioTestName TestName
    {
        get { return testName; }
        set { this.testName = value; }
    }

    public byte[] Data
    {
        get { return data; }
        set { this.data = value; }
    }

    ///  Constructor which sets all fields to zero/null

    public RadioTestInfo() {
        // Twenty entries match the fixed loops, so FromBytesAt can fill every slot in place.
        this.data = new byte[20];
    }

    ///  Constructor with all values set, for member fields

    public RadioTestInfo(EnumCodec.RadioTestName initialTestName, byte[] initialData) {
        // The array is stored as passed. WriteMatrix and ToString read Data[0] through Data[19],
        // so it needs at least 20 entries.
        this.testName = initialTestName;
        this.data = initialData;
    }

    public byte[] ToBytes() {
        byte[] data = new byte[MatrixLength()];
        this.WriteMatrix(data, 0);
        return data;
    }

    public int WriteMatrix(byte[] buffer, int offset) {
        offset = EnumCodec.WriteRadioTestName(buffer, offset, this.TestName);
        // Writes a fixed 20 bytes; any entries past index 19 are ignored.
        for (int i = 0; (i < 20); i++) {
            offset = BigEndianCodec.WriteByte(buffer, offset, this.Data[i]);
        }
        return offset;
    }

    public static RadioTestInfo FromBytes(byte[] data) {
        return FromBytesAt(data, 0);
    }

    public static RadioTestInfo FromBytesAt(byte[] data, int offset) {
        RadioTestInfo result = new RadioTestInfo();
        result.ReadMatrix(data, offset);
        return result;
    }

    public int ReadMatrix(byte[] buffer, int offset) {
        // The enum's encoded width is decided by EnumCodec, so the data bytes start wherever it
        // leaves the offset.
        offset = EnumCodec.ReadRadioTestName(buffer, offset, out testName);
        for (int i = 0; (i < 20); i++) {
            offset = BigEndianCodec.ReadByte(buffer, offset, out data[i]);
        }
        return offset;
    }

    public int MatrixLength() {
        int length = 0;
        // The size reported for the current TestName is used. If that size were 1, the total would
        // be 1 + 20 = 21 bytes.
        length += EnumCodec.GetRadioTestNameSize(this.TestName);
        length += 20;
        return length;
    }

    public override string ToString() {
        string _retval = StringLookup.GetString(23614);
        _retval += StringLookup.GetString(91692);
        // The enum is appended through its own ToString, which gives its member name rather than a
        // number.
        _retval += this.TestName;
        _retval += StringLookup.GetString(23589);
        _retval += StringLookup.GetString(91667);
        string tempFormat2 = StringLookup.GetString(23497);
        for (int i = 0; (i < 20); i++) {
            _retval += tempFormat2;
            _retval += StringLookup.GetString(23326) + this.Data[i].ToString(StringLookup.GetString(23495));
            tempFormat2 = StringLookup.GetString(23589);
        }
        _retval += StringLookup.GetString(23479);
        _retval += StringLookup.GetString(24020);
        return _retval;
    }
}

/// <summary>
/// Same layout as RadioTestInfo except that the leading field is a plain byte, so the length is a
/// constant 21.
/// </summary>
public class FlaggedByteArrayMessage : IMatrixSerializer {
    public const uint ByteCount = 20;

    private byte flag;
    private byte[] data;

    public byte Flag
    {
        get { return flag; }
        set { this.flag = value; }
    }

    public byte[] Data
    {
        get { return data; }
        set { this.data = value; }
    }

    ///  Constructor which sets all fields to zero/null

    public FlaggedByteArrayMessage() {
        // Twenty entries line up with the fixed read loop, so decoding never needs to allocate.
        this.data = new byte[20];
    }

    ///  Constructor with all values set, for member fields

    public FlaggedByteArrayMessage(byte initialFlag, byte[] initialData) {
        // The data array is stored as passed and must have at least 20 entries for WriteMatrix and
        // ToString.
        this.flag = initialFlag;
        this.data = initialData;
    }

    public byte[] ToBytes() {
        byte[] data = new byte[MatrixLength()];
        this.WriteMatrix(data, 0);
        return data;
    }

    public int WriteMatrix(byte[] buffer, int offset) {
        offset = BigEndianCodec.WriteByte(buffer, offset, this.Flag);
        for (int i = 0; (i < 20); i++) {
            offset = BigEndianCodec.WriteByte(buffer, offset, this.Data[i]);
        }
        return offset;
    }

    public static FlaggedByteArrayMessage FromBytes(byte[] data) {
        return FromBytesAt(data, 0);
    }

    public static FlaggedByteArrayMessage FromBytesAt(byte[] data, int offset) {
        FlaggedByteArrayMessage result = new FlaggedByteArrayMessage();
        result.ReadMatrix(data, offset);
        return result;
    }

    public int ReadMatrix(byte[] buffer, int offset) {
        // Reads the flag byte first, then fills the existing 20-byte array in place.
        offset = BigEndianCodec.ReadByte(buffer, offset, out flag);
        for (int i = 0; (i < 20); i++) {
            offset = BigEndianCodec.ReadByte(buffer, offset, out data[i]);
        }
        return offset;
    }

    public int MatrixLength() {
        int length = 0;
        // 1 flag byte + 20 data bytes = 21, matching what WriteMatrix advances.
        length++;
        length += 20;
        return length;
    }

    public override string ToString() {
        string _retval = StringLookup.GetString(23614);
        _retval += StringLookup.GetString(91674);
        _retval += StringLookup.GetString(23326) + this.Flag.ToString(StringLookup.GetString(23495));
        _retval += StringLookup.GetString(23589);
        _retval += StringLookup.GetString(22051);
        string tempFormat2 = StringLookup.GetString(23497);
        for (int i = 0; (i < 20); i++) {
            _retval += tempFormat2;
            _retval += StringLookup.GetString(23326) + this.Data[i].ToString(StringLookup.GetString(23495));
            tempFormat2 = StringLookup.GetString(23589);
        }
        _retval += StringLookup.GetString(23479);
        _retval += StringLookup.GetString(24020);
        return _retval;
    }
}

/// <summary>
/// Wraps one SixteenByteBuffer and hands encoding, decoding and sizing to it through its WriteTo,
/// ReadFrom and GetSize methods.
/// </summary>
public class NestedMessage : IMatrixSerializer {
    private SixteenByteBuffer inner;

    public SixteenByteBuffer Inner
    {
        get { return inner; }
        set { this.inner = value; }
    }

    ///  Constructor which sets all fields to zero/null

    public NestedMessage() {
        // Creates the inner object up front because ReadMatrix fills the existing instance and
        // FromBytesAt relies on that.
        this.inner = new SixteenByteBuffer();
    }

    ///  Constructor with all values set, for member fields

    public NestedMessage(SixteenByteBuffer initialInner) {
        // The inner object is used as is. A null value makes every serializer method throw
        // NullReferenceException, because each one calls a method on it.
        this.inner = initialInner;
    }

    public byte[] ToBytes() {
        byte[] data = new byte[MatrixLength()];
        this.WriteMatrix(data, 0);
        return data;
    }

    public int WriteMatrix(byte[] buffer, int offset) {
        offset = this.Inner.WriteTo(buffer, offset);
        return offset;
    }

    public static NestedMessage FromBytes(byte[] data) {
        return FromBytesAt(data, 0);
    }

    public static NestedMessage FromBytesAt(byte[] data, int offset) {
        NestedMessage result = new NestedMessage();
        result.ReadMatrix(data, offset);
        return result;
    }

    public int ReadMatrix(byte[] buffer, int offset) {
        offset = this.Inner.ReadFrom(buffer, offset);
        return offset;
    }

    public int MatrixLength() {
        int length = 0;
        // The length is whatever the inner object reports, so this message has no framing bytes of
        // its own.
        length += this.Inner.GetSize();
        return length;
    }

    public override string ToString() {
        string _retval = StringLookup.GetString(23614);
        _retval += StringLookup.GetString(91651);
        // String concatenation calls the inner object's ToString, so its text is nested inside
        // this one.
        _retval += this.Inner;
        _retval += StringLookup.GetString(24020);
        return _retval;
    }
}

/// <summary>
/// Carries a four-byte unsigned value, so each offset moves on by 4.
/// </summary>
public class UIntValueMessage : IMatrixSerializer {
    private uint uintValue;

    public uint Value
    {
        get { return uintValue; }
        set { this.uintValue = value; }
    }

    ///  Constructor which sets all fields to zero/null

    public UIntValueMessage() {
    }

    ///  Constructor with all values set, for member fields

    public UIntValueMessage(uint initialValue) {
        this.uintValue = initialValue;
    }

    public byte[] ToBytes() {
        byte[] data = new byte[MatrixLength()];
        this.WriteMatrix(data, 0);
        return data;
    }

    public int WriteMatrix(byte[] buffer, int offset) {
        // A call at offset 2 returns 6.
        offset = BigEndianCodec.WriteUInt32(buffer, offset, this.Value);
        return offset;
    }

    public static UIntValueMessage FromBytes(byte[] data) {
        return FromBytesAt(data, 0);
    }

    public static UIntValueMessage FromBytesAt(byte[] data, int offset) {
        UIntValueMessage result = new UIntValueMessage();
        result.ReadMatrix(data, offset);
        return result;
    }

    public int ReadMatrix(byte[] buffer, int offset) {
        // The buffer must hold offset + 4 bytes.
        offset = BigEndianCodec.ReadUInt32(buffer, offset, out uintValue);
        return offset;
    }

    public int MatrixLength() {
        int length = 0;
        length += 4;
        return length;
    }

    public override string ToString() {
        string _retval = StringLookup.GetString(23614);
        _retval += StringLookup.GetString(91894);
        _retval += StringLookup.GetString(23326) + this.Value.ToString(StringLookup.GetString(23549));
        _retval += StringLookup.GetString(24020);
        return _retval;
    }
}

/// <summary>
/// Encodes one channel byte followed by a family enum written through EnumCodec.
/// </summary>
public class DeviceFamilyMessage : IMatrixSerializer {
    private byte channel;
    private EnumCodec.DeviceFamilyType family;

    public byte Channel
    {
        get { return channel; }
        set { this.channel = value; }
    }

    public EnumCodec.DeviceFamilyType Family
    {
        get { return family; }
        set { this.family = value; }
    }

    ///  Constructor which sets all fields to zero/null

    public DeviceFamilyMessage() {
    }

    ///  Constructor with all values set, for member fields

    public DeviceFamilyMessage(byte initialChannel, EnumCodec.DeviceFamilyType initialFamily) {
        this.channel = initialChannel;
        this.family = initialFamily;
    }

    public byte[] ToBytes() {
        byte[] data = new byte[MatrixLength()];
        this.WriteMatrix(data, 0);
        return data;
    }

    public int WriteMatrix(byte[] buffer, int offset) {
        offset = BigEndianCodec.WriteByte(buffer, offset, this.Channel);
        // The family comes after the channel, so ReadMatrix must read them in the same order.
        offset = EnumCodec.WriteDeviceFamilyType(buffer, offset, this.Family);
        return offset;
    }

    public static DeviceFamilyMessage FromBytes(byte[] data) {
        return FromBytesAt(data, 0);
    }

    public static DeviceFamilyMessage FromBytesAt(byte[] data, int offset) {
        DeviceFamilyMessage result = new DeviceFamilyMessage();
        result.ReadMatrix(data, offset);
        return result;
    }

    public int ReadMatrix(byte[] buffer, int offset) {
        offset = BigEndianCodec.ReadByte(buffer, offset, out channel);
        offset = EnumCodec.ReadDeviceFamilyType(buffer, offset, out family);
        return offset;
    }

    public int MatrixLength() {
        int length = 0;
        length++;
        // Total is 1 + the family enum's encoded size for the current Family.
        length += EnumCodec.GetDeviceFamilyTypeSize(this.Family);
        return length;
    }

    public override string ToString() {
        string _retval = StringLookup.GetString(23614);
        _retval += StringLookup.GetString(20835);
        _retval += StringLookup.GetString(23326) + this.Channel.ToString(StringLookup.GetString(23495));
        _retval += StringLookup.GetString(23589);
        _retval += StringLookup.GetString(20845);
        // The enum is appended by name through its ToString.
        _retval += this.Family;
        _retval += StringLookup.GetString(24020);
        return _retval;
    }
}

/// <summary>
/// Three independent bytes written in declaration order; the length is always 3.
/// </summary>
public class ThreeByteMessage : IMatrixSerializer {
    private byte firstByte;
    private byte secondByte;
    private byte thirdByte;

    public byte FirstByte
    {
        get { return firstByte; }
        set { this.firstByte = value; }
    }

    public byte SecondByte
    {
        get { return secondByte; }
        set { this.secondByte = value; }
    }

    public byte ThirdByte
    {
        get { return thirdByte; }
        set { this.thirdByte = value; }
    }

    ///  Constructor which sets all fields to zero/null

    public ThreeByteMessage() {
    }

    ///  Constructor with all values set, for member fields

    public ThreeByteMessage(byte initialFirstByte, byte initialSecondByte, byte initialThirdByte) {
        this.firstByte = initialFirstByte;
        this.secondByte = initialSecondByte;
        this.thirdByte = initialThirdByte;
    }

    public byte[] ToBytes() {
        byte[] data = new byte[MatrixLength()];
        this.WriteMatrix(data, 0);
        return data;
    }

    public int WriteMatrix(byte[] buffer, int offset) {
        offset = BigEndianCodec.WriteByte(buffer, offset, this.FirstByte);
        offset = BigEndianCodec.WriteByte(buffer, offset, this.SecondByte);
        offset = BigEndianCodec.WriteByte(buffer, offset, this.ThirdByte);
        return offset;
    }

    public static ThreeByteMessage FromBytes(byte[] data) {
        return FromBytesAt(data, 0);
    }

    public static ThreeByteMessage FromBytesAt(byte[] data, int offset) {
        ThreeByteMessage result = new ThreeByteMessage();
        result.ReadMatrix(data, offset);
        return result;
    }

    public int ReadMatrix(byte[] buffer, int offset) {
        offset = BigEndianCodec.ReadByte(buffer, offset, out firstByte);
        offset = BigEndianCodec.ReadByte(buffer, offset, out secondByte);
        offset = BigEndianCodec.ReadByte(buffer, offset, out thirdByte);
        return offset;
    }

    public int MatrixLength() {
        int length = 0;
        // One increment per byte field, 3 in total, matching the three writes.
        length++;
        length++;
        length++;
        return length;
    }

    public override string ToString() {
        string _retval = StringLookup.GetString(23614);
        _retval += StringLookup.GetString(91899);
        _retval += StringLookup.GetString(23326) + this.FirstByte.ToString(StringLookup.GetString(23495));
        _retval += StringLookup.GetString(23589);
        _retval += StringLookup.GetString(91858);
        _retval += StringLookup.GetString(23326) + this.SecondByte.ToString(StringLookup.GetString(23495));
        _retval += StringLookup.GetString(23589);
        _retval += StringLookup.GetString(91852);
        _retval += StringLookup.GetString(23326) + this.ThirdByte.ToString(StringLookup.GetString(23495));
        _retval += StringLookup.GetString(24020);
        return _retval;
    }
}

/// <summary>
/// A command enum that is followed by a ThreeByteMessage only when Command is queryErrorsResponse,
/// so the message length depends on the command.
/// </summary>
public class SpiDebugMessage : IMatrixSerializer {
    private EnumCodec.SPIDebugCommand command;
    private ThreeByteMessage errors;

    public EnumCodec.SPIDebugCommand Command
    {
        get { return command; }
        set { this.command = value; }
    }

    public ThreeByteMessage Errors
    {
        get { return errors; }
        set { this.errors = value; }
    }

    ///  Constructor which sets all fields to zero/null

    public SpiDebugMessage() {
        // Creates Errors so ReadMatrix can fill it in place. For other commands it stays at its
        // defaults and is not encoded.
        this.errors = new ThreeByteMessage();
    }

    ///  Constructor with all values set, for member fields

    public SpiDebugMessage(EnumCodec.SPIDebugCommand initialCommand, ThreeByteMessage initialErrors) {
        this.command = initialCommand;
        // initialErrors is only dereferenced when the command is queryErrorsResponse. For other
        // commands it is never read by the serializer methods.
        this.errors = initialErrors;
    }

    public byte[] ToBytes() {
        byte[] data = new byte[MatrixLength()];
        this.WriteMatrix(data, 0);
        return data;
    }

    public int WriteMatrix(byte[] buffer, int offset) {
        offset = EnumCodec.WriteSPIDebugCommand(buffer, offset, this.Command);
        // For any other command nothing more is written, so the message is just the encoded
        // command.
        switch (this.Command) {
            case EnumCodec.SPIDebugCommand.kSPIDebugCommand_queryErrorsResponse:
                offset = this.Errors.WriteMatrix(buffer, offset);
                break;
        }
        return offset;
    }

    public static SpiDebugMessage FromBytes(byte[] data) {
        return FromBytesAt(data, 0);
    }

    public static SpiDebugMessage FromBytesAt(byte[] data, int offset) {
        SpiDebugMessage result = new SpiDebugMessage();
        result.ReadMatrix(data, offset);
        return result;
    }

    public int ReadMatrix(byte[] buffer, int offset) {
        offset = EnumCodec.ReadSPIDebugCommand(buffer, offset, out command);
        // The switch uses the command just decoded, so the buffer decides whether error bytes
        // follow. For other commands Errors keeps whatever it held before.
        switch (this.Command) {
            case EnumCodec.SPIDebugCommand.kSPIDebugCommand_queryErrorsResponse:
                offset = this.Errors.ReadMatrix(buffer, offset);
                break;
        }
        return offset;
    }

    public int MatrixLength() {
        int length = 0;
        length += EnumCodec.GetSPIDebugCommandSize(this.Command);
        switch (this.Command) {
            case EnumCodec.SPIDebugCommand.kSPIDebugCommand_queryErrorsResponse:
                // Adds the three error bytes. If the command encodes to N bytes, the total is N +
                // 3 for queryErrorsResponse and N otherwise.
                length += this.Errors.MatrixLength();
                break;
        }
        return length;
    }

    public override string ToString() {
        string _retval = StringLookup.GetString(23614);
        _retval += StringLookup.GetString(23612);
        _retval += this.Command;
        _retval += StringLookup.GetString(23589);
        // Error details are appended only for the command that carries them, mirroring the wire
        // layout.
        switch (this.Command) {
            case EnumCodec.SPIDebugCommand.kSPIDebugCommand_queryErrorsResponse:
                _retval += StringLookup.GetString(30200);
                _retval += this.Errors;
                break;
        }
        _retval += StringLookup.GetString(24020);
        return _retval;
    }
}

/// <summary>
/// A two-byte pair that uses the WriteTo/ReadFrom/GetSize names instead of the IMatrixSerializer
/// methods and is not declared to implement that interface. NestedMessage calls the same method
/// names on its inner object.
/// </summary>
public class BytePairMessage4 {
    private byte first;
    private byte second;

    public byte First
    {
        get { return first; }
        set { this.first = value; }
    }

    public byte Second
    {
        get { return second; }
        set { this.second = value; }
    }

    ///  Constructor which sets all fields to zero/null

    public BytePairMessage4() {
    }

    ///  Constructor with all values set, for member fields

    public BytePairMessage4(byte initialFirst, byte initialSecond) {
        this.first = initialFirst;
        this.second = initialSecond;
    }

    public byte[] ToBytes() {
        // GetSize is 2, so the buffer is two bytes long.
        byte[] data = new byte[GetSize()];
        this.WriteTo(data, 0);
        return data;
    }

    public int WriteTo(byte[] buffer, int offset) {
        offset = BigEndianCodec.WriteByte(buffer, offset, this.First);
        // The second byte directly follows the first: writing at offset 4 fills positions 4 and 5
        // and returns 6.
        offset = BigEndianCodec.WriteByte(buffer, offset, this.Second);
        return offset;
    }

    public static BytePairMessage4 FromBytes(byte[] data) {
        return FromBytesAt(data, 0);
    }

    public static BytePairMessage4 FromBytesAt(byte[] data, int offset) {
        BytePairMessage4 result = new BytePairMessage4();
        result.ReadFrom(data, offset);
        return result;
    }

    public int ReadFrom(byte[] buffer, int offset) {
        // Fills both fields in place and returns offset + 2, which needs at least that many bytes
        // in the buffer.
        offset = BigEndianCodec.ReadByte(buffer, offset, out first);
        offset = BigEndianCodec.ReadByte(buffer, offset, out second);
        return offset;
    }

    public int GetSize() {
        int length = 0;
        length++;
        length++;
        return length;
    }

    public override string ToString() {
        string _retval = StringLookup.GetString(23614);
        _retval += StringLookup.GetString(18429);
        _retval += StringLookup.GetString(23326) + this.First.ToString(StringLookup.GetString(23495));
        _retval += StringLookup.GetString(23589);
        _retval += StringLookup.GetString(20101);
        _retval += StringLookup.GetString(23326) + this.Second.ToString(StringLookup.GetString(23495));
        _retval += StringLookup.GetString(24020);
        return _retval;
    }
}
