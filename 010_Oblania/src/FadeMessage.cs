/*
 * Encodes a CctLampState vector, a start time, a duration and a fade type in that order, and
 * decodes them in the same order. ToBytes sizes its buffer from SectionLength and hands it to
 * WriteSection. FromBytesAt creates a default message, so the lamp state object exists, and
 * ReadSection overwrites it and the three scalar fields. The offset each step returns becomes the
 * start of the next step, so the fields sit back to back with no gaps.
 */
using System.Text;

public class FadeMessage : ISectionSerializer
{
    private CctLampState zone;
    private uint startTime;
    private uint duration;
    private EnumCodec.FadeType fadeType;


    public CctLampState Zone { get { return zone; } set { zone = value; } }
    public uint StartTime { get { return startTime; } set { startTime = value; } }
    public uint Duration { get { return duration; } set { duration = value; } }
    public EnumCodec.FadeType FadeType { get { return fadeType; } set { fadeType = value; } }



    /// <summary>
    /// Only the lamp state is allocated here. The two times start at zero, and the fade type starts
    /// at its enum's default value.
    /// </summary>
    public FadeMessage()
    {
        zone = new CctLampState();
    }

    public FadeMessage(CctLampState lampState, uint start, uint length, EnumCodec.FadeType type)
    {
        zone = lampState;
        startTime = start;
        duration = length;
        fadeType = type;
    }

    public byte[] ToBytes()
    {
        byte[] buffer = new byte[SectionLength()];
        WriteSection(buffer, 0);
        return buffer;
    }

    /// <summary>
    /// The lamp state vector leads, followed by the two 4-byte times and then the fade type. Adding
    /// or reordering a field means changing ReadSection and SectionLength in step with this method.
    /// </summary>
    public int WriteSection(byte[] buf, int pos)
    {
        pos = Zone.WriteVector(buf, pos);
        pos = BigEndianCodec.WriteUInt32(buf, pos, StartTime);
        pos = BigEndianCodec.WriteUInt32(buf, pos, Duration);
        pos = EnumCodec.WriteFadeType(buf, pos, FadeType);

        return pos;
    }

    public static FadeMessage FromBytes(byte[] buf)
    {
        return FromBytesAt(buf, 0);
    }

    public static FadeMessage FromBytesAt(byte[] buf, int pos)
    {
        FadeMessage ret = new FadeMessage();
        ret.ReadSection(buf, pos);
        return ret;
    }

    /// <summary>
    /// The lamp state is filled in place. The scalars go into backing fields because out arguments
    /// cannot target properties.
    /// </summary>
    public int ReadSection(byte[] buf, int pos)
    {
        pos = Zone.ReadVector(buf, pos);
        pos = BigEndianCodec.ReadUInt32(buf, pos, out startTime);
        pos = BigEndianCodec.ReadUInt32(buf, pos, out duration);
        pos = EnumCodec.ReadFadeType(buf, pos, out fadeType);

        return pos;
    }

    /// <summary>
    /// The fade type's size is looked up from its current value, so set FadeType before sizing. For
    /// example, a 6-byte vector plus 8 bytes of times plus the fade type's size gives the total.
    /// </summary>
    public int SectionLength()
    {
        int sum = 0;
        sum += Zone.VectorLength();
        sum += 4;
        sum += 4;
        sum += EnumCodec.SizeOfFadeType(FadeType);
        return sum;
    }

    /// <summary>
    /// Both times use the same format string from the lookup. The fade type is appended through its
    /// default string conversion.
    /// </summary>
    public override string ToString()
    {
        string str = StringLookup.GetString(23614);
        str += StringLookup.GetString(95259);
        str += Zone.ToString();
        str += StringLookup.GetString(23589);
        str += StringLookup.GetString(95342);
        str += StringLookup.GetString(23326) + StartTime.ToString(StringLookup.GetString(23549));
        str += StringLookup.GetString(23589);
        str += StringLookup.GetString(95315);
        str += StringLookup.GetString(23326) + Duration.ToString(StringLookup.GetString(23549));
        str += StringLookup.GetString(23589);
        str += StringLookup.GetString(95447);
        str += FadeType;
        str += StringLookup.GetString(24020);
        return str;
    }
}
