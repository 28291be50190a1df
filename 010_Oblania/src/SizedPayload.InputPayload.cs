/*
 * Wraps an InputPayload behind a 16-bit Total field, writing Total first and the payload's own
 * encoding right after it. Total is written and read as whatever value the caller set; nothing
 * here derives it from the payload or checks it against the payload's length. deserialize reads
 * the payload straight after Total, so parsing depends on the payload's tag and fields, not on
 * Total.
 */
#pragma warning disable CS0219
#pragma warning disable CS1591

public class SizedPayload : SerializableBase
{
    private ushort total;
    private InputPayload payload;

    public ushort Total { get { return total; } set { total = value; } }
    public InputPayload Payload { get { return payload; } set { payload = value; } }

    /// <summary>
    /// Allocates the inner payload so that FromBytesAt can deserialize into it.
    /// </summary>
    public SizedPayload()
    {
        this.payload = new InputPayload();
    }

    public SizedPayload(ushort total, InputPayload payload)
    {
        this.total = total;
        this.payload = payload;
    }

    public byte[] ToByteArray()
    {
        byte[] _cgen_dest = new byte[serialLength()];
        serialize(_cgen_dest, 0);
        return _cgen_dest;
    }

    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        _cgen_offset = PrimitiveCodec.WriteUInt16(_cgen_dest, _cgen_offset, this.Total);
        // The payload begins 2 bytes after the start of this record.
        _cgen_offset = this.Payload.serialize(_cgen_dest, _cgen_offset);

        return _cgen_offset;
    }

    public static SizedPayload FromBytes(byte[] bytes)
    {
        return FromBytesAt(bytes, 0);
    }

    public static SizedPayload FromBytesAt(byte[] bytes, int offset)
    {
        SizedPayload _cgen_obj = new SizedPayload();
        _cgen_obj.deserialize(bytes, offset);
        return _cgen_obj;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        _cgen_offset = PrimitiveCodec.ReadUInt16(_cgen_src, _cgen_offset, out this.total);
        _cgen_offset = this.Payload.deserialize(_cgen_src, _cgen_offset);

        return _cgen_offset;
    }

    public int serialLength()
    {
        int _cgen_length = 0;
        _cgen_length += 2;
        // A payload of 20 bytes gives 22, since Total adds 2.
        _cgen_length += this.Payload.serialLength();

        return _cgen_length;
    }

    /// <summary>Returns a human readable string representation of the object.</summary>
    public override string ToString()
    {
        string outStr = "{";

        outStr += "total: ";
        outStr += "0x"+this.Total.ToString("x4");
        outStr += ", ";
        outStr += "payload: ";
        outStr += this.Payload.ToString();

        outStr += "}\n";
        return outStr;
    }
}
