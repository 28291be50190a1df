/*
 * Serializes a header-prefixed block of raw data. The layout is the TaggedPayload2 header, a
 * ContentType through EnumCodec, three 2-byte fields (FirstValue, SecondValue, DataLength) and
 * then up to 200 data bytes. serialize and deserialize walk the fields in that same order, each
 * call returning the advanced offset that the next one starts from. serialLength adds the same
 * sizes, so ToByteArray's buffer is filled exactly. DataLength is stored as given, but only
 * min(DataLength, 200) bytes of Data are written, read or printed.
 */
using System;

namespace Oblania.Types;

public class DataBlock : IRecordSerializer {
    /// <summary>
    /// Cap on data bytes. serialize and deserialize use a literal 200 and the default constructor
    /// allocates 200, and all of these must equal this value.
    /// </summary>
    public const uint MaxDataLength = 200u;
    private TaggedPayload2 header;
    private EnumCodec.ContentType kind;
    private ushort firstValue;
    private ushort secondValue;
    private ushort dataLength;
    private byte[] data;
    public TaggedPayload2 Header {
        get {
            return header;
        }
        set {
            header = value;
        }
    }
    public EnumCodec.ContentType Kind {
        get {
            return kind;
        }
        set {
            kind = value;
        }
    }
    public ushort FirstValue {
        get {
            return firstValue;
        }
        set {
            firstValue = value;
        }
    }
    public ushort SecondValue {
        get {
            return secondValue;
        }
        set {
            secondValue = value;
        }
    }
    public ushort DataLength {
        get {
            return dataLength;
        }
        set {
            dataLength = value;
        }
    }
    public byte[] Data {
        get {
            return data;
        }
        set {
            data = value;
        }
    }
    /// <summary>
    /// Creates the header and the 200-byte buffer that deserialize fills in place, because
    /// deserialize calls Header.ReadFrom and assigns data[i] instead of creating new objects.
    /// </summary>
    public DataBlock() {
        header = new TaggedPayload2();
        data = new byte[200];
    }
    /// <summary>
    /// Stores header and data as given. Data must hold at least min(dataLength, 200) bytes for
    /// serialize to index.
    /// </summary>
    public DataBlock(TaggedPayload2 header, EnumCodec.ContentType kind, ushort firstValue, ushort secondValue, ushort dataLength, byte[] data) {
        this.header = header;
        this.kind = kind;
        this.firstValue = firstValue;
        this.secondValue = secondValue;
        this.dataLength = dataLength;
        this.data = data;
    }
    public byte[] ToByteArray() {
        byte[] buffer = new byte[serialLength()];
        serialize(buffer, 0);
        return buffer;
    }
    public int serialize(byte[] _cgen_dest, int _cgen_offset) {
        _cgen_offset = Header.SerializeTo(_cgen_dest, _cgen_offset);
        _cgen_offset = EnumCodec.WriteContentType(_cgen_dest, _cgen_offset, Kind);
        _cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, FirstValue);
        _cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, SecondValue);
        _cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, DataLength);
        // Example: a DataLength of 300 writes 300 into the length field but only Data[0] to
        // Data[199], which is 200 bytes.
        for (int i = 0; i < DataLength && i < 200; i++) {
            _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, Data[i]);
        }
        return _cgen_offset;
    }
    public static DataBlock FromBytes(byte[] bytes) {
        return FromBytesAt(bytes, 0);
    }
    public static DataBlock FromBytesAt(byte[] bytes, int offset) {
        DataBlock result = new DataBlock();
        result.deserialize(bytes, offset);
        return result;
    }
    public int deserialize(byte[] _cgen_src, int _cgen_offset) {
        // The header is read first, and the offset its ReadFrom returns is where the ContentType
        // starts.
        _cgen_offset = Header.ReadFrom(_cgen_src, _cgen_offset);
        _cgen_offset = EnumCodec.ReadContentType(_cgen_src, _cgen_offset, out kind);
        _cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out firstValue);
        _cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out secondValue);
        _cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out dataLength);
        // Reads as many bytes as serialize wrote for the same length field, so a length above 200
        // still leaves the offset just past the 200th byte.
        for (int i = 0; i < DataLength && i < 200; i++) {
            _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out data[i]);
        }
        return _cgen_offset;
    }
    public int serialLength() {
        int length = 0;
        length += Header.GetSerializedSize();
        length += EnumCodec.ContentTypeSize(Kind);
        length += 2;
        length += 2;
        length += 2;
        // The total is the header size plus the ContentType size plus 6 plus the capped data. For
        // example, a DataLength of 5 gives the header and enum sizes plus 11.
        length += (int)System.Math.Min((uint)DataLength, MaxDataLength);
        return length;
    }
    public override string ToString() {
        string text = StringLookup.GetString(23614);
        text += StringLookup.GetString(21903);
        text += Header.ToString();
        text += StringLookup.GetString(23589);
        text += StringLookup.GetString(22132);
        text += Kind.ToString();
        text += StringLookup.GetString(23589);
        text += StringLookup.GetString(22081);
        text = text + StringLookup.GetString(23326) + FirstValue.ToString(StringLookup.GetString(23325));
        text += StringLookup.GetString(23589);
        text += StringLookup.GetString(22088);
        text = text + StringLookup.GetString(23326) + SecondValue.ToString(StringLookup.GetString(23325));
        text += StringLookup.GetString(23589);
        text += StringLookup.GetString(22076);
        text = text + StringLookup.GetString(23326) + DataLength.ToString(StringLookup.GetString(23325));
        text += StringLookup.GetString(23589);
        text += StringLookup.GetString(22051);
        // One looked-up separator goes before the first data byte and another before each later
        // one.
        string separator = StringLookup.GetString(23497);
        int i;
        for (i = 0; i < DataLength && i < MaxDataLength; i++) {
            text += separator;
            text = text + StringLookup.GetString(23326) + Data[i].ToString(StringLookup.GetString(23495));
            separator = StringLookup.GetString(23589);
        }
        text += StringLookup.GetString(23479);
        text += StringLookup.GetString(24020);
        return text;
    }
}
