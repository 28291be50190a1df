/*
 * Serializes two CodecBlock values one after the other through their vector methods, and restores
 * them in the same order. The parameterless constructor creates both blocks so FromBytesAt can
 * fill them in place. The offset returned after the first block is where the second block starts.
 */
using System.Text;

public class PairPayload : ISectionSerializer
{
    private CodecBlock first;
    private CodecBlock second;


    public CodecBlock First { get { return first; } set { first = value; } }
    public CodecBlock Second { get { return second; } set { second = value; } }



    public PairPayload()
    {
        first = new CodecBlock();
        second = new CodecBlock();
    }

    /// <summary>
    /// Both blocks are kept by reference. Neither may be null when the pair is sized, written or
    /// read.
    /// </summary>
    public PairPayload(CodecBlock firstBlock, CodecBlock secondBlock)
    {
        first = firstBlock;
        second = secondBlock;
    }

    public byte[] ToBytes()
    {
        byte[] buffer = new byte[SectionLength()];
        WriteSection(buffer, 0);
        return buffer;
    }

    /// <summary>
    /// First is written before Second, matching ReadSection. The total written equals the sum in
    /// SectionLength.
    /// </summary>
    public int WriteSection(byte[] buf, int pos)
    {
        pos = First.WriteVector(buf, pos);
        pos = Second.WriteVector(buf, pos);

        return pos;
    }

    public static PairPayload FromBytes(byte[] buf)
    {
        return FromBytesAt(buf, 0);
    }

    public static PairPayload FromBytesAt(byte[] buf, int pos)
    {
        PairPayload ret = new PairPayload();
        ret.ReadSection(buf, pos);
        return ret;
    }

    public int ReadSection(byte[] buf, int pos)
    {
        pos = First.ReadVector(buf, pos);
        pos = Second.ReadVector(buf, pos);

        return pos;
    }

    /// <summary>
    /// For example, blocks of 3 and 9 bytes give 12.
    /// </summary>
    public int SectionLength()
    {
        int sum = 0;
        sum += First.VectorLength();
        sum += Second.VectorLength();
        return sum;
    }

    public override string ToString()
    {
        string str = StringLookup.GetString(23614);
        str += StringLookup.GetString(95297);
        str += First.ToString();
        str += StringLookup.GetString(23589);
        str += StringLookup.GetString(95285);
        str += Second.ToString();
        str += StringLookup.GetString(24020);
        return str;
    }
}
