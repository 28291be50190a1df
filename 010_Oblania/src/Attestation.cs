/*
 * Converts fixed-layout binary records between objects and byte arrays, and every class here has
 * the same core methods. ToBytes asks GetSize for the exact length, allocates that buffer and
 * calls WriteTo at offset zero. FromBytes and FromBytesAt create an empty object and call
 * ReadFrom, which fills the fields in the same order WriteTo writes them. WriteTo and ReadFrom
 * take a start offset and return the offset just past the last byte handled, so records can be
 * chained in one buffer, as KeyExchangeMessage does with two MacAddress values. KeyMessage lets
 * its exchange mode decide whether its trailing fields exist at all.
 */
using System;
using System.Linq;

/// <summary>
/// Wraps a single 32-bit unsigned value as a four-byte record, encoded through Set_4UCHAR and
/// decoded through Get_4UCHAR.
/// </summary>
public class SerializedUInt
{
    private UInt32 m_equipmentKeyId;

    public UInt32 Value
    {
        get { return m_equipmentKeyId; }
        set { m_equipmentKeyId = value; }
    }

    public SerializedUInt()
    {
    }

    public SerializedUInt(UInt32 Value)
        : this()
    {
        this.m_equipmentKeyId = Value;
    }

    public byte[] ToBytes()
    {
        byte[] data = new byte[GetSize()];
        WriteTo(data, 0);
        return data;
    }

    /// <summary>
    /// Writes the value at ofst and returns the offset the codec reports after it. The buffer needs
    /// four free bytes from ofst, which is what GetSize promises to ToBytes.
    /// </summary>
    public int WriteTo(byte[] data, int ofst)
    {
        ofst = BigEndianCodec.Set_4UCHAR(data, ofst, Value);

        return ofst;
    }

    public static SerializedUInt FromBytes(byte[] data)
    {
        return FromBytesAt(data, 0);
    }

    /// <summary>
    /// Starts from a zero-valued object, so the result carries only what ReadFrom stores.
    /// </summary>
    public static SerializedUInt FromBytesAt(byte[] data, int ofst)
    {
        SerializedUInt obj = new SerializedUInt();
        obj.ReadFrom(data, ofst);
        return obj;
    }

    public int ReadFrom(byte[] data, int ofst)
    {
        ofst = BigEndianCodec.Get_4UCHAR(data, ofst, out m_equipmentKeyId);
        return ofst;
    }

    public int GetSize()
    {
        int size = 0;
        size += 4;

        return size;
    }

    /// <summary>
    /// Prints the value as eight uppercase hex digits; 42 appears as 0x0000002A inside the
    /// brackets.
    /// </summary>
    public override string ToString()
    {
        string ret = "[";

        ret += "KEY_USAGE_POLICY=";
        ret += "0x";
        ret += Value.ToString("X8");
        ret += "]";

        return ret;
    }
}

/// <summary>
/// Record with three leading bytes, a data run whose length comes from DataLength, three 32-bit
/// values and six 32-bit slots. The run is capped at MaxBlobLength in WriteTo, ReadFrom, GetSize
/// and ToString alike, so all four agree on how many bytes it spans.
/// </summary>
public class ParameterBlock
{
    /// <summary>
    /// Upper bound on data bytes written or read, and also the length of the default Data array, so
    /// ReadFrom on a fresh object never indexes past it.
    /// </summary>
    public const uint MaxBlobLength = 254;

    /// <summary>
    /// Number of 32-bit entries handled by every write, read and print; an assigned Slots array
    /// needs at least this many elements.
    /// </summary>
    public const uint SlotCount = 6;

    private byte m_status;

    private byte m_keyExchange;

    private byte m_signatureSize;

    private byte[] m_signature = new byte[MaxBlobLength];

    private UInt32 m_securityPolicy;

    private UInt32 m_csrCertificateBytes;

    private UInt32 m_keyUsagePolicy;

    private UInt32[] m_keyUsageGroup = new UInt32[SlotCount];

    public byte Flags
    {
        get { return m_status; }
        set { m_status = value; }
    }

    public byte Mode
    {
        get { return m_keyExchange; }
        set { m_keyExchange = value; }
    }

    public byte DataLength
    {
        get { return m_signatureSize; }
        set { m_signatureSize = value; }
    }

    public byte[] Data
    {
        get { return m_signature; }
        set { m_signature = value; }
    }

    public UInt32 FirstValue
    {
        get { return m_securityPolicy; }
        set { m_securityPolicy = value; }
    }

    public UInt32 SecondValue
    {
        get { return m_csrCertificateBytes; }
        set { m_csrCertificateBytes = value; }
    }

    public UInt32 ThirdValue
    {
        get { return m_keyUsagePolicy; }
        set { m_keyUsagePolicy = value; }
    }

    public UInt32[] Slots
    {
        get { return m_keyUsageGroup; }
        set { m_keyUsageGroup = value; }
    }

    public ParameterBlock()
    {
    }

    /// <summary>
    /// Stores the given arrays by reference rather than copying them. Data should hold at least
    /// min(DataLength, MaxBlobLength) bytes and Slots at least SlotCount entries, or WriteTo and
    /// ToString index past their ends.
    /// </summary>
    public ParameterBlock(
        byte Flags, 
        byte Mode, 
        byte DataLength, 
        byte[] Data, 
        UInt32 FirstValue, 
        UInt32 SecondValue, 
        UInt32 ThirdValue, 
        UInt32[] Slots)
        : this()
    {
        this.m_status = Flags;
        this.m_keyExchange = Mode;
        this.m_signatureSize = DataLength;
        this.m_signature = Data;
        this.m_securityPolicy = FirstValue;
        this.m_csrCertificateBytes = SecondValue;
        this.m_keyUsagePolicy = ThirdValue;
        this.m_keyUsageGroup = Slots;
    }
    
    public byte[] ToBytes()
    {
        byte[] data = new byte[GetSize()];
        WriteTo(data, 0);
        return data;
    }

    public int WriteTo(byte[] data, int ofst)
    {
        // Field order here defines the wire layout and must match ReadFrom and GetSize exactly.
        ofst = BigEndianCodec.Set_UCHAR(data, ofst, Flags);
        ofst = BigEndianCodec.Set_UCHAR(data, ofst, Mode);
        ofst = BigEndianCodec.Set_UCHAR(data, ofst, DataLength);
        // Emits min(DataLength, MaxBlobLength) bytes of Data, while the length byte above is
        // written unchanged. With DataLength 10, ten data bytes follow the length byte.
        for (int i=0;i<DataLength && i < MaxBlobLength;++i) {
            ofst = BigEndianCodec.Set_UCHAR(data, ofst, Data[i]);
        }
        ofst = BigEndianCodec.Set_4UCHAR(data, ofst, FirstValue);
        ofst = BigEndianCodec.Set_4UCHAR(data, ofst, SecondValue);
        ofst = BigEndianCodec.Set_4UCHAR(data, ofst, ThirdValue);
        // Always writes all six slots, four bytes each, after the three 32-bit values.
        for (int i=0;i<SlotCount;++i) {
            ofst = BigEndianCodec.Set_4UCHAR(data, ofst, Slots[i]);
        }

        return ofst;
    }

    public static ParameterBlock FromBytes(byte[] data)
    {
        return FromBytesAt(data, 0);
    }

    public static ParameterBlock FromBytesAt(byte[] data, int ofst)
    {
        ParameterBlock obj = new ParameterBlock();
        obj.ReadFrom(data, ofst);
        return obj;
    }

    /// <summary>
    /// Mirrors WriteTo field for field. Bytes are stored into the Data and Slots arrays already
    /// held, so those arrays must be long enough for the counts being read.
    /// </summary>
    public int ReadFrom(byte[] data, int ofst)
    {
        ofst = BigEndianCodec.ReadByteLE(data, ofst, out m_status);
        ofst = BigEndianCodec.ReadByteLE(data, ofst, out m_keyExchange);
        ofst = BigEndianCodec.ReadByteLE(data, ofst, out m_signatureSize);
        // DataLength was set from the third byte just above, so the value just decoded decides how
        // many data bytes follow; reading it first is required.
        for (int i=0;i<DataLength && i < MaxBlobLength;++i) {
            ofst = BigEndianCodec.ReadByteLE(data, ofst, out m_signature[i]);
        }
        ofst = BigEndianCodec.Get_4UCHAR(data, ofst, out m_securityPolicy);
        ofst = BigEndianCodec.Get_4UCHAR(data, ofst, out m_csrCertificateBytes);
        ofst = BigEndianCodec.Get_4UCHAR(data, ofst, out m_keyUsagePolicy);
        for (int i=0;i<SlotCount;++i) {
            ofst = BigEndianCodec.Get_4UCHAR(data, ofst, out m_keyUsageGroup[i]);
        }
        return ofst;
    }

    /// <summary>
    /// Counts three single bytes, the capped data run, three 4-byte values and the slots. For
    /// DataLength 10 this gives 3 + 10 + 12 + 24 = 49; for DataLength 255 the run is capped at 254,
    /// giving 293.
    /// </summary>
    public int GetSize()
    {
        int size = 0;
        size++;
        size++;
        size++;
        size += (int)Math.Min(DataLength, MaxBlobLength);
        size += 4;
        size += 4;
        size += 4;
        // 24 is SlotCount times four; a change to SlotCount has to be matched here by hand.
        size += 24;
        return size;
    }

    public override string ToString()
    {
        string ret = "[";

        ret += "STATUS=";
        ret += "0x";
        ret += Flags.ToString("X2");
        ret += ",";
        ret += "KEY_EXCHANGE=";
        ret += "0x";
        ret += Mode.ToString("X2");
        ret += ",";
        ret += "SIGNATURE_SIZE=";
        ret += "0x";
        ret += DataLength.ToString("X2");
        ret += ",";
        // Lists only the bytes actually counted by the cap, comma-separated with no trailing
        // comma.
        ret += "SIGNATURE={";
        {
            string stringComma = "";
            for(int i=0;i<DataLength && i < MaxBlobLength;++i){
                ret += stringComma;
                ret += "0x";
                ret += Data[i].ToString("X2");
                stringComma = ",";
            }
        }
        ret += "}";
        ret += ",";
        ret += "SECURITY_POLICY=";
        ret += "0x";
        ret += FirstValue.ToString("X8");
        ret += ",";
        ret += "CSR_CERTIFICATE_BYTES=";
        ret += "0x";
        ret += SecondValue.ToString("X8");
        ret += ",";
        ret += "KEY_USAGE_POLICY=";
        ret += "0x";
        ret += ThirdValue.ToString("X8");
        ret += ",";
        ret += "KEY_USAGE_GROUP={";
        {
            string stringComma = "";
            for(int i=0;i<SlotCount;++i){
                ret += stringComma;
                ret += "0x";
                ret += Slots[i].ToString("X8");
                stringComma = ",";
            }
        }
        ret += "}";
        ret += "]";
        
        return ret;
    }
}

/// <summary>
/// Record with a version byte, a 16-byte key and an exchange mode encoded by MmeCodec. Only when
/// the mode is PEKS_RemoteKeySet do a MacAddress and a 16-byte suffix follow. WriteTo, ReadFrom,
/// GetSize and ToString each test the mode for both optional parts, which keeps their layouts in
/// step.
/// </summary>
public class KeyMessage
{
    public const uint KeyLength = 16U;

    public const uint IdLength = 16U;

    private byte m_size;

    /// <summary>
    /// Default 16-byte key buffer that ReadFrom fills in place.
    /// </summary>
    private byte[] m_deviceId = new byte[KeyLength];

    private MmeCodec.SetKeyPeks m_keyExchange;

    /// <summary>
    /// Created up front so ReadFrom can call PeerInfo.ReadFrom on an object that already exists.
    /// </summary>
    private MacAddress m_remoteKeySetArgs = new MacAddress();

    /// <summary>
    /// Default 16-byte suffix buffer, filled in place when the mode calls for it.
    /// </summary>
    private byte[] m_nextIv = new byte[IdLength];

    public byte Version
    {
        get { return m_size; }
        set { m_size = value; }
    }

    public byte[] Key
    {
        get { return m_deviceId; }
        set { m_deviceId = value; }
    }
    
    public MmeCodec.SetKeyPeks KEY_EXCHANGE
    {
        get { return m_keyExchange; }
        set { m_keyExchange = value; }
    }

    public MacAddress PeerInfo
    {
        get { return m_remoteKeySetArgs; }
        set { m_remoteKeySetArgs = value; }
    }

    public byte[] Suffix
    {
        get { return m_nextIv; }
        set { m_nextIv = value; }
    }
    
    public KeyMessage()
    {
    }

    /// <summary>
    /// Keeps the arrays and MacAddress passed in by reference. Key needs 16 bytes, and for
    /// PEKS_RemoteKeySet PeerInfo must be set and Suffix needs 16 bytes.
    /// </summary>
    public KeyMessage(byte Version, byte[] Key, MmeCodec.SetKeyPeks KEY_EXCHANGE, MacAddress PeerInfo, byte[] Suffix)
        : this()
    {
        this.m_size = Version;
        this.m_deviceId = Key;
        this.m_keyExchange = KEY_EXCHANGE;
        this.m_remoteKeySetArgs = PeerInfo;
        this.m_nextIv = Suffix;
    }
    
    public byte[] ToBytes()
    {
        byte[] data = new byte[GetSize()];
        WriteTo(data, 0);
        return data;
    }

    public int WriteTo(byte[] data, int ofst)
    {
        // Version byte, then all 16 key bytes, whatever the mode.
        ofst = BigEndianCodec.Set_UCHAR(data, ofst, Version);
        for (int i=0;i<KeyLength;++i) {
            ofst = BigEndianCodec.Set_UCHAR(data, ofst, Key[i]);
        }
        // The mode is written before the optional fields because ReadFrom has to decode it first
        // to know whether they are present.
        ofst = MmeCodec.WriteSetKeyPeks(data, ofst, KEY_EXCHANGE);
        MmeCodec.SetKeyPeks c_ = KEY_EXCHANGE;
        // For any mode other than PEKS_RemoteKeySet, output ends after the mode, and no peer or
        // suffix bytes are written.
        if (c_ == MmeCodec.SetKeyPeks.PEKS_RemoteKeySet) {
            ofst = PeerInfo.WriteTo(data, ofst);
        }
        MmeCodec.SetKeyPeks c__1 = KEY_EXCHANGE;
        if (c__1 == MmeCodec.SetKeyPeks.PEKS_RemoteKeySet) {
            for (int i=0;i<IdLength;++i) {
                ofst = BigEndianCodec.Set_UCHAR(data, ofst, Suffix[i]);
            }
        }

        return ofst;
    }

    public static KeyMessage FromBytes(byte[] data)
    {
        return FromBytesAt(data, 0);
    }

    public static KeyMessage FromBytesAt(byte[] data, int ofst)
    {
        KeyMessage obj = new KeyMessage();
        obj.ReadFrom(data, ofst);
        return obj;
    }

    /// <summary>
    /// Reads in the same order WriteTo writes, storing into the existing key and suffix arrays and
    /// the existing PeerInfo object.
    /// </summary>
    public int ReadFrom(byte[] data, int ofst)
    {
        ofst = BigEndianCodec.ReadByteLE(data, ofst, out m_size);
        for (int i=0;i<KeyLength;++i) {
            ofst = BigEndianCodec.ReadByteLE(data, ofst, out m_deviceId[i]);
        }
        // m_keyExchange is set here, so the mode checks below see the decoded value and not the
        // earlier one.
        ofst = MmeCodec.ReadSetKeyPeks(data, ofst, out m_keyExchange);
        MmeCodec.SetKeyPeks c_ = KEY_EXCHANGE;
        if (c_ == MmeCodec.SetKeyPeks.PEKS_RemoteKeySet) {
            ofst = PeerInfo.ReadFrom(data, ofst);
        }
        MmeCodec.SetKeyPeks c__1 = KEY_EXCHANGE;
        if (c__1 == MmeCodec.SetKeyPeks.PEKS_RemoteKeySet) {
            for (int i=0;i<IdLength;++i) {
                ofst = BigEndianCodec.ReadByteLE(data, ofst, out m_nextIv[i]);
            }
        }
        return ofst;
    }

    /// <summary>
    /// For PEKS_RemoteKeySet the size is 1 + 16 + the mode's encoded size + PeerInfo.GetSize() +
    /// 16; for any other mode only the first three terms count.
    /// </summary>
    public int GetSize()
    {
        int size = 0;
        size++;
        size += (int)KeyLength;
        size += MmeCodec.GetSetKeyPeksSize(KEY_EXCHANGE);
        MmeCodec.SetKeyPeks c_ = KEY_EXCHANGE;
        if (c_ == MmeCodec.SetKeyPeks.PEKS_RemoteKeySet) {
            size += PeerInfo.GetSize();
        }
        MmeCodec.SetKeyPeks c__1 = KEY_EXCHANGE;
        if (c__1 == MmeCodec.SetKeyPeks.PEKS_RemoteKeySet) {
            size += (int)IdLength;
        }
        return size;
    }

    /// <summary>
    /// Prints the size, key bytes and mode. Peer and suffix appear only for PEKS_RemoteKeySet,
    /// while the comma between those two parts is added for every mode.
    /// </summary>
    public override string ToString()
    {
        string ret = "[";

        ret += "SIZE=";
        ret += "0x";
        ret += Version.ToString("X2");
        ret += ",";
        ret += "DEVICE_ID={";
        {
            string stringComma = "";
            for(int i=0;i<KeyLength;++i){
                ret += stringComma;
                ret += "0x";
                ret += Key[i].ToString("X2");
                stringComma = ",";
            }
        }
        ret += "}";
        ret += ",";
        
        {
            ret += "KEY_EXCHANGE=";
            ret += KEY_EXCHANGE;
            ret += ",";
            MmeCodec.SetKeyPeks c_ = KEY_EXCHANGE;
            if (c_ == MmeCodec.SetKeyPeks.PEKS_RemoteKeySet) {
                ret += "REMOTE_KEY_SET_ARGS=";
                ret += PeerInfo.ToString();
            }
            ret += ",";
            MmeCodec.SetKeyPeks c__1 = KEY_EXCHANGE;
            if (c__1 == MmeCodec.SetKeyPeks.PEKS_RemoteKeySet) {
                ret += "NEXT_IV={";
                string stringComma = "";
                for(int i=0;i<IdLength;++i){
                    ret += stringComma;
                    ret += "0x";
                    ret += Suffix[i].ToString("X2");
                    stringComma = ",";
                }
                ret += "}";
            }
        }
        ret += "]";
        return ret;
    }
}

/// <summary>
/// Holds one SetKeyStatus value whose encoding and byte size come entirely from MmeCodec.
/// </summary>
public class StatusMessage5
{
    private MmeCodec.SetKeyStatus m_keyStatus;

    public MmeCodec.SetKeyStatus Status
    {
        get { return m_keyStatus; }
        set { m_keyStatus = value; }
    }

    public StatusMessage5()
    {
    }

    public StatusMessage5(MmeCodec.SetKeyStatus Status)
        : this()
    {
        this.m_keyStatus = Status;
    }
    
    public byte[] ToBytes()
    {
        byte[] data = new byte[GetSize()];
        WriteTo(data, 0);
        return data;
    }

    /// <summary>
    /// Delegates the whole encoding to MmeCodec, so the bytes used are whatever GetSetKeyStatusSize
    /// reports.
    /// </summary>
    public int WriteTo(byte[] data, int ofst)
    {
        ofst = MmeCodec.WriteSetKeyStatus(data, ofst, Status);

        return ofst;
    }

    public static StatusMessage5 FromBytes(byte[] data)
    {
        return FromBytesAt(data, 0);
    }

    public static StatusMessage5 FromBytesAt(byte[] data, int ofst)
    {
        StatusMessage5 obj = new StatusMessage5();
        obj.ReadFrom(data, ofst);
        return obj;
    }

    public int ReadFrom(byte[] data, int ofst)
    {
        ofst = MmeCodec.ReadSetKeyStatus(data, ofst, out m_keyStatus);
        return ofst;
    }

    public int GetSize()
    {
        int size = 0;
        size += MmeCodec.GetSetKeyStatusSize(Status);

        return size;
    }

    /// <summary>
    /// Appends Status through string concatenation, so the text is whatever that type's own
    /// ToString gives, not a hex code.
    /// </summary>
    public override string ToString()
    {
        string ret = "[";

        ret += "SET_KEY_STATUS=";
        ret += Status;
        ret += "]";
        
        return ret;
    }
}

/// <summary>
/// Two MacAddress values, each followed by raw bytes: peer, one byte, peer, two bytes. Its total
/// size is the two peers' sizes plus three.
/// </summary>
public class KeyExchangeMessage
{
    /// <summary>
    /// Both peers are created up front so ReadFrom can fill them in place.
    /// </summary>
    private MacAddress m_firstPeer = new MacAddress();

    private byte m_firstByte;

    private MacAddress m_secondPeer = new MacAddress();

    private byte m_secondByte;

    private byte m_thirdByte;

    public MacAddress FirstPeer
    {
        get { return m_firstPeer; }
        set { m_firstPeer = value; }
    }

    public byte FirstByte
    {
        get { return m_firstByte; }
        set { m_firstByte = value; }
    }

    public MacAddress SecondPeer
    {
        get { return m_secondPeer; }
        set { m_secondPeer = value; }
    }

    public byte SecondByte
    {
        get { return m_secondByte; }
        set { m_secondByte = value; }
    }

    public byte ThirdByte
    {
        get { return m_thirdByte; }
        set { m_thirdByte = value; }
    }
    
    public KeyExchangeMessage()
    {
    }

    /// <summary>
    /// Stores the given MacAddress objects themselves, so later changes to them show up in this
    /// record.
    /// </summary>
    public KeyExchangeMessage(
        MacAddress FirstPeer,
        byte FirstByte,
        MacAddress SecondPeer,
        byte SecondByte,
        byte ThirdByte)
        : this()
    {
        this.m_firstPeer = FirstPeer;
        this.m_firstByte = FirstByte;
        this.m_secondPeer = SecondPeer;
        this.m_secondByte = SecondByte;
        this.m_thirdByte = ThirdByte;
    }
    
    public byte[] ToBytes()
    {
        byte[] data = new byte[GetSize()];
        WriteTo(data, 0);
        return data;
    }

    /// <summary>
    /// Each MacAddress writes itself and returns the offset where the following byte goes, which
    /// chains the five fields without fixed offsets.
    /// </summary>
    public int WriteTo(byte[] data, int ofst)
    {
        ofst = FirstPeer.WriteTo(data, ofst);
        ofst = BigEndianCodec.Set_UCHAR(data, ofst, FirstByte);
        ofst = SecondPeer.WriteTo(data, ofst);
        ofst = BigEndianCodec.Set_UCHAR(data, ofst, SecondByte);
        ofst = BigEndianCodec.Set_UCHAR(data, ofst, ThirdByte);

        return ofst;
    }

    public static KeyExchangeMessage FromBytes(byte[] data)
    {
        return FromBytesAt(data, 0);
    }

    public static KeyExchangeMessage FromBytesAt(byte[] data, int ofst)
    {
        KeyExchangeMessage obj = new KeyExchangeMessage();
        obj.ReadFrom(data, ofst);
        return obj;
    }

    /// <summary>
    /// Fills FirstPeer and SecondPeer in place, so neither may be null when this runs.
    /// </summary>
    public int ReadFrom(byte[] data, int ofst)
    {
        ofst = FirstPeer.ReadFrom(data, ofst);
        ofst = BigEndianCodec.ReadByteLE(data, ofst, out m_firstByte);
        ofst = SecondPeer.ReadFrom(data, ofst);
        ofst = BigEndianCodec.ReadByteLE(data, ofst, out m_secondByte);
        ofst = BigEndianCodec.ReadByteLE(data, ofst, out m_thirdByte);
        return ofst;
    }

    /// <summary>
    /// Uses each peer's own GetSize rather than a constant, so the total follows whatever
    /// MacAddress reports.
    /// </summary>
    public int GetSize()
    {
        int size = 0;
        size += FirstPeer.GetSize();
        size++;
        size += SecondPeer.GetSize();
        size++;
        size++;
        return size;
    }

    public override string ToString()
    {
        string ret = "[";

        ret += "FIRST_PEER=";
        ret += FirstPeer.ToString();
        ret += ",";
        ret += "FIRST_BYTE=";
        ret += "0x";
        ret += FirstByte.ToString("X2");
        ret += ",";
        ret += "SECOND_PEER=";
        ret += SecondPeer.ToString();
        ret += ",";
        ret += "SECOND_BYTE=";
        ret += "0x";
        ret += SecondByte.ToString("X2");
        ret += ",";
        ret += "THIRD_BYTE=";
        ret += "0x";
        ret += ThirdByte.ToString("X2");
        ret += "]";
        return ret;
    }

    // The same write and read as WriteTo and ReadFrom.
    public int Write(byte[] buffer, int offset) { return WriteTo(buffer, offset); }
    public int Read(byte[] buffer, int offset) { return ReadFrom(buffer, offset); }
}

/// <summary>
/// Fixed 7-byte record with no length prefix, so a reader has to know it spans exactly BlockLength
/// bytes.
/// </summary>
public class ShortKeyBlock
{
    public const uint BlockLength = 7U;

    private byte[] m_gateCalUid = new byte[BlockLength];

    public byte[] Block
    {
        get { return m_gateCalUid; }
        set { m_gateCalUid = value; }
    }

    public ShortKeyBlock()
    {
    }

    /// <summary>
    /// Stores the array as given; it needs at least seven elements for WriteTo and ToString.
    /// </summary>
    public ShortKeyBlock(byte[] Block)
        : this()
    {
        this.m_gateCalUid = Block;
    }
    
    public byte[] ToBytes()
    {
        byte[] data = new byte[GetSize()];
        WriteTo(data, 0);
        return data;
    }

    /// <summary>
    /// Writes the first seven bytes of Block in order; any further elements are ignored.
    /// </summary>
    public int WriteTo(byte[] data, int ofst)
    {
        for (int i=0;i<BlockLength;++i) {
            ofst = BigEndianCodec.Set_UCHAR(data, ofst, Block[i]);
        }

        return ofst;
    }

    public static ShortKeyBlock FromBytes(byte[] data)
    {
        return FromBytesAt(data, 0);
    }

    public static ShortKeyBlock FromBytesAt(byte[] data, int ofst)
    {
        ShortKeyBlock obj = new ShortKeyBlock();
        obj.ReadFrom(data, ofst);
        return obj;
    }

    /// <summary>
    /// Fills the current Block array in place, which must hold at least seven elements.
    /// </summary>
    public int ReadFrom(byte[] data, int ofst)
    {
        for (int i=0;i<BlockLength;++i) {
            ofst = BigEndianCodec.ReadByteLE(data, ofst, out m_gateCalUid[i]);
        }
        return ofst;
    }

    public int GetSize()
    {
        int size = 0;
        size += (int)BlockLength;

        return size;
    }

    /// <summary>
    /// Prints all seven bytes as two-digit hex values inside braces.
    /// </summary>
    public override string ToString()
    {
        string ret = "[";

        ret += "GATE_CAL_UID={";
        {
            string stringComma = "";
            for(int i=0;i<BlockLength;++i){
                ret += stringComma;
                ret += "0x";
                ret += Block[i].ToString("X2");
                stringComma = ",";
            }
        }
        ret += "}";
        ret += "]";
        
        return ret;
    }
}
