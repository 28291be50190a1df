/*
 * Holds two fixed-length ushort arrays, 12 and 9 values long, and encodes them back to back
 * through BigEndianCodec at two bytes per value, 42 bytes in all. WriteTo and ReadFrom loop over
 * the count constants and chain the returned index. FromBytesAt reads into the arrays made by the
 * default constructor. ToString lists both arrays using StringLookup ids.
 */
using System;
using System.Text;

public class DualLookup
{
    /// <summary>
    /// GetSize hard-codes 24 and 18, which are these counts times two bytes, so all three must be
    /// changed together.
    /// </summary>
    public const uint FirstLength = 12;
    public const uint SecondLength = 9;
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
    public DualLookup()
    {
        this.firstLookup = new ushort[DualLookup.FirstLength];
        this.secondLookup = new ushort[DualLookup.SecondLength];
    }

    public DualLookup(ushort[] _FirstLookup, ushort[] _SecondLookup)
    {
        // Arrays are stored as given. Each must have at least its constant's count of elements,
        // since both loops index by the constants, not by Length.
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
        for (int i = 0; i < DualLookup.FirstLength; i++)
        {
            // The first array fills bytes 0–23 from the start index and the second fills 24–41;
            // for example, a start of 10 returns 52.
            bytesIndex = BigEndianCodec.WriteUInt16(outputBuffer, bytesIndex, this.FirstLookup[i]);
        }
        for (int i = 0; i < DualLookup.SecondLength; i++)
        {
            bytesIndex = BigEndianCodec.WriteUInt16(outputBuffer, bytesIndex, this.SecondLookup[i]);
        }

        return bytesIndex;
    }

    public static DualLookup FromBytes(byte[] inBytes)
    {
        return FromBytesAt(inBytes, 0);
    }

    public static DualLookup FromBytesAt(byte[] inBytes, Int32 inBytesIndex)
    {
        DualLookup thisUnit = new DualLookup();
        // The returned end index is discarded, so FromBytesAt gives no way to find where the next
        // record starts.
        thisUnit.ReadFrom(inBytes, inBytesIndex);

        return thisUnit;
    }

    public Int32 ReadFrom(byte[] inBytes, Int32 inBytesIndex)
    {
        for (int i = 0; i < DualLookup.FirstLength; i++)
        {
            inBytesIndex = BigEndianCodec.ReadUInt16(inBytes, inBytesIndex, out this.firstLookup[i]);
        }
        for (int i = 0; i < DualLookup.SecondLength; i++)
        {
            inBytesIndex = BigEndianCodec.ReadUInt16(inBytes, inBytesIndex, out this.secondLookup[i]);
        }

        return inBytesIndex;
    }

    public Int32 GetSize()
    {
        Int32 totalByteSize = 0;

        // Fixed at 24 + 18 = 42, even if the arrays were replaced with ones of other lengths.
        totalByteSize += 24;
        totalByteSize += 18;

        return totalByteSize;
    }

    public override String ToString()
    {
        String output = StringLookup.GetString(23614);

        output += StringLookup.GetString(92233);
        String kvSep = StringLookup.GetString(23497);
        for (int i = 0; i < DualLookup.FirstLength; i++)
        {
            output += kvSep;
            output += StringLookup.GetString(23326);
            output += this.FirstLookup[i].ToString(StringLookup.GetString(23325));
            kvSep = StringLookup.GetString(23589);
        }
        output += StringLookup.GetString(23479);

        output += StringLookup.GetString(23589);

        output += StringLookup.GetString(19993);
        kvSep = StringLookup.GetString(23497);
        for (int i = 0; i < DualLookup.SecondLength; i++)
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
