/// <summary>
/// Holds a 32-bit address, a 16-bit length, up to 64 data bytes and an action value, and converts
/// them to and from a byte buffer in that order. serialize writes the full Length in the header but
/// only min(Length, 64) data bytes, then the action. deserialize reads with the same cap so the
/// action is taken from where serialize put it. serialLength adds 4 + 2 + the capped data + the
/// action size, and ToByteArray allocates exactly that. FromBytesAt starts from the default 64-byte
/// buffer.
/// </summary>
public class RamWriteRecord : SerializableBase
{
    /// <summary>
    /// Caps the data bytes that are written, read, counted and printed. The loops and the default
    /// buffer use the literal 64, so all of them must change together.
    /// </summary>
    public const uint MaxDataLength = 64U;

    private uint address;

    private ushort length;

    private byte[] data;

    private EnumCodec.ERamAction action;

    public uint Address
    {
        get
        {
            return this.address;
        }
        set
        {
            this.address = value;
        }
    }

    public ushort Length
    {
        get
        {
            return this.length;
        }
        set
        {
            this.length = value;
        }
    }

    public byte[] Data
    {
        get
        {
            return this.data;
        }
        set
        {
            this.data = value;
        }
    }

    public EnumCodec.ERamAction Action
    {
        get
        {
            return this.action;
        }
        set
        {
            this.action = value;
        }
    }

    public RamWriteRecord()
    {
        // deserialize stores bytes into this array by index, so it must hold 64 bytes for any
        // Length it may read.
        this.data = new byte[64];
    }

    public RamWriteRecord(uint address, ushort length, byte[] data, EnumCodec.ERamAction action) : 
            base()
    {
        this.address = address;
        this.length = length;
        this.data = data;
        this.action = action;
    }

    public byte[] ToByteArray()
    {
        byte[] bytes = new byte[this.serialLength()];
        this.serialize(bytes, 0);
        return bytes;
    }

    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        _cgen_offset = PrimitiveCodec.WriteUInt32(_cgen_dest, _cgen_offset, this.Address);
        _cgen_offset = PrimitiveCodec.WriteUInt16(_cgen_dest, _cgen_offset, this.Length);
        int i;
        // A Length beyond 64 still goes into the header. For example, Length 100 writes 100, but
        // only 64 data bytes follow before Action. Data must hold at least min(Length, 64) bytes,
        // or indexing throws.
        for (i = 0; i < this.Length && i < 64; i++)
        {
            _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, this.Data[i]);
        }
        _cgen_offset = EnumCodec.WriteRamAction(_cgen_dest, _cgen_offset, this.Action);
        return _cgen_offset;
    }

    public static RamWriteRecord FromBytes(byte[] bytes)
    {
        return FromBytesAt(bytes, 0);
    }

    public static RamWriteRecord FromBytesAt(byte[] bytes, int offset)
    {
        RamWriteRecord record = new RamWriteRecord();
        record.deserialize(bytes, offset);
        return record;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        _cgen_offset = PrimitiveCodec.ReadUInt32(_cgen_src, _cgen_offset, out this.address);
        _cgen_offset = PrimitiveCodec.ReadUInt16(_cgen_src, _cgen_offset, out this.length);
        int i;
        // This matches the serialize cap. With a different cap, Action would be read from inside
        // the data or past it.
        for (i = 0; i < this.Length && i < 64; i++)
        {
            _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out this.data[i]);
        }
        _cgen_offset = EnumCodec.ReadRamAction(_cgen_src, _cgen_offset, out this.action);
        return _cgen_offset;
    }

    public int serialLength()
    {
        int size = 0;
        size += 4;
        size += 2;
        // With Length 3 this gives 4 + 2 + 3 plus the action size. With Length 100 the data
        // contributes only 64.
        size += (int)System.Math.Min((uint)this.Length, MaxDataLength);
        size += EnumCodec.SizeOfRamAction(this.Action);
        return size;
    }

    public override string ToString()
    {
        string text = "{";
        text += "address: ";
        text = text + "0x" + this.Address.ToString("x8");
        text += ", ";
        text += "length: ";
        text = text + "0x" + this.Length.ToString("x4");
        text += ", ";
        text += "data: ";
        string separator = "[";
        int i;
        for (i = 0; i < this.Length && i < 64; i++)
        {
            text += separator;
            text = text + "0x" + this.Data[i].ToString("x2");
            separator = ", ";
        }
        text += "]";
        text += ", ";
        text += "action: ";
        text += this.Action.ToString();
        text += "}\n";
        return text;
    }
}
