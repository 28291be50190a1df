/*
 * Holds a 24-value and a 21-value ushort array and converts them to and from 90 bytes, writing
 * each value as two bytes via BigEndianCodec, the first array before the second. The index
 * returned by each call is fed to the next. FromBytesAt reads into the arrays made by the default
 * constructor. ToString lists both arrays with StringLookup strings.
 */
using System;
using System.Text;

public class WideLookupPair
{
    /// <summary>
    /// GetSize assumes these counts (24 × 2 = 48 and 21 × 2 = 42), so change them together.
    /// </summary>
    public const uint FirstLength = 24;
    public const uint SecondLength = 21;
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

    /// <summary>
    /// Default Constructor
    /// </summary>
    public WideLookupPair()
    {
        this.firstLookup = new ushort[WideLookupPair.FirstLength];
        this.secondLookup = new ushort[WideLookupPair.SecondLength];
    }

    public WideLookupPair(ushort[] _FirstLookup, ushort[] _SecondLookup)
    {
        // There is no copy or length check; arrays shorter than the counts make the indexed loops
        // throw IndexOutOfRangeException.
        this.firstLookup = _FirstLookup;
        this.secondLookup = _SecondLookup;
    }

    public byte[] ToBytes()
    {
        byte[] buf = new byte[GetSize()];
        WriteTo(buf, 0);
        return buf;
    }

    public Int32 WriteTo(byte [] outputBuffer, Int32 bytesIndex)
    {
        for (int i = 0; i < WideLookupPair.FirstLength; i++)
        {
            bytesIndex = BigEndianCodec.WriteUInt16(outputBuffer, bytesIndex, this.FirstLookup[i]);
        }
        for (int i = 0; i < WideLookupPair.SecondLength; i++)
        {
            // The second array begins 48 bytes after the start index; a start of 100 puts it at
            // 148 and returns 190.
            bytesIndex = BigEndianCodec.WriteUInt16(outputBuffer, bytesIndex, this.SecondLookup[i]);
        }

        return bytesIndex;
    }

    public static WideLookupPair FromBytes(byte[] inBytes)
    {
        return FromBytesAt(inBytes, 0);
    }

    public static WideLookupPair FromBytesAt(byte[] inBytes, Int32 inBytesIndex)
    {
        WideLookupPair thisUnit = new WideLookupPair();
        // ReadFrom's end index is dropped; to continue parsing after this structure, call ReadFrom
        // on an instance instead.
        thisUnit.ReadFrom(inBytes, inBytesIndex);

        return thisUnit;
    }

    public Int32 ReadFrom(byte[] inBytes, Int32 inBytesIndex)
    {
        for (int i = 0; i < WideLookupPair.FirstLength; i++)
        {
            inBytesIndex = BigEndianCodec.ReadUInt16(inBytes, inBytesIndex, out this.firstLookup[i]);
        }
        for (int i = 0; i < WideLookupPair.SecondLength; i++)
        {
            inBytesIndex = BigEndianCodec.ReadUInt16(inBytes, inBytesIndex, out this.secondLookup[i]);
        }

        return inBytesIndex;
    }

    public Int32 GetSize()
    {
        Int32 totalByteSize = 0;

        // Fixed sizes of 48 + 42 = 90, independent of the arrays currently assigned.
        totalByteSize += 48;
        totalByteSize += 42;

        return totalByteSize;
    }

    public override String ToString()
    {
        String output = StringLookup.GetString(23614);

        output += StringLookup.GetString(92233);
        // Because kvSep is reassigned after the first pass, the first element of each list gets a
        // different lookup string in front of it than the later elements.
        String kvSep = StringLookup.GetString(23497);
        for (int i = 0; i < WideLookupPair.FirstLength; i++)
        {
            output += kvSep;
            output += StringLookup.GetString(23326);
            output += this.FirstLookup[i].ToString(StringLookup.GetString(23325));
            kvSep = StringLookup.GetString(23589);
        }
        output += StringLookup.GetString(23479);

        output += StringLookup.GetString(23589);

        output += StringLookup.GetString(92209);
        kvSep = StringLookup.GetString(23497);
        for (int i = 0; i < WideLookupPair.SecondLength; i++)
        {
            output += kvSep;
            output += StringLookup.GetString(23326);
            output += this.SecondLookup[i].ToString(StringLookup.GetString(23325));
            kvSep = StringLookup.GetString(23589);
        }
        output += StringLookup.GetString(23479);

        output += StringLookup.GetString(24020);

        return output;
    }
}
