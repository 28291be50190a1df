/*
 * Encodes a block of raw bytes as a 16-bit length followed by up to 256 data bytes. The length is
 * written as stored, but serialize, deserialize, serialLength and ToString each stop at the
 * smaller of Length and 256, which keeps them in step with one another.
 */
using System;

public class DataBlock : SerializableBase
{
    public const uint MaxDataLength = 256;
    private ushort length;
    private byte[] data;
    public ushort Length { get { return length; } set { length = value; } }
    public byte[] Data { get { return data; } set { data = value; } }
    /// <summary>
    /// Allocates the full 256-byte buffer because deserialize writes each byte into Data in place.
    /// </summary>
    public DataBlock()
    {
        this.data = new byte[256];
    }
    /// <summary>
    /// The given array is kept as is and must hold at least min(length, 256) bytes for serialize
    /// and ToString to read.
    /// </summary>
    public DataBlock(ushort length, byte[] data)
    {
        this.length = length;
        this.data = data;
    }
    public byte[] ToByteArray()
    {
        byte[] buffer = new byte[this.serialLength()]; this.serialize(buffer, 0); return buffer;
    }
    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        _cgen_offset = PrimitiveCodec.WriteUInt16(_cgen_dest, _cgen_offset, this.Length);
        for (int i = 0; i < this.Length && i < 256; i++)
        {
            _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, this.Data[i]);
        }
        return _cgen_offset;
    }
    public static DataBlock FromBytes(byte[] bytes)
    {
        return FromBytesAt(bytes, 0);
    }
    public static DataBlock FromBytesAt(byte[] bytes, int offset)
    {
        var result = new DataBlock(); result.deserialize(bytes, offset); return result;
    }
    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        _cgen_offset = PrimitiveCodec.ReadUInt16(_cgen_src, _cgen_offset, out this.length);
        for (int i = 0; i < this.Length && i < 256; i++)
        {
            _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out this.data[i]);
        }
        return _cgen_offset;
    }
    public int serialLength()
    {
        var result = 0;
        result += 2;
        // Example: Length 10 gives 2 + 10 = 12 bytes, and Length 300 gives 2 + 256 = 258 bytes.
        result += (int)Math.Min((uint)this.Length, 256);
        return result;
    }
    public override string ToString()
    {
        var result = "{";
        result += "length: ";
        result += "0x" + this.Length.ToString("x4");
        result += ", ";
        result += "data: ";
        var sep0 = "[";
        for (int i = 0; i < this.Length && i < 256; i++)
        {
            result += sep0;
            result += "0x" + this.Data[i].ToString("x2");
            sep0 = ", ";
        }
        result += "]";
        result += "}\n";
        return result;
    }
}
