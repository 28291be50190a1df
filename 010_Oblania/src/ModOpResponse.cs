/*
 * Holds one module-operation response and converts it to and from bytes, using the same header as
 * ModOpRequest: a 4-byte id, a 1-byte version and an encoded operation type. The operation type
 * selects which of five result objects follows: ModuleDataResponse for either read,
 * ModuleStatusList for a session start, ModuleHeader after a write, and ModuleImage after a
 * commit. WriteTo, ReadFrom, GetSize and ToString each switch on ResponseOpType, and only the
 * selected result is written, read, counted or printed. ToBytes depends on GetSize and WriteTo
 * agreeing byte for byte.
 */
using System;
using System.Text;

public class ModOpResponse
{
    private	UInt32				responseId;
    private	byte				responseVersion;
    private	MmeCodec.ModOpType		responseOpType;
    /// <summary>
    /// Both read results share the ModuleDataResponse type, so the constructor that takes one can
    /// fill only a single field. It fills this one.
    /// </summary>
    private	ModuleDataResponse			readMemoryResult = new ModuleDataResponse();
    /// <summary>
    /// No constructor fills ReadNvmResult. A response to kModOp_ReadModuleFromNVM gets its data
    /// through the property or through ReadFrom.
    /// </summary>
    private	ModuleDataResponse			readNvmResult = new ModuleDataResponse();
    private	ModuleStatusList			startSessionResult = new ModuleStatusList();
    private	ModuleHeader			writeModuleResult = new ModuleHeader();
    private	ModuleImage			commitModuleResult = new ModuleImage();

    public UInt32 ResponseId
    {
        get { return responseId; }
        set { responseId = value; }
    }

    public byte ResponseVersion
    {
        get { return responseVersion; }
        set { responseVersion = value; }
    }

    public MmeCodec.ModOpType ResponseOpType
    {
        get { return responseOpType; }
        set { responseOpType = value; }
    }

    public ModuleDataResponse ReadMemoryResult
    {
        get { return readMemoryResult; }
        set { readMemoryResult = value; }
    }

    public ModuleDataResponse ReadNvmResult
    {
        get { return readNvmResult; }
        set { readNvmResult = value; }
    }

    public ModuleStatusList StartSessionResult
    {
        get { return startSessionResult; }
        set { startSessionResult = value; }
    }

    public ModuleHeader WriteModuleResult
    {
        get { return writeModuleResult; }
        set { writeModuleResult = value; }
    }

    public ModuleImage CommitModuleResult
    {
        get { return commitModuleResult; }
        set { commitModuleResult = value; }
    }

    public	ModOpResponse()			{}
    /// <summary>
    /// ResponseOpType must match the result passed in. Otherwise WriteTo emits a different, default
    /// result, and the one supplied here is silently left out.
    /// </summary>
    public	ModOpResponse(
        UInt32 responseId,
        byte responseVersion,
        MmeCodec.ModOpType responseOpType,
        ModuleDataResponse readMemoryResult)

    {
        this.responseId = responseId;
        this.responseVersion = responseVersion;
        this.responseOpType = responseOpType;
        this.readMemoryResult = readMemoryResult;
    }
    public	ModOpResponse(
        UInt32 responseId,
        byte responseVersion,
        MmeCodec.ModOpType responseOpType,
        ModuleStatusList startSessionResult)

    {
        this.responseId = responseId;
        this.responseVersion = responseVersion;
        this.responseOpType = responseOpType;
        this.startSessionResult = startSessionResult;
    }
    /// <summary>
    /// A write-to-memory response carries a ModuleHeader result. The fixed layout of that header
    /// adds exactly 21 bytes after the response header.
    /// </summary>
    public	ModOpResponse(
        UInt32 responseId,
        byte responseVersion,
        MmeCodec.ModOpType responseOpType,
        ModuleHeader writeModuleResult)

    {
        this.responseId = responseId;
        this.responseVersion = responseVersion;
        this.responseOpType = responseOpType;
        this.writeModuleResult = writeModuleResult;
    }
    /// <summary>
    /// A commit response carries a ModuleImage result, whose length grows with its EntryCount.
    /// </summary>
    public	ModOpResponse(
        UInt32 responseId,
        byte responseVersion,
        MmeCodec.ModOpType responseOpType,
        ModuleImage commitModuleResult)

    {
        this.responseId = responseId;
        this.responseVersion = responseVersion;
        this.responseOpType = responseOpType;
        this.commitModuleResult = commitModuleResult;
    }

    // serializing functions
    public byte[] ToBytes()
    {
        // GetSize is evaluated from the current ResponseOpType and result. Changing either between
        // these two lines would make the buffer the wrong length.
        byte[] buffer = new byte[GetSize()];
        WriteTo(buffer, 0);
        return buffer;
    }

    public int WriteTo(byte[] buffer, int offset)
    {
        // Same header order as ModOpRequest. Each helper returns the advanced offset, which is
        // passed straight into the next call.
        offset = BigEndianCodec.WriteUInt32(buffer, offset, this.ResponseId);
        offset = BigEndianCodec.WriteByte(buffer, offset, this.ResponseVersion);
        offset = MmeCodec.WriteModOpType(buffer, offset, this.ResponseOpType);
        // A type not listed here produces a header-only message. GetSize and ReadFrom agree on
        // that, so all three stay in step.
        switch (this.ResponseOpType)
        {
            case MmeCodec.ModOpType.kModOp_ReadModuleFromMemory:

                offset = ReadMemoryResult.WriteTo(buffer, offset);
                break;
            case MmeCodec.ModOpType.kModOp_ReadModuleFromNVM:

                offset = ReadNvmResult.WriteTo(buffer, offset);
                break;
            case MmeCodec.ModOpType.kModOp_StartWriteSession:

                offset = StartSessionResult.WriteTo(buffer, offset);
                break;
            case MmeCodec.ModOpType.kModOp_WriteModuleToMemory:

                offset = WriteModuleResult.WriteTo(buffer, offset);
                break;
            case MmeCodec.ModOpType.kModOp_CommitModuleToNVM:

                offset = CommitModuleResult.WriteTo(buffer, offset);
                break;
        }
        return offset;
    }

    // deserializing functions
    public static ModOpResponse Parse(byte[] data)
    {
        return Parse(data, 0);
    }

    /// <summary>
    /// Returns only the object. How many bytes were consumed is lost, so code parsing several
    /// messages in sequence should use ReadFrom.
    /// </summary>
    public static ModOpResponse Parse(byte[] data, int offset)
    {
        ModOpResponse instance = new ModOpResponse();
        instance.ReadFrom(data, offset);
        return instance;
    }
    public int ReadFrom(byte[] data, int offset)
    {
        // The operation type is read third and then drives the switch, so the header must be fully
        // decoded before any result bytes are touched.
        offset = BigEndianCodec.ReadUInt32(data, offset, out this.responseId);
        offset = BigEndianCodec.ReadByteLE(data, offset, out this.responseVersion);
        offset = MmeCodec.ReadModOpType(data, offset, out this.responseOpType);
        switch (this.ResponseOpType)
        {
            case MmeCodec.ModOpType.kModOp_ReadModuleFromMemory:

                // The result is read into the instance already stored in the field. A freshly
                // parsed response therefore reuses the defaults created at construction.
                offset = ReadMemoryResult.ReadFrom(data, offset);
                break;
            case MmeCodec.ModOpType.kModOp_ReadModuleFromNVM:

                offset = ReadNvmResult.ReadFrom(data, offset);
                break;
            case MmeCodec.ModOpType.kModOp_StartWriteSession:

                offset = StartSessionResult.ReadFrom(data, offset);
                break;
            case MmeCodec.ModOpType.kModOp_WriteModuleToMemory:

                offset = WriteModuleResult.ReadFrom(data, offset);
                break;
            case MmeCodec.ModOpType.kModOp_CommitModuleToNVM:

                offset = CommitModuleResult.ReadFrom(data, offset);
                break;
        }
        return offset;
    }

    // size function
    public Int32 GetSize()
    {
        // Example: for kModOp_WriteModuleToMemory the size is 4 + 1 + the type width + 21, since
        // ModuleHeader.GetSize always returns 21.
        Int32 size = 0;
        size += 4;
        size += 1;
        size += MmeCodec.GetModOpTypeSize(ResponseOpType);
        switch (this.ResponseOpType)
        {
            case MmeCodec.ModOpType.kModOp_ReadModuleFromMemory:

                size += ReadMemoryResult.GetSize();
                break;
            case MmeCodec.ModOpType.kModOp_ReadModuleFromNVM:

                size += ReadNvmResult.GetSize();
                break;
            case MmeCodec.ModOpType.kModOp_StartWriteSession:

                size += StartSessionResult.GetSize();
                break;
            case MmeCodec.ModOpType.kModOp_WriteModuleToMemory:

                size += WriteModuleResult.GetSize();
                break;
            case MmeCodec.ModOpType.kModOp_CommitModuleToNVM:

                size += CommitModuleResult.GetSize();
                break;
        }

        return size;
    }


    public override string ToString()
    {
        // The output has the same shape as the request's text, built from lookup labels, formatted
        // values and separators. Only the result chosen by ResponseOpType is appended before the
        // closing string.
        String s = "";
        s += StringLookup.GetString(23614);

        s += StringLookup.GetString(73025);
        s += StringLookup.GetString(23326) + this.ResponseId.ToString(StringLookup.GetString(23549));
        s += StringLookup.GetString(23589);

        s += StringLookup.GetString(73624);
        s += StringLookup.GetString(23326) + this.ResponseVersion.ToString(StringLookup.GetString(23495));
        s += StringLookup.GetString(23589);

        s += StringLookup.GetString(73610);
        s += this.ResponseOpType.ToString();
        s += StringLookup.GetString(23589);
        // This mirrors the serialization switch, so a new case added there should be added here
        // too, or the result will be missing from the text.
        switch (this.ResponseOpType)
        {
            case MmeCodec.ModOpType.kModOp_ReadModuleFromMemory:

                s += StringLookup.GetString(71795);
                s += this.ReadMemoryResult.ToString();
                break;
            case MmeCodec.ModOpType.kModOp_ReadModuleFromNVM:

                s += StringLookup.GetString(71785);
                s += this.ReadNvmResult.ToString();
                break;
            case MmeCodec.ModOpType.kModOp_StartWriteSession:

                s += StringLookup.GetString(71744);
                s += this.StartSessionResult.ToString();
                break;
            case MmeCodec.ModOpType.kModOp_WriteModuleToMemory:

                s += StringLookup.GetString(71730);
                s += this.WriteModuleResult.ToString();
                break;
            case MmeCodec.ModOpType.kModOp_CommitModuleToNVM:

                s += StringLookup.GetString(71717);
                s += this.CommitModuleResult.ToString();
                break;
        }

        s += StringLookup.GetString(24020);
        return s;

    }

}
