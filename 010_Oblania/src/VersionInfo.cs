/// <summary>
/// Holds a three-part version, Major, Minor and Patch, as unsigned 16-bit numbers and packs them
/// into six bytes in that order. WritePacket and ReadPacket must visit the fields in the same
/// order; swapping one pair would move Minor into Patch on a round trip. ToBytes allocates the six
/// bytes from PacketLength, and FromBytesAt reads them back from any offset into a new record.
/// </summary>
public class VersionInfo : IPacketSerializer
{
    private ushort major;
    private ushort minor;
    private ushort patch;
    public ushort Major
    {
        get{return major;}
        set{major = value;}
    }
    public ushort Minor
    {
        get{return minor;}
        set{minor = value;}
    }
    public ushort Patch
    {
        get{return patch;}
        set{patch = value;}
    }

	public VersionInfo()
	{
	}

	public VersionInfo(ushort major, ushort minor, ushort patch)
	{
	    this.major = major;
	    this.minor = minor;
	    this.patch = patch;
	}


    public byte[] ToBytes()
    {
        byte[] bytes = new byte[PacketLength()];
        WritePacket(bytes, 0);
        return bytes;
    }

    public int WritePacket(byte[] buffer, int offset)
    {
        offset = BigEndianCodec.WriteUInt16(buffer, offset, Major);
        offset = BigEndianCodec.WriteUInt16(buffer, offset, Minor);
        offset = BigEndianCodec.WriteUInt16(buffer, offset, Patch);
        return offset;
    }

    public static VersionInfo FromBytes(byte[] bytes)
    {
        return FromBytesAt(bytes, 0);
    }

    public static VersionInfo FromBytesAt(byte[] bytes, int offset)
    {
        VersionInfo record = new VersionInfo();
        record.ReadPacket(bytes, offset);
        return record;
    }

    public int ReadPacket(byte[] buffer, int offset)
    {
        offset = BigEndianCodec.ReadUInt16(buffer, offset, out major);
        offset = BigEndianCodec.ReadUInt16(buffer, offset, out minor);
        offset = BigEndianCodec.ReadUInt16(buffer, offset, out patch);
        return offset;
    }

    /// <summary>
    /// Major, Minor and Patch take two bytes each: 2 + 2 + 2 = 6, a fixed size whatever the values
    /// are.
    /// </summary>
    public int PacketLength()
    {
        int length = 0;
        length += (2);
        length += (2);
        length += (2);
        return length;
    }

    /// <summary>
    /// Builds the text with Major, Minor and Patch in wire order. Each is formatted with the same
    /// lookup format id, and the fields are separated by the same lookup separator.
    /// </summary>
    public override string ToString()
    {
        string text = StringLookup.GetString(23614);
        text += StringLookup.GetString(23318);
        text += StringLookup.GetString(23326) + Major.ToString(StringLookup.GetString(23325));
        text += StringLookup.GetString(23589);
        text += StringLookup.GetString(23320);
        text += StringLookup.GetString(23326) + Minor.ToString(StringLookup.GetString(23325));
        text += StringLookup.GetString(23589);
        text += StringLookup.GetString(23296);
        text += StringLookup.GetString(23326) + Patch.ToString(StringLookup.GetString(23325));
        text += StringLookup.GetString(24020);
        return text;
    }
}
