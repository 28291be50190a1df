/// <summary>
/// Holds a startup state, a 16-bit logical value and a 32-bit word named Unused, and converts them
/// to and from bytes in that order. The state goes through EnumCodec and the numbers through
/// PrimitiveCodec, with each step returning the next offset. serialLength adds the state's encoded
/// size to 6, and ToByteArray allocates exactly that before writing at offset 0. FromBytesAt fills
/// a default instance through deserialize.
/// </summary>
public class StartupStateRecord : SerializableBase
{
    private EnumCodec.TStartupState state;

    private ushort logical;

    /// <summary>
    /// Although named unused, this field is still written, read and counted as four bytes, so it
    /// keeps the record's length and layout.
    /// </summary>
    private uint unused;

    public EnumCodec.TStartupState State
    {
        get
        {
            return this.state;
        }
        set
        {
            this.state = value;
        }
    }

    public ushort Logical
    {
        get
        {
            return this.logical;
        }
        set
        {
            this.logical = value;
        }
    }

    public uint Unused
    {
        get
        {
            return this.unused;
        }
        set
        {
            this.unused = value;
        }
    }

    /// <summary>
    /// The fields stay at their defaults until deserialize overwrites them.
    /// </summary>
    public StartupStateRecord()
    {
    }

    public StartupStateRecord(EnumCodec.TStartupState state, ushort logical, uint unused) : 
            base()
    {
        this.state = state;
        this.logical = logical;
        this.unused = unused;
    }

    public byte[] ToByteArray()
    {
        byte[] bytes = new byte[this.serialLength()];
        this.serialize(bytes, 0);
        return bytes;
    }

    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        _cgen_offset = EnumCodec.WriteStartupState(_cgen_dest, _cgen_offset, this.State);
        _cgen_offset = PrimitiveCodec.WriteUInt16(_cgen_dest, _cgen_offset, this.Logical);
        _cgen_offset = PrimitiveCodec.WriteUInt32(_cgen_dest, _cgen_offset, this.Unused);
        return _cgen_offset;
    }

    public static StartupStateRecord FromBytes(byte[] bytes)
    {
        return FromBytesAt(bytes, 0);
    }

    public static StartupStateRecord FromBytesAt(byte[] bytes, int offset)
    {
        StartupStateRecord record = new StartupStateRecord();
        record.deserialize(bytes, offset);
        return record;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        // The state comes first, so the offsets of Logical and Unused depend on its encoded size.
        _cgen_offset = EnumCodec.ReadStartupState(_cgen_src, _cgen_offset, out this.state);
        _cgen_offset = PrimitiveCodec.ReadUInt16(_cgen_src, _cgen_offset, out this.logical);
        _cgen_offset = PrimitiveCodec.ReadUInt32(_cgen_src, _cgen_offset, out this.unused);
        return _cgen_offset;
    }

    public int serialLength()
    {
        int length = 0;
        // The state size depends on its value. If it were 1 byte, the total would be 1 + 2 + 4 =
        // 7.
        length += EnumCodec.SizeOfStartupState(this.State);
        length += 2;
        length += 4;
        return length;
    }

    public override string ToString()
    {
        string text = "{";
        text += "state: ";
        text += this.State.ToString();
        text += ", ";
        text += "logical: ";
        text = text + "0x" + this.Logical.ToString("x4");
        text += ", ";
        text += "unused: ";
        text = text + "0x" + this.Unused.ToString("x8");
        text += "}\n";
        return text;
    }
}
