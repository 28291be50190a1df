/// <summary>
/// Holds a major byte and a minor byte and converts them to and from a two-byte array, major first.
/// ToBytes gets the array size from MatrixLength and fills it with WriteMatrix. FromBytesAt creates
/// an empty instance and fills it with ReadMatrix at the given offset. Both directions use the same
/// order and return the index just past the two bytes.
/// </summary>
public class VersionPacket: IMatrixSerializer
{
    private byte m_major;
    private byte m_minor;

    public byte Major
    {
        get
        {
            return m_major;
        }
        set
        {
            m_major = value;
        }
    }

    public byte Minor
    {
        get
        {
            return m_minor;
        }
        set
        {
            m_minor = value;
        }
    }

    /// <summary>
    /// Both parts start at zero until set or read.
    /// </summary>
    public VersionPacket()
    {
    }

    public VersionPacket(byte major, byte minor)
    {
        m_major = major;
        m_minor = minor;
    }

    public byte[] ToBytes()
    {
        byte[] bytes = new byte[MatrixLength()];
        WriteMatrix(bytes, 0);
        return bytes;
    }

    public int WriteMatrix(byte[] bytes, int index)
    {
        index = BigEndianCodec.WriteByte(bytes, index, Major);
        // Minor follows Major immediately, so the returned index is the start plus 2.
        index = BigEndianCodec.WriteByte(bytes, index, Minor);
        return index;
    }

    public static VersionPacket FromBytes(byte[] bytes)
    {
        return FromBytesAt(bytes, 0);
    }

    public static VersionPacket FromBytesAt(byte[] bytes, int index)
    {
        VersionPacket message = new VersionPacket();
        message.ReadMatrix(bytes, index);
        return message;
    }

    public int ReadMatrix(byte[] bytes, int index)
    {
        index = BigEndianCodec.ReadByte(bytes, index, out m_major);
        // Example: reading at index 0 takes Major from offset 0 and Minor from offset 1, then
        // returns 2.
        index = BigEndianCodec.ReadByte(bytes, index, out m_minor);
        return index;
    }

    public int MatrixLength()
    {
        // Fixed size: 1 + 1 = 2 bytes, which ToBytes uses to allocate exactly enough space.
        int size = 0;
        size += 1;
        // m_major
        size += 1;
        // m_minor
        return size;
    }

    public override string ToString()
    {
        // Joins looked-up strings with both parts, each formatted by the same looked-up format
        // string.
        string result = StringLookup.GetString(23614);
        result += StringLookup.GetString(31161);
        result += StringLookup.GetString(23326) + Major.ToString(StringLookup.GetString(23495));
        result += StringLookup.GetString(23589);
        result += StringLookup.GetString(91249);
        result += StringLookup.GetString(23326) + Minor.ToString(StringLookup.GetString(23495));
        result += StringLookup.GetString(24020);
        return result;
    }
}
