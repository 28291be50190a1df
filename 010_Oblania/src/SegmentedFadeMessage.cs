/*
 * Packs six CodecBlock segments, a start time, a duration and a fade type into bytes in that
 * order, and reads them back the same way. Every loop runs over a literal 6 rather than the
 * array's length, so the segment array must hold at least six blocks and any beyond the sixth are
 * ignored. FromBytesAt relies on the parameterless constructor having filled all six slots,
 * because ReadSection reads into existing blocks rather than creating them. ToBytes allocates the
 * SectionLength total and WriteSection fills it.
 */
using System.Text;

public class SegmentedFadeMessage : ISectionSerializer
{
    ///<summary>6</summary>
    public const uint SegmentCount = 6;
    private CodecBlock[] segments;
    private uint startTime;
    private uint duration;
    private EnumCodec.FadeType fadeType;


    public CodecBlock[] Segments { get { return segments; } set { segments = value; } }
    public uint StartTime { get { return startTime; } set { startTime = value; } }
    public uint Duration { get { return duration; } set { duration = value; } }
    public EnumCodec.FadeType FadeType { get { return fadeType; } set { fadeType = value; } }



    /// <summary>
    /// Allocates six empty blocks, which is the number every loop below expects.
    /// </summary>
    public SegmentedFadeMessage()
    {
        segments = new CodecBlock[6];
        for (int a = 0; a < Segments.Length; a++)
        { Segments[a] = new CodecBlock(); }
    }

    /// <summary>
    /// The array is stored as given, with no length check. Fewer than six elements makes sizing,
    /// writing and reading fail once an index goes past the end.
    /// </summary>
    public SegmentedFadeMessage(CodecBlock[] blocks, uint start, uint length, EnumCodec.FadeType type)
    {
        segments = blocks;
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
    /// The segments come first, each starting where the previous one ended, then the two 4-byte
    /// times, then the fade type.
    /// </summary>
    public int WriteSection(byte[] buf, int pos)
    {
        for (int a = 0; a < 6; a++)
        { pos = Segments[a].WriteVector(buf, pos); }
        pos = BigEndianCodec.WriteUInt32(buf, pos, StartTime);
        pos = BigEndianCodec.WriteUInt32(buf, pos, Duration);
        pos = EnumCodec.WriteFadeType(buf, pos, FadeType);

        return pos;
    }

    public static SegmentedFadeMessage FromBytes(byte[] buf)
    {
        return FromBytesAt(buf, 0);
    }

    public static SegmentedFadeMessage FromBytesAt(byte[] buf, int pos)
    {
        SegmentedFadeMessage ret = new SegmentedFadeMessage();
        ret.ReadSection(buf, pos);
        return ret;
    }

    /// <summary>
    /// Each segment is filled in place, so a null slot would stop the read.
    /// </summary>
    public int ReadSection(byte[] buf, int pos)
    {
        for (int a = 0; a < 6; a++)
        { pos = Segments[a].ReadVector(buf, pos); }
        pos = BigEndianCodec.ReadUInt32(buf, pos, out startTime);
        pos = BigEndianCodec.ReadUInt32(buf, pos, out duration);
        pos = EnumCodec.ReadFadeType(buf, pos, out fadeType);

        return pos;
    }

    /// <summary>
    /// Six variable segment lengths plus 8 bytes of times plus the fade type's size, which depends
    /// on its current value. For example, six 4-byte segments and the 8 bytes of times give 32
    /// before the fade type is added.
    /// </summary>
    public int SectionLength()
    {
        int sum = 0;
        for (int a = 0; a < 6; a++)
        { sum += Segments[a].VectorLength(); }
        sum += 4;
        sum += 4;
        sum += EnumCodec.SizeOfFadeType(FadeType);
        return sum;
    }

    public override string ToString()
    {
        string str = StringLookup.GetString(23614);
        str += StringLookup.GetString(95450);
        // The first segment is preceded by this opening string. After each segment, com switches
        // to the separator used between later fields, so segments 1 to 5 are each preceded by the
        // separator.
        string com = StringLookup.GetString(23497);
        for (int a = 0; a < 6; a++)
        {
            str += com;
            str += Segments[a].ToString();
            com = StringLookup.GetString(23589);
        }
        str += StringLookup.GetString(23479);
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
