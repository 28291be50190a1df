/*
 * Wraps one TimeStamp and hands all encoding to it: serialize calls its WriteTo, deserialize calls
 * its ReadFrom, and serialLength calls its GetSerializedSize, so the record adds no bytes of its
 * own. FromBytesAt relies on the parameterless constructor having created the TimeStamp, since
 * deserialize reads into the existing one.
 */
#pragma warning disable CS0219
#pragma warning disable CS1591

public class TimeReport : SerializableBase
{
    private TimeStamp time;

    public TimeStamp Time { get { return time; } set { time = value; } }

    public TimeReport()
    {
        this.time = new TimeStamp();
    }

    public TimeReport(TimeStamp time)
    {
        this.time = time;
    }

    public byte[] ToByteArray()
    {
        byte[] _cgen_dest = new byte[serialLength()];
        serialize(_cgen_dest, 0);
        return _cgen_dest;
    }

    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        // No header or tag comes before the stamp, so the bytes are identical to the stamp's own
        // encoding.
        _cgen_offset = this.Time.WriteTo(_cgen_dest, _cgen_offset);

        return _cgen_offset;
    }

    public static TimeReport FromBytes(byte[] bytes)
    {
        return FromBytesAt(bytes, 0);
    }

    public static TimeReport FromBytesAt(byte[] bytes, int offset)
    {
        TimeReport _cgen_obj = new TimeReport();
        _cgen_obj.deserialize(bytes, offset);
        return _cgen_obj;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        _cgen_offset = this.Time.ReadFrom(_cgen_src, _cgen_offset);

        return _cgen_offset;
    }

    public int serialLength()
    {
        int _cgen_length = 0;
        _cgen_length += this.Time.GetSerializedSize();

        return _cgen_length;
    }

    /// <summary>Returns a human readable string representation of the object.</summary>
    public override string ToString()
    {
        string outStr = "{";

        outStr += "time: ";
        outStr += this.Time.ToString();

        outStr += "}\n";
        return outStr;
    }
}
