/*
 * Holds three fixed-length ushort arrays of 11, 8 and 8 values and serializes them one after
 * another through BigEndianCodec, two bytes per value, for a fixed 54 bytes. WriteTo and ReadFrom
 * walk the arrays in the same order, with each call advancing the shared index. FromBytesAt fills
 * the arrays allocated by the default constructor. ToString prints the three lists with labels and
 * formats taken from StringLookup by id.
 */
using System;
using System.Text;

public class TripleLookup
{
    /// <summary>
    /// These counts drive every loop. GetSize separately hard-codes 22, 16 and 16 (the counts times
    /// two), so both places must change together.
    /// </summary>
    public const uint FirstLength = 11;
    public const uint SecondLength = 8;
    public const uint ThirdLength = 8;
    private ushort[] firstLookup;
    public ushort[] FirstLookup
    {
        get { return this.firstLookup; }
        set { this.firstLookup = value; }
    }
    private ushort[] secondLookup;
    public ushort[] SecondLookup
    {
        get { return this.secondLookup; }
        set { this.secondLookup = value; }
    }
    private ushort[] thirdLookup;
    public ushort[] ThirdLookup
    {
        get { return this.thirdLookup; }
        set { this.thirdLookup = value; }
    }

    /// <summary>
    /// Default Constructor
    /// </summary>
    public TripleLookup()
    {
        this.firstLookup = new ushort[TripleLookup.FirstLength];
        this.secondLookup = new ushort[TripleLookup.SecondLength];
        this.thirdLookup = new ushort[TripleLookup.ThirdLength];
    }

    public TripleLookup(ushort[] _FirstLookup, ushort[] _SecondLookup, ushort[] _ThirdLookup)
    {
        // Caller arrays are kept as they are. An array shorter than its count causes
        // IndexOutOfRangeException in WriteTo or ReadFrom; a longer one has its tail ignored.
        this.firstLookup = _FirstLookup;
        this.secondLookup = _SecondLookup;
        this.thirdLookup = _ThirdLookup;
    }

    public byte[] ToBytes()
    {
        byte[] buf = new byte[GetSize()];
        WriteTo(buf, 0);
        return buf;
    }

    public Int32 WriteTo(byte [] outputBuffer, Int32 bytesIndex)
    {
        // Layout from the start index: first array at bytes 0–21, second at 22–37, third at 38–53;
        // with a start of 0 the method returns 54.
        for (int i = 0; i < TripleLookup.FirstLength; i++)
        {
            bytesIndex = BigEndianCodec.WriteUInt16(outputBuffer, bytesIndex, this.FirstLookup[i]);
        }
        for (int i = 0; i < TripleLookup.SecondLength; i++)
        {
            bytesIndex = BigEndianCodec.WriteUInt16(outputBuffer, bytesIndex, this.SecondLookup[i]);
        }
        for (int i = 0; i < TripleLookup.ThirdLength; i++)
        {
            bytesIndex = BigEndianCodec.WriteUInt16(outputBuffer, bytesIndex, this.ThirdLookup[i]);
        }

        return bytesIndex;
    }

    public static TripleLookup FromBytes(byte[] inBytes)
    {
        return FromBytesAt(inBytes, 0);
    }

    public static TripleLookup FromBytesAt(byte[] inBytes, Int32 inBytesIndex)
    {
        TripleLookup thisUnit = new TripleLookup();
        // Reading into the preallocated arrays relies on the default constructor having sized them
        // to the counts.
        thisUnit.ReadFrom(inBytes, inBytesIndex);

        return thisUnit;
    }

    public Int32 ReadFrom(byte[] inBytes, Int32 inBytesIndex)
    {
        for (int i = 0; i < TripleLookup.FirstLength; i++)
        {
            inBytesIndex = BigEndianCodec.ReadUInt16(inBytes, inBytesIndex, out this.firstLookup[i]);
        }
        for (int i = 0; i < TripleLookup.SecondLength; i++)
        {
            inBytesIndex = BigEndianCodec.ReadUInt16(inBytes, inBytesIndex, out this.secondLookup[i]);
        }
        for (int i = 0; i < TripleLookup.ThirdLength; i++)
        {
            inBytesIndex = BigEndianCodec.ReadUInt16(inBytes, inBytesIndex, out this.thirdLookup[i]);
        }

        // Returns the index after the third array (start plus 54), so a caller can read the next
        // structure from there.
        return inBytesIndex;
    }

    public Int32 GetSize()
    {
        Int32 totalByteSize = 0;

        // Byte counts of the three arrays, fixed regardless of the arrays currently held: 22 + 16
        // + 16 = 54.
        totalByteSize += 22;
        totalByteSize += 16;
        totalByteSize += 16;

        return totalByteSize;
    }

    public override String ToString()
    {
        String output = StringLookup.GetString(23614);

        output += StringLookup.GetString(92233);
        // kvSep holds one lookup string before each array's first element and switches to the
        // between-field string for the rest, giving the first element a different prefix.
        String kvSep = StringLookup.GetString(23497);
        for (int i = 0; i < TripleLookup.FirstLength; i++)
        {
            output += kvSep;
            output += StringLookup.GetString(23326);
            output += this.FirstLookup[i].ToString(StringLookup.GetString(23325));
            kvSep = StringLookup.GetString(23589);
        }
        output += StringLookup.GetString(23479);

        output += StringLookup.GetString(23589);

        output += StringLookup.GetString(92192);
        kvSep = StringLookup.GetString(23497);
        for (int i = 0; i < TripleLookup.SecondLength; i++)
        {
            output += kvSep;
            output += StringLookup.GetString(23326);
            output += this.SecondLookup[i].ToString(StringLookup.GetString(23325));
            kvSep = StringLookup.GetString(23589);
        }
        output += StringLookup.GetString(23479);

        output += StringLookup.GetString(23589);

        output += StringLookup.GetString(92183);
        kvSep = StringLookup.GetString(23497);
        for (int i = 0; i < TripleLookup.ThirdLength; i++)
        {
            output += kvSep;
            output += StringLookup.GetString(23326);
            output += this.ThirdLookup[i].ToString(StringLookup.GetString(23325));
            kvSep = StringLookup.GetString(23589);
        }
        output += StringLookup.GetString(23479);

        output += StringLookup.GetString(24020);

        return output;
    }
}
