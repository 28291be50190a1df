/*
 * Encodes a schedule entry as a 16-bit id, a one-byte enable flag and a DaylightClampTimes block,
 * in that order. serialize, deserialize and serialLength walk the fields in the same sequence, and
 * the record size is 3 plus whatever the block reports through GetSerializedSize. FromBytesAt
 * relies on the parameterless constructor, which creates the block that deserialize then fills
 * through ReadFrom.
 */
#pragma warning disable CS0219
#pragma warning disable CS1591

public class ScheduleEntry : SerializableBase
{
    private ushort entryId;
    private byte enable;
    private DaylightClampTimes data;

    public ushort EntryId { get { return entryId; } set { entryId = value; } }
    public byte Enable { get { return enable; } set { enable = value; } }
    public DaylightClampTimes Data { get { return data; } set { data = value; } }

    public ScheduleEntry()
    {
        this.data = new DaylightClampTimes();
    }

    public ScheduleEntry(ushort entryId, byte enable, DaylightClampTimes data)
    {
        this.entryId = entryId;
        this.enable = enable;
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
        _cgen_offset = PrimitiveCodec.WriteUInt16(_cgen_dest, _cgen_offset, this.EntryId);
        _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, this.Enable);
        _cgen_offset = this.Data.WriteTo(_cgen_dest, _cgen_offset);

        return _cgen_offset;
    }

    public static ScheduleEntry FromBytes(byte[] bytes)
    {
        return FromBytesAt(bytes, 0);
    }

    public static ScheduleEntry FromBytesAt(byte[] bytes, int offset)
    {
        ScheduleEntry _cgen_obj = new ScheduleEntry();
        _cgen_obj.deserialize(bytes, offset);
        return _cgen_obj;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        // Reads in the same order as serialize; swapping any two steps would shift every later
        // field.
        _cgen_offset = PrimitiveCodec.ReadUInt16(_cgen_src, _cgen_offset, out this.entryId);
        _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out this.enable);
        // The block starts 3 bytes past the entry start, after the id and the flag.
        _cgen_offset = this.Data.ReadFrom(_cgen_src, _cgen_offset);

        return _cgen_offset;
    }

    public int serialLength()
    {
        int _cgen_length = 0;
        _cgen_length += 2;
        _cgen_length += 1;
        // A block reporting 8 bytes makes the entry 11.
        _cgen_length += this.Data.GetSerializedSize();

        return _cgen_length;
    }

    /// <summary>Returns a human readable string representation of the object.</summary>
    public override string ToString()
    {
        string outStr = "{";

        // EntryId is printed under the label ttEntry, the same label ShortEntry uses.
        outStr += "ttEntry: ";
        outStr += "0x"+this.EntryId.ToString("x4");
        outStr += ", ";
        outStr += "enable: ";
        outStr += "0x"+this.Enable.ToString("x2");
        outStr += ", ";
        outStr += "data: ";
        outStr += this.Data.ToString();

        outStr += "}\n";
        return outStr;
    }
}
