/// <summary>
/// Encodes an endpoint as a 32-bit address followed by a 16-bit port, both through PrimitiveCodec,
/// for a fixed size of 6 bytes. Serialize and Deserialize walk the fields in the same order, each
/// passing the offset returned by one PrimitiveCodec call into the next.
/// </summary>
public class NetworkEndpoint : ILabelCodec
{
    private uint address;
    private ushort port;

    public uint Address
    {
	get { return address; }
	set	{ this.address = value; }
    }
    public ushort Port
    {
	get { return port; }
	set	{ this.port = value; }
    }
    
    public NetworkEndpoint(){}
    public NetworkEndpoint(uint X, ushort Y)
    {
        this.address = X;
        this.port = Y;
    }

    public byte[] ToBytes()
    {
        byte[] buf = new byte[SerialLength()];
        Serialize(buf, 0);
        return buf;
    }
    public int Serialize(byte[] bytes, int offset)
    {
        offset = PrimitiveCodec.WriteUInt32(bytes, offset, Address);
        offset = PrimitiveCodec.WriteUInt16(bytes, offset, Port);
        return offset;
    }
    public static NetworkEndpoint FromBytes(byte[] bytes)
    {
        return FromBytesAt(bytes, 0);
    }
    public static NetworkEndpoint FromBytesAt(byte[] bytes, int offset)
    {
        NetworkEndpoint ret = new NetworkEndpoint();
        ret.Deserialize(bytes, offset);
        return ret;
    }
    public int Deserialize(byte[] bytes, int offset)
    {
        offset = PrimitiveCodec.ReadUInt32(bytes, offset, out address);
        offset = PrimitiveCodec.ReadUInt16(bytes, offset, out port);
        return offset;
    }
    public int SerialLength()
    {
        int size = 0;
        // This is 4 for the UInt32 address plus 2 for the UInt16 port. These counts must stay in
        // step with Serialize, or ToBytes allocates the wrong size.
        size += 4;
        size += 2;
        return size;
    }
    public override string ToString()
    {
        string str = "{";
        str += "addr: ";
        str += "0x";
        // Both fields print as fixed-width hex, so Address 1 with Port 80 prints "{addr:
        // 0x00000001, port: 0x0050}\n".
        str += Address.ToString("x8");
        str += ", ";
        str += "port: ";
        str += "0x";
        str += Port.ToString("x4");
        str += "}\n";
        return str;
    }
}
