/// <summary>
/// Wraps a single 16-bit scale factor and converts it to and from bytes through PrimitiveCodec.
/// serialLength reports 2, so ToByteArray allocates a two-byte array and serializes at offset 0.
/// FromBytesAt fills a default instance through deserialize, which returns the offset just past the
/// value.
/// </summary>
public class ScaleFactorRecord : SerializableBase
{
    private ushort scaleFactor;

    public ushort ScaleFactor
    {
        get
        {
            return this.scaleFactor;
        }
        set
        {
            this.scaleFactor = value;
        }
    }

    /// <summary>
    /// The value stays 0 until deserialize or the setter changes it.
    /// </summary>
    public ScaleFactorRecord()
    {
    }

    public ScaleFactorRecord(ushort scaleFactor) : 
            base()
    {
        this.scaleFactor = scaleFactor;
    }

    public byte[] ToByteArray()
    {
        byte[] bytes = new byte[this.serialLength()];
        this.serialize(bytes, 0);
        return bytes;
    }

    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        _cgen_offset = PrimitiveCodec.WriteUInt16(_cgen_dest, _cgen_offset, this.ScaleFactor);
        return _cgen_offset;
    }

    public static ScaleFactorRecord FromBytes(byte[] bytes)
    {
        return FromBytesAt(bytes, 0);
    }

    public static ScaleFactorRecord FromBytesAt(byte[] bytes, int offset)
    {
        ScaleFactorRecord record = new ScaleFactorRecord();
        record.deserialize(bytes, offset);
        return record;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        _cgen_offset = PrimitiveCodec.ReadUInt16(_cgen_src, _cgen_offset, out this.scaleFactor);
        return _cgen_offset;
    }

    public int serialLength()
    {
        int length = 0;
        // The only field is a ushort, which takes 2 bytes.
        length += 2;
        return length;
    }

    public override string ToString()
    {
        string text = "{";
        text += "scaleFactor: ";
        // Prints four hex digits, so 256 shows as 0x0100.
        text = text + "0x" + this.ScaleFactor.ToString("x4");
        text += "}\n";
        return text;
    }
}
