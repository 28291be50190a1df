/*
 * Carries a 32-bit count ahead of a SessionKeys block and moves both to and from a byte array in
 * one fixed order. SectionLength sets the buffer size for ToBytes, and WriteSection then fills
 * that buffer front to back. On reading, FromBytesAt relies on the parameterless constructor
 * having created the block, which ReadSection then fills in place.
 */
using System.Text;

public class CountedValueMessage : ISectionSerializer
{
    private uint count;
    private SessionKeys block;


    public uint Count { get { return count; } set { count = value; } }
    public SessionKeys Block { get { return block; } set { block = value; } }



    public CountedValueMessage()
    {
        block = new SessionKeys();
    }

    /// <summary>
    /// The block is kept by reference, not copied. Changes made to it later show up in the bytes
    /// this message writes.
    /// </summary>
    public CountedValueMessage(uint countValue, SessionKeys keys)
    {
        count = countValue;
        block = keys;
    }

    public byte[] ToBytes()
    {
        byte[] buffer = new byte[SectionLength()];
        WriteSection(buffer, 0);
        return buffer;
    }

    /// <summary>
    /// The count comes first and the block follows. ReadSection must keep exactly this order, or
    /// each field would be read from the other's bytes.
    /// </summary>
    public int WriteSection(byte[] buf, int pos)
    {
        pos = BigEndianCodec.WriteUInt32(buf, pos, Count);
        pos = Block.SerializeTo(buf, pos);

        return pos;
    }

    public static CountedValueMessage FromBytes(byte[] buf)
    {
        return FromBytesAt(buf, 0);
    }

    public static CountedValueMessage FromBytesAt(byte[] buf, int pos)
    {
        CountedValueMessage ret = new CountedValueMessage();
        ret.ReadSection(buf, pos);
        return ret;
    }

    public int ReadSection(byte[] buf, int pos)
    {
        // Count goes through its backing field because out cannot target a property. The block
        // continues from the offset the count returned.
        pos = BigEndianCodec.ReadUInt32(buf, pos, out count);
        pos = Block.ReadFrom(buf, pos);

        return pos;
    }

    /// <summary>
    /// Example: a block of 32 serialized bytes makes the section 36 long.
    /// </summary>
    public int SectionLength()
    {
        int sum = 0;
        sum += 4;
        sum += Block.GetSerializedSize();
        return sum;
    }

    public override string ToString()
    {
        string str = StringLookup.GetString(23614);
        str += StringLookup.GetString(95342);
        str += StringLookup.GetString(23326) + Count.ToString(StringLookup.GetString(23549));
        str += StringLookup.GetString(23589);
        str += StringLookup.GetString(22058);
        str += Block.ToString();
        str += StringLookup.GetString(24020);
        return str;
    }
}
