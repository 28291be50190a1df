using System;
using System.Linq;

/// <summary>
/// Request for one module operation. The fixed prefix is followed by exactly one payload, chosen by
/// modOp. All five payload objects exist at once, but only the one that matches modOp is ever
/// encoded or decoded.
/// </summary>
public class ModOperation 
{
#region Member Variables 
    private uint reserved;
    private byte numOpData;
    private MmeCodec.ModOpType modOp;
    /// <summary>
    /// Every payload is created up front so that whichever case modOp selects never dereferences
    /// null.
    /// </summary>
    private ModuleHeader readModuleFromMemory = new ModuleHeader();
    private ModuleHeader readModuleFromNvm = new ModuleHeader();
    private ModuleInfoList startWriteSession = new ModuleInfoList();
    private ModuleDataChunk writeModule = new ModuleDataChunk();
    private CommitRequest commitModule = new CommitRequest();
#endregion
#region Public Properties 

    public uint Reserved
    {
        get { return this.reserved; }
        set { this.reserved = value; }
    }

    public byte NumOpData
    {
        get { return this.numOpData; }
        set { this.numOpData = value; }
    }

    public MmeCodec.ModOpType ModOp
    {
        get { return this.modOp; }
        set { this.modOp = value; }
    }

    public ModuleHeader ReadModuleFromMemory
    {
        get { return this.readModuleFromMemory; }
        set { this.readModuleFromMemory = value; }
    }

    public ModuleHeader ReadModuleFromNvm
    {
        get { return this.readModuleFromNvm; }
        set { this.readModuleFromNvm = value; }
    }

    public ModuleInfoList StartWriteSession
    {
        get { return this.startWriteSession; }
        set { this.startWriteSession = value; }
    }

    public ModuleDataChunk WriteModule
    {
        get { return this.writeModule; }
        set { this.writeModule = value; }
    }

    public CommitRequest CommitModule
    {
        get { return this.commitModule; }
        set { this.commitModule = value; }
    }
#endregion
#region Constructors 

    public ModOperation()
    {
    }

    /// <summary>
    /// Each overload sets only its own payload and leaves the others at defaults. The caller must
    /// pass a modOp that matches the payload, or a different, default payload gets encoded. There
    /// is no overload for the NVM read, so that payload has to be set through its property.
    /// </summary>
    public ModOperation(uint reserved, byte numOpData, MmeCodec.ModOpType modOp, ModuleHeader readModuleFromMemory) : this()
    {
        this.reserved = reserved;
        this.numOpData = numOpData;
        this.modOp = modOp;
        this.readModuleFromMemory = readModuleFromMemory;
    }

    public ModOperation(uint reserved, byte numOpData, MmeCodec.ModOpType modOp, ModuleInfoList startWriteSession) : this()
    {
        this.reserved = reserved;
        this.numOpData = numOpData;
        this.modOp = modOp;
        this.startWriteSession = startWriteSession;
    }

    public ModOperation(uint reserved, byte numOpData, MmeCodec.ModOpType modOp, ModuleDataChunk writeModule) : this()
    {
        this.reserved = reserved;
        this.numOpData = numOpData;
        this.modOp = modOp;
        this.writeModule = writeModule;
    }

    public ModOperation(uint reserved, byte numOpData, MmeCodec.ModOpType modOp, CommitRequest commitModule) : this()
    {
        this.reserved = reserved;
        this.numOpData = numOpData;
        this.modOp = modOp;
        this.commitModule = commitModule;
    }
#endregion
#region Serialization/Deserialization 

    /// <summary>
    /// Serialize this instance into an array of bytes. 
    /// </summary>
    /// <returns>Byte array containing the serialized instance data.</returns>
    public byte[] Serialize()
    {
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
        offset = PrimitiveCodec.WriteUInt32LittleEndian(buffer, offset, this.reserved);
        offset = PrimitiveCodec.WriteByteLittleEndian(buffer, offset, this.numOpData);
        // The op type must be written before the payload, because a reader uses it to decide which
        // payload layout follows.
        offset = MmeCodec.WriteModOpType(buffer, offset, this.modOp);

        // A modOp value not listed here writes only the prefix, with no payload and no error.
        switch (this.modOp)
        {
            case MmeCodec.ModOpType.kModOp_ReadModuleFromMemory:
                offset = this.readModuleFromMemory.Write(buffer, offset);
                break;

            case MmeCodec.ModOpType.kModOp_ReadModuleFromNVM:
                offset = this.readModuleFromNvm.Write(buffer, offset);
                break;

            case MmeCodec.ModOpType.kModOp_StartWriteSession:
                offset = this.startWriteSession.WriteTo(buffer, offset);
                break;

            case MmeCodec.ModOpType.kModOp_WriteModuleToMemory:
                offset = this.writeModule.WriteTo(buffer, offset);
                break;

            case MmeCodec.ModOpType.kModOp_CommitModuleToNVM:
                offset = this.commitModule.WriteTo(buffer, offset);
                break;
        }

        return offset;
    }

    /// <summary>
    /// Deserialize an instance from a given series of bytes. 
    /// </summary>
    /// <param name="buffer">Byte array to deserialize an instance of <see cref="ModOperation"/> from.</param>
    /// <returns>Instance of <see cref="ModOperation"/> initialized with the given byte array.</returns>
    public static ModOperation Deserialize(byte[] buffer)
    {
        return ModOperation.DeserializeAt(buffer, 0);
    }

    /// <summary>
    /// Deserialize an instance from a given series of bytes. 
    /// </summary>
    /// <param name="buffer">Byte array to deserialize an instance of <see cref="ModOperation"/> from.</param>
    /// <param name="index">Current index (zero-based) into the provided byte array being read.</param>
    /// <returns>Instance of <see cref="ModOperation"/> initialized with the given byte array and at the specified index position.</returns>
    public static ModOperation DeserializeAt(byte[] buffer, int index)
    {
        ModOperation instance = new ModOperation();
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
        index = PrimitiveCodec.ReadUInt32LittleEndian(buffer, index, out this.reserved);
        index = PrimitiveCodec.ReadByteLittleEndian(buffer, index, out this.numOpData);
        // The payload is picked from the op type just decoded. An unknown value reads no payload,
        // and the index stops after the prefix.
        index = MmeCodec.ReadModOpType(buffer, index, out this.modOp);

        switch (this.modOp)
        {
            case MmeCodec.ModOpType.kModOp_ReadModuleFromMemory:
                // Only the selected payload is overwritten. The other payload objects keep
                // whatever they held before, so a reused instance can carry stale data in fields
                // that no longer apply.
                index = this.readModuleFromMemory.Read(buffer, index);
                break;

            case MmeCodec.ModOpType.kModOp_ReadModuleFromNVM:
                index = this.readModuleFromNvm.Read(buffer, index);
                break;

            case MmeCodec.ModOpType.kModOp_StartWriteSession:
                index = this.startWriteSession.ReadFrom(buffer, index);
                break;

            case MmeCodec.ModOpType.kModOp_WriteModuleToMemory:
                index = this.writeModule.ReadFrom(buffer, index);
                break;

            case MmeCodec.ModOpType.kModOp_CommitModuleToNVM:
                index = this.commitModule.ReadFrom(buffer, index);
                break;
        }

        return index;
    }

    /// <summary>
    /// Calculate the amount of bytes that would be produced by the serialization method (Serialize). 
    /// </summary>
    /// <returns>Number of bytes that would be written by the serialize method.</returns>
    public int GetSerializedSize()
    {
        int size = 0;
        size += 4; // reserved
        size += 1; // numOpData
        // The width of the op type comes from MmeCodec rather than a literal, so the prefix is 4 +
        // 1 + that width.
        size += MmeCodec.GetModOpTypeLength(this.modOp);

        // The switch must list the same cases as SerializeTo, or the allocated buffer will not
        // match what gets written.
        switch (this.modOp)
        {
            case MmeCodec.ModOpType.kModOp_ReadModuleFromMemory:
                size += this.readModuleFromMemory.GetSize();
                break;

            case MmeCodec.ModOpType.kModOp_ReadModuleFromNVM:
                size += this.readModuleFromNvm.GetSize();
                break;

            case MmeCodec.ModOpType.kModOp_StartWriteSession:
                size += this.startWriteSession.GetSize();
                break;

            case MmeCodec.ModOpType.kModOp_WriteModuleToMemory:
                size += this.writeModule.GetSize();
                break;

            case MmeCodec.ModOpType.kModOp_CommitModuleToNVM:
                size += this.commitModule.GetSize();
                break;
        }

        return size;
    }
#endregion
#region Object Overrides 

    /// <summary>
    /// Returns a <see cref="System.String"/> that represents the current <see cref="ModOperation"/>.
    /// </summary>
    /// <returns>A <see cref="System.String"/> that represents the current <see cref="ModOperation"/>.</returns>
    public override string ToString()
    {
        string r = "{";
        r += "rsvd: "; r += "0x" + Reserved.ToString("x8"); r += ", ";
        r += "num_op_data: "; r += "0x" + NumOpData.ToString("x2"); r += ", ";
        // The op type prints by its enum name, not in hex, and the payload printed is chosen by
        // the same switch as encoding.
        r += "mod_op: "; r += this.ModOp.ToString(); r += ", ";
        switch (this.ModOp)
        {
            case MmeCodec.ModOpType.kModOp_ReadModuleFromMemory:
                r += "read_module_from_memory: "; r += this.ReadModuleFromMemory.ToString();
                break;

            case MmeCodec.ModOpType.kModOp_ReadModuleFromNVM:
                r += "read_module_from_nvm: "; r += this.ReadModuleFromNvm.ToString();
                break;

            case MmeCodec.ModOpType.kModOp_StartWriteSession:
                r += "start_write: "; r += this.StartWriteSession.ToString();
                break;

            case MmeCodec.ModOpType.kModOp_WriteModuleToMemory:
                r += "write_module: "; r += this.WriteModule.ToString();
                break;

            case MmeCodec.ModOpType.kModOp_CommitModuleToNVM:
                r += "commit_module: "; r += this.CommitModule.ToString();
                break;
        }
        r += "}\n";
        return r;
    }
#endregion

}
