/*
 * Encodes a length byte followed by up to 16 data bytes. The length byte decides how many data
 * bytes are written and read, but never more than MaxDataLength. serialize, deserialize,
 * serialLength and ToString all cap the count at 16 in the same way, so a DataLength of 20 still
 * yields a 17-byte encoding.
 */
using System;
public class XDataPayload : SerializableBase {
    public const uint MaxDataLength = 16u;
    private byte dataLength;
    private byte[] data;
    public byte DataLength {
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
    /// Allocates the full 16-byte array because deserialize writes into data[i] without creating
    /// the array.
    /// </summary>
    public XDataPayload() {
        data = new byte[16];
    }
    /// <summary>
    /// Keeps the caller's array as given. serialize reads its first min(dataLength, 16) entries, so
    /// the array must be at least that long.
    /// </summary>
    public XDataPayload(byte dataLength, byte[] data) {
        this.dataLength = dataLength;
        this.data = data;
    }
    public byte[] ToBytes() {
        byte[] buffer = new byte[serialLength()];
        serialize(buffer, 0);
        return buffer;
    }
    public int serialize(byte[] _cgen_dest, int _cgen_offset) {
        _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, DataLength);
        for (int i = 0; i < DataLength && i < 16; i++) {
            _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, Data[i]);
        }
        return _cgen_offset;
    }
    public static XDataPayload FromBytes(byte[] source) {
        return FromBytesAt(source, 0);
    }
    public static XDataPayload FromBytesAt(byte[] source, int offset) {
        XDataPayload result = new XDataPayload();
        result.deserialize(source, offset);
        return result;
    }
    /// <summary>
    /// When the length byte is above 16, DataLength keeps the stored value but only 16 data bytes
    /// are consumed. With a value of 20, for example, the returned offset points at the seventeenth
    /// data byte.
    /// </summary>
    public int deserialize(byte[] _cgen_src, int _cgen_offset) {
        _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out dataLength);
        for (int i = 0; i < DataLength && i < 16; i++) {
            _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out data[i]);
        }
        return _cgen_offset;
    }
    public int serialLength() {
        int size = 0;
        size++;
        size += (int)Math.Min((uint)DataLength, MaxDataLength);
        return size;
    }
    public override string ToString() {
        string text = "{";
        text += "xdata_length: ";
        text = text + "0x" + DataLength.ToString("x2");
        text += ", ";
        text += "xdata: ";
        string separator = "[";
        int i;
        for (i = 0; i < DataLength && i < MaxDataLength; i++) {
            text += separator;
            text = text + "0x" + Data[i].ToString("x2");
            separator = ", ";
        }
        text += "]";
        text += "}\n";
        return text;
    }
}
