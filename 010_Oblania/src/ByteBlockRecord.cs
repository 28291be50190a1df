/// <summary>
/// Holds a length-prefixed block of up to 64 bytes and converts it to and from a byte buffer.
/// serialize writes one length byte and then min(Length, 64) data bytes. serialLength counts the
/// same bytes, and ToByteArray uses that count to size a new array before serializing at offset 0.
/// FromBytes and FromBytesAt start from the default 64-byte buffer and fill it through deserialize,
/// which reads in the same order with the same cap.
/// </summary>
public class ByteBlockRecord : SerializableBase
{
    /// <summary>
    /// Caps the number of data bytes that are written, read, counted and printed. The loops and the
    /// default buffer use the literal 64 instead of this constant, so all of them must change
    /// together.
    /// </summary>
    public const uint MaxDataLength = 64U;

    private byte length;

    private byte[] data;

    public byte Length
    {
        get
        {
            return this.length;
        }
        set
        {
            this.length = value;
        }
    }

    public byte[] Data
    {
        get
        {
            return this.data;
        }
        set
        {
            this.data = value;
        }
    }

    public ByteBlockRecord()
    {
        // deserialize writes into this array by index, so it must hold 64 bytes to cover any
        // length it may read.
        this.data = new byte[64];
    }

    public ByteBlockRecord(byte length, byte[] data) : 
            base()
    {
        this.length = length;
        this.data = data;
    }

    public byte[] ToByteArray()
    {
        byte[] bytes = new byte[this.serialLength()];
        this.serialize(bytes, 0);
        return bytes;
    }

    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, this.Length);
        int i;
        // A Length above 64 is still written as the prefix byte, but only 64 data bytes follow it,
        // so Length 200 gives 65 bytes in all. Data must hold at least min(Length, 64) bytes, or
        // indexing throws.
        for (i = 0; i < this.Length && i < 64; i++)
        {
            _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, this.Data[i]);
        }
        return _cgen_offset;
    }

    public static ByteBlockRecord FromBytes(byte[] bytes)
    {
        return FromBytesAt(bytes, 0);
    }

    public static ByteBlockRecord FromBytesAt(byte[] bytes, int offset)
    {
        ByteBlockRecord record = new ByteBlockRecord();
        record.deserialize(bytes, offset);
        return record;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out this.length);
        int i;
        // Uses the same cap as serialize, so the returned offset lands just past the bytes
        // serialize wrote.
        for (i = 0; i < this.Length && i < 64; i++)
        {
            _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out this.data[i]);
        }
        return _cgen_offset;
    }

    public int serialLength()
    {
        int size = 0;
        size++;
        // One prefix byte plus the capped data: Length 10 gives 11 and Length 0 gives 1.
        size += (int)System.Math.Min((uint)this.Length, MaxDataLength);
        return size;
    }

    public override string ToString()
    {
        string text = "{";
        text += "length: ";
        text = text + "0x" + this.Length.ToString("x2");
        text += ", ";
        text += "data: ";
        string separator = "[";
        int i;
        for (i = 0; i < this.Length && i < 64; i++)
        {
            text += separator;
            text = text + "0x" + this.Data[i].ToString("x2");
            separator = ", ";
        }
        text += "]";
        text += "}\n";
        return text;
    }
}
