/// <summary>
/// Wraps one SecurityKey and hands all encoding, decoding, sizing and printing to it, so its wire
/// form is exactly the key's.
/// </summary>
public class MtpPageCommand : IGroupCodec
{
    private SecurityKey _mtp_page;

    public SecurityKey Page
    {
        get
        {
            return _mtp_page;
        }
        set
        {
            _mtp_page = value;
        }
    }

    public MtpPageCommand()
    {
        // The key is created here because FromBytesAt deserializes into Page in place instead of
        // replacing it.
        _mtp_page = new SecurityKey();
    }

    public MtpPageCommand(SecurityKey mtp_page)
    {
        this._mtp_page = mtp_page;
    }

    public byte[] ToBytes()
    {
        byte[] buf = new byte[SerialLength()];
        Serialize(buf, 0);
        return buf;
    }

    public int Serialize(byte[] buf, int offset)
    {
        offset = Page.SerializeTo(buf,offset);
        return offset;
    }

    public static MtpPageCommand FromBytes(byte[] buf)
    {
        return FromBytesAt(buf, 0);
    }

    public static MtpPageCommand FromBytesAt(byte[] buf, int offset)
    {
        MtpPageCommand result = new MtpPageCommand();
        result.Deserialize(buf, offset);
        return result;
    }

    public int Deserialize(byte[] buf, int offset)
    {
        // Fills the existing Page object from buf, so Page must be set before this is called.
        offset = Page.DeserializeFrom(buf,offset);
        return offset;
    }

    public int SerialLength()
    {
        int length = 0;
        // The length comes entirely from the key.
        length += Page.GetSerializedLength();
        return length;
    }


    public override string ToString()
    {
        string str = "{";
        str += "mtp_page: ";
        str += Page.ToString();
        str += "}\n";
        return str;
    }
}
