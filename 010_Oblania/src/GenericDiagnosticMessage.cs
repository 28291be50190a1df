/*
 * Encodes a raw diagnostic frame as an opcode enum, a one-byte length and up to 200 data bytes.
 * The length byte can hold up to 255, so every loop and the size sum stop at the smaller of Length
 * and 200, which keeps serialize, deserialize, serialLength and ToString consistent. The default
 * constructor allocates the 200-byte buffer that deserialize fills in place.
 */
using System;

/**
Command structure for sending raw generic frames to a particular fixture
*/
public class GenericDiagnosticMessage : SerializableBase
{
    public const uint MaxDataLength = 200;
    private EnumCodec.TGenericDiagnosticOpcode opcode;
    private byte length;
    private byte[] data;
    public EnumCodec.TGenericDiagnosticOpcode Opcode { get { return opcode; } set { opcode = value; } }
    /**
    Length of the data we want to get or set
    */
    public byte Length { get { return length; } set { length = value; } }
    public byte[] Data { get { return data; } set { data = value; } }
    public GenericDiagnosticMessage()
    {
        this.data = new byte[200];
    }
    /// <summary>
    /// Keeps the caller's array, which must hold at least min(length, 200) bytes for serialize and
    /// ToString.
    /// </summary>
    public GenericDiagnosticMessage(EnumCodec.TGenericDiagnosticOpcode opcode, byte length, byte[] data)
    {
        this.opcode = opcode;
        this.length = length;
        this.data = data;
    }
    public byte[] ToByteArray()
    {
        byte[] buffer = new byte[this.serialLength()]; this.serialize(buffer, 0); return buffer;
    }
    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        _cgen_offset = EnumCodec.WriteGenericDiagnosticOpcode(_cgen_dest, _cgen_offset, this.Opcode);
        // The length byte is written as stored even when it exceeds 200, while the loop below
        // emits at most 200 bytes.
        _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, this.Length);
        for (int i = 0; i < this.Length && i < 200; i++)
        {
            _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, this.Data[i]);
        }
        return _cgen_offset;
    }
    public static GenericDiagnosticMessage FromBytes(byte[] bytes)
    {
        return FromBytesAt(bytes, 0);
    }
    public static GenericDiagnosticMessage FromBytesAt(byte[] bytes, int offset)
    {
        var result = new GenericDiagnosticMessage(); result.deserialize(bytes, offset); return result;
    }
    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        _cgen_offset = EnumCodec.ReadGenericDiagnosticOpcode(_cgen_src, _cgen_offset, out this.opcode);
        // The length read from the buffer also bounds the copy below. Only the first min(Length,
        // 200) bytes of Data are replaced, and later bytes keep their earlier contents.
        _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out this.length);
        for (int i = 0; i < this.Length && i < 200; i++)
        {
            _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out this.data[i]);
        }
        return _cgen_offset;
    }
    public int serialLength()
    {
        var result = 0;
        result += EnumCodec.SizeOfGenericDiagnosticOpcode(this.Opcode);
        result += 1;
        // Example: Length 16 gives the opcode size + 1 + 16, and Length 250 gives the opcode size
        // + 1 + 200.
        result += (int)Math.Min((uint)this.Length, 200);
        return result;
    }
    public override string ToString()
    {
        var result = "{";
        result += "opcode: ";
        result += this.Opcode.ToString();
        result += ", ";
        result += "length: ";
        result += "0x" + this.Length.ToString("x2");
        result += ", ";
        result += "data: ";
        var sep0 = "[";
        for (int i = 0; i < this.Length && i < 200; i++)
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
