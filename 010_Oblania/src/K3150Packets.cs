/*
 * Packets for a K3150 device are converted between objects and byte arrays here. Each writer and
 * reader takes a buffer and a start index and returns the index just past the bytes it handled, so
 * calls chain field by field and packets nest inside one another. ToBytes sizes a new array with
 * the packet's size method and then writes into it from index zero, so the size method and the
 * writer must agree byte for byte. FirmwareImageHeader and Message4 read a type field first and
 * use it to choose which nested packet to create and parse next. Every ToString builds its text
 * from pieces fetched by numeric id from StringLookup.
 */
using System;
using System.Linq;
using System.Text;

#region Packets

#region Signature

/*!
 *	@brief	Authenticode signature storage packet.
 */
public class AuthenticodeSignature : ITableSerializer
{

    //Fixed length of the signature blob, in bytes
    public const uint BlobSize = 8096;

    /// <summary>
    /// Holds the signature bytes. Every read, write and text conversion walks exactly BlobSize
    /// entries of it, so any array assigned here must be at least BlobSize long.
    /// </summary>
    private byte[] m_nPSKStore;

    //Serializer / De-serializer API

    //C structures cannot be mapped automatically to C# structures, so we have to serialize/de-serialize them by hand

    public byte[] ToBytes()
    {
        // TableLength always returns BlobSize (8096), so WriteTable fills this whole array
        // starting at index 0.
        byte[] temp = new byte[TableLength()];
        WriteTable(temp, 0);
        return temp;
    }
    /// <summary>
    /// Copies BlobSize bytes one at a time into buffer from index and returns index + 8096, so the
    /// buffer needs that much room past index. FirmwareImageHeader.WriteTo calls this too when this
    /// object is the header's signature.
    /// </summary>
    public int WriteTable(byte[] buffer, int index)
    {
        for (int i = 0; i < BlobSize; i++)
        {
            index = BigEndianCodec.WriteByte(buffer, index, this.m_nPSKStore[i]);
        }
        return index;
    }
    /// <summary>
    /// Reads from the start of buffer. The end index is dropped, so call ReadTable directly when
    /// more data follows the signature.
    /// </summary>
    public static AuthenticodeSignature Parse(byte[] buffer)
    {
        return Parse(buffer, 0);
    }
    /// <summary>
    /// Creates a packet with a fresh zeroed 8096-byte store and fills it from buffer at index.
    /// </summary>
    public static AuthenticodeSignature Parse(byte[] buffer, int index)
    {
        AuthenticodeSignature pkt = new AuthenticodeSignature();
        pkt.ReadTable(buffer, index);
        return pkt;
    }
    /// <summary>
    /// Overwrites the existing store in place, byte by byte, so the store must already hold
    /// BlobSize entries. Returns index advanced by 8096.
    /// </summary>
    public int ReadTable(byte[] buffer, int index)
    {
        for (int i = 0; i < BlobSize; i++)
        {
            index = BigEndianCodec.ReadByte(buffer, index, out this.m_nPSKStore[i]);
        }
        return index;
    }

    //For the signature struct, we only need to take into account the data arrays static size
    public int TableLength()
    {
        // Always 8096, whatever the store array's actual length. WriteTable writes no length
        // prefix, so the table is just the raw bytes.
        int size = 0;
        size += (int)BlobSize;
        return size;
    }

    /*!
    *	Constructors
    */

    public AuthenticodeSignature()
    {
        // The default store is exactly BlobSize long, which ReadTable relies on when reading into
        // it.
        m_nPSKStore = new byte[BlobSize];
    }

    /// <summary>
    /// Keeps a reference to the caller's array, so changes made through either side are shared. The
    /// array must be at least BlobSize long for WriteTable and ToString.
    /// </summary>
    public AuthenticodeSignature(byte[] data)
    {
        m_nPSKStore = data;
    }


    /*!
    *	Accessors
    */

    public byte[] Data
    {
        get
        {
            return m_nPSKStore;

        }
        set
        {
            m_nPSKStore = value;
        }
    }


    /*!
    *	Overrides / Implements
    */

    public override string ToString()
    {
        string str2 = StringLookup.GetString(23614);
        str2 += StringLookup.GetString(20340);
        string delim = StringLookup.GetString(23497);
        // The first byte is preceded by the initial delimiter string, and every later byte by the
        // string assigned at the end of each pass. Each byte gets a looked-up prefix and a
        // looked-up format. With 8096 entries, this builds the result through thousands of string
        // concatenations.
        for (int i = 0; i < BlobSize; i++)
        {
            str2 += delim;
            str2 = str2 + StringLookup.GetString(23326) + m_nPSKStore[i].ToString(StringLookup.GetString(23495));
            delim = StringLookup.GetString(23589);
        }
        str2 += StringLookup.GetString(23479);
        str2 += StringLookup.GetString(24020);
        return str2;
    }
}

#endregion

#region Firmware

/*!
 *	@brief	Firmware image header packet.
 */
public class FirmwareImageHeader
{

    //
    //Parameter
    //

    private ushort m_version;

    private uint m_imageSize;

    private uint m_loadAddress;

    private EnumCodec.TKimgFirmwareImageFormat m_imageFormat;

    /// <summary>
    /// Kept separately from m_signature. ReadFrom uses this value alone to choose the signature
    /// class, so callers building a header must set both consistently.
    /// </summary>
    private EnumCodec.TSecureFirmwareSignatureType m_signatureType;

    //parameter for each signature method. (structure)
    private ITableSerializer m_signature;


    //Accessors

    public ushort Version
    {
        get
        {
            return m_version;

        }
        set
        {
            m_version = value;
        }
    }


    public uint ImageSize
    {
        get
        {
            return m_imageSize;

        }
        set
        {
            m_imageSize = value;
        }
    }


    public uint LoadAddress
    {
        get
        {
            return m_loadAddress;

        }
        set
        {
            m_loadAddress = value;
        }
    }


    public EnumCodec.TKimgFirmwareImageFormat ImageFormat
    {
        get
        {
            return m_imageFormat;

        }
        set
        {
            m_imageFormat = value;
        }
    }


    public EnumCodec.TSecureFirmwareSignatureType SignatureType
    {
        get
        {
            return m_signatureType;

        }
        set
        {
            m_signatureType = value;
        }
    }


    /// <summary>
    /// Must be non-null before WriteTo, GetSize or ToString, because each of them calls through it.
    /// </summary>
    public ITableSerializer Signature
    {
        get
        {
            return m_signature;

        }
        set
        {
            m_signature = value;
        }
    }


    /// <summary>
    /// Returns the signature as a TaggedByte, or null when none is set or it is another class.
    /// AsPkcs1 and AsAuthenticode work the same way for their classes.
    /// </summary>
    public TaggedByte AsUnsigned
    {
        get
        {
            return m_signature as TaggedByte;

        }
    }


    public VariableBlob AsPkcs1
    {
        get
        {
            return m_signature as VariableBlob;

        }
    }

    public AuthenticodeSignature AsAuthenticode
    {
        get
        {
            return m_signature as AuthenticodeSignature;

        }
    }


    /*!
    *	Constructors
    */

    public FirmwareImageHeader()
    {
    }


    /// <summary>
    /// Every argument is stored as given. Because ReadFrom picks the signature class from
    /// signatureType, bytes written from a header whose type and signature disagree read back with
    /// a different signature class.
    /// </summary>
    public FirmwareImageHeader(ushort version, uint imageSize, uint loadAddress, EnumCodec.TKimgFirmwareImageFormat imageFormat, EnumCodec.TSecureFirmwareSignatureType signatureType, ITableSerializer signature)
    {
        this.m_version = version;
        this.m_imageSize = imageSize;
        this.m_loadAddress = loadAddress;
        this.m_imageFormat = imageFormat;
        this.m_signatureType = signatureType;
        this.m_signature = signature;
    }

    public byte[] ToBytes()
    {
        // GetSize includes the signature's TableLength, so Signature must be set before ToBytes is
        // called.
        byte[] temp = new byte[GetSize()];
        WriteTo(temp, 0);
        return temp;
    }
    /// <summary>
    /// Writes the version (2 bytes), then image size and load address (4 bytes each), then the two
    /// enums through EnumCodec, then the signature table. This is the same order ReadFrom reads
    /// them in.
    /// </summary>
    public int WriteTo(byte[] buffer, int index)
    {
        index = BigEndianCodec.WriteUInt16(buffer, index, this.Version);
        index = BigEndianCodec.WriteUInt32(buffer, index, this.ImageSize);
        index = BigEndianCodec.WriteUInt32(buffer, index, this.LoadAddress);
        index = EnumCodec.WriteKimgFirmwareImageFormat(buffer, index, this.ImageFormat);
        index = EnumCodec.WriteSecureFirmwareSignatureType(buffer, index, this.SignatureType);
        index = Signature.WriteTable(buffer, index);
        return index;
    }
    public static FirmwareImageHeader Parse(byte[] buffer)
    {
        return Parse(buffer, 0);
    }
    /// <summary>
    /// After parsing, Signature is null when the stored signature type matches none of the cases in
    /// ReadFrom.
    /// </summary>
    public static FirmwareImageHeader Parse(byte[] buffer, int index)
    {
        FirmwareImageHeader pkt = new FirmwareImageHeader();
        pkt.ReadFrom(buffer, index);
        return pkt;
    }
    /// <summary>
    /// The five fixed fields are read first because the signature type decides which table follows
    /// them.
    /// </summary>
    public int ReadFrom(byte[] buffer, int index)
    {
        index = BigEndianCodec.ReadUInt16(buffer, index, out this.m_version);
        index = BigEndianCodec.ReadUInt32(buffer, index, out this.m_imageSize);
        index = BigEndianCodec.ReadUInt32(buffer, index, out this.m_loadAddress);
        index = EnumCodec.ReadKimgFirmwareImageFormat(buffer, index, out this.m_imageFormat);
        index = EnumCodec.ReadSecureFirmwareSignatureType(buffer, index, out this.m_signatureType);
        // Each case replaces m_signature with a new, empty object of the matching class and lets
        // it read its own table, advancing index. A type matching none of the three cases leaves
        // m_signature as it was, and the returned index stops just after the type field.
        switch (this.m_signatureType)
        {
            case EnumCodec.TSecureFirmwareSignatureType.kSecureFirmwareSignatureType_Unsigned:
                {
                    this.m_signature = new TaggedByte();
                    index = Signature.ReadTable(buffer, index);
                    break;
                }
            case EnumCodec.TSecureFirmwareSignatureType.kSecureFirmwareSignatureType_PKCS1_v1_5:
                {
                    this.m_signature = new VariableBlob();
                    index = Signature.ReadTable(buffer, index);
                    break;
                }
            case EnumCodec.TSecureFirmwareSignatureType.kSecureFirmwareSignatureType_Authenticode:
                {
                    this.m_signature = new AuthenticodeSignature();
                    index = Signature.ReadTable(buffer, index);
                    break;
                }
        }
        return index;
    }
    /// <summary>
    /// The fixed part is 2 + 4 + 4 = 10 bytes. The two enum widths come from EnumCodec for the
    /// current values, and the signature adds its TableLength; for an AuthenticodeSignature that
    /// gives 10 + the enum widths + 8096.
    /// </summary>
    public int GetSize()
    {
        int size = 0;
        size += sizeof(ushort);
        size += sizeof(uint);
        size += sizeof(uint);
        size += EnumCodec.GetKimgFirmwareImageFormatLength(this.ImageFormat);
        size += EnumCodec.GetSecureFirmwareSignatureTypeLength(this.SignatureType);
        size += Signature.TableLength();
        return size;
    }

    /// <summary>
    /// The enums print their own names and the signature uses its own ToString, so Signature must
    /// be set. Labels, separators and number formats all come from StringLookup.
    /// </summary>
    public override string ToString()
    {
        string str2 = StringLookup.GetString(23614);
        str2 += StringLookup.GetString(96152);
        str2 = str2 + StringLookup.GetString(23326) + this.Version.ToString(StringLookup.GetString(23325));
        str2 += StringLookup.GetString(23589);
        str2 += StringLookup.GetString(94274);
        str2 = str2 + StringLookup.GetString(23326) + this.ImageSize.ToString(StringLookup.GetString(23549));
        str2 += StringLookup.GetString(23589);
        str2 += StringLookup.GetString(94263);
        str2 = str2 + StringLookup.GetString(23326) + this.LoadAddress.ToString(StringLookup.GetString(23549));
        str2 += StringLookup.GetString(23589);
        str2 += StringLookup.GetString(94247);
        str2 += this.ImageFormat.ToString();
        str2 += StringLookup.GetString(23589);
        str2 += StringLookup.GetString(94249);
        str2 += this.SignatureType.ToString();
        str2 += StringLookup.GetString(23589);
        str2 += StringLookup.GetString(94233);
        str2 += this.Signature.ToString();
        str2 += StringLookup.GetString(24020);
        return str2;
    }
}

#endregion

#region Buffer

/*!
 *	@brief	Length-prefixed byte buffer.
 */
public class LengthPrefixedBuffer
{

    /*! Maximum number of data bytes held by the buffer */
    public const uint MaxDataLength = 30;

    /*! Number of bytes contained in the data array, not to exceed MaxDataLength. */
    private byte m_length;

    /// <summary>
    /// Only the first Length entries, capped at MaxDataLength (30), are ever serialized or printed.
    /// </summary>
    private byte[] m_data;


    //Accessors

    public byte Length
    {
        get
        {
            return m_length;

        }
        // Any byte value is accepted, including values above MaxDataLength. The serialization
        // loops apply the cap of 30 separately.
        set
        {
            m_length = value;
        }
    }


    public byte[] Data
    {
        get
        {
            return m_data;

        }
        set
        {
            m_data = value;
        }
    }


    /*!
    *	Constructors
    */

    public LengthPrefixedBuffer()
    {
        // The fixed 30-byte array lets ReadFrom fill the data in place without allocating.
        m_data = new byte[MaxDataLength];
    }


    /// <summary>
    /// The data array is kept by reference. It must hold at least min(length, 30) bytes for WriteTo
    /// and ToString.
    /// </summary>
    public LengthPrefixedBuffer(byte length, byte[] data)
    {
        this.m_length = length;
        this.m_data = data;
    }

    public byte[] ToBytes()
    {
        byte[] temp = new byte[GetSize()];
        WriteTo(temp, 0);
        return temp;
    }
    /// <summary>
    /// Writes the Length byte unchanged, then min(Length, 30) data bytes. A Length of 40 yields 31
    /// bytes: the prefix 40 followed by 30 data bytes. A Length of 0 yields only the prefix byte.
    /// </summary>
    public int WriteTo(byte[] buffer, int index)
    {
        index = BigEndianCodec.WriteByte(buffer, index, this.Length);
        for (int cnt = 0; cnt < this.Length && cnt < MaxDataLength; cnt++)
        {
            index = BigEndianCodec.WriteByte(buffer, index, this.Data[cnt]);
        }
        return index;
    }
    public static LengthPrefixedBuffer Parse(byte[] buffer)
    {
        return Parse(buffer, 0);
    }
    public static LengthPrefixedBuffer Parse(byte[] buffer, int index)
    {
        LengthPrefixedBuffer pkt = new LengthPrefixedBuffer();
        pkt.ReadFrom(buffer, index);
        return pkt;
    }
    /// <summary>
    /// Reads the count byte, then that many data bytes capped at 30, into the existing m_data,
    /// which must have room for them. Entries past the count keep their previous contents.
    /// </summary>
    public int ReadFrom(byte[] buffer, int index)
    {
        index = BigEndianCodec.ReadByte(buffer, index, out this.m_length);
        for (int cnt = 0; cnt < this.Length && cnt < MaxDataLength; cnt++)
        {
            index = BigEndianCodec.ReadByte(buffer, index, out this.m_data[cnt]);
        }
        return index;
    }
    public int GetSize()
    {
        // Adds one prefix byte to min(Length, 30), matching what WriteTo emits. For example,
        // Length 5 gives 6 and Length 200 gives 31.
        int size = 0;
        size += sizeof(byte);
        //For this structure, we only consider as many bytes from the array as the count suggests
        size += (int)(Math.Min(this.Length, MaxDataLength));
        return size;
    }

    public override string ToString()
    {
        string str2 = StringLookup.GetString(23614);
        str2 += StringLookup.GetString(22143);
        str2 = str2 + StringLookup.GetString(23326) + this.Length.ToString(StringLookup.GetString(23495));
        str2 += StringLookup.GetString(23589);
        str2 += StringLookup.GetString(94449);
        string delim = StringLookup.GetString(23497);
        uint cnt2;
        // Lists the same bytes WriteTo would write. The first is preceded by the initial delimiter
        // and each later one by the delimiter set at the end of each pass.
        for (cnt2 = 0; cnt2 < this.Length && cnt2 < MaxDataLength; cnt2++)
        {
            str2 += delim;
            str2 = str2 + StringLookup.GetString(23326) + this.Data[cnt2].ToString(StringLookup.GetString(23495));
            delim = StringLookup.GetString(23589);
        }
        str2 += StringLookup.GetString(23479);
        str2 += StringLookup.GetString(24020);
        return str2;
    }
}
#endregion

#region Version

/*!
 *	@brief	K3150 device version information.
 */
public class HardwareInfo
{

    //
    //Parameter
    //
    private byte m_major;
    private byte m_minor;
    private byte m_build;

    //Hardware version number
    private EnumCodec.K3150HardwareVersion m_hardware;

    //Accessors

    public byte Major
    {
        get
        {
            return m_major;

        }
        set
        {
            m_major = value;
        }
    }


    public byte Minor
    {
        get
        {
            return m_minor;

        }
        set
        {
            m_minor = value;
        }
    }


    public byte Build
    {
        get
        {
            return m_build;

        }
        set
        {
            m_build = value;
        }
    }


    public EnumCodec.K3150HardwareVersion Hardware
    {
        get
        {
            return this.m_hardware;

        }
        set
        {
            this.m_hardware = value;
        }
    }

    /*!
    *	Constructors
    */

    public HardwareInfo()
    {
    }


    public HardwareInfo(byte major, byte minor, byte build, EnumCodec.K3150HardwareVersion hardware)
    {
        this.m_major = major;
        this.m_minor = minor;
        this.m_build = build;
        this.m_hardware = hardware;
    }


    public byte[] ToBytes()
    {
        byte[] temp = new byte[GetSize()];
        WriteTo(temp, 0);
        return temp;
    }
    /// <summary>
    /// Writes the three version bytes in major, minor, build order, then the hardware enum through
    /// EnumCodec. ReadFrom mirrors this order exactly.
    /// </summary>
    public int WriteTo(byte[] buffer, int index)
    {
        index = BigEndianCodec.WriteByte(buffer, index, this.Major);
        index = BigEndianCodec.WriteByte(buffer, index, this.Minor);
        index = BigEndianCodec.WriteByte(buffer, index, this.Build);
        index = EnumCodec.WriteK3150HardwareVersion(buffer, index, this.Hardware);
        return index;
    }
    public static HardwareInfo Parse(byte[] buffer)
    {
        return Parse(buffer, 0);
    }
    public static HardwareInfo Parse(byte[] buffer, int index)
    {
        HardwareInfo pkt = new HardwareInfo();
        pkt.ReadFrom(buffer, index);
        return pkt;
    }
    public int ReadFrom(byte[] buffer, int index)
    {
        index = BigEndianCodec.ReadByte(buffer, index, out this.m_major);
        index = BigEndianCodec.ReadByte(buffer, index, out this.m_minor);
        index = BigEndianCodec.ReadByte(buffer, index, out this.m_build);
        index = EnumCodec.ReadK3150HardwareVersion(buffer, index, out this.m_hardware);
        return index;
    }
    /// <summary>
    /// Three bytes plus the width EnumCodec reports for the current Hardware value. This is the
    /// same value WriteTo later encodes, so the array ToBytes allocates fits.
    /// </summary>
    public int GetSize()
    {
        int size = 0;
        size += sizeof(byte);
        size += sizeof(byte);
        size += sizeof(byte);
        size += EnumCodec.GetK3150HardwareVersionSize(this.Hardware);
        return size;
    }

    /// <summary>
    /// Major, minor and build use a looked-up number format, while the hardware enum prints its own
    /// name.
    /// </summary>
    public override string ToString()
    {
        string str2 = StringLookup.GetString(23614);
        str2 += StringLookup.GetString(23318);
        str2 = str2 + StringLookup.GetString(23326) + this.Major.ToString(StringLookup.GetString(23495));
        str2 += StringLookup.GetString(23589);
        str2 += StringLookup.GetString(23320);
        str2 = str2 + StringLookup.GetString(23326) + this.Minor.ToString(StringLookup.GetString(23495));
        str2 += StringLookup.GetString(23589);
        str2 += StringLookup.GetString(96219);
        str2 = str2 + StringLookup.GetString(23326) + this.Build.ToString(StringLookup.GetString(23495));
        str2 += StringLookup.GetString(23589);
        str2 += StringLookup.GetString(94459);
        str2 += this.Hardware.ToString();
        str2 += StringLookup.GetString(24020);
        return str2;
    }
}

#endregion

#region Message

/*!
 *	@brief	K3150 message header.
 */
public class Message4
{
    //
    //Public attributes
    //

    /*! Message type as transmitted from the node, see EnumCodec::MessageType */
    EnumCodec.MessageType m_type;

    /// <summary>
    /// Which concrete class this holds after ReadFrom depends on m_type. It must be non-null before
    /// WriteTo, GetSize or ToString.
    /// </summary>
    IColumnSerializer m_payload;


    public EnumCodec.MessageType Type
    {
        get
        {
            return m_type;

        }
        set
        {
            m_type = value;
        }
    }


    public IColumnSerializer Payload
    {
        get
        {
            return m_payload;

        }
        set
        {
            m_payload = value;
        }
    }


    /// <summary>
    /// Null unless the payload is an InterfaceDescriptor, which ReadFrom creates for unicast
    /// messages. The other As properties map the remaining message types to their payload classes
    /// the same way.
    /// </summary>
    public InterfaceDescriptor AsUnicast
    {
        get
        {
            return m_payload as InterfaceDescriptor;

        }
    }


    public DualWordPayload AsGroupcast
    {
        get
        {
            return m_payload as DualWordPayload;

        }
    }


    public WordPayload AsBroadcast
    {
        get
        {
            return m_payload as WordPayload;

        }
    }


    public IntValuePayload2 AsSetup
    {
        get
        {
            return m_payload as IntValuePayload2;

        }
    }


    public IntCountPayload AsNoDestination
    {
        get
        {
            return m_payload as IntCountPayload;

        }
    }


    public Message4()
    {
    }


    /// <summary>
    /// Type and payload are stored as given. ReadFrom chooses the payload class from the type
    /// alone, so a payload whose class does not match the type parses back as a different class.
    /// </summary>
    public Message4(EnumCodec.MessageType type, IColumnSerializer payload)
    {
        this.m_type = type;
        this.m_payload = payload;
    }

    public byte[] ToBytes()
    {
        byte[] temp = new byte[GetSize()];
        WriteTo(temp, 0);
        return temp;
    }
    /// <summary>
    /// The type goes first so a reader can choose the payload class before reading the payload
    /// column.
    /// </summary>
    public int WriteTo(byte[] buffer, int index)
    {
        index = EnumCodec.WriteMessageType(buffer, index, this.Type);
        index = Payload.WriteColumn(buffer, index);
        return index;
    }
    public static Message4 Parse(byte[] buffer)
    {
        return Parse(buffer, 0);
    }
    public static Message4 Parse(byte[] buffer, int index)
    {
        Message4 pkt = new Message4();
        pkt.ReadFrom(buffer, index);
        return pkt;
    }
    public int ReadFrom(byte[] buffer, int index)
    {
        index = EnumCodec.ReadMessageType(buffer, index, out this.m_type);
        // Each known type creates an empty payload of its class and lets it read its own column.
        // Any other type value leaves m_payload unchanged (null after Parse), and the returned
        // index stops just after the type field.
        switch (this.Type)
        {
            case EnumCodec.MessageType.kMessageType_Unicast:
                {
                    this.m_payload = new InterfaceDescriptor();
                    index = Payload.ReadColumn(buffer, index);
                    break;
                }
            case EnumCodec.MessageType.kMessageType_Groupcast:
                {
                    this.m_payload = new DualWordPayload();
                    index = Payload.ReadColumn(buffer, index);
                    break;
                }
            case EnumCodec.MessageType.kMessageType_Broadcast:
                {
                    this.m_payload = new WordPayload();
                    index = Payload.ReadColumn(buffer, index);
                    break;
                }
            case EnumCodec.MessageType.kMessageType_Setup:
                {
                    this.m_payload = new IntValuePayload2();
                    index = Payload.ReadColumn(buffer, index);
                    break;
                }
            case EnumCodec.MessageType.kMessageType_NoDestination:
                {
                    this.m_payload = new IntCountPayload();
                    index = Payload.ReadColumn(buffer, index);
                    break;
                }
        }
        return index;
    }
    /// <summary>
    /// The type's width from EnumCodec for the current Type, plus the payload's ColumnLength.
    /// Payload must therefore be set.
    /// </summary>
    public int GetSize()
    {
        int size = 0;
        size += EnumCodec.GetMessageTypeSize(this.Type);
        size += Payload.ColumnLength();
        return size;
    }

    /// <summary>
    /// The type prints its enum name and the payload uses its own ToString, separated by looked-up
    /// labels.
    /// </summary>
    public override string ToString()
    {
        string str2 = StringLookup.GetString(23614);
        str2 += StringLookup.GetString(22132);
        str2 += this.Type.ToString();
        str2 += StringLookup.GetString(23589);
        str2 += StringLookup.GetString(21812);
        str2 += this.Payload.ToString();
        str2 += StringLookup.GetString(24020);
        return str2;
    }
}

#endregion

#region Offset

/*!
 *	@brief	Offset and length pair.
 */
public class OffsetValue
{

    //
    //Parameter
    //

    private short m_offset;

    private ushort m_length;

    //Accessors

    public short Offset
    {
        get
        {
            return m_offset;

        }
        set
        {
            m_offset = value;
        }
    }


    public ushort Length
    {
        get
        {
            return m_length;

        }
        set
        {
            m_length = value;
        }
    }


    /*!
    *	@brief	Constructors
    */
    public OffsetValue()
    {
    }


    public OffsetValue(short offset, ushort length)
    {
        this.m_offset = offset;
        this.m_length = length;
    }

    public byte[] ToBytes()
    {
        byte[] temp = new byte[GetSize()];
        WriteTo(temp, 0);
        return temp;
    }
    /// <summary>
    /// Writes the offset as a signed 16-bit value, then the length as an unsigned 16-bit value: 4
    /// bytes in all. ReadFrom reads them in the same order.
    /// </summary>
    public int WriteTo(byte[] buffer, int index)
    {
        index = BigEndianCodec.WriteInt16(buffer, index, this.Offset);
        index = BigEndianCodec.WriteUInt16(buffer, index, this.Length);
        return index;
    }
    public static OffsetValue Parse(byte[] buffer)
    {
        return Parse(buffer, 0);
    }
    public static OffsetValue Parse(byte[] buffer, int index)
    {
        OffsetValue pkt = new OffsetValue();
        pkt.ReadFrom(buffer, index);
        return pkt;
    }
    public int ReadFrom(byte[] buffer, int index)
    {
        index = BigEndianCodec.ReadInt16(buffer, index, out this.m_offset);
        index = BigEndianCodec.ReadUInt16(buffer, index, out this.m_length);
        return index;
    }
    /// <summary>
    /// Always 4 bytes: 2 for the signed offset and 2 for the length.
    /// </summary>
    public int GetSize()
    {
        int size = 0;
        size += sizeof(short);
        size += sizeof(ushort);
        return size;
    }

    /// <summary>
    /// The offset uses default number formatting, while the length uses a looked-up format string.
    /// </summary>
    public override string ToString()
    {
        string str2 = StringLookup.GetString(23614);
        str2 += StringLookup.GetString(94440);
        str2 += this.Offset.ToString();
        str2 += StringLookup.GetString(23589);
        str2 += StringLookup.GetString(94430);
        str2 = str2 + StringLookup.GetString(23326) + this.Length.ToString(StringLookup.GetString(23325));
        str2 += StringLookup.GetString(24020);
        return str2;
    }
}

#endregion

#region Image Version

/*!
 *	@brief	Image version packet.
 */
public class ImageVersion
{
    //
    //Parameter
    //
    private byte m_major;
    private byte m_minor;

    // Accessors

    public byte Major
    {
        get
        {
            return m_major;

        }
        set
        {
            m_major = value;
        }
    }


    public byte Minor
    {
        get
        {
            return m_minor;

        }
        set
        {
            m_minor = value;
        }
    }


    /*!
    *	Constructors
    */

    public ImageVersion()
    {
    }


    public ImageVersion(byte major, byte minor)
    {
        this.m_major = major;
        this.m_minor = minor;
    }


    public byte[] ToBytes()
    {
        byte[] temp = new byte[GetSize()];
        WriteTo(temp, 0);
        return temp;
    }
    /// <summary>
    /// Two single bytes, major then minor, so this returns index + 2.
    /// </summary>
    public int WriteTo(byte[] buffer, int index)
    {
        index = BigEndianCodec.WriteByte(buffer, index, this.Major);
        index = BigEndianCodec.WriteByte(buffer, index, this.Minor);
        return index;
    }
    public static ImageVersion Parse(byte[] buffer)
    {
        return Parse(buffer, 0);
    }
    public static ImageVersion Parse(byte[] buffer, int index)
    {
        ImageVersion pkt = new ImageVersion();
        pkt.ReadFrom(buffer, index);
        return pkt;
    }
    public int ReadFrom(byte[] buffer, int index)
    {
        index = BigEndianCodec.ReadByte(buffer, index, out this.m_major);
        index = BigEndianCodec.ReadByte(buffer, index, out this.m_minor);
        return index;
    }
    /// <summary>
    /// Always 2 bytes, one for each version part.
    /// </summary>
    public int GetSize()
    {
        int size = 0;
        size += sizeof(byte);
        size += sizeof(byte);
        return size;
    }

    /// <summary>
    /// Both parts use the same looked-up format string, each preceded by its own looked-up label.
    /// </summary>
    public override string ToString()
    {
        string str2 = StringLookup.GetString(23614);
        str2 += StringLookup.GetString(94403);
        str2 = str2 + StringLookup.GetString(23326) + this.Major.ToString(StringLookup.GetString(23495));
        str2 += StringLookup.GetString(23589);
        str2 += StringLookup.GetString(16689);
        str2 = str2 + StringLookup.GetString(23326) + this.Minor.ToString(StringLookup.GetString(23495));
        str2 += StringLookup.GetString(24020);
        return str2;
    }
}

#endregion

#region Address

/*!
 *	@brief	MAC address packet.
 */
#endregion

#endregion
