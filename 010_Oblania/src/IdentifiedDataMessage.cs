/*
 * Writes a 32-bit identifier followed by a nested FadeCommand into a byte array and parses that
 * layout back. The parameterless constructor allocates the command, which lets FromBytesAt call
 * ReadSection directly on a fresh instance. SectionLength, WriteSection and ReadSection all walk
 * the same two fields in the same order, so the size they compute matches the bytes actually
 * written.
 */
using System.Text;

public class IdentifiedDataMessage : ISectionSerializer
{
    private uint identifier;
    private FadeCommand data;


    public uint Identifier { get { return identifier; } set { identifier = value; } }
    public FadeCommand Data { get { return data; } set { data = value; } }



    public IdentifiedDataMessage()
    {
        data = new FadeCommand();
    }

    /// <summary>
    /// The command is used by reference. A null command leaves the message unable to size, write or
    /// read itself.
    /// </summary>
    public IdentifiedDataMessage(uint id, FadeCommand command)
    {
        identifier = id;
        data = command;
    }

    public byte[] ToBytes()
    {
        byte[] buffer = new byte[SectionLength()];
        WriteSection(buffer, 0);
        return buffer;
    }

    /// <summary>
    /// The return value is pos plus SectionLength(). For example, starting at 8 with a 20-byte
    /// command returns 32.
    /// </summary>
    public int WriteSection(byte[] buf, int pos)
    {
        pos = BigEndianCodec.WriteUInt32(buf, pos, Identifier);
        pos = Data.SerializeTo(buf, pos);

        return pos;
    }

    public static IdentifiedDataMessage FromBytes(byte[] buf)
    {
        return FromBytesAt(buf, 0);
    }

    public static IdentifiedDataMessage FromBytesAt(byte[] buf, int pos)
    {
        IdentifiedDataMessage ret = new IdentifiedDataMessage();
        ret.ReadSection(buf, pos);
        return ret;
    }

    /// <summary>
    /// The identifier goes through its backing field, and the command then parses in place from the
    /// next offset.
    /// </summary>
    public int ReadSection(byte[] buf, int pos)
    {
        pos = BigEndianCodec.ReadUInt32(buf, pos, out identifier);
        pos = Data.ReadFrom(buf, pos);

        return pos;
    }

    /// <summary>
    /// 4 bytes for the identifier plus whatever the command reports as its own size.
    /// </summary>
    public int SectionLength()
    {
        int sum = 0;
        sum += 4;
        sum += Data.GetSerializedSize();
        return sum;
    }

    public override string ToString()
    {
        string str = StringLookup.GetString(23614);
        str += StringLookup.GetString(95342);
        str += StringLookup.GetString(23326) + Identifier.ToString(StringLookup.GetString(23549));
        str += StringLookup.GetString(23589);
        str += StringLookup.GetString(22058);
        str += Data.ToString();
        str += StringLookup.GetString(24020);
        return str;
    }
}
