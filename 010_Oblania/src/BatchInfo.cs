/// <summary>
/// Carries a batch number in memory only, with an empty serialized form. Serialize and Deserialize
/// return the offset unchanged, SerialLength is 0, ToBytes yields an empty array, and FromBytes
/// returns an object whose BatchNumber is 0.
/// </summary>
public class BatchInfo : ILabelCodec
{
    private int batchNumber;

    public int BatchNumber
    {
	get { return batchNumber; }
	set	{ this.batchNumber = value; }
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
    public static BatchInfo FromBytes(byte[] bytes)
    {
        return FromBytesAt(bytes, 0);
    }
    public static BatchInfo FromBytesAt(byte[] bytes, int offset)
    {
        BatchInfo ret = new BatchInfo();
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
        // ToString leaves out BatchNumber and always yields "{}\n".
        str += "}\n";
        return str;
    }
}
