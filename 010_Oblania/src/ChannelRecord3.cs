/// <summary>
/// Encodes and decodes a two-field record: a 16-bit channel value followed immediately by a nested
/// PayloadEnvelope2, with no length prefix or padding between them. ToBytes sizes a buffer with
/// serialLength and fills it through serialize. FromBytes builds an empty instance, whose default
/// constructor allocates the nested envelope as a read target, and fills it through deserialize.
/// serialize, deserialize and serialLength must walk the fields in the same order, each passing the
/// offset returned by one step into the next. FromBytes drops the end offset, so callers needing
/// the consumed length must call deserialize themselves.
/// </summary>
public class ChannelRecord3 : IRecordSerializer
{
    private ushort channel;
    private PayloadEnvelope2 details;

    public ushort Channel
    {
        get { return this.channel; }
        set { this.channel = value; }
    }

    public PayloadEnvelope2 Details
    {
        get { return this.details; }
        set { this.details = value; }
    }

    public ChannelRecord3()
    {
        this.details = new PayloadEnvelope2();
    }

    public ChannelRecord3(ushort channel, PayloadEnvelope2 details)
    {
        this.channel = channel;
        this.details = details;
    }

    public byte[] ToBytes()
    {
        byte[] dest = new byte[this.serialLength()];
        this.serialize(dest, 0);
        return dest;
    }

    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        _cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, this.Channel);
        _cgen_offset = this.Details.serialize(_cgen_dest, _cgen_offset);
        return _cgen_offset;
    }

    public static ChannelRecord3 FromBytes(byte[] _cgen_src)
    {
        return FromBytes(_cgen_src, 0);
    }

    public static ChannelRecord3 FromBytes(byte[] _cgen_src, int _cgen_offset)
    {
        ChannelRecord3 temp = new ChannelRecord3();
        temp.deserialize(_cgen_src, _cgen_offset);
        return temp;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        _cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out this.channel);
        _cgen_offset = this.Details.deserialize(_cgen_src, _cgen_offset);
        return _cgen_offset;
    }

    public int serialLength()
    {
        int _cgen_bit_length = 0;
        _cgen_bit_length += 2; //channel
        _cgen_bit_length += this.Details.serialLength();   //details

        return _cgen_bit_length;
    }

    public override string ToString()
    {
        string ret = "{";
        ret += "(uint16:2byte)";
        ret += " CommandID = " + this.Channel.ToString("D");
        ret += ", (VersionInfoMajorInputType:roundupto1byte:fake)";
        ret += " Major = " + this.Details.ToString();
        ret += "}";
        return ret;
    }
}
