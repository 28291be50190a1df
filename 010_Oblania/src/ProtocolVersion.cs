/// <summary>
/// Holds a two-part protocol version and encodes it as exactly two bytes, major then minor. Parse
/// builds a default instance and fills it through Read, which advances the offset by the same two
/// bytes Write produces.
/// </summary>
public class ProtocolVersion
{
    private byte major;
    private byte minor;
    
    
    public byte Major
    {
        get
        {
            return this.major;
        }
        set
        {
            this.major = value;
        }
    }
    
    
    public byte Minor
    {
        get
        {
            return this.minor;
        }
        set
        {
            this.minor = value;
        }
    }
    

    public ProtocolVersion()
    {
    }


    public ProtocolVersion(byte major, byte minor)
    {
        this.major = major;
        this.minor = minor;
    }

    
    public byte[] ToBytes()
    {
        byte[] field = new byte[this.GetSize()];
        this.Write(field, 0);
        return field;
    }

    
    public int Write(byte[] buffer, int offset)
    {

        // Major precedes minor. Read uses the same order, so swapping either side alone would swap
        // the decoded values.
        offset = PrimitiveCodec.WriteByte(buffer, offset, this.Major);
        offset = PrimitiveCodec.WriteByte(buffer, offset, this.Minor);

        return offset;
    }

    
    public static ProtocolVersion Parse(byte[] data)
    {
        return Parse(data, 0);
    }

    
    public static ProtocolVersion Parse(byte[] data, int offset)
    {
        ProtocolVersion instance = new ProtocolVersion();
        instance.Read(data, offset);
        return instance;
    }

    
    public int Read(byte[] data, int offset)
    {

        offset = PrimitiveCodec.ReadByte(data, offset, out this.major);
        offset = PrimitiveCodec.ReadByte(data, offset, out this.minor);

        return offset;
    }

    
    public int GetSize()
    {
        // The size is always 2, since both fields are single bytes with no length prefix.
        int length = 0;
        length += 1; // major
        length += 1; // minor

        return length;
    }

    public override string ToString()
    {
        string text = "{";
        text += "major: ";
        // Each part prints as two hex digits, so version 1.10 shows as major 0x01, minor 0x0a.
        text += "0x" + this.Major.ToString("x2");
        text += ", ";
        text += "minor: ";
        text += "0x" + this.Minor.ToString("x2");
        text += "}\n";
        return text;
    }
}
