using System;
using System.Linq;

/// <summary>
/// Commit reply carrying an overall code and a per-module status table. The table always holds
/// MaxModules slots, but only the first NumModules (at most 10) are encoded.
/// </summary>
public class CommitResponse 
{
#region Constant Member Variables 

    /// <summary>
    /// Sets the size of the status array and caps how many entries are written or read.
    /// </summary>
    public const uint MaxModules = 10;

#endregion
#region Member Variables 
    private ushort structLength;
    private uint reserved;
    private uint sessionId;
    private uint commitCode;
    private byte numModules;
    /// <summary>
    /// Preallocated so that DeserializeFrom can fill the entries in place without allocating.
    /// </summary>
    private ModuleStatusEntry[] moduleStatuses = new ModuleStatusEntry[(int)CommitResponse.MaxModules];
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

    public uint CommitCode
    {
        get { return this.commitCode; }
        set { this.commitCode = value; }
    }

    public byte NumModules
    {
        get { return this.numModules; }
        set { this.numModules = value; }
    }

    public ModuleStatusEntry[] ModuleStatuses
    {
        get { return this.moduleStatuses; }
        set { this.moduleStatuses = value; }
    }
#endregion
#region Constructors 

    public CommitResponse()
    {
        // Fills every slot so serialization and reads never meet a null entry in a
        // default-constructed reply.
        for (int i = 0; i < this.ModuleStatuses.Length; i++)
        {
            this.ModuleStatuses[i] = new ModuleStatusEntry();
        }
    }

    public CommitResponse(ushort structLength, uint reserved, uint sessionId, uint commitCode, byte numModules, ModuleStatusEntry[] moduleStatuses) : this()
    {
        this.structLength = structLength;
        this.reserved = reserved;
        this.sessionId = sessionId;
        this.commitCode = commitCode;
        this.numModules = numModules;
        // Replaces the filled array with the caller's array. That array needs at least
        // min(numModules, 10) non-null entries, or serialization throws.
        this.moduleStatuses = moduleStatuses;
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
        offset = PrimitiveCodec.WriteUInt16LittleEndian(buffer, offset, this.StructLength);
        offset = PrimitiveCodec.WriteUInt32LittleEndian(buffer, offset, this.Reserved);
        offset = PrimitiveCodec.WriteUInt32LittleEndian(buffer, offset, this.SessionId);
        offset = PrimitiveCodec.WriteUInt32LittleEndian(buffer, offset, this.CommitCode);
        offset = PrimitiveCodec.WriteByteLittleEndian(buffer, offset, this.NumModules);

        // The loop stops at whichever is smaller, NumModules or 10. A count above 10 is still
        // written as-is in the count byte, but only 10 entries follow it, so the byte and the
        // payload disagree.
        for(int i=0; (i < this.NumModules) && (i < MaxModules); i++)
        {
            offset = this.ModuleStatuses[i].WriteTo(buffer, offset);
        }

        return offset;
    }

    /// <summary>
    /// Deserialize an instance from a given series of bytes. 
    /// </summary>
    /// <param name="buffer">Byte array to deserialize an instance of <see cref="CommitResponse"/> from.</param>
    /// <returns>Instance of <see cref="CommitResponse"/> initialized with the given byte array.</returns>
    public static CommitResponse Deserialize(byte[] buffer)
    {
        return CommitResponse.DeserializeAt(buffer, 0);
    }

    /// <summary>
    /// Deserialize an instance from a given series of bytes. 
    /// </summary>
    /// <param name="buffer">Byte array to deserialize an instance of <see cref="CommitResponse"/> from.</param>
    /// <param name="index">Current index (zero-based) into the provided byte array being read.</param>
    /// <returns>Instance of <see cref="CommitResponse"/> initialized with the given byte array and at the specified index position.</returns>
    public static CommitResponse DeserializeAt(byte[] buffer, int index)
    {
        CommitResponse instance = new CommitResponse();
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
        index = PrimitiveCodec.ReadUInt16LittleEndian(buffer, index, out this.structLength);
        index = PrimitiveCodec.ReadUInt32LittleEndian(buffer, index, out this.reserved);
        index = PrimitiveCodec.ReadUInt32LittleEndian(buffer, index, out this.sessionId);
        index = PrimitiveCodec.ReadUInt32LittleEndian(buffer, index, out this.commitCode);
        index = PrimitiveCodec.ReadByteLittleEndian(buffer, index, out this.numModules);

        // The same cap applies on read. For a count of 12, only 10 entries are consumed, and the
        // returned index ends there.
        for(int i=0; (i < this.NumModules) && (i < MaxModules); i++)
        {
            index = this.ModuleStatuses[i].ReadFrom(buffer, index);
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
        size += 2; // structLength
        size += 4; // reserved
        size += 4; // sessionId
        size += 4; // commitCode
        size += 1; // numModules


        // Must use the same bound as SerializeTo. For example, 3 entries give 15 + 3 × entry size.
        for (int i = 0; (i < this.NumModules) && (i < MaxModules); i++)
        {
            size += this.ModuleStatuses[i].GetSize();
        }

        return size;
    }
#endregion
#region Object Overrides

    /// <summary>
    /// Returns a <see cref="System.String"/> that represents the current <see cref="CommitResponse"/>.
    /// </summary>
    /// <returns>A <see cref="System.String"/> that represents the current <see cref="CommitResponse"/>.</returns>
    public override string ToString()
    {
        string r = "{";
        r += "struct_length: "; r += "0x" + StructLength.ToString("x4"); r += ", ";
        r += "rsvd: "; r += "0x" + Reserved.ToString("x8"); r += ", ";
        r += "session_id: "; r += "0x" + SessionId.ToString("x8"); r += ", ";
        r += "commit_code: "; r += "0x" + CommitCode.ToString("x8"); r += ", ";
        r += "num_modules: "; r += "0x" + NumModules.ToString("x2"); r += ", ";
        // The dump lists only the entries that are actually encoded, joined by ", " inside
        // brackets.
        r += "module_status: ";string p="[";for(int i=0; (i < NumModules) && (i < MaxModules); i++){r+=p; r += ModuleStatuses[i].ToString(); p=", ";};r+="]";r += "}\n";
        return r;
    }
#endregion

}
