/// <summary>
/// Holds one 32-bit cookie and converts it to and from a 4-byte little-endian field through
/// PrimitiveCodec. Parse builds an empty message and fills it through Deserialize. The no-argument
/// Serialize sizes a fresh array with GetSerializedLength, then writes the cookie at offset 0.
/// </summary>
public class CookieMessage
{
    private uint cookie;
    public uint Cookie
    {
        get
        {
            return cookie;
        }

        set
        {
            cookie = value;
        }
    }

    public CookieMessage()
    {
    }

    public CookieMessage(uint cookie)
        : this()
    {
        this.cookie = cookie;
    }

    public byte[] Serialize()
    {
        // The array size comes from GetSerializedLength, so that count must stay equal to what the
        // offset-taking Serialize writes.
        byte[] buffer = new byte[GetSerializedLength()];
        Serialize(buffer, 0);
        return buffer;
    }

    public int Serialize(byte[] buffer, int offset)
    {
        offset = PrimitiveCodec.WriteUInt32LittleEndian(buffer, offset, this.Cookie);
        return offset;
    }

    public static CookieMessage Parse(byte[] buffer)
    {
        return Parse(buffer, 0);
    }

    public static CookieMessage Parse(byte[] buffer, int offset)
    {
        CookieMessage message = new CookieMessage();
        message.Deserialize(buffer, offset);
        return message;
    }

    public int Deserialize(byte[] buffer, int offset)
    {
        // Writes straight into the backing field through the out argument.
        offset = PrimitiveCodec.ReadUInt32LittleEndian(buffer, offset, out this.cookie);
        return offset;
    }

    public int GetSerializedLength()
    {
        int length = 0;
        length += 4;
        return length;
    }

    public override string ToString()
    {
        string text = "{";
        text += "cookie: ";
        // The x8 format pads to eight lowercase hex digits, so a cookie of 255 prints as
        // 0x000000ff.
        text += "0x" + this.Cookie.ToString("x8");
        text += "}\n";
        return text;
    }
}
