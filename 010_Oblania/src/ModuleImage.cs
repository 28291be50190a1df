/*
 * Holds a module image record of four numeric fields, followed by a count and that many fixed-slot
 * entries, and converts it to and from bytes. The fixed prefix is 15 bytes. EntryCount then
 * decides how many UShortPair3 entries are written, read, counted and printed, with every loop
 * capped at 10. ModOpResponse uses this type as the result of a commit operation.
 */
using System;
using System.Text;

public class ModuleImage
{
    /// <summary>
    /// Sets the entries array length. The loops below cap at the literal 10 instead of this
    /// constant, so changing one means changing the other.
    /// </summary>
    public const    UInt32              MaxEntries =  10;

    private	UInt16				id;
    private	UInt32				offset;
    private	UInt32				length;
    private	UInt32				checksum;
    private	byte				entryCount;
    /// <summary>
    /// The array length does not track EntryCount. Only the first min(EntryCount, 10) slots take
    /// part in serialization.
    /// </summary>
    private	UShortPair3[]			entries = new UShortPair3[MaxEntries];

    public UInt16 Id
    {
        get { return id; }
        set { id = value; }
    }

    public UInt32 Offset
    {
        get { return offset; }
        set { offset = value; }
    }

    public UInt32 Length
    {
        get { return length; }
        set { length = value; }
    }

    public UInt32 Checksum
    {
        get { return checksum; }
        set { checksum = value; }
    }

    public byte EntryCount
    {
        get { return entryCount; }
        set { entryCount = value; }
    }

    public UShortPair3[] Entries
    {
        get { return entries; }
        set { entries = value; }
    }

    /// <summary>
    /// Fills every slot with an empty entry, so ReadFrom can decode straight into existing objects.
    /// </summary>
    public	ModuleImage()
    {
        for (int i = 0; i < Entries.Length; i++)
            Entries[i] = new UShortPair3();
    }
    /// <summary>
    /// The chained this() first fills the default array, but this.entries is then replaced by the
    /// array passed in. That array must hold at least min(entryCount, 10) non-null elements,
    /// because every loop indexes it that far.
    /// </summary>
    public	ModuleImage(
        UInt16 id,
        UInt32 offset,
        UInt32 length,
        UInt32 checksum,
        byte entryCount,
        UShortPair3[] entries) : this()

    {
        this.id = id;
        this.offset = offset;
        this.length = length;
        this.checksum = checksum;
        this.entryCount = entryCount;
        this.entries = entries;
    }

    // serializing functions
    public byte[] ToBytes()
    {
        byte[] buffer = new byte[GetSize()];
        WriteTo(buffer, 0);
        return buffer;
    }

    /// <summary>
    /// The parameter is called position because offset names a field of this class.
    /// </summary>
    public int WriteTo(byte[] buffer, int position)
    {
        position = BigEndianCodec.WriteUInt16LE(buffer, position, this.Id);
        position = BigEndianCodec.WriteUInt32(buffer, position, this.Offset);
        position = BigEndianCodec.WriteUInt32(buffer, position, this.Length);
        position = BigEndianCodec.WriteUInt32(buffer, position, this.Checksum);
        position = BigEndianCodec.WriteByte(buffer, position, this.EntryCount);
        // Example: EntryCount 3 writes entries 0 to 2. EntryCount 12 writes only ten entries, yet
        // the count byte still says 12.
        for (Int32 i = 0; (i < (this.EntryCount)) && (i < 10); i++)
            position = this.Entries[i].WriteTo(buffer, position);
        return position;
    }

    // deserializing functions
    public static ModuleImage Parse(byte[] data)
    {
        return Parse(data, 0);
    }

    public static ModuleImage Parse(byte[] data, int position)
    {
        ModuleImage instance = new ModuleImage();
        instance.ReadFrom(data, position);
        return instance;
    }
    public int ReadFrom(byte[] data, int position)
    {
        position = BigEndianCodec.ReadUInt16LE(data, position, out this.id);
        position = BigEndianCodec.ReadUInt32(data, position, out this.offset);
        position = BigEndianCodec.ReadUInt32(data, position, out this.length);
        position = BigEndianCodec.ReadUInt32(data, position, out this.checksum);
        position = BigEndianCodec.ReadByteLE(data, position, out this.entryCount);
        // The count just read bounds the loop, and each entry is decoded in place into its
        // preallocated slot.
        for (Int32 i = 0; (i < (this.EntryCount)) && (i < 10); i++)
            position = this.Entries[i].ReadFrom(data, position);
        return position;
    }

    // size function
    public Int32 GetSize()
    {
        // The prefix totals 2 + 4 + 4 + 4 + 1 = 15 bytes, and each entry counted by the loop adds
        // its own GetSize.
        Int32 size = 0;
        size += 2;
        size += 4;
        size += 4;
        size += 4;
        size += 1;
        for (Int32 i = 0; (i < (this.EntryCount)) && (i < 10); i++)
            size += Entries[i].GetSize();

        return size;
    }

    public override string ToString()
    {
        String s = "";
        s += StringLookup.GetString(23614);

        s += StringLookup.GetString(73560);
        s += StringLookup.GetString(23326) + this.Id.ToString(StringLookup.GetString(23325));
        s += StringLookup.GetString(23589);

        s += StringLookup.GetString(73025);
        s += StringLookup.GetString(23326) + this.Offset.ToString(StringLookup.GetString(23549));
        s += StringLookup.GetString(23589);

        s += StringLookup.GetString(73698);
        s += StringLookup.GetString(23326) + this.Length.ToString(StringLookup.GetString(23549));
        s += StringLookup.GetString(23589);

        s += StringLookup.GetString(73662);
        s += StringLookup.GetString(23326) + this.Checksum.ToString(StringLookup.GetString(23549));
        s += StringLookup.GetString(23589);

        s += StringLookup.GetString(73687);
        s += StringLookup.GetString(23326) + this.EntryCount.ToString(StringLookup.GetString(23495));
        s += StringLookup.GetString(23589);

        s += StringLookup.GetString(73640);
        // The first entry is preceded by one lookup string, and every later entry by the field
        // separator. The list is then closed by another lookup string.
        String separator = StringLookup.GetString(23497);
        for (int i = 0; i < this.EntryCount && i < 10; i++)
        {
            s += separator;
            s += this.Entries[i].ToString();
            separator = StringLookup.GetString(23589);
        }
        s += StringLookup.GetString(23479);

        s += StringLookup.GetString(24020);
        return s;

    }

}
