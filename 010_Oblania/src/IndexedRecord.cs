/*
 * Serializes a TaggedBoundsRecord followed by a 16-bit index. This puts the nested record first
 * and the number last, the reverse of the sibling message types. WriteSection and ReadSection
 * delegate to the record's own section methods and then handle the index at the offset the record
 * returns. FromBytesAt creates a default record so ReadSection has an object to fill.
 */
using System;
using System.Text;

public class IndexedRecord : ISectionSerializer
{
    private TaggedBoundsRecord item;
    private ushort index;


    public TaggedBoundsRecord Item { get { return item; } set { item = value; } }
    public ushort Index { get { return index; } set { index = value; } }



    public IndexedRecord()
    {
        item = new TaggedBoundsRecord();
    }

    /// <summary>
    /// Keeps the given record by reference. It must be non-null, because every serialization method
    /// calls into it.
    /// </summary>
    public IndexedRecord(TaggedBoundsRecord record, ushort recordIndex)
    {
        item = record;
        index = recordIndex;
    }

    public byte[] ToBytes()
    {
        byte[] buffer = new byte[SectionLength()];
        WriteSection(buffer, 0);
        return buffer;
    }

    /// <summary>
    /// The index's offset depends on the record's length. A record of 12 bytes puts the index at
    /// bytes 12 and 13 of the section.
    /// </summary>
    public int WriteSection(byte[] buf, int pos)
    {
        pos = Item.WriteSection(buf, pos);
        pos = BigEndianCodec.WriteUInt16(buf, pos, Index);

        return pos;
    }

    public static IndexedRecord FromBytes(byte[] buf)
    {
        return FromBytesAt(buf, 0);
    }

    public static IndexedRecord FromBytesAt(byte[] buf, int pos)
    {
        IndexedRecord ret = new IndexedRecord();
        ret.ReadSection(buf, pos);
        return ret;
    }

    /// <summary>
    /// The record must be read first, because only its returned offset tells where the index
    /// begins.
    /// </summary>
    public int ReadSection(byte[] buf, int pos)
    {
        pos = Item.ReadSection(buf, pos);
        pos = BigEndianCodec.ReadUInt16(buf, pos, out index);

        return pos;
    }

    /// <summary>
    /// The 2 is the index's width.
    /// </summary>
    public int SectionLength()
    {
        int sum = 0;
        sum += Item.SectionLength();
        sum += 2;
        return sum;
    }

    public override string ToString()
    {
        string str = StringLookup.GetString(23614);
        str += StringLookup.GetString(95471);
        str += Item.ToString();
        str += StringLookup.GetString(23589);
        str += StringLookup.GetString(20210);
        // The index uses a different format string from the one the 32-bit fields in the sibling
        // types use.
        str += StringLookup.GetString(23326) + Index.ToString(StringLookup.GetString(23325));
        str += StringLookup.GetString(24020);
        return str;
    }
}
