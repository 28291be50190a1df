/// <summary>
/// Represents the signature data for an unsigned image as a single reserved byte. FirmwareImage
/// creates it for the unsigned signature type and uses it through IValueCodec like the other
/// signature codecs.
/// </summary>
public class UnsignedFirmwareSignature : IValueCodec
{
    private byte reserved;
    
    
    public byte Reserved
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
    

    public UnsignedFirmwareSignature()
    {
    }


    public UnsignedFirmwareSignature(byte reserved)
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

        // Exactly one byte is written, so an unsigned image's header ends one byte after the
        // signature type.
        offset = PrimitiveCodec.WriteByte(buffer, offset, this.Reserved);

        return offset;
    }

    
    public static UnsignedFirmwareSignature Parse(byte[] data)
    {
        return Parse(data, 0);
    }

    
    public static UnsignedFirmwareSignature Parse(byte[] data, int offset)
    {
        UnsignedFirmwareSignature instance = new UnsignedFirmwareSignature();
        instance.Deserialize(data, offset);
        return instance;
    }

    
    public int Deserialize(byte[] data, int offset)
    {

        // Returns the offset past the single byte, which FirmwareImage takes as the end of the
        // header.
        offset = PrimitiveCodec.ReadByte(data, offset, out this.reserved);

        return offset;
    }

    
    public int SerialLength()
    {
        int length = 0;
        // Fixed at 1, matching the single byte that Serialize and Deserialize move.
        length += 1; // reserved

        return length;
    }

    public override string ToString()
    {
        string text = "{";
        text += "reserved: ";
        text += "0x" + this.Reserved.ToString("x2");
        text += "}\n";
        return text;
    }
}
