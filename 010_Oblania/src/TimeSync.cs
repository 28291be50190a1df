/*
 * Carries a single TimeStamp and encodes it with no header or extra fields, using the stamp's
 * WriteTo, ReadFrom and GetSerializedSize for writing, reading and sizing. Its wire form matches
 * TimeReport's, so the two cannot be told apart from the bytes alone.
 */
#pragma warning disable CS0219
#pragma warning disable CS1591

public class TimeSync : SerializableBase
{
    private TimeStamp time;

    public TimeStamp Time { get { return time; } set { time = value; } }

    /// <summary>
    /// Creating the stamp here lets FromBytesAt deserialize into it, because deserialize calls
    /// ReadFrom on the existing Time.
    /// </summary>
    public TimeSync()
    {
        this.time = new TimeStamp();
    }

    public TimeSync(TimeStamp time)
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
        _cgen_offset = this.Time.WriteTo(_cgen_dest, _cgen_offset);

        return _cgen_offset;
    }

    public static TimeSync FromBytes(byte[] bytes)
    {
        return FromBytesAt(bytes, 0);
    }

    public static TimeSync FromBytesAt(byte[] bytes, int offset)
    {
        TimeSync _cgen_obj = new TimeSync();
        _cgen_obj.deserialize(bytes, offset);
        return _cgen_obj;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        // Returns the offset that the stamp's ReadFrom reports, so callers continue right after
        // it.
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
