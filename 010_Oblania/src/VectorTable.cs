/*
 * Holds a fixed 192-byte table and copies it byte by byte to and from a buffer, using the same
 * WriteTo, ReadFrom and GetSize pattern as the other records, so ProgramImage can embed it after
 * its three 32-bit fields.
 */
using System;

/// <summary>
/// A vector table to write to the device's sram
/// </summary>
public class VectorTable
{
    /// <summary>
    /// The number of bytes in the table
    /// </summary>
    public const UInt32 TableLength = 192;
    /// <summary>
    /// The table bytes
    /// </summary>
    private byte[] m_entries = new byte[TableLength];
    /// <summary>
    /// Gets or sets the table bytes.
    /// </summary>
    /// <value>
    /// The table bytes.
    /// </value>
    public byte[] Entries
    {
        // Returns the array itself, not a copy, so changes made through it alter the table.
        get { return m_entries; }
        set { m_entries = value; }
    }

    public VectorTable()
    {
    }

    public VectorTable(byte[] Entries)
    {
        // Stores the given array as is; WriteTo and ReadFrom index it up to TableLength, so it
        // needs at least 192 entries or they throw IndexOutOfRangeException.
        this.m_entries = Entries;
    }

    public byte[] ToBytes()
    {
        byte[] data = new byte[GetSize()];
        WriteTo(data, 0);
        return data;
    }
    public Int32 WriteTo(byte[] buffer, Int32 pos)
    {
        // Always writes exactly TableLength bytes; entries past 192 in a longer array are not
        // written.
        for (Int32 i = 0; i < TableLength; i++)
        {
            pos = PrimitiveCodec.WriteByte(buffer, pos, this.Entries[i]);
        }
        return pos;
    }
    public static VectorTable FromBytes(byte[] buffer)
    {
        return FromBytesAt(buffer, 0);
    }
    public static VectorTable FromBytesAt(byte[] buffer, int pos)
    {
        VectorTable newMessage = new VectorTable();

        newMessage.ReadFrom(buffer, pos);
        return newMessage;
    }
    public Int32 ReadFrom(byte[] buffer, Int32 pos)
    {
        for (Int32 i = 0; i < TableLength; i++)
        {
            // Fills the existing array in place rather than allocating a new one, so an array
            // handed in earlier is overwritten.
            pos = PrimitiveCodec.ReadByte(buffer, pos, out this.m_entries[i]);
        }
        return pos;
    }

    public Int32 GetSize()
    {
        Int32 size = 0;
        size += (Int32)TableLength;
        return size;
    }
    public override string ToString()
    {
        string str = "{";
        str += "table: ";
        string separator = "[";
        for (Int32 i = 0; i < TableLength; i++)
        {
            str += separator;
            str += "0x" + this.Entries[i].ToString("x2");
            separator = ", ";
        }
        str += "]";
        str += "}\n";
        return str;
    }
}
