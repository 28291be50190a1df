using System;

/// <summary>
/// Begin FOTA packet
/// </summary>
public class ProgramImage
{
    /// <summary>
    /// The number of program chunks we will send
    /// </summary>
    private UInt32 m_numChunks;
    /// <summary>
    /// The program entry point
    /// </summary>
    private UInt32 m_programEntry;
    /// <summary>
    /// The tokens needed to authorize erases
    /// </summary>
    private UInt32 m_eraseTokens;
    /// <summary>
    /// The program vector table
    /// </summary>
    private VectorTable m_vectorTable = new VectorTable();
    /// <summary>
    /// Gets or sets the number of program chunks we will send.
    /// </summary>
    /// <value>
    /// The no of chunks.
    /// </value>
    public UInt32 NumChunks
    {
        get { return m_numChunks; }
        set { m_numChunks = value; }
    }

    /// <summary>
    /// Gets or sets the program entry point.
    /// </summary>
    /// <value>
    /// The program entry.
    /// </value>
    public UInt32 ProgramEntry
    {
        get { return m_programEntry; }
        set { m_programEntry = value; }
    }

    /// <summary>
    /// Gets or sets the erase tokens.
    /// </summary>
    /// <value>
    /// The erase tokens.
    /// </value>
    public UInt32 EraseTokens
    {
        get { return m_eraseTokens; }
        set { m_eraseTokens = value; }
    }

    /// <summary>
    /// Gets or sets the vector table.
    /// </summary>
    /// <value>
    /// The vector table.
    /// </value>
    public VectorTable VectorTable
    {
        get { return m_vectorTable; }
        set { m_vectorTable = value; }
    }
    

    public ProgramImage()
    {
    }

    public ProgramImage(UInt32 NumChunks,
    UInt32 ProgramEntry,
    UInt32 EraseTokens,
    VectorTable VectorTable)
    {
        this.m_numChunks = NumChunks;
        this.m_programEntry = ProgramEntry;
        this.m_eraseTokens = EraseTokens;
        this.m_vectorTable = VectorTable;
    }

    /// <summary>
    /// Allocates exactly GetSize bytes, which must match what WriteTo writes or the write runs past
    /// the end of the array.
    /// </summary>
    public byte[] ToBytes()
    {
        byte[] data = new byte[GetSize()];
        WriteTo(data, 0);
        return data;
    }
    /// <summary>
    /// Layout is three 32-bit fields and then the vector table, 4+4+4+192 = 204 bytes. Returns the
    /// position after the last byte written.
    /// </summary>
    public Int32 WriteTo(byte[] buffer, Int32 pos)
    {
        pos = PrimitiveCodec.WriteUInt32(buffer, pos, this.NumChunks);
        pos = PrimitiveCodec.WriteUInt32(buffer, pos, this.ProgramEntry);
        pos = PrimitiveCodec.WriteUInt32(buffer, pos, this.EraseTokens);
        // VectorTable must be set; the default instance is created with the field, but a null
        // passed in through the property or constructor is kept.
        pos = this.VectorTable.WriteTo(buffer, pos);
        return pos;
    }
    public static ProgramImage FromBytes(byte[] buffer)
    {
        return FromBytesAt(buffer, 0);
    }
    public static ProgramImage FromBytesAt(byte[] buffer, int pos)
    {
        ProgramImage newMessage = new ProgramImage();

        newMessage.ReadFrom(buffer, pos);
        return newMessage;
    }
    /// <summary>
    /// Reads fields in the same order WriteTo writes them; the vector table's bytes are filled into
    /// the existing table's array.
    /// </summary>
    public Int32 ReadFrom(byte[] buffer, Int32 pos)
    {
        pos = PrimitiveCodec.ReadUInt32(buffer, pos, out this.m_numChunks);
        pos = PrimitiveCodec.ReadUInt32(buffer, pos, out this.m_programEntry);
        pos = PrimitiveCodec.ReadUInt32(buffer, pos, out this.m_eraseTokens);
        pos = this.VectorTable.ReadFrom(buffer, pos);
        return pos;
    }

    /// <summary>
    /// Must stay in step with WriteTo and ReadFrom: one 4 for each UInt32 field, in order.
    /// </summary>
    public Int32 GetSize()
    {
        Int32 size = 0;
        size += 4;
        size += 4;
        size += 4;
        size += this.VectorTable.GetSize();

        return size;
    }
    public override string ToString()
    {
        string str = "{";
        str += "num_chunks: ";
        str += "0x" + this.NumChunks.ToString("x8");
        str += ", ";
        str += "program_entry: ";
        str += "0x" + this.ProgramEntry.ToString("x8");
        str += ", ";
        str += "erase_tokens: ";
        str += "0x" + this.EraseTokens.ToString("x8");
        str += ", ";
        str += "vector_table: ";
        str += this.VectorTable.ToString();
        str += "}\n";
        return str;
    }
}
