/// <summary>
/// Holds a startup config, a 16-bit logical value and a 32-bit word named Unused, and converts them
/// to and from bytes in that order. The config goes through EnumCodec and the two numbers through
/// PrimitiveCodec, with each call returning the next offset. serialLength adds the config's encoded
/// size to 6, and ToByteArray allocates exactly that. FromBytesAt fills a default instance through
/// deserialize.
/// </summary>
public class StartupConfigRecord : SerializableBase
{
    private EnumCodec.TStartupConfig config;

    private ushort logical;

    /// <summary>
    /// Although named unused, this field is written, read and counted as four bytes, so it is part
    /// of the layout.
    /// </summary>
    private uint unused;

    public EnumCodec.TStartupConfig Config
    {
        get
        {
            return this.config;
        }
        set
        {
            this.config = value;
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
    /// The fields stay at their defaults until deserialize sets them.
    /// </summary>
    public StartupConfigRecord()
    {
    }

    public StartupConfigRecord(EnumCodec.TStartupConfig config, ushort logical, uint unused) : 
            base()
    {
        this.config = config;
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
        _cgen_offset = EnumCodec.WriteStartupConfig(_cgen_dest, _cgen_offset, this.Config);
        _cgen_offset = PrimitiveCodec.WriteUInt16(_cgen_dest, _cgen_offset, this.Logical);
        _cgen_offset = PrimitiveCodec.WriteUInt32(_cgen_dest, _cgen_offset, this.Unused);
        return _cgen_offset;
    }

    public static StartupConfigRecord FromBytes(byte[] bytes)
    {
        return FromBytesAt(bytes, 0);
    }

    public static StartupConfigRecord FromBytesAt(byte[] bytes, int offset)
    {
        StartupConfigRecord record = new StartupConfigRecord();
        record.deserialize(bytes, offset);
        return record;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        // The config is read first, so where Logical starts depends on how many bytes the config
        // consumes.
        _cgen_offset = EnumCodec.ReadStartupConfig(_cgen_src, _cgen_offset, out this.config);
        _cgen_offset = PrimitiveCodec.ReadUInt16(_cgen_src, _cgen_offset, out this.logical);
        _cgen_offset = PrimitiveCodec.ReadUInt32(_cgen_src, _cgen_offset, out this.unused);
        return _cgen_offset;
    }

    public int serialLength()
    {
        int length = 0;
        // The config size depends on its value. If it were 1 byte, the total would be 1 + 2 + 4 =
        // 7.
        length += EnumCodec.SizeOfStartupConfig(this.Config);
        length += 2;
        length += 4;
        return length;
    }

    public override string ToString()
    {
        string text = "{";
        text += "cfg: ";
        text += this.Config.ToString();
        text += ", ";
        text += "logical: ";
        // Logical prints as four hex digits, so 5 shows as 0x0005.
        text = text + "0x" + this.Logical.ToString("x4");
        text += ", ";
        text += "unused: ";
        text = text + "0x" + this.Unused.ToString("x8");
        text += "}\n";
        return text;
    }
}
