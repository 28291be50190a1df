/*
 * Holds a fixed-length 21-byte module header of eight numeric fields and converts it to and from
 * bytes, with no variable-length parts. WriteTo and ReadFrom walk the fields in one fixed order,
 * and GetSize is the constant sum of their widths. The 16-bit fields go through the LE-named codec
 * helpers, while the 32-bit fields and the single byte use the plain helpers. ModOpResponse uses
 * this type as the result of a write-to-memory operation.
 */
using System;
using System.Text;

public class ModuleHeader
{
    private	UInt16				formatVersion;
    private	UInt32				bodySize;
    private	UInt32				checksum;
    private	byte				kind;
    private	UInt16				sectionCount;
    private	UInt16				entryOffset;
    private	UInt16				flags;
    private	UInt32				timestamp;

    public UInt16 FormatVersion
    {
        get { return formatVersion; }
        set { formatVersion = value; }
    }

    public UInt32 BodySize
    {
        get { return bodySize; }
        set { bodySize = value; }
    }

    public UInt32 Checksum
    {
        get { return checksum; }
        set { checksum = value; }
    }

    public byte Kind
    {
        get { return kind; }
        set { kind = value; }
    }

    public UInt16 SectionCount
    {
        get { return sectionCount; }
        set { sectionCount = value; }
    }

    public UInt16 EntryOffset
    {
        get { return entryOffset; }
        set { entryOffset = value; }
    }

    public UInt16 Flags
    {
        get { return flags; }
        set { flags = value; }
    }

    public UInt32 Timestamp
    {
        get { return timestamp; }
        set { timestamp = value; }
    }

    public	ModuleHeader()			{}
    public	ModuleHeader(
        UInt16 formatVersion,
        UInt32 bodySize,
        UInt32 checksum,
        byte kind,
        UInt16 sectionCount,
        UInt16 entryOffset,
        UInt16 flags,
        UInt32 timestamp)

    {
        this.formatVersion = formatVersion;
        this.bodySize = bodySize;
        this.checksum = checksum;
        this.kind = kind;
        this.sectionCount = sectionCount;
        this.entryOffset = entryOffset;
        this.flags = flags;
        this.timestamp = timestamp;
    }

    // serializing functions
    public byte[] ToBytes()
    {
        // Always allocates 21 bytes, because GetSize does not depend on any field value.
        byte[] buffer = new byte[GetSize()];
        WriteTo(buffer, 0);
        return buffer;
    }

    public int WriteTo(byte[] buffer, int offset)
    {
        // Each field uses a specific helper: 16-bit fields go through WriteUInt16LE and 32-bit
        // fields through WriteUInt32. ReadFrom must use the matching reader for every field, or
        // values come back byte-swapped.
        offset = BigEndianCodec.WriteUInt16LE(buffer, offset, this.FormatVersion);
        offset = BigEndianCodec.WriteUInt32(buffer, offset, this.BodySize);
        offset = BigEndianCodec.WriteUInt32(buffer, offset, this.Checksum);
        offset = BigEndianCodec.WriteByte(buffer, offset, this.Kind);
        offset = BigEndianCodec.WriteUInt16LE(buffer, offset, this.SectionCount);
        offset = BigEndianCodec.WriteUInt16LE(buffer, offset, this.EntryOffset);
        offset = BigEndianCodec.WriteUInt16LE(buffer, offset, this.Flags);
        offset = BigEndianCodec.WriteUInt32(buffer, offset, this.Timestamp);
        return offset;
    }

    // deserializing functions
    public static ModuleHeader Parse(byte[] data)
    {
        return Parse(data, 0);
    }

    /// <summary>
    /// The returned object does not report how far it read. With the fixed size, the next item
    /// always starts at offset + 21.
    /// </summary>
    public static ModuleHeader Parse(byte[] data, int offset)
    {
        ModuleHeader instance = new ModuleHeader();
        instance.ReadFrom(data, offset);
        return instance;
    }
    public int ReadFrom(byte[] data, int offset)
    {
        // Reads in exactly the write order. If a field is reordered or resized, WriteTo, ReadFrom
        // and GetSize must all change together.
        offset = BigEndianCodec.ReadUInt16LE(data, offset, out this.formatVersion);
        offset = BigEndianCodec.ReadUInt32(data, offset, out this.bodySize);
        offset = BigEndianCodec.ReadUInt32(data, offset, out this.checksum);
        offset = BigEndianCodec.ReadByteLE(data, offset, out this.kind);
        offset = BigEndianCodec.ReadUInt16LE(data, offset, out this.sectionCount);
        offset = BigEndianCodec.ReadUInt16LE(data, offset, out this.entryOffset);
        offset = BigEndianCodec.ReadUInt16LE(data, offset, out this.flags);
        offset = BigEndianCodec.ReadUInt32(data, offset, out this.timestamp);
        return offset;
    }

    // size function
    public Int32 GetSize()
    {
        // Widths in field order: 2 + 4 + 4 + 1 + 2 + 2 + 2 + 4 = 21 bytes.
        Int32 size = 0;
        size += 2;
        size += 4;
        size += 4;
        size += 1;
        size += 2;
        size += 2;
        size += 2;
        size += 4;

        return size;
    }


    public override string ToString()
    {
        // Each field gets a lookup label, a value formatted with a lookup format string, and a
        // trailing separator.
        String s = "";
        s += StringLookup.GetString(23614);

        s += StringLookup.GetString(73560);
        s += StringLookup.GetString(23326) + this.FormatVersion.ToString(StringLookup.GetString(23325));
        s += StringLookup.GetString(23589);

        s += StringLookup.GetString(73025);
        s += StringLookup.GetString(23326) + this.BodySize.ToString(StringLookup.GetString(23549));
        s += StringLookup.GetString(23589);

        s += StringLookup.GetString(73698);
        s += StringLookup.GetString(23326) + this.Checksum.ToString(StringLookup.GetString(23549));
        s += StringLookup.GetString(23589);

        s += StringLookup.GetString(73679);
        s += StringLookup.GetString(23326) + this.Kind.ToString(StringLookup.GetString(23495));
        s += StringLookup.GetString(23589);

        s += StringLookup.GetString(73544);
        s += StringLookup.GetString(23326) + this.SectionCount.ToString(StringLookup.GetString(23325));
        s += StringLookup.GetString(23589);

        s += StringLookup.GetString(73532);
        s += StringLookup.GetString(23326) + this.EntryOffset.ToString(StringLookup.GetString(23325));
        s += StringLookup.GetString(23589);

        s += StringLookup.GetString(21405);
        s += StringLookup.GetString(23326) + this.Flags.ToString(StringLookup.GetString(23325));
        s += StringLookup.GetString(23589);

        s += StringLookup.GetString(73516);
        // As the last field, Timestamp gets no separator; the closing string follows it directly.
        s += StringLookup.GetString(23326) + this.Timestamp.ToString(StringLookup.GetString(23549));

        s += StringLookup.GetString(24020);
        return s;

    }


    // The same write and read as WriteTo and ReadFrom.
    public int Write(byte[] buffer, int offset) { return WriteTo(buffer, offset); }
    public int Read(byte[] buffer, int offset) { return ReadFrom(buffer, offset); }
}
