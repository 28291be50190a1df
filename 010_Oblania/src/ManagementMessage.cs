/*
 * Represents one management message as a version byte, a message type, a header field that depends
 * on the type, and at most one payload object chosen by the type, and converts it to and from a
 * byte buffer. Write, Read and GetLength run the same two switches on MessageType. The first
 * switch picks a two-byte code for four CM types, or three raw bytes for every other type. The
 * second switch picks which payload object, if any, follows. ToBytes sizes its array with
 * GetLength before calling Write, so the three methods must list the same cases; Parse builds an
 * empty message and fills it through Read, and ToString renders the same fields in the same order.
 */
using System;

public class ManagementMessage
{
    /// <summary>
    /// ProtocolVersion is used here as a count: it sizes the default rawData array and sets how
    /// many raw header bytes Write, Read, GetLength and ToString handle for types outside the four
    /// code-carrying ones, which is 3 bytes.
    /// </summary>
    public const uint ProtocolVersion = 3u;

    /// <summary>
    /// A single header byte, always the first byte on the wire and counted as 1 byte in GetLength.
    /// </summary>
    private byte version;

    /// <summary>
    /// Drives every switch in the class, so it must be set before Write or GetLength is called;
    /// Read sets it from the buffer before deciding what follows it.
    /// </summary>
    private MmeCodec.MmeType messageType;

    /// <summary>
    /// Serialized only when MessageType is CM_GET_KEY; every constructor that takes a ushort code
    /// stores that code here, whatever the type.
    /// </summary>
    private ushort keyRequestCode;

    /// <summary>
    /// Serialized only for CM_GET_KEY_CNF, as a two-byte value.
    /// </summary>
    private ushort keyConfirmCode;

    /// <summary>
    /// Serialized only for CM_NW_INFO_REQ; Write and Read put no payload after it.
    /// </summary>
    private ushort networkInfoRequestCode;

    /// <summary>
    /// Serialized only for CM_NW_INFO_CNF, and followed on the wire by the NetworkInfoConfirm
    /// payload.
    /// </summary>
    private ushort networkInfoConfirmCode;

    public byte Version
    {
        get
        {
            return version;
        }

        set
        {
            version = value;
        }
    }

    /// <summary>
    /// Setting MessageType changes what Write emits and what GetLength counts; nothing checks it
    /// against which payload or code was actually filled in.
    /// </summary>
    public MmeCodec.MmeType MessageType
    {
        get
        {
            return messageType;
        }

        set
        {
            messageType = value;
        }
    }

    public ushort KeyRequestCode
    {
        get
        {
            return keyRequestCode;
        }

        set
        {
            keyRequestCode = value;
        }
    }

    public ushort KeyConfirmCode
    {
        get
        {
            return keyConfirmCode;
        }

        set
        {
            keyConfirmCode = value;
        }
    }

    public ushort NetworkInfoRequestCode
    {
        get
        {
            return networkInfoRequestCode;
        }

        set
        {
            networkInfoRequestCode = value;
        }
    }

    public ushort NetworkInfoConfirmCode
    {
        get
        {
            return networkInfoConfirmCode;
        }

        set
        {
            networkInfoConfirmCode = value;
        }
    }

    /// <summary>
    /// Header bytes used by every type that has no two-byte code. Write and ToString index elements
    /// 0 to 2, so an array assigned here needs at least ProtocolVersion elements or those calls
    /// throw IndexOutOfRangeException; any extra elements are ignored.
    /// </summary>
    public byte[] RawData
    {
        get
        {
            return rawData;
        }

        set
        {
            rawData = value;
        }
    }

    /// <summary>
    /// Each payload property from here on is read, written and sized only when MessageType matches
    /// its case in the second switch. Payloads for other types keep whatever they hold and never
    /// reach the wire.
    /// </summary>
    public SerializedUInt SwVersion
    {
        get
        {
            return swVersion;
        }

        set
        {
            swVersion = value;
        }
    }

    public ParameterBlock SwVersionConfirm
    {
        get
        {
            return swVersionConfirm;
        }

        set
        {
            swVersionConfirm = value;
        }
    }

    public KeyMessage SetKey
    {
        get
        {
            return setKey;
        }

        set
        {
            setKey = value;
        }
    }

    public StatusMessage5 SetKeyConfirm
    {
        get
        {
            return setKeyConfirm;
        }

        set
        {
            setKeyConfirm = value;
        }
    }

    public StationStatus VendorNetworkInfoConfirm
    {
        get
        {
            return vendorNetworkInfoConfirm;
        }

        set
        {
            vendorNetworkInfoConfirm = value;
        }
    }

    public KeyRequest GetKey
    {
        get
        {
            return getKey;
        }

        set
        {
            getKey = value;
        }
    }

    public KeyResponse GetKeyConfirm
    {
        get
        {
            return getKeyConfirm;
        }

        set
        {
            getKeyConfirm = value;
        }
    }

    public LinkControl LinkStats
    {
        get
        {
            return linkStats;
        }

        set
        {
            linkStats = value;
        }
    }

    public LinkStatsEntry LinkStatsConfirm
    {
        get
        {
            return linkStatsConfirm;
        }

        set
        {
            linkStatsConfirm = value;
        }
    }

    public ModOpRequest ModuleOperation
    {
        get
        {
            return moduleOperation;
        }

        set
        {
            moduleOperation = value;
        }
    }

    public ModOpMessage ModuleOperationConfirm
    {
        get
        {
            return moduleOperationConfirm;
        }

        set
        {
            moduleOperationConfirm = value;
        }
    }

    public ParameterSet NetworkInfoConfirm
    {
        get
        {
            return networkInfoConfirm;
        }

        set
        {
            networkInfoConfirm = value;
        }
    }

    public HostActionMessage HostAction
    {
        get
        {
            return hostAction;
        }

        set
        {
            hostAction = value;
        }
    }

    /// <summary>
    /// Starts as three zero bytes, so a fresh message of a type without a code writes zeros here;
    /// Read fills this array element by element rather than replacing it.
    /// </summary>
    private byte[] rawData = new byte[ProtocolVersion];

    /// <summary>
    /// Every payload starts as a new default instance, so Read and Write can call ReadFrom or
    /// WriteTo on whichever one the type selects without a null check.
    /// </summary>
    private SerializedUInt swVersion = new SerializedUInt();

    private ParameterBlock swVersionConfirm = new ParameterBlock();

    private KeyMessage setKey = new KeyMessage();

    private StatusMessage5 setKeyConfirm = new StatusMessage5();

    private StationStatus vendorNetworkInfoConfirm = new StationStatus();

    private KeyRequest getKey = new KeyRequest();

    private KeyResponse getKeyConfirm = new KeyResponse();

    private LinkControl linkStats = new LinkControl();

    private LinkStatsEntry linkStatsConfirm = new LinkStatsEntry();

    private ModOpRequest moduleOperation = new ModOpRequest();

    private ModOpMessage moduleOperationConfirm = new ModOpMessage();

    private ParameterSet networkInfoConfirm = new ParameterSet();

    private HostActionMessage hostAction = new HostActionMessage();

    /// <summary>
    /// Leaves version at 0, messageType at its default and all four codes at zero; Parse relies on
    /// this and then overwrites the fields through Read.
    /// </summary>
    public ManagementMessage()
    {
    }

    /// <summary>
    /// Each constructor that takes a ushort code chains to the parameterless one, so the other
    /// payloads and the default raw bytes exist, then stores the code in KeyRequestCode and the
    /// payload in its slot. The other three code fields stay zero, and Write emits whichever code
    /// field matches MessageType.
    /// </summary>
    public ManagementMessage(byte version, MmeCodec.MmeType messageType, ushort code, SerializedUInt payload)
        : this()
    {
        this.version = version;
        this.messageType = messageType;
        keyRequestCode = code;
        swVersion = payload;
    }

    /// <summary>
    /// Same pattern: the payload's type picks which slot is filled, while only messageType decides
    /// whether that slot is serialized.
    /// </summary>
    public ManagementMessage(byte version, MmeCodec.MmeType messageType, ushort code, ParameterBlock payload)
        : this()
    {
        this.version = version;
        this.messageType = messageType;
        keyRequestCode = code;
        swVersionConfirm = payload;
    }

    public ManagementMessage(byte version, MmeCodec.MmeType messageType, ushort code, KeyMessage payload)
        : this()
    {
        this.version = version;
        this.messageType = messageType;
        keyRequestCode = code;
        setKey = payload;
    }

    public ManagementMessage(byte version, MmeCodec.MmeType messageType, ushort code, StatusMessage5 payload)
        : this()
    {
        this.version = version;
        this.messageType = messageType;
        keyRequestCode = code;
        setKeyConfirm = payload;
    }

    public ManagementMessage(byte version, MmeCodec.MmeType messageType, ushort code, StationStatus payload)
        : this()
    {
        this.version = version;
        this.messageType = messageType;
        keyRequestCode = code;
        vendorNetworkInfoConfirm = payload;
    }

    public ManagementMessage(byte version, MmeCodec.MmeType messageType, ushort code, KeyRequest payload)
        : this()
    {
        this.version = version;
        this.messageType = messageType;
        keyRequestCode = code;
        getKey = payload;
    }

    public ManagementMessage(byte version, MmeCodec.MmeType messageType, ushort code, KeyResponse payload)
        : this()
    {
        this.version = version;
        this.messageType = messageType;
        keyRequestCode = code;
        getKeyConfirm = payload;
    }

    public ManagementMessage(byte version, MmeCodec.MmeType messageType, ushort code, LinkControl payload)
        : this()
    {
        this.version = version;
        this.messageType = messageType;
        keyRequestCode = code;
        linkStats = payload;
    }

    public ManagementMessage(byte version, MmeCodec.MmeType messageType, ushort code, LinkStatsEntry payload)
        : this()
    {
        this.version = version;
        this.messageType = messageType;
        keyRequestCode = code;
        linkStatsConfirm = payload;
    }

    public ManagementMessage(byte version, MmeCodec.MmeType messageType, ushort code, ModOpRequest payload)
        : this()
    {
        this.version = version;
        this.messageType = messageType;
        keyRequestCode = code;
        moduleOperation = payload;
    }

    public ManagementMessage(byte version, MmeCodec.MmeType messageType, ushort code, ModOpMessage payload)
        : this()
    {
        this.version = version;
        this.messageType = messageType;
        keyRequestCode = code;
        moduleOperationConfirm = payload;
    }

    public ManagementMessage(byte version, MmeCodec.MmeType messageType, ushort code, ParameterSet payload)
        : this()
    {
        this.version = version;
        this.messageType = messageType;
        keyRequestCode = code;
        networkInfoConfirm = payload;
    }

    public ManagementMessage(byte version, MmeCodec.MmeType messageType, ushort code, HostActionMessage payload)
        : this()
    {
        this.version = version;
        this.messageType = messageType;
        keyRequestCode = code;
        hostAction = payload;
    }

    /// <summary>
    /// Each constructor that takes raw bytes stores the given array in place of the default
    /// three-byte buffer and leaves all codes at zero; the array is only written for types outside
    /// the four code-carrying CM types.
    /// </summary>
    public ManagementMessage(byte version, MmeCodec.MmeType messageType, byte[] raw, SerializedUInt payload)
        : this()
    {
        this.version = version;
        this.messageType = messageType;
        rawData = raw;
        swVersion = payload;
    }

    public ManagementMessage(byte version, MmeCodec.MmeType messageType, byte[] raw, ParameterBlock payload)
        : this()
    {
        this.version = version;
        this.messageType = messageType;
        rawData = raw;
        swVersionConfirm = payload;
    }

    public ManagementMessage(byte version, MmeCodec.MmeType messageType, byte[] raw, KeyMessage payload)
        : this()
    {
        this.version = version;
        this.messageType = messageType;
        rawData = raw;
        setKey = payload;
    }

    public ManagementMessage(byte version, MmeCodec.MmeType messageType, byte[] raw, StatusMessage5 payload)
        : this()
    {
        this.version = version;
        this.messageType = messageType;
        rawData = raw;
        setKeyConfirm = payload;
    }

    public ManagementMessage(byte version, MmeCodec.MmeType messageType, byte[] raw, StationStatus payload)
        : this()
    {
        this.version = version;
        this.messageType = messageType;
        rawData = raw;
        vendorNetworkInfoConfirm = payload;
    }

    public ManagementMessage(byte version, MmeCodec.MmeType messageType, byte[] raw, KeyRequest payload)
        : this()
    {
        this.version = version;
        this.messageType = messageType;
        rawData = raw;
        getKey = payload;
    }

    public ManagementMessage(byte version, MmeCodec.MmeType messageType, byte[] raw, KeyResponse payload)
        : this()
    {
        this.version = version;
        this.messageType = messageType;
        rawData = raw;
        getKeyConfirm = payload;
    }

    public ManagementMessage(byte version, MmeCodec.MmeType messageType, byte[] raw, LinkControl payload)
        : this()
    {
        this.version = version;
        this.messageType = messageType;
        rawData = raw;
        linkStats = payload;
    }

    public ManagementMessage(byte version, MmeCodec.MmeType messageType, byte[] raw, LinkStatsEntry payload)
        : this()
    {
        this.version = version;
        this.messageType = messageType;
        rawData = raw;
        linkStatsConfirm = payload;
    }

    public ManagementMessage(byte version, MmeCodec.MmeType messageType, byte[] raw, ModOpRequest payload)
        : this()
    {
        this.version = version;
        this.messageType = messageType;
        rawData = raw;
        moduleOperation = payload;
    }

    public ManagementMessage(byte version, MmeCodec.MmeType messageType, byte[] raw, ModOpMessage payload)
        : this()
    {
        this.version = version;
        this.messageType = messageType;
        rawData = raw;
        moduleOperationConfirm = payload;
    }

    public ManagementMessage(byte version, MmeCodec.MmeType messageType, byte[] raw, ParameterSet payload)
        : this()
    {
        this.version = version;
        this.messageType = messageType;
        rawData = raw;
        networkInfoConfirm = payload;
    }

    public ManagementMessage(byte version, MmeCodec.MmeType messageType, byte[] raw, HostActionMessage payload)
        : this()
    {
        this.version = version;
        this.messageType = messageType;
        rawData = raw;
        hostAction = payload;
    }

    /// <summary>
    /// Allocates exactly GetLength bytes and fills them with Write from offset 0; if Write emitted
    /// more bytes than GetLength counted, it would run past the end of the array.
    /// </summary>
    public byte[] ToBytes()
    {
        byte[] result = new byte[GetLength()];
        Write(result, 0);
        return result;
    }

    /// <summary>
    /// Writes the header and then the payload, starting at offset, and returns the offset just past
    /// the last byte written so a caller can append more data. The buffer needs GetLength bytes
    /// free from offset onward.
    /// </summary>
    public int Write(byte[] buffer, int offset)
    {
        // Version comes first, then the type through MmeCodec; the encoded size of the type is
        // what GetLength adds through GetMmeTypeSize.
        offset = BigEndianCodec.WriteByteLE(buffer, offset, Version);
        offset = MmeCodec.WriteMmeType(buffer, offset, MessageType);
        // Header field: CM_GET_KEY, CM_GET_KEY_CNF, CM_NW_INFO_REQ and CM_NW_INFO_CNF carry a
        // two-byte code, and every other type, including all the VS types, carries ProtocolVersion
        // raw bytes instead.
        switch (MessageType)
        {
            case MmeCodec.MmeType.CM_GET_KEY:
                offset = BigEndianCodec.WriteUInt16LE(buffer, offset, KeyRequestCode);
                break;
            case MmeCodec.MmeType.CM_GET_KEY_CNF:
                offset = BigEndianCodec.WriteUInt16LE(buffer, offset, KeyConfirmCode);
                break;
            case MmeCodec.MmeType.CM_NW_INFO_REQ:
                offset = BigEndianCodec.WriteUInt16LE(buffer, offset, NetworkInfoRequestCode);
                break;
            case MmeCodec.MmeType.CM_NW_INFO_CNF:
                offset = BigEndianCodec.WriteUInt16LE(buffer, offset, NetworkInfoConfirmCode);
                break;
            default:
                // Writes RawData[0], RawData[1] and RawData[2], one byte per call.
                for (var i = 0; i < ProtocolVersion; i++)
                {
                    offset = BigEndianCodec.WriteByteLE(buffer, offset, RawData[i]);
                }

                break;
        }

        // Payload: at most one object is written. Types with no case here, such as CM_NW_INFO_REQ,
        // end after the header field. For example, CM_GET_KEY writes version, type, KeyRequestCode
        // and then GetKey.
        switch (MessageType)
        {
            case MmeCodec.MmeType.VS_SW_VER:
                offset = SwVersion.WriteTo(buffer, offset);
                break;
            case MmeCodec.MmeType.VS_SW_VER_CNF:
                offset = SwVersionConfirm.WriteTo(buffer, offset);
                break;
            case MmeCodec.MmeType.VS_SET_KEY:
                offset = SetKey.WriteTo(buffer, offset);
                break;
            case MmeCodec.MmeType.VS_SET_KEY_CNF:
                offset = SetKeyConfirm.WriteTo(buffer, offset);
                break;
            case MmeCodec.MmeType.VS_NW_INFO_CNF:
                offset = VendorNetworkInfoConfirm.WriteTo(buffer, offset);
                break;
            case MmeCodec.MmeType.CM_GET_KEY:
                offset = GetKey.WriteTo(buffer, offset);
                break;
            case MmeCodec.MmeType.CM_GET_KEY_CNF:
                offset = GetKeyConfirm.WriteTo(buffer, offset);
                break;
            case MmeCodec.MmeType.VS_LNK_STATS:
                offset = LinkStats.WriteTo(buffer, offset);
                break;
            case MmeCodec.MmeType.VS_LNK_STATS_CNF:
                offset = LinkStatsConfirm.WriteTo(buffer, offset);
                break;
            // CM_NW_INFO_CNF appears in both switches, so its two-byte code is followed by the
            // NetworkInfoConfirm payload.
            case MmeCodec.MmeType.CM_NW_INFO_CNF:
                offset = NetworkInfoConfirm.WriteTo(buffer, offset);
                break;
            case MmeCodec.MmeType.VS_MODULE_OPERATION:
                offset = ModuleOperation.WriteTo(buffer, offset);
                break;
            case MmeCodec.MmeType.VS_MODULE_OPERATION_CNF:
                offset = ModuleOperationConfirm.WriteTo(buffer, offset);
                break;
            case MmeCodec.MmeType.VS_HOST_ACTION:
                offset = HostAction.WriteTo(buffer, offset);
                break;
        }

        // When the three switches agree, this equals the starting offset plus GetLength().
        return offset;
    }

    /// <summary>
    /// Parses from the start of the buffer and returns the message, not how many bytes it consumed;
    /// call Read directly when the end offset matters.
    /// </summary>
    public static ManagementMessage Parse(byte[] buffer)
    {
        return Parse(buffer, 0);
    }

    public static ManagementMessage Parse(byte[] buffer, int offset)
    {
        // A fresh instance guarantees that the payloads exist and that rawData holds three bytes
        // for Read to fill.
        var result = new ManagementMessage();
        // Read's return value, the end offset, is discarded here.
        result.Read(buffer, offset);
        return result;
    }

    /// <summary>
    /// Mirror of Write: reads the same fields in the same order and returns the offset just past
    /// the last byte read. Fields that the type does not select keep their earlier values, so a
    /// reused instance may hold stale payloads that later calls ignore.
    /// </summary>
    public int Read(byte[] buffer, int offset)
    {
        // Version and type must be read before anything else, because both switches depend on the
        // messageType read here.
        offset = BigEndianCodec.ReadByteLE(buffer, offset, out version);
        offset = MmeCodec.ReadMmeType(buffer, offset, out messageType);
        switch (MessageType)
        {
            case MmeCodec.MmeType.CM_GET_KEY:
                offset = BigEndianCodec.ReadUInt16LE(buffer, offset, out keyRequestCode);
                break;
            case MmeCodec.MmeType.CM_GET_KEY_CNF:
                offset = BigEndianCodec.ReadUInt16LE(buffer, offset, out keyConfirmCode);
                break;
            case MmeCodec.MmeType.CM_NW_INFO_REQ:
                offset = BigEndianCodec.ReadUInt16LE(buffer, offset, out networkInfoRequestCode);
                break;
            case MmeCodec.MmeType.CM_NW_INFO_CNF:
                offset = BigEndianCodec.ReadUInt16LE(buffer, offset, out networkInfoConfirmCode);
                break;
            default:
                for (var i = 0; i < ProtocolVersion; i++)
                {
                    // Reads into the existing rawData array; if RawData was replaced by an array
                    // shorter than ProtocolVersion, this throws.
                    offset = BigEndianCodec.ReadByteLE(buffer, offset, out rawData[i]);
                }

                break;
        }

        // The selected payload object parses itself in place through ReadFrom and returns the
        // offset after its own bytes.
        switch (MessageType)
        {
            case MmeCodec.MmeType.VS_SW_VER:
                offset = SwVersion.ReadFrom(buffer, offset);
                break;
            case MmeCodec.MmeType.VS_SW_VER_CNF:
                offset = SwVersionConfirm.ReadFrom(buffer, offset);
                break;
            case MmeCodec.MmeType.VS_SET_KEY:
                offset = SetKey.ReadFrom(buffer, offset);
                break;
            case MmeCodec.MmeType.VS_SET_KEY_CNF:
                offset = SetKeyConfirm.ReadFrom(buffer, offset);
                break;
            case MmeCodec.MmeType.VS_NW_INFO_CNF:
                offset = VendorNetworkInfoConfirm.ReadFrom(buffer, offset);
                break;
            // For CM_GET_KEY the two-byte code was already read by the first switch, and the
            // GetKey payload follows it.
            case MmeCodec.MmeType.CM_GET_KEY:
                offset = GetKey.ReadFrom(buffer, offset);
                break;
            case MmeCodec.MmeType.CM_GET_KEY_CNF:
                offset = GetKeyConfirm.ReadFrom(buffer, offset);
                break;
            case MmeCodec.MmeType.VS_LNK_STATS:
                offset = LinkStats.ReadFrom(buffer, offset);
                break;
            case MmeCodec.MmeType.VS_LNK_STATS_CNF:
                offset = LinkStatsConfirm.ReadFrom(buffer, offset);
                break;
            case MmeCodec.MmeType.CM_NW_INFO_CNF:
                offset = NetworkInfoConfirm.ReadFrom(buffer, offset);
                break;
            case MmeCodec.MmeType.VS_MODULE_OPERATION:
                offset = ModuleOperation.ReadFrom(buffer, offset);
                break;
            case MmeCodec.MmeType.VS_MODULE_OPERATION_CNF:
                offset = ModuleOperationConfirm.ReadFrom(buffer, offset);
                break;
            case MmeCodec.MmeType.VS_HOST_ACTION:
                offset = HostAction.ReadFrom(buffer, offset);
                break;
        }

        return offset;
    }

    /// <summary>
    /// Computes the serialized size by summing the same pieces Write emits. For example, VS_SW_VER
    /// gives 1 + GetMmeTypeSize(VS_SW_VER) + 3 + SwVersion.GetSize(), and CM_NW_INFO_REQ gives 1 +
    /// type size + 2 with nothing more.
    /// </summary>
    public int GetLength()
    {
        var result = 0;
        // The version byte.
        result += 1;
        result += MmeCodec.GetMmeTypeSize(MessageType);
        switch (MessageType)
        {
            case MmeCodec.MmeType.CM_GET_KEY:
                result += 2;
                break;
            case MmeCodec.MmeType.CM_GET_KEY_CNF:
                result += 2;
                break;
            case MmeCodec.MmeType.CM_NW_INFO_REQ:
                result += 2;
                break;
            case MmeCodec.MmeType.CM_NW_INFO_CNF:
                result += 2;
                break;
            // Matches the raw-byte loop in Write, which always writes ProtocolVersion bytes no
            // matter how long RawData is.
            default:
                result += (int)ProtocolVersion;
                break;
        }

        // Must list the same types as the payload switches in Write and Read; a type added to one
        // of them but not here makes ToBytes allocate the wrong size.
        switch (MessageType)
        {
            case MmeCodec.MmeType.VS_SW_VER:
                result += SwVersion.GetSize();
                break;
            case MmeCodec.MmeType.VS_SW_VER_CNF:
                result += SwVersionConfirm.GetSize();
                break;
            case MmeCodec.MmeType.VS_SET_KEY:
                result += SetKey.GetSize();
                break;
            case MmeCodec.MmeType.VS_SET_KEY_CNF:
                result += SetKeyConfirm.GetSize();
                break;
            case MmeCodec.MmeType.VS_NW_INFO_CNF:
                result += VendorNetworkInfoConfirm.GetSize();
                break;
            case MmeCodec.MmeType.CM_GET_KEY:
                result += GetKey.GetSize();
                break;
            case MmeCodec.MmeType.CM_GET_KEY_CNF:
                result += GetKeyConfirm.GetSize();
                break;
            case MmeCodec.MmeType.VS_LNK_STATS:
                result += LinkStats.GetSize();
                break;
            case MmeCodec.MmeType.VS_LNK_STATS_CNF:
                result += LinkStatsConfirm.GetSize();
                break;
            case MmeCodec.MmeType.CM_NW_INFO_CNF:
                result += NetworkInfoConfirm.GetSize();
                break;
            case MmeCodec.MmeType.VS_MODULE_OPERATION:
                result += ModuleOperation.GetSize();
                break;
            case MmeCodec.MmeType.VS_MODULE_OPERATION_CNF:
                result += ModuleOperationConfirm.GetSize();
                break;
            case MmeCodec.MmeType.VS_HOST_ACTION:
                result += HostAction.GetSize();
                break;
        }

        return result;
    }

    /// <summary>
    /// Builds a readable dump in the same order as the wire format: version, type, header field,
    /// then the payload's own ToString. Every fixed piece of text and every number format comes
    /// from StringLookup by id, so changing the wording means changing those entries rather than
    /// this method.
    /// </summary>
    public override string ToString()
    {
        string result = StringLookup.GetString(23614);
        result += StringLookup.GetString(71877);
        // The version byte and the raw bytes share one format id, while the two-byte codes use a
        // different one.
        result += StringLookup.GetString(23326) + this.Version.ToString(StringLookup.GetString(23495));
        result += StringLookup.GetString(23589);
        result += StringLookup.GetString(71887);
        // Appends the name of the enum member through its default ToString.
        result += this.MessageType;
        result += StringLookup.GetString(23589);
        switch (MessageType)
        {
            case MmeCodec.MmeType.CM_GET_KEY:
                result += StringLookup.GetString(71860);
                result += StringLookup.GetString(23326) + this.KeyRequestCode.ToString(StringLookup.GetString(23325));
                break;
            case MmeCodec.MmeType.CM_GET_KEY_CNF:
                result += StringLookup.GetString(71871);
                result += StringLookup.GetString(23326) + this.KeyConfirmCode.ToString(StringLookup.GetString(23325));
                break;
            case MmeCodec.MmeType.CM_NW_INFO_REQ:
                result += StringLookup.GetString(71846);
                result += StringLookup.GetString(23326) + this.NetworkInfoRequestCode.ToString(StringLookup.GetString(23325));
                break;
            case MmeCodec.MmeType.CM_NW_INFO_CNF:
                result += StringLookup.GetString(71841);
                result += StringLookup.GetString(23326) + this.NetworkInfoConfirmCode.ToString(StringLookup.GetString(23325));
                break;
            default:
                result += StringLookup.GetString(71848);
                // The first raw byte gets a different leading separator from the rest; after the
                // first pass the separator switches to the same id used between the top-level
                // fields.
                string separator = StringLookup.GetString(23497);
                for (var i = 0; i < ProtocolVersion; i++)
                {
                    result += separator + StringLookup.GetString(23326) + this.RawData[i].ToString(StringLookup.GetString(23495));
                    separator = StringLookup.GetString(23589);
                }

                // Closes the raw-byte list.
                result += StringLookup.GetString(23479);
                break;
        }

        result += StringLookup.GetString(23589);
        // Only the payload selected by MessageType is printed, each after its own label; types
        // with no payload print nothing here.
        switch (MessageType)
        {
            case MmeCodec.MmeType.VS_SW_VER:
                result += StringLookup.GetString(71826);
                result += SwVersion.ToString();
                break;
            case MmeCodec.MmeType.VS_SW_VER_CNF:
                result += StringLookup.GetString(71811);
                result += SwVersionConfirm.ToString();
                break;
            case MmeCodec.MmeType.VS_SET_KEY:
                result += StringLookup.GetString(72060);
                result += SetKey.ToString();
                break;
            case MmeCodec.MmeType.VS_SET_KEY_CNF:
                result += StringLookup.GetString(72042);
                result += SetKeyConfirm.ToString();
                break;
            case MmeCodec.MmeType.VS_NW_INFO_CNF:
                result += StringLookup.GetString(72004);
                result += VendorNetworkInfoConfirm.ToString();
                break;
            case MmeCodec.MmeType.CM_GET_KEY:
                result += StringLookup.GetString(71989);
                result += GetKey.ToString();
                break;
            case MmeCodec.MmeType.CM_GET_KEY_CNF:
                result += StringLookup.GetString(71971);
                result += GetKeyConfirm.ToString();
                break;
            case MmeCodec.MmeType.VS_LNK_STATS:
                result += StringLookup.GetString(71965);
                result += LinkStats.ToString();
                break;
            case MmeCodec.MmeType.VS_LNK_STATS_CNF:
                result += StringLookup.GetString(72182);
                result += LinkStatsConfirm.ToString();
                break;
            case MmeCodec.MmeType.CM_NW_INFO_CNF:
                result += StringLookup.GetString(72101);
                result += NetworkInfoConfirm.ToString();
                break;
            case MmeCodec.MmeType.VS_MODULE_OPERATION:
                result += StringLookup.GetString(72175);
                result += ModuleOperation.ToString();
                break;
            case MmeCodec.MmeType.VS_MODULE_OPERATION_CNF:
                result += StringLookup.GetString(72130);
                result += ModuleOperationConfirm.ToString();
                break;
            case MmeCodec.MmeType.VS_HOST_ACTION:
                result += StringLookup.GetString(72082);
                result += HostAction.ToString();
                break;
        }

        // Closing text appended after the payload.
        result += StringLookup.GetString(24020);
        return result;
    }
}
