/// <summary>
/// Holds a fixed block of 8096 reserved bytes and moves it to and from a byte buffer through the
/// IValueCodec members Serialize, Deserialize and SerialLength. This is how FirmwareImage can hold
/// it as one kind of signature data. Every method walks exactly 8096 bytes, so the encoded size
/// never depends on the content.
/// </summary>
public class AuthenticodeFirmwareSignature : IValueCodec
{
    public const uint ReservedLength = 8096;
    
    private byte[] reserved;
    
    
    public byte[] Reserved
    {
        get
        {
            return this.reserved;
        }
        set
        {
            this.reserved = value;
        }
    }
    

    public AuthenticodeFirmwareSignature()
    {
        this.reserved = new byte[8096];
    }


    /// <summary>
    /// The given array is kept as is, not copied. Serialize and ToString index entries 0 to 8095,
    /// so it must hold at least 8096 bytes.
    /// </summary>
    public AuthenticodeFirmwareSignature(byte[] reserved)
    {
        this.reserved = reserved;
    }

    
    public byte[] ToBytes()
    {
        byte[] field = new byte[this.SerialLength()];
        this.Serialize(field, 0);
        return field;
    }

    
    public int Serialize(byte[] buffer, int offset)
    {

        for (int i = 0; i < 8096; i++)
        {
            offset = PrimitiveCodec.WriteByte(buffer, offset, this.Reserved[i]);
        }

        return offset;
    }

    
    public static AuthenticodeFirmwareSignature Parse(byte[] data)
    {
        return Parse(data, 0);
    }

    
    public static AuthenticodeFirmwareSignature Parse(byte[] data, int offset)
    {
        AuthenticodeFirmwareSignature instance = new AuthenticodeFirmwareSignature();
        instance.Deserialize(data, offset);
        return instance;
    }

    
    public int Deserialize(byte[] data, int offset)
    {

        for (int i = 0; i < 8096; i++)
        {
            // Bytes are read into the existing array in place, so a Reserved array handed out
            // earlier sees the new values.
            offset = PrimitiveCodec.ReadByte(data, offset, out this.reserved[i]);
        }

        return offset;
    }

    
    public int SerialLength()
    {
        int length = 0;
        length += (8096 * sizeof(byte));

        return length;
    }

    public override string ToString()
    {
        string text = "{";
        text += "reserved: ";
        string separator = "[";
        for (int i = 0; i < 8096; i++)
        {
            text += separator;
            text += "0x" + this.Reserved[i].ToString("x2");
            separator = ", ";
        }
        text += "]";
        text += "}\n";
        return text;
    }
}
