/// <summary>
/// Holds an emergency-state value and a 32-bit data word, and converts them to and from bytes. The
/// state is written through EnumCodec, followed by four bytes of Data. serialLength takes the
/// state's encoded size from SizeOfEmergencyState and adds 4. ToByteArray sizes its array from
/// serialLength, and FromBytesAt fills a default instance through deserialize.
/// </summary>
public class EmergencyStateRecord : SerializableBase
{
    private EnumCodec.TEmergencyState state;

    private uint data;

    public EnumCodec.TEmergencyState State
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

    public uint Data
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

    /// <summary>
    /// The fields stay at their defaults until deserialize sets them.
    /// </summary>
    public EmergencyStateRecord()
    {
    }

    public EmergencyStateRecord(EnumCodec.TEmergencyState state, uint data) : 
            base()
    {
        this.state = state;
        this.data = data;
    }

    public byte[] ToByteArray()
    {
        byte[] bytes = new byte[this.serialLength()];
        this.serialize(bytes, 0);
        return bytes;
    }

    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        _cgen_offset = EnumCodec.WriteEmergencyState(_cgen_dest, _cgen_offset, this.State);
        _cgen_offset = PrimitiveCodec.WriteUInt32(_cgen_dest, _cgen_offset, this.Data);
        return _cgen_offset;
    }

    public static EmergencyStateRecord FromBytes(byte[] bytes)
    {
        return FromBytesAt(bytes, 0);
    }

    public static EmergencyStateRecord FromBytesAt(byte[] bytes, int offset)
    {
        EmergencyStateRecord record = new EmergencyStateRecord();
        record.deserialize(bytes, offset);
        return record;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        // The state is read first, so where Data starts depends on the bytes the state consumes.
        _cgen_offset = EnumCodec.ReadEmergencyState(_cgen_src, _cgen_offset, out this.state);
        _cgen_offset = PrimitiveCodec.ReadUInt32(_cgen_src, _cgen_offset, out this.data);
        return _cgen_offset;
    }

    public int serialLength()
    {
        int length = 0;
        // The encoded state size depends on its value. The added 4 is Data.
        length += EnumCodec.SizeOfEmergencyState(this.State);
        length += 4;
        return length;
    }

    public override string ToString()
    {
        string text = "{";
        text += "state: ";
        text += this.State.ToString();
        text += ", ";
        text += "data: ";
        // Data prints as eight hex digits, so 255 shows as 0x000000ff.
        text = text + "0x" + this.Data.ToString("x8");
        text += "}\n";
        return text;
    }
}
