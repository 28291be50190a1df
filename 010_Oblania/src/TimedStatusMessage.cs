/*
 * Writes a 32-bit timestamp followed by a nested LampStateMessage and reads the same layout back.
 * SectionLength gives ToBytes the exact buffer size, and WriteSection walks the two fields in
 * order. On reading, FromBytesAt starts from a default instance whose status object ReadSection
 * fills in place after it has read the timestamp.
 */
using System.Text;

public class TimedStatusMessage : ISectionSerializer
{
    private uint timestamp;
    private LampStateMessage status;


    public uint Timestamp { get { return timestamp; } set { timestamp = value; } }
    public LampStateMessage Status { get { return status; } set { status = value; } }



    public TimedStatusMessage()
    {
        status = new LampStateMessage();
    }

    /// <summary>
    /// The status is kept by reference. It must be non-null for any of the serialization methods to
    /// work.
    /// </summary>
    public TimedStatusMessage(uint time, LampStateMessage state)
    {
        timestamp = time;
        status = state;
    }

    public byte[] ToBytes()
    {
        byte[] buffer = new byte[SectionLength()];
        WriteSection(buffer, 0);
        return buffer;
    }

    /// <summary>
    /// The timestamp occupies the first 4 bytes, and the status begins at pos + 4.
    /// </summary>
    public int WriteSection(byte[] buf, int pos)
    {
        pos = BigEndianCodec.WriteUInt32(buf, pos, Timestamp);
        pos = Status.SerializeTo(buf, pos);

        return pos;
    }

    public static TimedStatusMessage FromBytes(byte[] buf)
    {
        return FromBytesAt(buf, 0);
    }

    public static TimedStatusMessage FromBytesAt(byte[] buf, int pos)
    {
        TimedStatusMessage ret = new TimedStatusMessage();
        ret.ReadSection(buf, pos);
        return ret;
    }

    /// <summary>
    /// The timestamp is read into the backing field, and the status then parses from the offset
    /// after it.
    /// </summary>
    public int ReadSection(byte[] buf, int pos)
    {
        pos = BigEndianCodec.ReadUInt32(buf, pos, out timestamp);
        pos = Status.ReadFrom(buf, pos);

        return pos;
    }

    /// <summary>
    /// Example: a status that serializes to 16 bytes makes the section 20 long.
    /// </summary>
    public int SectionLength()
    {
        int sum = 0;
        sum += 4;
        sum += Status.GetSerializedSize();
        return sum;
    }

    /// <summary>
    /// The timestamp is formatted with the same lookup format string the other 32-bit fields use.
    /// </summary>
    public override string ToString()
    {
        string str = StringLookup.GetString(23614);
        str += StringLookup.GetString(95342);
        str += StringLookup.GetString(23326) + Timestamp.ToString(StringLookup.GetString(23549));
        str += StringLookup.GetString(23589);
        str += StringLookup.GetString(22058);
        str += Status.ToString();
        str += StringLookup.GetString(24020);
        return str;
    }
}
