/*
 * Holds a fixed-layout record of twelve fields, three of them fixed-count arrays, and converts it
 * to and from bytes by chaining BigEndianCodec calls. Each call returns the index after the bytes
 * it handled. WriteTo and ReadFrom must visit the fields in the same order, and GetSize must match
 * the widths they use, giving 43 bytes. FromBytesAt starts from the default constructor, whose
 * arrays are then filled element by element through out parameters. ToString builds a text form
 * from strings and number formats fetched from StringLookup by id.
 */
using System;
using System.Text;

public class ControlRecord
{
    /// <summary>
    /// WriteTo, ReadFrom and ToString loop over these element counts. GetSize hard-codes the
    /// matching byte totals (6 × 2 = 12, then 10 and 5), so changing a count means changing GetSize
    /// too.
    /// </summary>
    public const uint WeightCount = 6;
    public const uint CodeCount = 10;
    public const uint TagCount = 5;
    private UInt16 signature;
    private Byte version;
    private UInt16[] weights;
    private Byte[] codes;
    private Byte[] tags;
    private Byte mode;
    private Byte flags;
    private UInt32 length;
    private UInt16 offset;
    private UInt16 width;
    private UInt16 height;
    private Byte level;
    public UInt16 Signature
    {
        get { return this.signature; }
        set { this.signature = value; }
    }
    public Byte Version
    {
        get { return this.version; }
        set { this.version = value; }
    }
    public UInt16[] Weights
    {
        get { return this.weights; }
        set { this.weights = value; }
    }
    public Byte[] Codes
    {
        get { return this.codes; }
        set { this.codes = value; }
    }
    public Byte[] Tags
    {
        get { return this.tags; }
        set { this.tags = value; }
    }
    public Byte Mode
    {
        get { return this.mode; }
        set { this.mode = value; }
    }
    public Byte Flags
    {
        get { return this.flags; }
        set { this.flags = value; }
    }
    public UInt32 Length
    {
        get { return this.length; }
        set { this.length = value; }
    }
    public UInt16 Offset
    {
        get { return this.offset; }
        set { this.offset = value; }
    }
    public UInt16 Width
    {
        get { return this.width; }
        set { this.width = value; }
    }
    public UInt16 Height
    {
        get { return this.height; }
        set { this.height = value; }
    }
    public Byte Level
    {
        get { return this.level; }
        set { this.level = value; }
    }

    /// <summary>
    /// Default Constructor
    /// </summary>
    public ControlRecord()
    {
        // Allocating the arrays at their fixed counts is what lets ReadFrom write into weights,
        // codes and tags by index; the scalar fields start at zero.
        this.weights = new UInt16[ControlRecord.WeightCount];
        this.codes = new Byte[ControlRecord.CodeCount];
        this.tags = new Byte[ControlRecord.TagCount];
    }

    public ControlRecord(UInt16 _Signature, Byte _Version, UInt16[] _Weights, Byte[] _Codes, Byte[] _Tags, Byte _Mode, Byte _Flags, UInt32 _Length, UInt16 _Offset, UInt16 _Width, UInt16 _Height, Byte _Level)
    {
        this.signature = _Signature;
        this.version = _Version;
        // The arrays are kept as given, not copied or length-checked. Each must hold at least its
        // count of elements, since WriteTo and ReadFrom index up to WeightCount, CodeCount or
        // TagCount and throw IndexOutOfRangeException on a shorter array; extra elements are
        // ignored.
        this.weights = _Weights;
        this.codes = _Codes;
        this.tags = _Tags;
        this.mode = _Mode;
        this.flags = _Flags;
        this.length = _Length;
        this.offset = _Offset;
        this.width = _Width;
        this.height = _Height;
        this.level = _Level;
    }

    public byte[] ToBytes()
    {
        // GetSize always returns 43, so the buffer is 43 bytes whatever the array lengths are.
        byte[] buf = new byte[GetSize()];
        WriteTo(buf, 0);
        return buf;
    }

    public Int32 WriteTo(byte [] outputBuffer, Int32 bytesIndex)
    {
        // Byte layout from the start offset: Signature at 0–1, Version 2, Weights 3–14, Codes
        // 15–24, Tags 25–29, Mode 30, Flags 31, Length 32–35, Offset 36–37, Width 38–39, Height
        // 40–41, Level 42.
        bytesIndex = BigEndianCodec.WriteUInt16(outputBuffer, bytesIndex, this.Signature);
        bytesIndex = BigEndianCodec.WriteByte(outputBuffer, bytesIndex, this.Version);
        for (int i = 0; i < ControlRecord.WeightCount; i++)
        {
            bytesIndex = BigEndianCodec.WriteUInt16(outputBuffer, bytesIndex, this.Weights[i]);
        }
        for (int i = 0; i < ControlRecord.CodeCount; i++)
        {
            bytesIndex = BigEndianCodec.WriteByte(outputBuffer, bytesIndex, this.Codes[i]);
        }
        for (int i = 0; i < ControlRecord.TagCount; i++)
        {
            bytesIndex = BigEndianCodec.WriteByte(outputBuffer, bytesIndex, this.Tags[i]);
        }
        bytesIndex = BigEndianCodec.WriteByte(outputBuffer, bytesIndex, this.Mode);
        bytesIndex = BigEndianCodec.WriteByte(outputBuffer, bytesIndex, this.Flags);
        bytesIndex = BigEndianCodec.WriteUInt32(outputBuffer, bytesIndex, this.Length);
        bytesIndex = BigEndianCodec.WriteUInt16(outputBuffer, bytesIndex, this.Offset);
        bytesIndex = BigEndianCodec.WriteUInt16(outputBuffer, bytesIndex, this.Width);
        bytesIndex = BigEndianCodec.WriteUInt16(outputBuffer, bytesIndex, this.Height);
        bytesIndex = BigEndianCodec.WriteByte(outputBuffer, bytesIndex, this.Level);

        // Returns the start index plus 43, the position for whatever follows this record in a
        // larger buffer.
        return bytesIndex;
    }

    public static ControlRecord FromBytes(byte[] inBytes)
    {
        return FromBytesAt(inBytes, 0);
    }

    public static ControlRecord FromBytesAt(byte[] inBytes, Int32 inBytesIndex)
    {
        ControlRecord thisUnit = new ControlRecord();
        // The index ReadFrom returns (the position after the record) is dropped here; callers that
        // need to continue parsing should call ReadFrom directly.
        thisUnit.ReadFrom(inBytes, inBytesIndex);

        return thisUnit;
    }

    public Int32 ReadFrom(byte[] inBytes, Int32 inBytesIndex)
    {
        // Reads straight into the backing fields through out parameters, in exactly the order
        // WriteTo writes them, so a round trip restores every field.
        inBytesIndex = BigEndianCodec.ReadUInt16(inBytes, inBytesIndex, out this.signature);
        inBytesIndex = BigEndianCodec.ReadByte(inBytes, inBytesIndex, out this.version);
        for (int i = 0; i < ControlRecord.WeightCount; i++)
        {
            // Elements are written into the existing array, so an instance built with caller
            // arrays overwrites those arrays' contents.
            inBytesIndex = BigEndianCodec.ReadUInt16(inBytes, inBytesIndex, out this.weights[i]);
        }
        for (int i = 0; i < ControlRecord.CodeCount; i++)
        {
            inBytesIndex = BigEndianCodec.ReadByte(inBytes, inBytesIndex, out this.codes[i]);
        }
        for (int i = 0; i < ControlRecord.TagCount; i++)
        {
            inBytesIndex = BigEndianCodec.ReadByte(inBytes, inBytesIndex, out this.tags[i]);
        }
        inBytesIndex = BigEndianCodec.ReadByte(inBytes, inBytesIndex, out this.mode);
        inBytesIndex = BigEndianCodec.ReadByte(inBytes, inBytesIndex, out this.flags);
        inBytesIndex = BigEndianCodec.ReadUInt32(inBytes, inBytesIndex, out this.length);
        inBytesIndex = BigEndianCodec.ReadUInt16(inBytes, inBytesIndex, out this.offset);
        inBytesIndex = BigEndianCodec.ReadUInt16(inBytes, inBytesIndex, out this.width);
        inBytesIndex = BigEndianCodec.ReadUInt16(inBytes, inBytesIndex, out this.height);
        inBytesIndex = BigEndianCodec.ReadByte(inBytes, inBytesIndex, out this.level);

        return inBytesIndex;
    }

    public Int32 GetSize()
    {
        Int32 totalByteSize = 0;

        // These constants are field widths rather than array lengths, so the total stays 43 even
        // if the constructor was given arrays of other lengths.
        totalByteSize += 2;
        totalByteSize += 1;
        totalByteSize += 12;
        totalByteSize += 10;
        totalByteSize += 5;
        totalByteSize += 1;
        totalByteSize += 1;
        totalByteSize += 4;
        totalByteSize += 2;
        totalByteSize += 2;
        totalByteSize += 2;
        totalByteSize += 1;

        return totalByteSize;
    }

    public override String ToString()
    {
        // Field names, the prefix before each value and the number formats all come from
        // StringLookup by id. UInt16 fields share one format id, Byte fields another, and the
        // UInt32 Length a third.
        String output = StringLookup.GetString(23614);

        output += StringLookup.GetString(94145);
        output += StringLookup.GetString(23326);
        output += this.Signature.ToString(StringLookup.GetString(23325));

        output += StringLookup.GetString(23589);

        output += StringLookup.GetString(94152);
        output += StringLookup.GetString(23326);
        output += this.Version.ToString(StringLookup.GetString(23495));

        output += StringLookup.GetString(23589);

        output += StringLookup.GetString(93480);
        // kvSep starts as one lookup string for the first element and is switched to the
        // between-field string after it, so each array's first element gets a different prefix
        // than the rest.
        String kvSep = StringLookup.GetString(23497);
        for (int i = 0; i < ControlRecord.WeightCount; i++)
        {
            output += kvSep;
            output += StringLookup.GetString(23326);
            output += this.Weights[i].ToString(StringLookup.GetString(23325));
            kvSep = StringLookup.GetString(23589);
        }
        // Each array listing ends with the same id, and the usual between-field string follows it.
        output += StringLookup.GetString(23479);

        output += StringLookup.GetString(23589);

        output += StringLookup.GetString(94133);
        kvSep = StringLookup.GetString(23497);
        for (int i = 0; i < ControlRecord.CodeCount; i++)
        {
            output += kvSep;
            output += StringLookup.GetString(23326);
            output += this.Codes[i].ToString(StringLookup.GetString(23495));
            kvSep = StringLookup.GetString(23589);
        }
        output += StringLookup.GetString(23479);

        output += StringLookup.GetString(23589);

        output += StringLookup.GetString(94140);
        kvSep = StringLookup.GetString(23497);
        for (int i = 0; i < ControlRecord.TagCount; i++)
        {
            output += kvSep;
            output += StringLookup.GetString(23326);
            output += this.Tags[i].ToString(StringLookup.GetString(23495));
            kvSep = StringLookup.GetString(23589);
        }
        output += StringLookup.GetString(23479);

        output += StringLookup.GetString(23589);

        output += StringLookup.GetString(94119);
        output += StringLookup.GetString(23326);
        output += this.Mode.ToString(StringLookup.GetString(23495));

        output += StringLookup.GetString(23589);

        output += StringLookup.GetString(94125);
        output += StringLookup.GetString(23326);
        output += this.Flags.ToString(StringLookup.GetString(23495));

        output += StringLookup.GetString(23589);

        output += StringLookup.GetString(94087);
        output += StringLookup.GetString(23326);
        output += this.Length.ToString(StringLookup.GetString(23549));

        output += StringLookup.GetString(23589);

        output += StringLookup.GetString(92272);
        output += StringLookup.GetString(23326);
        output += this.Offset.ToString(StringLookup.GetString(23325));

        output += StringLookup.GetString(23589);

        output += StringLookup.GetString(92266);
        output += StringLookup.GetString(23326);
        output += this.Width.ToString(StringLookup.GetString(23325));

        output += StringLookup.GetString(23589);

        output += StringLookup.GetString(19993);
        output += StringLookup.GetString(23326);
        output += this.Height.ToString(StringLookup.GetString(23325));

        output += StringLookup.GetString(23589);

        output += StringLookup.GetString(92230);
        output += StringLookup.GetString(23326);
        output += this.Level.ToString(StringLookup.GetString(23495));
        // Ends with the id that ends every ToString in these classes, paired with the 23614 id
        // appended at the start.
        output += StringLookup.GetString(24020);

        return output;
    }
}
