/*
 * Holds one module-operation request and converts it to and from bytes. The layout is a 4-byte id,
 * a 1-byte version, an operation type whose encoded width comes from MmeCodec, and then one
 * payload chosen by that type. All five payload objects are kept at once, but WriteTo, ReadFrom,
 * GetSize and ToString each switch on OpType and use only the matching one. ToBytes sizes its
 * buffer with GetSize before calling WriteTo, so those two must walk the same fields in the same
 * order.
 */
using System;
using System.Text;

public class ModOpRequest
{
    private	UInt32				requestId;
    private	byte				requestVersion;
    private	MmeCodec.ModOpType		opType;
    /// <summary>
    /// Each payload starts as a default instance, so ReadFrom and the getters have an object to
    /// work on before anything is assigned. Each constructor overload replaces just one of them.
    /// </summary>
    private	LayoutRecord			readMemory = new LayoutRecord();
    /// <summary>
    /// No constructor takes a ReadNvm payload. For kModOp_ReadModuleFromNVM this payload has to be
    /// set through the ReadNvm property or filled by ReadFrom.
    /// </summary>
    private	LayoutRecord			readNvm = new LayoutRecord();
    private	ModuleInfoList			startSession = new ModuleInfoList();
    private	ModuleDataChunk			writeModule = new ModuleDataChunk();
    private	CommitRequest			commitModule = new CommitRequest();

    public UInt32 RequestId
    {
        get { return requestId; }
        set { requestId = value; }
    }

    public byte RequestVersion
    {
        get { return requestVersion; }
        set { requestVersion = value; }
    }

    public MmeCodec.ModOpType OpType
    {
        get { return opType; }
        set { opType = value; }
    }

    public LayoutRecord ReadMemory
    {
        get { return readMemory; }
        set { readMemory = value; }
    }

    public LayoutRecord ReadNvm
    {
        get { return readNvm; }
        set { readNvm = value; }
    }

    public ModuleInfoList StartSession
    {
        get { return startSession; }
        set { startSession = value; }
    }

    public ModuleDataChunk WriteModule
    {
        get { return writeModule; }
        set { writeModule = value; }
    }

    public CommitRequest CommitModule
    {
        get { return commitModule; }
        set { commitModule = value; }
    }

    public	ModOpRequest()			{}
    /// <summary>
    /// The opType argument alone decides which payload is serialized, so it must name the payload
    /// passed in. A LayoutRecord given here lands in ReadMemory, and it is ignored unless opType is
    /// kModOp_ReadModuleFromMemory.
    /// </summary>
    public	ModOpRequest(
        UInt32 requestId,
        byte requestVersion,
        MmeCodec.ModOpType opType,
        LayoutRecord readMemory)

    {
        this.requestId = requestId;
        this.requestVersion = requestVersion;
        this.opType = opType;
        this.readMemory = readMemory;
    }
    public	ModOpRequest(
        UInt32 requestId,
        byte requestVersion,
        MmeCodec.ModOpType opType,
        ModuleInfoList startSession)

    {
        this.requestId = requestId;
        this.requestVersion = requestVersion;
        this.opType = opType;
        this.startSession = startSession;
    }
    public	ModOpRequest(
        UInt32 requestId,
        byte requestVersion,
        MmeCodec.ModOpType opType,
        ModuleDataChunk writeModule)

    {
        this.requestId = requestId;
        this.requestVersion = requestVersion;
        this.opType = opType;
        this.writeModule = writeModule;
    }
    public	ModOpRequest(
        UInt32 requestId,
        byte requestVersion,
        MmeCodec.ModOpType opType,
        CommitRequest commitModule)

    {
        this.requestId = requestId;
        this.requestVersion = requestVersion;
        this.opType = opType;
        this.commitModule = commitModule;
    }

    // serializing functions
    public byte[] ToBytes()
    {
        // The buffer is exactly GetSize bytes long, so any field added to WriteTo must also be
        // counted in GetSize.
        byte[] buffer = new byte[GetSize()];
        WriteTo(buffer, 0);
        return buffer;
    }

    public int WriteTo(byte[] buffer, int offset)
    {
        // This is the wire order, and ReadFrom and GetSize follow it too. Each helper returns the
        // offset just past what it wrote, and that offset feeds the next call.
        offset = BigEndianCodec.WriteUInt32(buffer, offset, this.RequestId);
        offset = BigEndianCodec.WriteByte(buffer, offset, this.RequestVersion);
        offset = MmeCodec.WriteModOpType(buffer, offset, this.OpType);
        // An OpType outside the five cases writes only the header, and GetSize and ReadFrom
        // likewise treat it as having no payload.
        switch (this.OpType)
        {
            case MmeCodec.ModOpType.kModOp_ReadModuleFromMemory:

                offset = ReadMemory.WriteTo(buffer, offset);
                break;
            case MmeCodec.ModOpType.kModOp_ReadModuleFromNVM:

                offset = ReadNvm.WriteTo(buffer, offset);
                break;
            case MmeCodec.ModOpType.kModOp_StartWriteSession:

                offset = StartSession.WriteTo(buffer, offset);
                break;
            case MmeCodec.ModOpType.kModOp_WriteModuleToMemory:

                offset = WriteModule.WriteTo(buffer, offset);
                break;
            case MmeCodec.ModOpType.kModOp_CommitModuleToNVM:

                offset = CommitModule.WriteTo(buffer, offset);
                break;
        }
        return offset;
    }

    // deserializing functions
    public static ModOpRequest Parse(byte[] data)
    {
        return Parse(data, 0);
    }

    /// <summary>
    /// The end offset from ReadFrom is discarded here. A caller that needs to know where the next
    /// item begins should call ReadFrom on its own instance instead.
    /// </summary>
    public static ModOpRequest Parse(byte[] data, int offset)
    {
        ModOpRequest instance = new ModOpRequest();
        instance.ReadFrom(data, offset);
        return instance;
    }
    public int ReadFrom(byte[] data, int offset)
    {
        // Fields are read in the order WriteTo writes them. opType must be read before the switch
        // because it picks which payload object consumes the following bytes.
        offset = BigEndianCodec.ReadUInt32(data, offset, out this.requestId);
        offset = BigEndianCodec.ReadByteLE(data, offset, out this.requestVersion);
        offset = MmeCodec.ReadModOpType(data, offset, out this.opType);
        switch (this.OpType)
        {
            case MmeCodec.ModOpType.kModOp_ReadModuleFromMemory:

                // The payload is decoded into the object the property already holds. If that
                // property was set to null, this call throws.
                offset = ReadMemory.ReadFrom(data, offset);
                break;
            case MmeCodec.ModOpType.kModOp_ReadModuleFromNVM:

                offset = ReadNvm.ReadFrom(data, offset);
                break;
            case MmeCodec.ModOpType.kModOp_StartWriteSession:

                offset = StartSession.ReadFrom(data, offset);
                break;
            case MmeCodec.ModOpType.kModOp_WriteModuleToMemory:

                offset = WriteModule.ReadFrom(data, offset);
                break;
            case MmeCodec.ModOpType.kModOp_CommitModuleToNVM:

                offset = CommitModule.ReadFrom(data, offset);
                break;
        }
        return offset;
    }

    // size function
    public Int32 GetSize()
    {
        // Header size example: 4 bytes of id plus 1 byte of version plus the width MmeCodec
        // reports for OpType. If that width were 2, the header would take 7 bytes before the
        // payload.
        Int32 size = 0;
        size += 4;
        size += 1;
        size += MmeCodec.GetModOpTypeSize(this.OpType);
        switch (this.OpType)
        {
            case MmeCodec.ModOpType.kModOp_ReadModuleFromMemory:

                size += ReadMemory.GetSize();
                break;
            case MmeCodec.ModOpType.kModOp_ReadModuleFromNVM:

                size += ReadNvm.GetSize();
                break;
            case MmeCodec.ModOpType.kModOp_StartWriteSession:

                size += StartSession.GetSize();
                break;
            case MmeCodec.ModOpType.kModOp_WriteModuleToMemory:

                size += WriteModule.GetSize();
                break;
            case MmeCodec.ModOpType.kModOp_CommitModuleToNVM:

                size += CommitModule.GetSize();
                break;
        }

        return size;
    }


    public override string ToString()
    {
        // The text is built from lookup strings. Each field gets a label, its value formatted with
        // a lookup format string, and a separator, and only the active payload is appended before
        // the closing text.
        String s = "";
        s += StringLookup.GetString(23614);

        s += StringLookup.GetString(73025);
        s += StringLookup.GetString(23326) + this.RequestId.ToString(StringLookup.GetString(23549));
        s += StringLookup.GetString(23589);

        s += StringLookup.GetString(73624);
        s += StringLookup.GetString(23326) + this.RequestVersion.ToString(StringLookup.GetString(23495));
        s += StringLookup.GetString(23589);

        s += StringLookup.GetString(73610);
        s += this.OpType.ToString();
        s += StringLookup.GetString(23589);
        switch (this.OpType)
        {
            case MmeCodec.ModOpType.kModOp_ReadModuleFromMemory:

                s += StringLookup.GetString(71795);
                s += this.ReadMemory.ToString();
                break;
            case MmeCodec.ModOpType.kModOp_ReadModuleFromNVM:

                s += StringLookup.GetString(71785);
                s += this.ReadNvm.ToString();
                break;
            case MmeCodec.ModOpType.kModOp_StartWriteSession:

                s += StringLookup.GetString(71744);
                s += this.StartSession.ToString();
                break;
            case MmeCodec.ModOpType.kModOp_WriteModuleToMemory:

                s += StringLookup.GetString(71730);
                s += this.WriteModule.ToString();
                break;
            case MmeCodec.ModOpType.kModOp_CommitModuleToNVM:

                s += StringLookup.GetString(71717);
                s += this.CommitModule.ToString();
                break;
        }

        s += StringLookup.GetString(24020);
        return s;

    }

}
