/*
 * Four fixed-layout records, a header, a segment descriptor, an entry point and a checksum, each
 * converted to and from bytes in the same way. WriteTo and ReadFrom walk the fields in declaration
 * order through PrimitiveCodec and ImageFormat helpers, each call returning the position after its
 * field, and they return the position after the whole record so records can be laid end to end in
 * one buffer. ToBytes allocates exactly GetSize bytes before writing, so GetSize must agree with
 * how far WriteTo advances. FromBytesAt builds an empty instance and fills its private fields in
 * place through ReadFrom.
 */
using System;

public class ImageHeader
{
    /// <summary>
    /// Held as a plain UInt32 rather than ImageFormat.MagicNumber, so ReadFrom accepts any value;
    /// comparing it with ImageFormat.MagicNumber.ValidMagic is left to the caller.
    /// </summary>
    private UInt32 m_magicNumber;
    private UInt32 m_flags;
    private UInt32 m_programBytes;
    private UInt16 m_version;

    public UInt32 MagicNumber { get { return m_magicNumber; } set { m_magicNumber = value; } }
    public UInt32 Flags { get { return m_flags; } set { m_flags = value; } }
    public UInt32 ProgramBytes { get { return m_programBytes; } set { m_programBytes = value; } }
    public UInt16 Version { get { return m_version; } set { m_version = value; } }

    public ImageHeader()
    {
    }
    public ImageHeader(UInt32 MagicNumber, UInt32 Flags, UInt32 ProgramBytes, UInt16 Version)
    {
        this.m_magicNumber = MagicNumber;
        this.m_flags = Flags;
        this.m_programBytes = ProgramBytes;
        this.m_version = Version;
    }
    /// <summary>
    /// Returns a new array of GetSize bytes, 14 here, with the header at offset 0.
    /// </summary>
    public byte[] ToBytes()
    {
        byte[] data = new byte[GetSize()];
        WriteTo(data, 0);
        return data;
    }
    public Int32 WriteTo(byte[] buffer, Int32 pos)
    {
        pos = PrimitiveCodec.WriteUInt32(buffer, pos, this.MagicNumber);
        pos = PrimitiveCodec.WriteUInt32(buffer, pos, this.Flags);
        pos = PrimitiveCodec.WriteUInt32(buffer, pos, this.ProgramBytes);
        pos = PrimitiveCodec.WriteUInt16(buffer, pos, this.Version);
        return pos;
    }
    public static ImageHeader FromBytes(byte[] buffer)
    {
        return FromBytesAt(buffer, 0);
    }
    /// <summary>
    /// The position ReadFrom returns is dropped here, so a caller parsing several records in
    /// sequence must advance by GetSize itself or call ReadFrom directly.
    /// </summary>
    public static ImageHeader FromBytesAt(byte[] buffer, int pos)
    {
        ImageHeader newMessage = new ImageHeader();

        newMessage.ReadFrom(buffer, pos);
        return newMessage;
    }
    /// <summary>
    /// Fields are read in the same order WriteTo emits them; changing the order in one method and
    /// not the other would misread every later field.
    /// </summary>
    public Int32 ReadFrom(byte[] buffer, Int32 pos)
    {
        pos = PrimitiveCodec.ReadUInt32(buffer, pos, out this.m_magicNumber);
        pos = PrimitiveCodec.ReadUInt32(buffer, pos, out this.m_flags);
        pos = PrimitiveCodec.ReadUInt32(buffer, pos, out this.m_programBytes);
        pos = PrimitiveCodec.ReadUInt16(buffer, pos, out this.m_version);
        return pos;
    }

    /// <summary>
    /// 4 for the magic number, 4 for flags, 4 for program bytes and 2 for the version: 14 bytes,
    /// independent of the field values.
    /// </summary>
    public Int32 GetSize()
    {
        Int32 size = 0;
        size += 4;
        size += 4;
        size += 4;
        size += 2;
        return size;
    }
    /// <summary>
    /// Produces one line such as {magic_number: 0x0000002a, flags: 0x00000000, ...}, each value as
    /// zero-padded lower-case hex, 8 digits for the 32-bit fields and 4 for the version, ending in
    /// a newline.
    /// </summary>
    public override string ToString()
    {
        string str = "{";
        str += "magic_number: ";
        str += "0x" + m_magicNumber.ToString("x8");
        str += ", ";
        str += "flags: ";
        str += "0x" + m_flags.ToString("x8");
        str += ", ";
        str += "program_bytes: ";
        str += "0x" + m_programBytes.ToString("x8");
        str += ", ";
        str += "version: ";
        str += "0x" + m_version.ToString("x4");
        str += "}\n";
        return str;
    }
}

/// <summary>
/// Encoded as segment type (one byte via ImageFormat), then flags, start address and length.
/// </summary>
public class Segment
{
    private ImageFormat.SegmentType m_segmentType;
    private UInt16 m_flags;
    private UInt32 m_startAddress;
    private UInt32 m_length;

    public ImageFormat.SegmentType SegmentType { get { return m_segmentType; } set { m_segmentType = value; } }
    public UInt16 Flags { get { return m_flags; } set { m_flags = value; } }
    public UInt32 StartAddress { get { return m_startAddress; } set { m_startAddress = value; } }
    public UInt32 Length { get { return m_length; } set { m_length = value; } }

    public Segment()
    {
    }
    public Segment(ImageFormat.SegmentType SegmentType, UInt16 Flags, UInt32 StartAddress, UInt32 Length)
    {
        this.m_segmentType = SegmentType;
        this.m_flags = Flags;
        this.m_startAddress = StartAddress;
        this.m_length = Length;
    }
    public byte[] ToBytes()
    {
        byte[] data = new byte[GetSize()];
        WriteTo(data, 0);
        return data;
    }
    public Int32 WriteTo(byte[] buffer, Int32 pos)
    {
        pos = ImageFormat.WriteSegmentType(buffer, pos, this.SegmentType);
        pos = PrimitiveCodec.WriteUInt16(buffer, pos, this.Flags);
        pos = PrimitiveCodec.WriteUInt32(buffer, pos, this.StartAddress);
        pos = PrimitiveCodec.WriteUInt32(buffer, pos, this.Length);
        return pos;
    }
    public static Segment FromBytes(byte[] buffer)
    {
        return FromBytesAt(buffer, 0);
    }
    public static Segment FromBytesAt(byte[] buffer, int pos)
    {
        Segment newMessage = new Segment();

        newMessage.ReadFrom(buffer, pos);
        return newMessage;
    }
    /// <summary>
    /// ReadSegmentType accepts any byte, so a segment read from arbitrary data can hold a type with
    /// no SegmentType member, and kSegmentType_Invalid is not rejected here either.
    /// </summary>
    public Int32 ReadFrom(byte[] buffer, Int32 pos)
    {
        pos = ImageFormat.ReadSegmentType(buffer, pos, out this.m_segmentType);
        pos = PrimitiveCodec.ReadUInt16(buffer, pos, out this.m_flags);
        pos = PrimitiveCodec.ReadUInt32(buffer, pos, out this.m_startAddress);
        pos = PrimitiveCodec.ReadUInt32(buffer, pos, out this.m_length);
        return pos;
    }

    /// <summary>
    /// One byte for the type, as ImageFormat.GetSegmentTypeSize reports, plus 2 + 4 + 4: 11 bytes
    /// in all.
    /// </summary>
    public Int32 GetSize()
    {
        Int32 size = 0;
        size += ImageFormat.GetSegmentTypeSize(this.SegmentType);
        size += 2;
        size += 4;
        size += 4;
        return size;
    }
    /// <summary>
    /// The segment type is printed with the enum's ToString, which gives the member name, or the
    /// bare number for a value with no member, rather than hex.
    /// </summary>
    public override string ToString()
    {
        string str = "{";
        str += "segment_type: ";
        str += this.SegmentType.ToString();
        str += ", ";
        str += "flags: ";
        str += "0x" + m_flags.ToString("x4");
        str += ", ";
        str += "start_address: ";
        str += "0x" + m_startAddress.ToString("x8");
        str += ", ";
        str += "length: ";
        str += "0x" + m_length.ToString("x8");
        str += "}\n";
        return str;
    }
}

/// <summary>
/// Unlike Segment, the address comes first and the segment type last: 4 + 1 = 5 bytes.
/// </summary>
public class EntryPoint
{
    private UInt32 m_entryAddress;
    private ImageFormat.SegmentType m_segmentType;

    public UInt32 EntryAddress { get { return m_entryAddress; } set { m_entryAddress = value; } }
    public ImageFormat.SegmentType SegmentType { get { return m_segmentType; } set { m_segmentType = value; } }

    public EntryPoint()
    {
    }
    public EntryPoint(UInt32 EntryAddress, ImageFormat.SegmentType SegmentType)
    {
        this.m_entryAddress = EntryAddress;
        this.m_segmentType = SegmentType;
    }
    public byte[] ToBytes()
    {
        byte[] data = new byte[GetSize()];
        WriteTo(data, 0);
        return data;
    }
    public Int32 WriteTo(byte[] buffer, Int32 pos)
    {
        pos = PrimitiveCodec.WriteUInt32(buffer, pos, this.EntryAddress);
        pos = ImageFormat.WriteSegmentType(buffer, pos, this.SegmentType);
        return pos;
    }
    public static EntryPoint FromBytes(byte[] buffer)
    {
        return FromBytesAt(buffer, 0);
    }
    public static EntryPoint FromBytesAt(byte[] buffer, int pos)
    {
        EntryPoint newMessage = new EntryPoint();

        newMessage.ReadFrom(buffer, pos);
        return newMessage;
    }
    public Int32 ReadFrom(byte[] buffer, Int32 pos)
    {
        pos = PrimitiveCodec.ReadUInt32(buffer, pos, out this.m_entryAddress);
        pos = ImageFormat.ReadSegmentType(buffer, pos, out this.m_segmentType);
        return pos;
    }

    public Int32 GetSize()
    {
        Int32 size = 0;
        size += 4;
        size += ImageFormat.GetSegmentTypeSize(this.SegmentType);
        return size;
    }
    public override string ToString()
    {
        string str = "{";
        str += "entry_address: ";
        str += "0x" + m_entryAddress.ToString("x8");
        str += ", ";
        str += "segment_type: ";
        str += this.SegmentType.ToString();
        str += "}\n";
        return str;
    }
}

/// <summary>
/// A single 32-bit value taking 4 bytes.
/// </summary>
public class ChecksumRecord
{
    private UInt32 m_value;

    public UInt32 Value { get { return m_value; } set { m_value = value; } }

    public ChecksumRecord()
    {
    }
    public ChecksumRecord(UInt32 Value)
    {
        this.m_value = Value;
    }
    public byte[] ToBytes()
    {
        byte[] data = new byte[GetSize()];
        WriteTo(data, 0);
        return data;
    }
    public Int32 WriteTo(byte[] buffer, Int32 pos)
    {
        pos = PrimitiveCodec.WriteUInt32(buffer, pos, this.Value);
        return pos;
    }
    public static ChecksumRecord FromBytes(byte[] buffer)
    {
        return FromBytesAt(buffer, 0);
    }
    public static ChecksumRecord FromBytesAt(byte[] buffer, int pos)
    {
        ChecksumRecord newMessage = new ChecksumRecord();

        newMessage.ReadFrom(buffer, pos);
        return newMessage;
    }
    public Int32 ReadFrom(byte[] buffer, Int32 pos)
    {
        pos = PrimitiveCodec.ReadUInt32(buffer, pos, out this.m_value);
        return pos;
    }

    public Int32 GetSize()
    {
        Int32 size = 0;
        size += 4;
        return size;
    }
    public override string ToString()
    {
        string str = "{";
        str += "checksum: ";
        str += "0x" + m_value.ToString("x8");
        str += "}\n";
        return str;
    }
}

