using System;
using System.Linq;

/// <summary>
/// Fixed-size header describing one module data block, as carried in a write-module reply. Every
/// field is a plain scalar, so the encoded form is always 21 bytes.
/// </summary>
public class ModuleHeader2 
{
#region Member Variables 
    private ushort structLength;
    private uint reserved;
    private uint sessionId;
    private byte moduleIndex;
    private ushort moduleId;
    private ushort moduleSubId;
    private ushort dataLength;
    private uint offsetIntoModule;
#endregion
#region Public Properties 

    public ushort StructLength
    {
        get { return this.structLength; }
        set { this.structLength = value; }
    }

    public uint Reserved
    {
        get { return this.reserved; }
        set { this.reserved = value; }
    }

    public uint SessionId
    {
        get { return this.sessionId; }
        set { this.sessionId = value; }
    }

    public byte ModuleIndex
    {
        get { return this.moduleIndex; }
        set { this.moduleIndex = value; }
    }

    public ushort ModuleId
    {
        get { return this.moduleId; }
        set { this.moduleId = value; }
    }

    public ushort ModuleSubId
    {
        get { return this.moduleSubId; }
        set { this.moduleSubId = value; }
    }

    public ushort DataLength
    {
        get { return this.dataLength; }
        set { this.dataLength = value; }
    }

    public uint OffsetIntoModule
    {
        get { return this.offsetIntoModule; }
        set { this.offsetIntoModule = value; }
    }

#endregion
#region Constructors 

    public ModuleHeader2()
    {
    }

    /// <summary>
    /// Fields are stored as given and nothing is checked here; dataLength and structLength are not
    /// tied to any data this object holds.
    /// </summary>
    public ModuleHeader2(ushort structLength, uint reserved, uint sessionId, byte moduleIndex, ushort moduleId, ushort moduleSubId, ushort dataLength, uint offsetIntoModule) : this()
    {
        this.structLength = structLength;
        this.reserved = reserved;
        this.sessionId = sessionId;
        this.moduleIndex = moduleIndex;
        this.moduleId = moduleId;
        this.moduleSubId = moduleSubId;
        this.dataLength = dataLength;
        this.offsetIntoModule = offsetIntoModule;
    }
#endregion
#region Serialization/Deserialization 

    /// <summary>
    /// Serialize this instance into an array of bytes. 
    /// </summary>
    /// <returns>Byte array containing the serialized instance data.</returns>
    public byte[] Serialize()
    {
        // The buffer is sized from GetSerializedSize, so the two must stay in step with
        // SerializeTo or the write runs past the end.
        byte[] buffer = new byte[this.GetSerializedSize()];
        this.SerializeTo(buffer, 0);
        return buffer;
    }

    /// <summary>
    /// Serialize this instance’s data into the provided byte array. 
    /// </summary>
    /// <param name="buffer">A reference to the array to serialize this instance’s data into. </param>
    /// <param name="offset">Byte position in the provided array to start writing this instance’s data at.</param>
    /// <returns>The position in the array after the written data.</returns> 
    public int SerializeTo(byte[] buffer, int offset)
    {
        // Fields go out little-endian in declaration order with no padding. The order here must
        // match DeserializeFrom and GetSerializedSize exactly, since the peer reads by position.
        offset = PrimitiveCodec.WriteUInt16LittleEndian(buffer, offset, this.structLength);
        offset = PrimitiveCodec.WriteUInt32LittleEndian(buffer, offset, this.reserved);
        offset = PrimitiveCodec.WriteUInt32LittleEndian(buffer, offset, this.sessionId);
        // moduleIndex is a single byte, so the fields after it sit at odd offsets, for example
        // moduleId at offset 11.
        offset = PrimitiveCodec.WriteByteLittleEndian(buffer, offset, this.moduleIndex);
        offset = PrimitiveCodec.WriteUInt16LittleEndian(buffer, offset, this.moduleId);
        offset = PrimitiveCodec.WriteUInt16LittleEndian(buffer, offset, this.moduleSubId);
        offset = PrimitiveCodec.WriteUInt16LittleEndian(buffer, offset, this.dataLength);
        offset = PrimitiveCodec.WriteUInt32LittleEndian(buffer, offset, this.offsetIntoModule);
        return offset;
    }

    /// <summary>
    /// Deserialize an instance from a given series of bytes. 
    /// </summary>
    /// <param name="buffer">Byte array to deserialize an instance of <see cref="ModuleHeader2"/> from.</param>
    /// <returns>Instance of <see cref="ModuleHeader2"/> initialized with the given byte array.</returns>
    public static ModuleHeader2 Deserialize(byte[] buffer)
    {
        // Reads from the start of the buffer; trailing bytes are ignored.
        return ModuleHeader2.DeserializeAt(buffer, 0);
    }

    /// <summary>
    /// Deserialize an instance from a given series of bytes. 
    /// </summary>
    /// <param name="buffer">Byte array to deserialize an instance of <see cref="ModuleHeader2"/> from.</param>
    /// <param name="index">Current index (zero-based) into the provided byte array being read.</param>
    /// <returns>Instance of <see cref="ModuleHeader2"/> initialized with the given byte array and at the specified index position.</returns>
    public static ModuleHeader2 DeserializeAt(byte[] buffer, int index)
    {
        ModuleHeader2 instance = new ModuleHeader2();
        instance.DeserializeFrom(buffer, index);
        return instance;
    }

    /// <summary>
    /// Deserialize the specified byte array into this instance. 
    /// </summary>
    /// <param name="buffer">Byte array to read from.</param>
    /// <param name="index">Index (zero-based) into the byte array to begin reading from.</param>
    /// <returns>The position in the array after the data read.</returns>
    public int DeserializeFrom(byte[] buffer, int index)
    {
        // Reads in the same order SerializeTo writes. A buffer shorter than 21 bytes from index
        // fails inside the primitive readers, after earlier fields have already been overwritten.
        index = PrimitiveCodec.ReadUInt16LittleEndian(buffer, index, out this.structLength);
        index = PrimitiveCodec.ReadUInt32LittleEndian(buffer, index, out this.reserved);
        index = PrimitiveCodec.ReadUInt32LittleEndian(buffer, index, out this.sessionId);
        index = PrimitiveCodec.ReadByteLittleEndian(buffer, index, out this.moduleIndex);
        index = PrimitiveCodec.ReadUInt16LittleEndian(buffer, index, out this.moduleId);
        index = PrimitiveCodec.ReadUInt16LittleEndian(buffer, index, out this.moduleSubId);
        index = PrimitiveCodec.ReadUInt16LittleEndian(buffer, index, out this.dataLength);
        index = PrimitiveCodec.ReadUInt32LittleEndian(buffer, index, out this.offsetIntoModule);
        return index;
    }

    /// <summary>
    /// Calculate the amount of bytes that would be produced by the serialization method (Serialize). 
    /// </summary>
    /// <returns>Number of bytes that would be written by the serialize method.</returns>
    public int GetSerializedSize()
    {
        // Sum of the field widths: 2+4+4+1+2+2+2+4 = 21.
        int size = 0;
        size += 2; // structLength
        size += 4; // reserved
        size += 4; // sessionId
        size += 1; // moduleIndex
        size += 2; // moduleId
        size += 2; // moduleSubId
        size += 2; // dataLength
        size += 4; // offsetIntoModule

        return size;
    }
#endregion
#region Object Overrides 

    /// <summary>
    /// Returns a <see cref="System.String"/> that represents the current <see cref="ModuleHeader2"/>.
    /// </summary>
    /// <returns>A <see cref="System.String"/> that represents the current <see cref="ModuleHeader2"/>.</returns>
    public override string ToString()
    {
        // Each value is printed in hex padded to its field width, for example a ushort of 5 prints
        // as 0x0005.
        string r = "{";
        r += "struct_length: "; r += "0x" + StructLength.ToString("x4"); r += ", ";
        r += "rsvd: "; r += "0x" + Reserved.ToString("x8"); r += ", ";
        r += "session_id: "; r += "0x" + SessionId.ToString("x8"); r += ", ";
        r += "module_index: "; r += "0x" + ModuleIndex.ToString("x2"); r += ", ";
        r += "module_id: "; r += "0x" + ModuleId.ToString("x4"); r += ", ";
        r += "module_sub_id: "; r += "0x" + ModuleSubId.ToString("x4"); r += ", ";
        r += "data_length: "; r += "0x" + DataLength.ToString("x4"); r += ", ";
        r += "offset_into_module: "; r += "0x" + OffsetIntoModule.ToString("x8"); r += "}\n";
        return r;
    }
#endregion

}
