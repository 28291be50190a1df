/*
 * Holds a single 16-bit entry id and moves it to and from a 2-byte layout with PrimitiveCodec.
 * ToByteArray sizes its buffer through serialLength before serializing at offset 0. FromBytesAt
 * fills a new empty instance from the given offset, dropping the end offset that deserialize
 * returns.
 */
#pragma warning disable CS0219
#pragma warning disable CS1591

public class ShortEntry : SerializableBase
{
    private ushort entryId;

    public ushort EntryId { get { return entryId; } set { entryId = value; } }

    public ShortEntry()
    {
    }

    public ShortEntry(ushort entryId)
    {
        this.entryId = entryId;
    }

    public byte[] ToByteArray()
    {
        byte[] _cgen_dest = new byte[serialLength()];
        serialize(_cgen_dest, 0);
        return _cgen_dest;
    }

    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        _cgen_offset = PrimitiveCodec.WriteUInt16(_cgen_dest, _cgen_offset, this.EntryId);

        return _cgen_offset;
    }

    public static ShortEntry FromBytes(byte[] bytes)
    {
        return FromBytesAt(bytes, 0);
    }

    public static ShortEntry FromBytesAt(byte[] bytes, int offset)
    {
        ShortEntry _cgen_obj = new ShortEntry();
        _cgen_obj.deserialize(bytes, offset);
        return _cgen_obj;
    }

    /// <summary>
    /// Consumes 2 bytes and returns the next offset, so 4 becomes 6.
    /// </summary>
    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        _cgen_offset = PrimitiveCodec.ReadUInt16(_cgen_src, _cgen_offset, out this.entryId);

        return _cgen_offset;
    }

    public int serialLength()
    {
        int _cgen_length = 0;
        _cgen_length += 2;

        return _cgen_length;
    }

    /// <summary>Returns a human readable string representation of the object.</summary>
    public override string ToString()
    {
        string outStr = "{";

        // The id is labelled ttEntry, the same label ScheduleEntry uses for its id.
        outStr += "ttEntry: ";
        outStr += "0x"+this.EntryId.ToString("x4");

        outStr += "}\n";
        return outStr;
    }
}
