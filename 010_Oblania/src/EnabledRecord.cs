/*
 * Pairs a one-byte enabled flag with a DaylightClampTimes block and encodes them in that order:
 * the flag byte, then whatever the block writes through its own WriteTo. The record's length is 1
 * plus the block's GetSerializedSize, so ToByteArray's buffer is only as accurate as that size.
 * FromBytesAt relies on the parameterless constructor to allocate the block, because deserialize
 * calls ReadFrom on the existing Data rather than creating one.
 */
#pragma warning disable CS0219
#pragma warning disable CS1591

public class EnabledRecord : SerializableBase
{
    private byte enabled;
    private DaylightClampTimes data;

    public byte Enabled { get { return enabled; } set { enabled = value; } }
    public DaylightClampTimes Data { get { return data; } set { data = value; } }

    public EnabledRecord()
    {
        this.data = new DaylightClampTimes();
    }

    public EnabledRecord(byte enabled, DaylightClampTimes data)
    {
        this.enabled = enabled;
        this.data = data;
    }

    public byte[] ToByteArray()
    {
        byte[] _cgen_dest = new byte[serialLength()];
        serialize(_cgen_dest, 0);
        return _cgen_dest;
    }

    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, this.Enabled);
        _cgen_offset = this.Data.WriteTo(_cgen_dest, _cgen_offset);

        return _cgen_offset;
    }

    public static EnabledRecord FromBytes(byte[] bytes)
    {
        return FromBytesAt(bytes, 0);
    }

    public static EnabledRecord FromBytesAt(byte[] bytes, int offset)
    {
        EnabledRecord _cgen_obj = new EnabledRecord();
        _cgen_obj.deserialize(bytes, offset);
        return _cgen_obj;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        // The order mirrors serialize: the flag byte is consumed before the block reads from the
        // advanced offset.
        _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out this.enabled);
        _cgen_offset = this.Data.ReadFrom(_cgen_src, _cgen_offset);

        return _cgen_offset;
    }

    public int serialLength()
    {
        int _cgen_length = 0;
        _cgen_length += 1;
        // If the block reports 8 bytes, the record is 9.
        _cgen_length += this.Data.GetSerializedSize();

        return _cgen_length;
    }

    /// <summary>Returns a human readable string representation of the object.</summary>
    public override string ToString()
    {
        string outStr = "{";

        outStr += "enabled: ";
        outStr += "0x"+this.Enabled.ToString("x2");
        outStr += ", ";
        outStr += "data: ";
        outStr += this.Data.ToString();

        outStr += "}\n";
        return outStr;
    }
}
