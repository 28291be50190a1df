/*
 * Defines message classes that turn protocol records into bytes and back, one class per record,
 * all on the same pattern. ToBytes asks SerialLength for the exact size, allocates that buffer and
 * calls Serialize at offset 0; the static FromBytes builds a default instance and calls
 * Deserialize on it. Serialize and Deserialize write or read the fields in a fixed order, starting
 * at the given offset, and return the offset just past the last byte, so records can be chained in
 * one buffer. Primitive fields go through PrimitiveCodec or EnumCodec, and nested records encode
 * themselves through WriteTo, ReadFrom and GetSerializedSize.
 */
using System;
using Oblania.Generated;

/// <summary>
/// Wraps a single NodeTestConfig, and its encoding is only that config's own bytes, with no header
/// or length added around them.
/// </summary>
public class RunParamsMessage : IGroupCodec
{
     private NodeTestConfig m_runParams;
    
    public NodeTestConfig RunParams
    {
        get { return m_runParams; }
        set { m_runParams = value; }
    }
     
    // Constructors
    public RunParamsMessage()
    {
        // Deserialize reads into the existing m_runParams object rather than creating one, so the
        // default constructor that FromBytes uses has to allocate it first.
        m_runParams = new NodeTestConfig();    
    }
    
    public RunParamsMessage(NodeTestConfig a_runParams)
    {
        m_runParams = a_runParams;
    }
    
    // Serialization functions
    public byte[] ToBytes()
    {
        // The buffer is exactly SerialLength() bytes long, so any change to the fields that
        // Serialize writes must be matched in SerialLength, or the write runs past the end or
        // leaves trailing bytes.
        byte[] buffer = new byte[SerialLength()];
        Serialize(buffer, 0);
        return buffer;
    }
    
    /// <summary>
    /// The caller must leave at least SerialLength() bytes free from offset; the returned value is
    /// offset plus that length and can be passed straight to the next codec's Serialize.
    /// </summary>
    public int Serialize(byte[] buffer, int offset)
    {
     offset = m_runParams.WriteTo(buffer,offset);
     return offset;
    }
    
    // DeSerialization functions
    public static RunParamsMessage FromBytes(byte[] buffer)
    {
        // Reads from the start of the buffer, so any bytes after the record are ignored.
        return FromBytes(buffer, 0);
    }
    
    /// <summary>
    /// The end offset returned by Deserialize is dropped here; a caller that needs to know how many
    /// bytes were consumed should call Deserialize on an instance instead.
    /// </summary>
    public static RunParamsMessage FromBytes(byte[] buffer, int offset)
    {
        RunParamsMessage a_RunParamsMessage = new RunParamsMessage();
        a_RunParamsMessage.Deserialize(buffer, offset);
        return a_RunParamsMessage;
    }
    
    public int Deserialize(byte[] buffer, int offset)
    {
     // Fields are overwritten in place and the offset advances by however many bytes the nested
     // config reads.
     offset = m_runParams.ReadFrom(buffer,offset);
     return offset;
    }
    
    public int SerialLength()
    {
        int my_length = 0;
     // The size comes entirely from the nested config, so it changes whenever the config's
     // contents change its encoded size.
     my_length += m_runParams.GetSerializedSize();
     return my_length;
    }
    
    public override string ToString()
    {
        // Produces the field name followed by the nested object's own text inside braces, and ends
        // in a newline, as every ToString in this file does.
        string stringRepresentation = "{";
        stringRepresentation+="runParams: ";
         stringRepresentation+= m_runParams.ToString();
         stringRepresentation+="}\n";
        return stringRepresentation;
    }
    
}  // RunParamsMessage
/// <summary>
/// Carries one interface-type enum value, which EnumCodec encodes; it also satisfies
/// IRecordSerializer through the lower-case wrappers at the end of the class.
/// </summary>
public class InterfaceInfo : IGroupCodec, IRecordSerializer
{
     private EnumCodec.InterfaceType m_iface; 
    
    public EnumCodec.InterfaceType Interface
    {
        get { return m_iface; }
        set { m_iface = value; }
    }
     
    // Constructors
    public InterfaceInfo()
    {
    }
    
    public InterfaceInfo(EnumCodec.InterfaceType a_iface)
    {
        m_iface = a_iface;
    }
    
    // Serialization functions
    public byte[] ToBytes()
    {
        byte[] buffer = new byte[SerialLength()];
        Serialize(buffer, 0);
        return buffer;
    }
    
    public int Serialize(byte[] buffer, int offset)
    {
     // The encoding of the enum is left wholly to EnumCodec, so the byte width and layout are
     // whatever WriteInterfaceType produces for this value.
     offset = EnumCodec.WriteInterfaceType(buffer, offset, Interface);
     return offset;
    }
    
    // DeSerialization functions
    public static InterfaceInfo FromBytes(byte[] buffer)
    {
        return FromBytes(buffer, 0);
    }
    
    public static InterfaceInfo FromBytes(byte[] buffer, int offset)
    {
        InterfaceInfo a_InterfaceInfo = new InterfaceInfo();
        a_InterfaceInfo.Deserialize(buffer, offset);
        return a_InterfaceInfo;
    }
    
    public int Deserialize(byte[] buffer, int offset)
    {
     // The out argument stores directly into the backing field, which bypasses the Interface
     // setter.
     offset = EnumCodec.ReadInterfaceType(buffer, offset, out m_iface);
     return offset;
    }
    
    public int SerialLength()
    {
        int my_length = 0;
     // The length is requested from EnumCodec for the current value instead of being a fixed
     // count, so it has to agree with what WriteInterfaceType writes for that same value.
     my_length += EnumCodec.InterfaceTypeLength(Interface); // iface
     return my_length;
    }
    
    public override string ToString()
    {
        string stringRepresentation = "{";
        stringRepresentation+="iface: ";
        // Prints the enum name from Enum.ToString, or its number if the value is not one of the
        // defined names.
        stringRepresentation+= Interface.ToString();
         stringRepresentation+="}\n";
        return stringRepresentation;
    }
    

    // IRecordSerializer's write, length and read: the same as Serialize, SerialLength and Deserialize.
    public int serialize(byte[] buffer, int offset) { return Serialize(buffer, offset); }
    public int serialLength() { return SerialLength(); }
    public int deserialize(byte[] buffer, int offset) { return Deserialize(buffer, offset); }
}  // InterfaceInfo
// MacAddress2
public class BootloaderStatus : IGroupCodec
{
     /// <summary>
     /// Nested record that is written before the two 32-bit fields, so its encoded size sets where
     /// they begin.
     /// </summary>
     private DeviceInfo3 m_version; 
    
    public DeviceInfo3 Version
    {
        get { return m_version; }
        set { m_version = value; }
    }

	private UInt32 m_bootloader_present; 
    
    public UInt32 BootloaderPresent
    {
        get { return m_bootloader_present; }
        set { m_bootloader_present = value; }
    }

	private UInt32 m_bootloader_version; 
    
    public UInt32 BootloaderVersion
    {
        get { return m_bootloader_version; }
        set { m_bootloader_version = value; }
    }
     
    // Constructors
    public BootloaderStatus()
    {
        // Only the nested record needs allocating, because Deserialize calls ReadFrom on it; the
        // two UInt32 fields start at zero.
        m_version = new DeviceInfo3();    
    }
    
    public BootloaderStatus(DeviceInfo3 a_version,UInt32 a_bootloader_present,UInt32 a_bootloader_version)
    {
        m_version = a_version;
        m_bootloader_present = a_bootloader_present;
        m_bootloader_version = a_bootloader_version;
    }
    
    // Serialization functions
    public byte[] ToBytes()
    {
        byte[] buffer = new byte[SerialLength()];
        Serialize(buffer, 0);
        return buffer;
    }
    
    /// <summary>
    /// Order on the wire: the version record, then bootloader_present, then bootloader_version,
    /// each 32-bit value taking four bytes.
    /// </summary>
    public int Serialize(byte[] buffer, int offset)
    {
     offset = m_version.WriteTo(buffer,offset);
     offset = PrimitiveCodec.WriteUInt32(buffer, offset, BootloaderPresent);
     offset = PrimitiveCodec.WriteUInt32(buffer, offset, BootloaderVersion);
     return offset;
    }
    
    // DeSerialization functions
    public static BootloaderStatus FromBytes(byte[] buffer)
    {
        return FromBytes(buffer, 0);
    }
    
    public static BootloaderStatus FromBytes(byte[] buffer, int offset)
    {
        BootloaderStatus a_BootloaderStatus = new BootloaderStatus();
        a_BootloaderStatus.Deserialize(buffer, offset);
        return a_BootloaderStatus;
    }
    
    public int Deserialize(byte[] buffer, int offset)
    {
     // This must read in exactly the order Serialize writes, or each field picks up a neighbour's
     // bytes.
     offset = m_version.ReadFrom(buffer,offset);
     offset = PrimitiveCodec.ReadUInt32(buffer, offset, out m_bootloader_present);
     offset = PrimitiveCodec.ReadUInt32(buffer, offset, out m_bootloader_version);
     return offset;
    }
    
    public int SerialLength()
    {
        int my_length = 0;
     // Example: if the version record encodes to 6 bytes, the total is 6 + 4 + 4 = 14.
     my_length += m_version.GetSerializedSize();
     my_length += 4; //bootloader_present
     my_length += 4; //bootloader_version
     return my_length;
    }
    
    public override string ToString()
    {
        string stringRepresentation = "{";
        stringRepresentation+="version: ";
         stringRepresentation+= m_version.ToString();
         stringRepresentation+=", ";
        stringRepresentation+="bootloader_present: ";
        // The x8 format gives eight lowercase hex digits with leading zeros, so a value of 1
        // prints as 0x00000001.
        stringRepresentation+= "0x"+BootloaderPresent.ToString("x8");
         stringRepresentation+=", ";
        stringRepresentation+="bootloader_version: ";
        stringRepresentation+= "0x"+BootloaderVersion.ToString("x8");
         stringRepresentation+="}\n";
        return stringRepresentation;
    }
    
}  // BootloaderStatus
/// <summary>
/// A fixed three-byte record holding a block number, an offset and a length, each a single byte in
/// that order.
/// </summary>
public class BlockDescriptor : IGroupCodec
{
     private byte m_block_number; 
    
    public byte BlockNumber
    {
        get { return m_block_number; }
        set { m_block_number = value; }
    }

	private byte m_block_offset; 
    
    public byte BlockOffset
    {
        get { return m_block_offset; }
        set { m_block_offset = value; }
    }

	private byte m_block_length; 
    
    public byte BlockLength
    {
        get { return m_block_length; }
        set { m_block_length = value; }
    }
     
    // Constructors
    public BlockDescriptor()
    {
    }
    
    public BlockDescriptor(byte a_block_number,byte a_block_offset,byte a_block_length)
    {
        m_block_number = a_block_number;
        m_block_offset = a_block_offset;
        m_block_length = a_block_length;
    }
    
    // Serialization functions
    public byte[] ToBytes()
    {
        byte[] buffer = new byte[SerialLength()];
        Serialize(buffer, 0);
        return buffer;
    }
    
    public int Serialize(byte[] buffer, int offset)
    {
     // Each WriteByte advances the offset by one, so the returned offset is always the start
     // offset plus 3.
     offset = PrimitiveCodec.WriteByte(buffer, offset, BlockNumber);
     offset = PrimitiveCodec.WriteByte(buffer, offset, BlockOffset);
     offset = PrimitiveCodec.WriteByte(buffer, offset, BlockLength);
     return offset;
    }
    
    // DeSerialization functions
    public static BlockDescriptor FromBytes(byte[] buffer)
    {
        return FromBytes(buffer, 0);
    }
    
    public static BlockDescriptor FromBytes(byte[] buffer, int offset)
    {
        BlockDescriptor a_BlockDescriptor = new BlockDescriptor();
        a_BlockDescriptor.Deserialize(buffer, offset);
        return a_BlockDescriptor;
    }
    
    public int Deserialize(byte[] buffer, int offset)
    {
     offset = PrimitiveCodec.ReadByte(buffer, offset, out m_block_number);
     offset = PrimitiveCodec.ReadByte(buffer, offset, out m_block_offset);
     offset = PrimitiveCodec.ReadByte(buffer, offset, out m_block_length);
     return offset;
    }
    
    public int SerialLength()
    {
        int my_length = 0;
     my_length += 1; //block_number
     my_length += 1; //block_offset
     my_length += 1; //block_length
     // The length never depends on the field values, so a buffer of 3 bytes always holds one
     // descriptor.
     return my_length;
    }
    
    public override string ToString()
    {
        string stringRepresentation = "{";
        stringRepresentation+="block_number: ";
        // The x2 format prints two lowercase hex digits, for example 0x0a for 10.
        stringRepresentation+= "0x"+BlockNumber.ToString("x2");
         stringRepresentation+=", ";
        stringRepresentation+="block_offset: ";
        stringRepresentation+= "0x"+BlockOffset.ToString("x2");
         stringRepresentation+=", ";
        stringRepresentation+="block_length: ";
        stringRepresentation+= "0x"+BlockLength.ToString("x2");
         stringRepresentation+="}\n";
        return stringRepresentation;
    }
    
}  // BlockDescriptor
/// <summary>
/// A checksum, a length byte and up to 64 data bytes, where only the first Length bytes of Data are
/// written or read.
/// </summary>
public class ChecksummedBlock : IGroupCodec
{
     /// <summary>
     /// Same value as the literal 64 that caps the loops below, so the two need to change together.
     /// </summary>
     public const uint MaxDataLength = 64;
     private UInt16 m_checksum; 
    
    public UInt16 Checksum
    {
        get { return m_checksum; }
        set { m_checksum = value; }
    }

	private byte m_block_length; 
    
    public byte Length
    {
        get { return m_block_length; }
        set { m_block_length = value; }
    }
     
	private byte[] m_data; 
    
    public byte[] Data
    {
        get { return m_data; }
        set { m_data = value; }
    }
     
    // Constructors
    public ChecksummedBlock()
    {
        // FromBytes depends on this 64-byte array, since Deserialize fills the existing m_data
        // rather than allocating one sized to the length it reads.
        m_data = new byte[64];
    }
    
    public ChecksummedBlock(UInt16 a_checksum,byte a_block_length,byte[] a_data)
    {
        m_checksum = a_checksum;
        m_block_length = a_block_length;
        // The caller's array is stored as is, so later changes to that array are seen by this
        // block, and it must hold at least min(Length, 64) bytes for Serialize.
        m_data = a_data;
    }
    
    // Serialization functions
    public byte[] ToBytes()
    {
        byte[] buffer = new byte[SerialLength()];
        Serialize(buffer, 0);
        return buffer;
    }
    
    public int Serialize(byte[] buffer, int offset)
    {
     // Layout: two checksum bytes, one length byte, then the data bytes.
     offset = PrimitiveCodec.WriteUInt16(buffer, offset, Checksum);
     offset = PrimitiveCodec.WriteByte(buffer, offset, Length);
        // The Length byte goes out unchanged, but at most 64 data bytes follow it, whatever its
        // value.
        for(uint i=0;i<Length && i<64;i++)
        {
            offset = PrimitiveCodec.WriteByte(buffer, offset, Data[i]);
        }
     return offset;
    }
    
    // DeSerialization functions
    public static ChecksummedBlock FromBytes(byte[] buffer)
    {
        return FromBytes(buffer, 0);
    }
    
    public static ChecksummedBlock FromBytes(byte[] buffer, int offset)
    {
        ChecksummedBlock a_ChecksummedBlock = new ChecksummedBlock();
        a_ChecksummedBlock.Deserialize(buffer, offset);
        return a_ChecksummedBlock;
    }
    
    public int Deserialize(byte[] buffer, int offset)
    {
     offset = PrimitiveCodec.ReadUInt16(buffer, offset, out m_checksum);
     offset = PrimitiveCodec.ReadByte(buffer, offset, out m_block_length);
        // The data count comes from the length byte just read, capped at 64; entries of m_data
        // past that count keep what they held before, which is zero on a fresh instance.
        for(uint i=0;i<Length && i<64;i++)
        {
            offset = PrimitiveCodec.ReadByte(buffer, offset, out m_data[i]);
        }
     return offset;
    }
    
    public int SerialLength()
    {
        int my_length = 0;
     my_length += 2; //checksum
     my_length += 1; //block_length
        // Example: Length 10 gives 2 + 1 + 10 = 13 bytes, and Length 200 gives 2 + 1 + 64 = 67,
        // the same cap that Serialize uses.
        for(int i=0;i<Length && i<64;i++)
        {
        my_length += 1; //data[i]
        }
     return my_length;
    }
    
    public override string ToString()
    {
        string stringRepresentation = "{";
        stringRepresentation+="checksum: ";
        stringRepresentation+= "0x"+Checksum.ToString("x4");
         stringRepresentation+=", ";
        stringRepresentation+="block_length: ";
        stringRepresentation+= "0x"+Length.ToString("x2");
         stringRepresentation+=", ";
        stringRepresentation+="data: ";
        string separator_data = "[";
        // Lists the first Length bytes of Data as two-digit hex inside brackets, giving [] when
        // Length is zero.
        for (int i=0;i<Length;i++)
        {
            stringRepresentation+=separator_data;
            stringRepresentation+= "0x"+Data[i].ToString("x2");
            separator_data = ", ";
        }
        stringRepresentation+="]";         stringRepresentation+="}\n";
        return stringRepresentation;
    }
    
}  // ChecksummedBlock
/// <summary>
/// Like ChecksummedBlock, but two leading bytes give the block number and offset, placing the
/// payload within a larger transfer.
/// </summary>
public class IndexedChecksummedBlock : IGroupCodec
{
     /// <summary>
     /// Matches the literal 64 used as the cap in this class's loops.
     /// </summary>
     public const uint MaxDataLength = 64;
     private byte m_block_number; 
    
    public byte BlockNumber
    {
        get { return m_block_number; }
        set { m_block_number = value; }
    }

	private byte m_block_offset; 
    
    public byte BlockOffset
    {
        get { return m_block_offset; }
        set { m_block_offset = value; }
    }

	private UInt16 m_checksum; 
    
    public UInt16 Checksum
    {
        get { return m_checksum; }
        set { m_checksum = value; }
    }

	private byte m_block_length; 
    
    public byte BlockLength
    {
        get { return m_block_length; }
        set { m_block_length = value; }
    }
     
	private byte[] m_data; 
    
    public byte[] Data
    {
        get { return m_data; }
        set { m_data = value; }
    }
     
    // Constructors
    public IndexedChecksummedBlock()
    {
        // Deserialize reads into this array, so it must be allocated before FromBytes calls it.
        m_data = new byte[64];
    }
    
    public IndexedChecksummedBlock(byte a_block_number,byte a_block_offset,UInt16 a_checksum,byte a_block_length,byte[] a_data)
    {
        m_block_number = a_block_number;
        m_block_offset = a_block_offset;
        m_checksum = a_checksum;
        m_block_length = a_block_length;
        // The array reference is kept, not copied, and must be at least min(BlockLength, 64) long
        // when the block is serialized.
        m_data = a_data;
    }
    
    // Serialization functions
    public byte[] ToBytes()
    {
        byte[] buffer = new byte[SerialLength()];
        Serialize(buffer, 0);
        return buffer;
    }
    
    public int Serialize(byte[] buffer, int offset)
    {
     // Layout: number, offset, two checksum bytes, length, then the data, a five-byte header in
     // all before the payload.
     offset = PrimitiveCodec.WriteByte(buffer, offset, BlockNumber);
     offset = PrimitiveCodec.WriteByte(buffer, offset, BlockOffset);
     offset = PrimitiveCodec.WriteUInt16(buffer, offset, Checksum);
     offset = PrimitiveCodec.WriteByte(buffer, offset, BlockLength);
        // At most 64 data bytes follow the length byte, even when BlockLength is larger.
        for(uint i=0;i<BlockLength && i<64;i++)
        {
            offset = PrimitiveCodec.WriteByte(buffer, offset, Data[i]);
        }
     return offset;
    }
    
    // DeSerialization functions
    public static IndexedChecksummedBlock FromBytes(byte[] buffer)
    {
        return FromBytes(buffer, 0);
    }
    
    public static IndexedChecksummedBlock FromBytes(byte[] buffer, int offset)
    {
        IndexedChecksummedBlock a_IndexedChecksummedBlock = new IndexedChecksummedBlock();
        a_IndexedChecksummedBlock.Deserialize(buffer, offset);
        return a_IndexedChecksummedBlock;
    }
    
    public int Deserialize(byte[] buffer, int offset)
    {
     offset = PrimitiveCodec.ReadByte(buffer, offset, out m_block_number);
     offset = PrimitiveCodec.ReadByte(buffer, offset, out m_block_offset);
     offset = PrimitiveCodec.ReadUInt16(buffer, offset, out m_checksum);
     offset = PrimitiveCodec.ReadByte(buffer, offset, out m_block_length);
        // The field order matches Serialize; the number of data bytes comes from the block_length
        // just read and never exceeds 64.
        for(uint i=0;i<BlockLength && i<64;i++)
        {
            offset = PrimitiveCodec.ReadByte(buffer, offset, out m_data[i]);
        }
     return offset;
    }
    
    public int SerialLength()
    {
        int my_length = 0;
     my_length += 1; //block_number
     my_length += 1; //block_offset
     my_length += 2; //checksum
     my_length += 1; //block_length
        // Example: BlockLength 3 gives 1 + 1 + 2 + 1 + 3 = 8 bytes, and an empty block is the
        // 5-byte header alone.
        for(int i=0;i<BlockLength && i<64;i++)
        {
        my_length += 1; //data[i]
        }
     return my_length;
    }
    
    public override string ToString()
    {
        string stringRepresentation = "{";
        stringRepresentation+="block_number: ";
        stringRepresentation+= "0x"+BlockNumber.ToString("x2");
         stringRepresentation+=", ";
        stringRepresentation+="block_offset: ";
        stringRepresentation+= "0x"+BlockOffset.ToString("x2");
         stringRepresentation+=", ";
        stringRepresentation+="checksum: ";
        stringRepresentation+= "0x"+Checksum.ToString("x4");
         stringRepresentation+=", ";
        stringRepresentation+="block_length: ";
        stringRepresentation+= "0x"+BlockLength.ToString("x2");
         stringRepresentation+=", ";
        stringRepresentation+="data: ";
        string separator_data = "[";
        // Shows the first BlockLength data bytes in two-digit hex within brackets.
        for (int i=0;i<BlockLength;i++)
        {
            stringRepresentation+=separator_data;
            stringRepresentation+= "0x"+Data[i].ToString("x2");
            separator_data = ", ";
        }
        stringRepresentation+="]";         stringRepresentation+="}\n";
        return stringRepresentation;
    }
    
}  // IndexedChecksummedBlock
/// <summary>
/// A one-byte status code with no other content; it always encodes to exactly one byte.
/// </summary>
public class StatusResponse : IGroupCodec
{
     private byte m_status; 
    
    public byte Status
    {
        get { return m_status; }
        set { m_status = value; }
    }
     
    // Constructors
    public StatusResponse()
    {
    }
    
    public StatusResponse(byte a_status)
    {
        m_status = a_status;
    }
    
    // Serialization functions
    public byte[] ToBytes()
    {
        byte[] buffer = new byte[SerialLength()];
        Serialize(buffer, 0);
        return buffer;
    }
    
    public int Serialize(byte[] buffer, int offset)
    {
     // The returned offset is always one past the input offset.
     offset = PrimitiveCodec.WriteByte(buffer, offset, Status);
     return offset;
    }
    
    // DeSerialization functions
    public static StatusResponse FromBytes(byte[] buffer)
    {
        return FromBytes(buffer, 0);
    }
    
    public static StatusResponse FromBytes(byte[] buffer, int offset)
    {
        StatusResponse a_StatusResponse = new StatusResponse();
        a_StatusResponse.Deserialize(buffer, offset);
        return a_StatusResponse;
    }
    
    public int Deserialize(byte[] buffer, int offset)
    {
     offset = PrimitiveCodec.ReadByte(buffer, offset, out m_status);
     return offset;
    }
    
    public int SerialLength()
    {
        int my_length = 0;
     my_length += 1; //status
     return my_length;
    }
    
    public override string ToString()
    {
        string stringRepresentation = "{";
        stringRepresentation+="status: ";
        // Printed as two hex digits, for example 0x00 or 0xff.
        stringRepresentation+= "0x"+Status.ToString("x2");
         stringRepresentation+="}\n";
        return stringRepresentation;
    }
    
}  // StatusResponse
// StatusReport
/// <summary>
/// Encoded exactly like PayloadEcho: the table with nothing around it.
/// </summary>
public class PayloadMessage2 : IGroupCodec
{
     private RatioLifetimeTable m_data; 
    
    public RatioLifetimeTable Data
    {
        get { return m_data; }
        set { m_data = value; }
    }
     
    // Constructors
    public PayloadMessage2()
    {
        // Deserialize fills m_data by calling ReadFrom on it, so an instance has to exist before
        // FromBytes uses this object.
        m_data = new RatioLifetimeTable();    
    }
    
    public PayloadMessage2(RatioLifetimeTable a_data)
    {
        m_data = a_data;
    }
    
    // Serialization functions
    public byte[] ToBytes()
    {
        byte[] buffer = new byte[SerialLength()];
        Serialize(buffer, 0);
        return buffer;
    }
    
    public int Serialize(byte[] buffer, int offset)
    {
     // The table writes itself starting at offset, and nothing else is added before or after it.
     offset = m_data.WriteTo(buffer,offset);
     return offset;
    }
    
    // DeSerialization functions
    public static PayloadMessage2 FromBytes(byte[] buffer)
    {
        return FromBytes(buffer, 0);
    }
    
    public static PayloadMessage2 FromBytes(byte[] buffer, int offset)
    {
        PayloadMessage2 a_PayloadMessage2 = new PayloadMessage2();
        a_PayloadMessage2.Deserialize(buffer, offset);
        return a_PayloadMessage2;
    }
    
    public int Deserialize(byte[] buffer, int offset)
    {
     offset = m_data.ReadFrom(buffer,offset);
     return offset;
    }
    
    public int SerialLength()
    {
        int my_length = 0;
     // The size is whatever the table reports for its current contents.
     my_length += m_data.GetSerializedSize();
     return my_length;
    }
    
    public override string ToString()
    {
        string stringRepresentation = "{";
        stringRepresentation+="data: ";
         stringRepresentation+= m_data.ToString();
         stringRepresentation+="}\n";
        return stringRepresentation;
    }
    
}  // PayloadMessage2
/// <summary>
/// Wraps one RatioLifetimeTable and encodes it as the table's own bytes, with no header and no
/// length prefix.
/// </summary>
public class PayloadEcho : IGroupCodec
{
     private RatioLifetimeTable m_data; 
    
    public RatioLifetimeTable Data
    {
        get { return m_data; }
        set { m_data = value; }
    }
     
    // Constructors
    public PayloadEcho()
    {
        // Allocated up front because Deserialize reads into the existing table rather than
        // replacing it.
        m_data = new RatioLifetimeTable();    
    }
    
    public PayloadEcho(RatioLifetimeTable a_data)
    {
        m_data = a_data;
    }
    
    // Serialization functions
    public byte[] ToBytes()
    {
        byte[] buffer = new byte[SerialLength()];
        Serialize(buffer, 0);
        return buffer;
    }
    
    public int Serialize(byte[] buffer, int offset)
    {
     offset = m_data.WriteTo(buffer,offset);
     return offset;
    }
    
    // DeSerialization functions
    public static PayloadEcho FromBytes(byte[] buffer)
    {
        return FromBytes(buffer, 0);
    }
    
    public static PayloadEcho FromBytes(byte[] buffer, int offset)
    {
        PayloadEcho a_PayloadEcho = new PayloadEcho();
        a_PayloadEcho.Deserialize(buffer, offset);
        return a_PayloadEcho;
    }
    
    public int Deserialize(byte[] buffer, int offset)
    {
     // The returned offset is the input offset plus however many bytes the table consumed.
     offset = m_data.ReadFrom(buffer,offset);
     return offset;
    }
    
    public int SerialLength()
    {
        int my_length = 0;
     // Must agree with what WriteTo writes, because ToBytes allocates exactly this many bytes.
     my_length += m_data.GetSerializedSize();
     return my_length;
    }
    
    public override string ToString()
    {
        string stringRepresentation = "{";
        stringRepresentation+="data: ";
         stringRepresentation+= m_data.ToString();
         stringRepresentation+="}\n";
        return stringRepresentation;
    }
    
}  // PayloadEcho
