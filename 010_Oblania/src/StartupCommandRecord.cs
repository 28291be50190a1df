/// <summary>
/// Holds a startup command, a startup config, a 16-bit logical value and a 32-bit word named
/// Unused, and converts them to and from bytes in that order. The two enums go through EnumCodec
/// and the numbers through PrimitiveCodec, with each step returning the next offset. serialLength
/// adds both enum sizes to 6, and ToByteArray allocates exactly that before writing at offset 0.
/// FromBytesAt fills a default instance through deserialize, which reads in the same order.
/// </summary>
public class StartupCommandRecord : SerializableBase
{
    private EnumCodec.TStartupCmd command;

    private EnumCodec.TStartupConfig config;

    private ushort logical;

    /// <summary>
    /// Although named unused, this field is written, read and counted as four bytes. Removing it
    /// would shorten the record and misalign anything parsed after it.
    /// </summary>
    private uint unused;

    public EnumCodec.TStartupCmd Command
    {
        get
        {
            return this.command;
        }
        set
        {
            this.command = value;
        }
    }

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
    /// All four fields keep their defaults until deserialize sets them.
    /// </summary>
    public StartupCommandRecord()
    {
    }

    public StartupCommandRecord(EnumCodec.TStartupCmd command, EnumCodec.TStartupConfig config, ushort logical, uint unused) : 
            base()
    {
        this.command = command;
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
        // Command comes first, then Config. deserialize relies on this exact order.
        _cgen_offset = EnumCodec.WriteStartupCmd(_cgen_dest, _cgen_offset, this.Command);
        _cgen_offset = EnumCodec.WriteStartupConfig(_cgen_dest, _cgen_offset, this.Config);
        _cgen_offset = PrimitiveCodec.WriteUInt16(_cgen_dest, _cgen_offset, this.Logical);
        _cgen_offset = PrimitiveCodec.WriteUInt32(_cgen_dest, _cgen_offset, this.Unused);
        return _cgen_offset;
    }

    public static StartupCommandRecord FromBytes(byte[] bytes)
    {
        return FromBytesAt(bytes, 0);
    }

    public static StartupCommandRecord FromBytesAt(byte[] bytes, int offset)
    {
        StartupCommandRecord record = new StartupCommandRecord();
        record.deserialize(bytes, offset);
        return record;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        _cgen_offset = EnumCodec.ReadStartupCmd(_cgen_src, _cgen_offset, out this.command);
        _cgen_offset = EnumCodec.ReadStartupConfig(_cgen_src, _cgen_offset, out this.config);
        _cgen_offset = PrimitiveCodec.ReadUInt16(_cgen_src, _cgen_offset, out this.logical);
        _cgen_offset = PrimitiveCodec.ReadUInt32(_cgen_src, _cgen_offset, out this.unused);
        return _cgen_offset;
    }

    public int serialLength()
    {
        int length = 0;
        // Both enum sizes come from their current values. If each took 1 byte, the total would be
        // 1 + 1 + 2 + 4 = 8.
        length += EnumCodec.SizeOfStartupCmd(this.Command);
        length += EnumCodec.SizeOfStartupConfig(this.Config);
        length += 2;
        length += 4;
        return length;
    }

    public override string ToString()
    {
        string text = "{";
        text += "cmd: ";
        text += this.Command.ToString();
        text += ", ";
        text += "cfg: ";
        text += this.Config.ToString();
        text += ", ";
        text += "logical: ";
        text = text + "0x" + this.Logical.ToString("x4");
        text += ", ";
        text += "unused: ";
        // Unused is printed too, as eight hex digits.
        text = text + "0x" + this.Unused.ToString("x8");
        text += "}\n";
        return text;
    }
}
