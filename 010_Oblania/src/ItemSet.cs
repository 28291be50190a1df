/*
 * Holds six Range records and serializes them in index order; each Range writes or reads its own
 * bytes and returns the index for the next. The size is the sum of each item's GetSize rather than
 * a fixed constant.
 */
using System;
using System.Text;

public class ItemSet
{
    public const uint ItemCount = 6;
    private Range[] items;
    public Range[] Items
    {
        get { return this.items; }
        set { this.items = value; }
    }

    /// <summary>
    /// Default Constructor
    /// </summary>
    public ItemSet()
    {
        // Every slot is filled with a new Range so that ReadFrom and WriteTo can call through each
        // element; the parameterized constructor does no such filling.
        this.items = new Range[ItemSet.ItemCount];

        // create new members
        for (int i = 0; i < this.Items.Length; i++)
        {
            this.Items[i] = new Range();
        }
    }

    public ItemSet(Range[] _Items)
    {
        // The array must have at least ItemCount non-null entries, because all loops run to
        // ItemCount and call methods on each element.
        this.items = _Items;
    }

    public byte[] ToBytes()
    {
        byte[] buf = new byte[GetSize()];
        WriteTo(buf, 0);
        return buf;
    }

    public Int32 WriteTo(byte [] outputBuffer, Int32 bytesIndex)
    {
        for (int i = 0; i < ItemSet.ItemCount; i++)
        {
            bytesIndex = this.Items[i].WriteTo(outputBuffer, bytesIndex);
        }
        return bytesIndex;
    }

    public static ItemSet FromBytes(byte[] inBytes)
    {
        return FromBytesAt(inBytes, 0);
    }

    public static ItemSet FromBytesAt(byte[] inBytes, Int32 inBytesIndex)
    {
        ItemSet thisUnit = new ItemSet();
        thisUnit.ReadFrom(inBytes, inBytesIndex);

        return thisUnit;
    }

    public Int32 ReadFrom(byte[] inBytes, Int32 inBytesIndex)
    {
        for (int i = 0; i < ItemSet.ItemCount; i++)
        {
            inBytesIndex = this.Items[i].ReadFrom(inBytes, inBytesIndex);
        }
        return inBytesIndex;
    }

    public Int32 GetSize()
    {
        Int32 totalByteSize = 0;

        for (int i = 0; i < ItemSet.ItemCount; i++)
        {
            // The total depends on what each Range reports, so ToBytes allocates whatever the six
            // items together need.
            totalByteSize += this.Items[i].GetSize();
        }
        return totalByteSize;
    }

    public override String ToString()
    {
        String output = StringLookup.GetString(23614);

        output += StringLookup.GetString(94203);
        String kvSep = StringLookup.GetString(23497);
        for (int i = 0; i < ItemSet.ItemCount; i++)
        {
            output += kvSep;
            output += this.Items[i].ToString();
            kvSep = StringLookup.GetString(23589);
        }

        output += StringLookup.GetString(23479);
        output += StringLookup.GetString(24020);

        return output;
    }
}
