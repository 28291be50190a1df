/// <summary>
/// Holds a 16-bit group id whose wire form is a single UInt16, written and read through
/// PrimitiveCodec, for a fixed size of 2 bytes. It follows the same ToBytes and FromBytes pattern
/// as the other payloads, but it names its methods WriteTo, ReadFrom and GetSize and implements no
/// interface.
/// </summary>
public class GroupIdPayload
{
    private ushort groupId;

    public ushort GroupId
    {
	get { return groupId; }
	set	{ this.groupId = value; }
    }
    
    public GroupIdPayload(){}
    public GroupIdPayload(ushort X)
    {
        this.groupId = X;
    }

    public byte[] ToBytes()
    {
        byte[] buf = new byte[GetSize()];
        WriteTo(buf, 0);
        return buf;
    }
    public int WriteTo(byte[] bytes, int offset)
    {
        offset = PrimitiveCodec.WriteUInt16(bytes, offset, GroupId);
        return offset;
    }
    public static GroupIdPayload FromBytes(byte[] bytes)
    {
        return FromBytesAt(bytes, 0);
    }
    public static GroupIdPayload FromBytesAt(byte[] bytes, int offset)
    {
        GroupIdPayload ret = new GroupIdPayload();
        ret.ReadFrom(bytes, offset);
        return ret;
    }
    public int ReadFrom(byte[] bytes, int offset)
    {
        offset = PrimitiveCodec.ReadUInt16(bytes, offset, out groupId);
        return offset;
    }
    public int GetSize()
    {
        int size = 0;
        size += 2;
        return size;
    }
    public override string ToString()
    {
        string str = "{";
        str += "group_id: ";
        str += "0x";
        // Pads to four hex digits, so group id 42 prints as "{group_id: 0x002a}\n".
        str += GroupId.ToString("x4");
        str += "}\n";
        return str;
    }
}
