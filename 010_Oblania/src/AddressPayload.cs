/// <summary>
/// Wraps one DeviceAddress as a payload whose wire form is exactly that address's own encoding,
/// with nothing before or after it. Writing runs from ToBytes through Serialize into
/// Address.WriteTo, sized by Address.GetSerializedSize. Reading runs from FromBytes through
/// FromBytesAt and Deserialize into Address.ReadFrom.
/// </summary>
public class AddressPayload : ILabelCodec
{
    private DeviceAddress address;

    public DeviceAddress Address
    {
	get { return address; }
	set	{ this.address = value; }
    }
    public AddressPayload()
    {
	// Deserialize reads into the existing Address rather than creating one, so FromBytesAt depends
	// on this default instance being present.
	this.address = new DeviceAddress();
    }
    public AddressPayload(DeviceAddress X)
    {
        this.address = X;
    }

    public byte[] ToBytes()
    {
        byte[] buf = new byte[SerialLength()];
        Serialize(buf, 0);
        return buf;
    }
    public int Serialize(byte[] bytes, int offset)
    {
        offset = Address.WriteTo(bytes, offset);
        return offset;
    }
    public static AddressPayload FromBytes(byte[] bytes)
    {
        return FromBytesAt(bytes, 0);
    }
    public static AddressPayload FromBytesAt(byte[] bytes, int offset)
    {
        AddressPayload ret = new AddressPayload();
        ret.Deserialize(bytes, offset);
        return ret;
    }
    public int Deserialize(byte[] bytes, int offset)
    {
        offset = Address.ReadFrom(bytes, offset);
        return offset;
    }
    public int SerialLength()
    {
        int size = 0;
        size += Address.GetSerializedSize();
        return size;
    }
    public override string ToString()
    {
        string str = "{";
        str += "addr: ";
        str += Address.ToString();
        str += "}\n";
        return str;
    }
}
