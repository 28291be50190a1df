/*
 * Turns a 32-bit code followed by a nested KeypadCommandEntry into bytes, and reads them back in
 * the same order. ToBytes asks SectionLength for the exact size, allocates that buffer and fills
 * it through WriteSection. FromBytesAt builds a default instance first, so the nested entry
 * already exists when ReadSection fills it in place. Every write and read step returns the offset
 * just past what it handled, and the next step starts there.
 */
using System.Text;

public class CodedDetailMessage : ISectionSerializer
{
    private uint code;
    private KeypadCommandEntry details;


    public uint Code { get { return code; } set { code = value; } }
    public KeypadCommandEntry Details { get { return details; } set { details = value; } }



    public CodedDetailMessage()
    {
        details = new KeypadCommandEntry();
    }

    /// <summary>
    /// The entry is stored as given. It must be non-null before the message is sized, written or
    /// read, because all three call into it.
    /// </summary>
    public CodedDetailMessage(uint codeValue, KeypadCommandEntry entry)
    {
        code = codeValue;
        details = entry;
    }

    public byte[] ToBytes()
    {
        byte[] buffer = new byte[SectionLength()];
        WriteSection(buffer, 0);
        return buffer;
    }

    /// <summary>
    /// Returns pos plus SectionLength(), so a caller can chain another section right after this
    /// one. The buffer needs that many bytes free from pos on.
    /// </summary>
    public int WriteSection(byte[] buf, int pos)
    {
        pos = BigEndianCodec.WriteUInt32(buf, pos, Code);
        pos = Details.SerializeTo(buf, pos);

        return pos;
    }

    public static CodedDetailMessage FromBytes(byte[] buf)
    {
        return FromBytesAt(buf, 0);
    }

    public static CodedDetailMessage FromBytesAt(byte[] buf, int pos)
    {
        CodedDetailMessage ret = new CodedDetailMessage();
        ret.ReadSection(buf, pos);
        return ret;
    }

    /// <summary>
    /// The code is read into the backing field because an out argument cannot name a property. The
    /// entry then parses from the offset the code left behind.
    /// </summary>
    public int ReadSection(byte[] buf, int pos)
    {
        pos = BigEndianCodec.ReadUInt32(buf, pos, out code);
        pos = Details.ReadFrom(buf, pos);

        return pos;
    }

    /// <summary>
    /// The 4 is the code's width. For example, an entry that serializes to 10 bytes gives 14, which
    /// is also the offset WriteSection returns when it starts at 0.
    /// </summary>
    public int SectionLength()
    {
        int sum = 0;
        sum += 4;
        sum += Details.GetSerializedSize();
        return sum;
    }

    public override string ToString()
    {
        string str = StringLookup.GetString(23614);
        str += StringLookup.GetString(95342);
        str += StringLookup.GetString(23326) + Code.ToString(StringLookup.GetString(23549));
        str += StringLookup.GetString(23589);
        str += StringLookup.GetString(22058);
        str += Details.ToString();
        str += StringLookup.GetString(24020);
        return str;
    }
}
