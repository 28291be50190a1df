/// <summary>
/// Keeps a sequence number in memory with an empty serialized form. Serialize and Deserialize
/// return the offset they are given, SerialLength is 0, and ToBytes gives a zero-length array.
/// </summary>
public class SequencePayload : ILabelCodec
{
    private int sequence;

    public int Sequence
    {
	get { return sequence; }
	set	{ this.sequence = value; }
    }
    
    public byte[] ToBytes()
    {
        byte[] buf = new byte[SerialLength()];
        Serialize(buf, 0);
        return buf;
    }
    public int Serialize(byte[] bytes, int offset)
    {
        return offset;
    }
    public static SequencePayload FromBytes(byte[] bytes)
    {
        return FromBytesAt(bytes, 0);
    }
    public static SequencePayload FromBytesAt(byte[] bytes, int offset)
    {
        // The decoded object always has Sequence 0, because Deserialize reads nothing.
        SequencePayload ret = new SequencePayload();
        ret.Deserialize(bytes, offset);
        return ret;
    }
    public int Deserialize(byte[] bytes, int offset)
    {
        return offset;
    }
    public int SerialLength()
    {
        int size = 0;
        return size;
    }
    public override string ToString()
    {
        string str = "{";
        str += "}\n";
        return str;
    }
}
