using System;
using System.Linq;

/// <summary>
/// Reply counterpart of ModOperation: the same prefix and op switch, but each op carries a reply
/// payload type. A write op's reply is a ModuleHeader2, and a commit's reply is a CommitResponse.
/// </summary>
public class ModOperationMessage 
{
#region Member Variables 
    private uint reserved;
    private byte numOpData;
    private MmeCodec.ModOpType modOp;
    /// <summary>
    /// Allocated up front for the same reason as in the request: the switch must always find a
    /// non-null payload.
    /// </summary>
    private ModuleDataResponse readModuleFromMemory = new ModuleDataResponse();
    private ModuleDataResponse readModuleFromNvm = new ModuleDataResponse();
    private ModuleStatusList startWriteSession = new ModuleStatusList();
    private ModuleHeader2 writeModule = new ModuleHeader2();
    private CommitResponse commitModule = new CommitResponse();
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

    public ModuleDataResponse ReadModuleFromMemory
    {
        get { return this.readModuleFromMemory; }
        set { this.readModuleFromMemory = value; }
    }

    public ModuleDataResponse ReadModuleFromNvm
    {
        get { return this.readModuleFromNvm; }
        set { this.readModuleFromNvm = value; }
    }

    public ModuleStatusList StartWriteSession
    {
        get { return this.startWriteSession; }
        set { this.startWriteSession = value; }
    }

    public ModuleHeader2 WriteModule
    {
        get { return this.writeModule; }
        set { this.writeModule = value; }
    }

    public CommitResponse CommitModule
    {
        get { return this.commitModule; }
        set { this.commitModule = value; }
    }
#endregion
#region Constructors 

    public ModOperationMessage()
    {
    }

    /// <summary>
    /// As in the request, the caller must make modOp agree with the payload passed in. There is no
    /// overload for an NVM read reply; set ReadModuleFromNvm directly.
    /// </summary>
    public ModOperationMessage(uint reserved, byte numOpData, MmeCodec.ModOpType modOp, ModuleDataResponse readModuleFromMemory) : this()
    {
        this.reserved = reserved;
        this.numOpData = numOpData;
        this.modOp = modOp;
        this.readModuleFromMemory = readModuleFromMemory;
    }

    public ModOperationMessage(uint reserved, byte numOpData, MmeCodec.ModOpType modOp, ModuleStatusList startWriteSession) : this()
    {
        this.reserved = reserved;
        this.numOpData = numOpData;
        this.modOp = modOp;
        this.startWriteSession = startWriteSession;
    }

    public ModOperationMessage(uint reserved, byte numOpData, MmeCodec.ModOpType modOp, ModuleHeader2 writeModule) : this()
    {
        this.reserved = reserved;
        this.numOpData = numOpData;
        this.modOp = modOp;
        this.writeModule = writeModule;
    }

    public ModOperationMessage(uint reserved, byte numOpData, MmeCodec.ModOpType modOp, CommitResponse commitModule) : this()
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
        offset = PrimitiveCodec.WriteUInt32LittleEndian(buffer, offset, this.Reserved);
        offset = PrimitiveCodec.WriteByteLittleEndian(buffer, offset, this.NumOpData);
        // The op type sits between the prefix and the payload, and it alone decides the payload
        // layout that follows.
        offset = MmeCodec.WriteModOpType(buffer, offset, this.ModOp);

        switch (this.ModOp)
        {
            case MmeCodec.ModOpType.kModOp_ReadModuleFromMemory:
                offset = this.ReadModuleFromMemory.WriteTo(buffer, offset);
                break;

            case MmeCodec.ModOpType.kModOp_ReadModuleFromNVM:
                offset = this.ReadModuleFromNvm.WriteTo(buffer, offset);
                break;

            case MmeCodec.ModOpType.kModOp_StartWriteSession:
                offset = this.StartWriteSession.WriteTo(buffer, offset);
                break;

            case MmeCodec.ModOpType.kModOp_WriteModuleToMemory:
                // ModuleHeader2 and CommitResponse use the Serialize-style method names, while the
                // other payloads use WriteTo. Keep the matching Read, Write and Size calls per
                // case when editing.
                offset = this.WriteModule.SerializeTo(buffer, offset);
                break;

            case MmeCodec.ModOpType.kModOp_CommitModuleToNVM:
                offset = this.CommitModule.SerializeTo(buffer, offset);
                break;
        }

        return offset;
    }

    /// <summary>
    /// Deserialize an instance from a given series of bytes. 
    /// </summary>
    /// <param name="buffer">Byte array to deserialize an instance of <see cref="ModOperationMessage"/> from.</param>
    /// <returns>Instance of <see cref="ModOperationMessage"/> initialized with the given byte array.</returns>
    public static ModOperationMessage Deserialize(byte[] buffer)
    {
        return ModOperationMessage.DeserializeAt(buffer, 0);
    }

    /// <summary>
    /// Deserialize an instance from a given series of bytes. 
    /// </summary>
    /// <param name="buffer">Byte array to deserialize an instance of <see cref="ModOperationMessage"/> from.</param>
    /// <param name="index">Current index (zero-based) into the provided byte array being read.</param>
    /// <returns>Instance of <see cref="ModOperationMessage"/> initialized with the given byte array and at the specified index position.</returns>
    public static ModOperationMessage DeserializeAt(byte[] buffer, int index)
    {
        ModOperationMessage instance = new ModOperationMessage();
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
        // An op type outside the listed cases leaves the payload unread, and the index ends after
        // the prefix.
        index = MmeCodec.ReadModOpType(buffer, index, out this.modOp);

        switch (this.ModOp)
        {
            case MmeCodec.ModOpType.kModOp_ReadModuleFromMemory:
                index = this.ReadModuleFromMemory.ReadFrom(buffer, index);
                break;

            case MmeCodec.ModOpType.kModOp_ReadModuleFromNVM:
                index = this.ReadModuleFromNvm.ReadFrom(buffer, index);
                break;

            case MmeCodec.ModOpType.kModOp_StartWriteSession:
                index = this.StartWriteSession.ReadFrom(buffer, index);
                break;

            case MmeCodec.ModOpType.kModOp_WriteModuleToMemory:
                // Decodes into the existing instance, so only this payload changes. The other
                // payloads keep their earlier contents.
                index = this.WriteModule.DeserializeFrom(buffer, index);
                break;

            case MmeCodec.ModOpType.kModOp_CommitModuleToNVM:
                index = this.CommitModule.DeserializeFrom(buffer, index);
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
        // Prefix size is 5 bytes plus the width of the op type. For a write reply, the total is 5
        // + that width + 21.
        size += MmeCodec.GetModOpTypeLength(this.ModOp);

        // Must mirror SerializeTo case by case so the Serialize buffer matches what is written.
        switch (this.ModOp)
        {
            case MmeCodec.ModOpType.kModOp_ReadModuleFromMemory:
                size += this.ReadModuleFromMemory.GetSize();
                break;

            case MmeCodec.ModOpType.kModOp_ReadModuleFromNVM:
                size += this.ReadModuleFromNvm.GetSize();
                break;

            case MmeCodec.ModOpType.kModOp_StartWriteSession:
                size += this.StartWriteSession.GetSize();
                break;

            case MmeCodec.ModOpType.kModOp_WriteModuleToMemory:
                size += this.WriteModule.GetSerializedSize();
                break;

            case MmeCodec.ModOpType.kModOp_CommitModuleToNVM:
                size += this.CommitModule.GetSerializedSize();
                break;
        }

        return size;
    }
#endregion
#region Object Overrides 

    /// <summary>
    /// Returns a <see cref="System.String"/> that represents the current <see cref="ModOperationMessage"/>.
    /// </summary>
    /// <returns>A <see cref="System.String"/> that represents the current <see cref="ModOperationMessage"/>.</returns>
    public override string ToString()
    {
        string r = "{";
        r += "rsvd: "; r += "0x" + Reserved.ToString("x8"); r += ", ";
        r += "num_op_data: "; r += "0x" + NumOpData.ToString("x2"); r += ", ";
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
