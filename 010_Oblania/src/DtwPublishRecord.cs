/// <summary>
/// Carries two 16-bit ids, a LightSettings block, a publish-options value and one apply byte, and
/// converts them to and from a byte buffer in that fixed order. Each serialize and deserialize step
/// takes the running offset and returns the next one, so a field's position depends on the sizes of
/// everything before it. serialLength sums the same pieces (2 + 2 + settings size + options size +
/// 1). ToByteArray allocates exactly that much before writing at offset 0. FromBytesAt starts from
/// the default constructor, whose LightSettings instance is filled in place.
/// </summary>
public class DtwPublishRecord : SerializableBase
{
    private ushort dtwId;

    private ushort dimId;

    private LightSettings values;

    private EnumCodec.PublishOptions options;

    private byte apply;

    public ushort DtwId
    {
        get
        {
            return this.dtwId;
        }
        set
        {
            this.dtwId = value;
        }
    }

    public ushort DimId
    {
        get
        {
            return this.dimId;
        }
        set
        {
            this.dimId = value;
        }
    }

    public LightSettings Values
    {
        get
        {
            return this.values;
        }
        set
        {
            this.values = value;
        }
    }

    public EnumCodec.PublishOptions Options
    {
        get
        {
            return this.options;
        }
        set
        {
            this.options = value;
        }
    }

    public byte Apply
    {
        get
        {
            return this.apply;
        }
        set
        {
            this.apply = value;
        }
    }

    public DtwPublishRecord()
    {
        // deserialize calls Values.Deserialize on this object instead of replacing it, so the
        // object must exist before deserialize runs.
        this.values = new LightSettings();
    }

    public DtwPublishRecord(ushort dtwId, ushort dimId, LightSettings values, EnumCodec.PublishOptions options, byte apply) : 
            base()
    {
        this.dtwId = dtwId;
        this.dimId = dimId;
        this.values = values;
        this.options = options;
        this.apply = apply;
    }

    public byte[] ToByteArray()
    {
        byte[] bytes = new byte[this.serialLength()];
        this.serialize(bytes, 0);
        return bytes;
    }

    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        _cgen_offset = PrimitiveCodec.WriteUInt16(_cgen_dest, _cgen_offset, this.DtwId);
        _cgen_offset = PrimitiveCodec.WriteUInt16(_cgen_dest, _cgen_offset, this.DimId);
        // The nested settings write through their own Serialize and advance the offset by as many
        // bytes as they use, so Options and Apply shift with them.
        _cgen_offset = this.Values.Serialize(_cgen_dest, _cgen_offset);
        _cgen_offset = EnumCodec.WritePublishOptions(_cgen_dest, _cgen_offset, this.Options);
        _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, this.Apply);
        return _cgen_offset;
    }

    public static DtwPublishRecord FromBytes(byte[] bytes)
    {
        return FromBytesAt(bytes, 0);
    }

    public static DtwPublishRecord FromBytesAt(byte[] bytes, int offset)
    {
        DtwPublishRecord record = new DtwPublishRecord();
        record.deserialize(bytes, offset);
        return record;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        _cgen_offset = PrimitiveCodec.ReadUInt16(_cgen_src, _cgen_offset, out this.dtwId);
        _cgen_offset = PrimitiveCodec.ReadUInt16(_cgen_src, _cgen_offset, out this.dimId);
        // The read order must mirror serialize exactly. Swapping two reads would shift every field
        // after them.
        _cgen_offset = this.Values.Deserialize(_cgen_src, _cgen_offset);
        _cgen_offset = EnumCodec.ReadPublishOptions(_cgen_src, _cgen_offset, out this.options);
        _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out this.apply);
        return _cgen_offset;
    }

    public int serialLength()
    {
        int length = 0;
        length += 2;
        length += 2;
        length += this.Values.GetSize();
        // The options size is taken from the current value, so it is computed for each instance
        // here and not added as a constant.
        length += EnumCodec.GetPublishOptionsSize(this.Options);
        // The final byte is Apply.
        length++;
        return length;
    }

    public override string ToString()
    {
        string text = "{";
        text += "dtwId: ";
        text = text + "0x" + this.DtwId.ToString("x4");
        text += ", ";
        text += "dimId: ";
        text = text + "0x" + this.DimId.ToString("x4");
        text += ", ";
        text += "vls: ";
        text += this.Values.ToString();
        text += ", ";
        text += "options: ";
        text += this.Options.ToString();
        text += ", ";
        text += "apply: ";
        text = text + "0x" + this.Apply.ToString("x2");
        text += "}\n";
        return text;
    }
}
