/// <summary>
/// Holds two bytes and serializes them as exactly two consecutive bytes, First then Second. ToBytes
/// allocates GetSize() bytes and fills them through WriteTo. FromBytesAt builds a default instance
/// and fills it through ReadFrom, which uses the same order, so a round trip gives back the same
/// pair.
/// </summary>
public class BytePair6
{
    private byte _first;
    private byte _second;

    public  byte First
    {
        get { return _first; }
        set { _first = value; }
    }
    public  byte Second
    {
        get { return _second; }
        set { _second = value; }
    }

    public BytePair6()
    {
    }

    public BytePair6(byte first, byte second)
    {
        _first = first;
        _second = second;
    }

    public byte[] ToBytes()
    {
        byte[] data = new byte[GetSize()];
        WriteTo(data, 0);
        return data;
    }

    /// <summary>
    /// Each codec call returns the offset that the next write uses, and this method returns the
    /// offset after Second so an enclosing record can keep writing. The buffer must have room for
    /// two bytes from offset.
    /// </summary>
    public  int WriteTo(byte[] buffer, int offset)
    {
        offset = BigEndianCodec.WriteByte(buffer, offset, First);
        offset = BigEndianCodec.WriteByte(buffer, offset, Second);
        return offset;
    }

    public static BytePair6 FromBytes(byte[] data)
    {
        return FromBytesAt(data, 0);
    }

    public static BytePair6 FromBytesAt(byte[] data, int offset)
    {
        BytePair6 object_ = new BytePair6();
        object_.ReadFrom(data, offset);
        return object_;
    }

    /// <summary>
    /// Reads through out parameters straight into the backing fields, so the property setters are
    /// bypassed. The field order must match WriteTo.
    /// </summary>
    public  int ReadFrom(byte[] buffer, int offset)
    {
        offset = BigEndianCodec.ReadByte(buffer, offset, out _first);
        offset = BigEndianCodec.ReadByte(buffer, offset, out _second);
        return offset;
    }

    /// <summary>
    /// Counts one byte per field, giving a fixed 2 whatever the values. ToBytes relies on this to
    /// size its array.
    /// </summary>
    public  int GetSize()
    {
        int size = 0;
        size++;
        size++;
        return size;
    }

    /// <summary>
    /// Labels and separators come from StringLookup by number. Both bytes are formatted with the
    /// same looked-up format string.
    /// </summary>
    public override string ToString()
    {
        string result = StringLookup.GetString(23614);
        result += StringLookup.GetString(95220);
        result = result + StringLookup.GetString(23326) + First.ToString(StringLookup.GetString(23495));
        result += StringLookup.GetString(23589);
        result += StringLookup.GetString(95206);
        result = result + StringLookup.GetString(23326) + Second.ToString(StringLookup.GetString(23495));
        result += StringLookup.GetString(24020);
        return result;
    }

    // The same write as WriteTo.
    public int SerializeTo(byte[] buffer, int offset) { return WriteTo(buffer, offset); }
}
