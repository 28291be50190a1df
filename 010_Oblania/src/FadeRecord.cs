/// <summary>
/// Holds a 16-bit intensity and a 32-bit fade time in milliseconds, and converts them to and from a
/// fixed six-byte layout. serialize and deserialize handle intensity and then fade time, each step
/// returning the next offset. ToByteArray sizes its array from serialLength and writes at offset 0,
/// while FromBytesAt fills a default instance.
/// </summary>
public class FadeRecord : SerializableBase
{
    private ushort intensity;

    private uint fadeTimeMs;

    public ushort Intensity
    {
        get
        {
            return this.intensity;
        }
        set
        {
            this.intensity = value;
        }
    }

    public uint FadeTimeMs
    {
        get
        {
            return this.fadeTimeMs;
        }
        set
        {
            this.fadeTimeMs = value;
        }
    }

    public FadeRecord()
    {
    }

    public FadeRecord(ushort intensity, uint fadeTimeMs) : 
            base()
    {
        this.intensity = intensity;
        this.fadeTimeMs = fadeTimeMs;
    }

    public byte[] ToByteArray()
    {
        byte[] bytes = new byte[this.serialLength()];
        this.serialize(bytes, 0);
        return bytes;
    }

    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        _cgen_offset = PrimitiveCodec.WriteUInt16(_cgen_dest, _cgen_offset, this.Intensity);
        _cgen_offset = PrimitiveCodec.WriteUInt32(_cgen_dest, _cgen_offset, this.FadeTimeMs);
        return _cgen_offset;
    }

    public static FadeRecord FromBytes(byte[] bytes)
    {
        return FromBytesAt(bytes, 0);
    }

    public static FadeRecord FromBytesAt(byte[] bytes, int offset)
    {
        FadeRecord record = new FadeRecord();
        record.deserialize(bytes, offset);
        return record;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        // Intensity must be read before the fade time to mirror the order serialize writes them.
        _cgen_offset = PrimitiveCodec.ReadUInt16(_cgen_src, _cgen_offset, out this.intensity);
        _cgen_offset = PrimitiveCodec.ReadUInt32(_cgen_src, _cgen_offset, out this.fadeTimeMs);
        return _cgen_offset;
    }

    public int serialLength()
    {
        int length = 0;
        // 2 for Intensity plus 4 for FadeTimeMs gives a fixed 6 bytes, whatever the values are.
        length += 2;
        length += 4;
        return length;
    }

    public override string ToString()
    {
        string text = "{";
        text += "intensity: ";
        text = text + "0x" + this.Intensity.ToString("x4");
        text += ", ";
        text += "fadeTimeMs: ";
        // The fade time prints in hex, so 1500 ms shows as 0x000005dc.
        text = text + "0x" + this.FadeTimeMs.ToString("x8");
        text += "}\n";
        return text;
    }
}
