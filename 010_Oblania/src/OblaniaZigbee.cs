/// <summary>
/// Holds a protocol constant and a Zigbee address that takes one of six encodings, selected by a
/// type tag. ZigbeeAddress keeps a field for each variant. Serialize, Deserialize, SerialLength and
/// ToString each switch on AddressType and touch only the field it selects, handling the tag
/// through EnumCodec first and then the chosen variant. The same object serves ILabelCodec callers
/// and IGroupSerializer callers, whose three methods forward to the ILabelCodec ones. ToBytes
/// allocates SerialLength bytes, so the length switch and the write switch must pick the same
/// variant for every tag.
/// </summary>
public class ProtocolDefaults2
{
    /// <summary>
    /// As a const, 60 is copied into calling code at compile time, so code built against an older
    /// value keeps that value until it is rebuilt.
    /// </summary>
    public const int DefaultTimeoutSeconds = 60;

    public ProtocolDefaults2(){}
}

public class ZigbeeAddress : ILabelCodec, IGroupSerializer
{
    /// <summary>
    /// Selects which of the six variant fields below is encoded; serialization and ToString ignore
    /// the other five.
    /// </summary>
    private EnumCodec.ZigbeeAddressType type;
    /// <summary>
    /// NodeAddress, Eui64Value, PanAddress2, PanEui64 and RouteHops each supply the SerializeTo,
    /// DeserializeFrom and GetSerializedLength calls that the switches dispatch to.
    /// </summary>
    private NodeAddress OblaniaZigbeeNetworkedShortAddress;
    private Eui64Value OblaniaZigbeeNetworkedLongAddress;
    private PanAddress2 OblaniaZigbeeInterpanShortAddress;
    private PanEui64 OblaniaZigbeeInterpanLongAddress;
    private RouteHops OblaniaZigbeeNetworkedBroadcast;
    private PanEui64 OblaniaZigbeeEncryptedInterpanLongAddress;

    public EnumCodec.ZigbeeAddressType AddressType
    {
	get { return type; }
	set	{ this.type = value; }
    }
    public NodeAddress NetworkShort
    {
	get { return OblaniaZigbeeNetworkedShortAddress; }
	set	{ this.OblaniaZigbeeNetworkedShortAddress = value; }
    }
    public Eui64Value NetworkLong
    {
	get { return OblaniaZigbeeNetworkedLongAddress; }
	set	{ this.OblaniaZigbeeNetworkedLongAddress = value; }
    }
    public PanAddress2 InterpanShort
    {
	get { return OblaniaZigbeeInterpanShortAddress; }
	set	{ this.OblaniaZigbeeInterpanShortAddress = value; }
    }
    public PanEui64 InterpanLong
    {
	get { return OblaniaZigbeeInterpanLongAddress; }
	set	{ this.OblaniaZigbeeInterpanLongAddress = value; }
    }
    public RouteHops NetworkBroadcast
    {
	get { return OblaniaZigbeeNetworkedBroadcast; }
	set	{ this.OblaniaZigbeeNetworkedBroadcast = value; }
    }
    public PanEui64 EncryptedInterpanLong
    {
	get { return OblaniaZigbeeEncryptedInterpanLongAddress; }
	set	{ this.OblaniaZigbeeEncryptedInterpanLongAddress = value; }
    }
    
    /// <summary>
    /// Allocates every variant, so Deserialize can read into whichever one the incoming tag selects
    /// without creating it. The type field stays at the enum's default value until it is set or
    /// read.
    /// </summary>
    public ZigbeeAddress()
    {
	this.OblaniaZigbeeNetworkedShortAddress = new NodeAddress();
	this.OblaniaZigbeeNetworkedLongAddress = new Eui64Value();
	this.OblaniaZigbeeInterpanShortAddress = new PanAddress2();
	this.OblaniaZigbeeInterpanLongAddress = new PanEui64();
	this.OblaniaZigbeeNetworkedBroadcast = new RouteHops();
	this.OblaniaZigbeeEncryptedInterpanLongAddress = new PanEui64();
    }
    /// <summary>
    /// Each typed constructor fills only its own variant field, leaves the others null and does not
    /// check X. X must name the variant that Y fills, because the codec methods and ToString choose
    /// the field by X and would dereference a null field otherwise.
    /// </summary>
    public ZigbeeAddress(EnumCodec.ZigbeeAddressType X, NodeAddress Y)
    {
        this.type = X;
        this.OblaniaZigbeeNetworkedShortAddress = Y;
    }
    public ZigbeeAddress(EnumCodec.ZigbeeAddressType X, Eui64Value Y)
    {
        this.type = X;
        this.OblaniaZigbeeNetworkedLongAddress = Y;
    }
    public ZigbeeAddress(EnumCodec.ZigbeeAddressType X, PanAddress2 Y)
    {
        this.type = X;
        this.OblaniaZigbeeInterpanShortAddress = Y;
    }
    /// <summary>
    /// Y is stored in InterpanLong whatever X is. EncryptedInterpanLong has the same PanEui64 type
    /// and is reached through its own property.
    /// </summary>
    public ZigbeeAddress(EnumCodec.ZigbeeAddressType X, PanEui64 Y)
    {
        this.type = X;
        this.OblaniaZigbeeInterpanLongAddress = Y;
    }
    public ZigbeeAddress(EnumCodec.ZigbeeAddressType X, RouteHops Y)
    {
        this.type = X;
        this.OblaniaZigbeeNetworkedBroadcast = Y;
    }

    /// <summary>
    /// This works only if SerialLength and Serialize agree on the variant. For a tag with no case,
    /// both count just the tag, so the array holds only the tag.
    /// </summary>
    public byte[] ToBytes()
    {
        byte[] buf = new byte[SerialLength()];
        Serialize(buf, 0);
        return buf;
    }
    public int Serialize(byte[] bytes, int offset)
    {
        // The tag is written first so that a reader can decide which variant follows before
        // reading it.
        offset = EnumCodec.WriteZigbeeAddressType(bytes, offset, AddressType);
        switch(AddressType)
        {
            case EnumCodec.ZigbeeAddressType.kZigbeeAddressType_NetworkedShort:
            {
                offset = NetworkShort.SerializeTo(bytes, offset);
                break;
            }
            case EnumCodec.ZigbeeAddressType.kZigbeeAddressType_NetworkedLong:
            {
                offset = NetworkLong.SerializeTo(bytes, offset);
                break;
            }
            case EnumCodec.ZigbeeAddressType.kZigbeeAddressType_InterpanShort:
            {
                offset = InterpanShort.SerializeTo(bytes, offset);
                break;
            }
            case EnumCodec.ZigbeeAddressType.kZigbeeAddressType_InterpanLong:
            {
                offset = InterpanLong.SerializeTo(bytes, offset);
                break;
            }
            case EnumCodec.ZigbeeAddressType.kZigbeeAddressType_NetworkedBroadcast:
            {
                offset = NetworkBroadcast.SerializeTo(bytes, offset);
                break;
            }
            case EnumCodec.ZigbeeAddressType.kZigbeeAddressType_EncryptedInterpanLong:
            {
                offset = EncryptedInterpanLong.SerializeTo(bytes, offset);
                break;
            }
        }
        // For a tag that matches none of the six cases, this is the offset just after the tag.
        return offset;
    }
    public static ZigbeeAddress FromBytes(byte[] bytes)
    {
        return FromBytesAt(bytes, 0);
    }
    public static ZigbeeAddress FromBytesAt(byte[] bytes, int offset)
    {
        // Deserialize calls DeserializeFrom on the existing variant object, so this needs the
        // default constructor, which allocates all six.
        ZigbeeAddress ret = new ZigbeeAddress();
        ret.Deserialize(bytes, offset);
        return ret;
    }
    public int Deserialize(byte[] bytes, int offset)
    {
        // Reading into the field through out updates AddressType before the switch. An unknown tag
        // leaves every variant in its default-constructed state.
        offset = EnumCodec.ReadZigbeeAddressType(bytes, offset, out type);
        switch(AddressType)
        {
            case EnumCodec.ZigbeeAddressType.kZigbeeAddressType_NetworkedShort:
            {
                offset = NetworkShort.DeserializeFrom(bytes, offset);
                break;
            }
            case EnumCodec.ZigbeeAddressType.kZigbeeAddressType_NetworkedLong:
            {
                offset = NetworkLong.DeserializeFrom(bytes, offset);
                break;
            }
            case EnumCodec.ZigbeeAddressType.kZigbeeAddressType_InterpanShort:
            {
                offset = InterpanShort.DeserializeFrom(bytes, offset);
                break;
            }
            case EnumCodec.ZigbeeAddressType.kZigbeeAddressType_InterpanLong:
            {
                offset = InterpanLong.DeserializeFrom(bytes, offset);
                break;
            }
            case EnumCodec.ZigbeeAddressType.kZigbeeAddressType_NetworkedBroadcast:
            {
                offset = NetworkBroadcast.DeserializeFrom(bytes, offset);
                break;
            }
            case EnumCodec.ZigbeeAddressType.kZigbeeAddressType_EncryptedInterpanLong:
            {
                offset = EncryptedInterpanLong.DeserializeFrom(bytes, offset);
                break;
            }
        }
        return offset;
    }
    public int SerialLength()
    {
        int size = 0;
        // The tag's own size comes from EnumCodec for the current value, and only the selected
        // variant's length is added. For NetworkShort, the total is the tag size plus
        // NetworkShort.GetSerializedLength().
        size += EnumCodec.GetZigbeeAddressTypeSize(AddressType);
        switch(AddressType)
        {
            case EnumCodec.ZigbeeAddressType.kZigbeeAddressType_NetworkedShort:
            {
                size += NetworkShort.GetSerializedLength();
                break;
            }
            case EnumCodec.ZigbeeAddressType.kZigbeeAddressType_NetworkedLong:
            {
                size += NetworkLong.GetSerializedLength();
                break;
            }
            case EnumCodec.ZigbeeAddressType.kZigbeeAddressType_InterpanShort:
            {
                size += InterpanShort.GetSerializedLength();
                break;
            }
            case EnumCodec.ZigbeeAddressType.kZigbeeAddressType_InterpanLong:
            {
                size += InterpanLong.GetSerializedLength();
                break;
            }
            case EnumCodec.ZigbeeAddressType.kZigbeeAddressType_NetworkedBroadcast:
            {
                size += NetworkBroadcast.GetSerializedLength();
                break;
            }
            case EnumCodec.ZigbeeAddressType.kZigbeeAddressType_EncryptedInterpanLong:
            {
                size += EncryptedInterpanLong.GetSerializedLength();
                break;
            }
        }
        return size;
    }
    public override string ToString()
    {
        string str = "{";
        str += "zigbeeAddressType: ";
        str += AddressType.ToString();
        str += ", ";
        // Names and prints only the active variant. An unmatched tag yields just the type and a
        // trailing separator, such as "{zigbeeAddressType: <value>, }\n".
        switch(AddressType)
        {
            case EnumCodec.ZigbeeAddressType.kZigbeeAddressType_NetworkedShort:
            {
                str += "networkShortAddress: ";
                str += NetworkShort.ToString();
                break;
            }
            case EnumCodec.ZigbeeAddressType.kZigbeeAddressType_NetworkedLong:
            {
                str += "networkLongAddress: ";
                str += NetworkLong.ToString();
                break;
            }
            case EnumCodec.ZigbeeAddressType.kZigbeeAddressType_InterpanShort:
            {
                str += "interpanShortAddress: ";
                str += InterpanShort.ToString();
                break;
            }
            case EnumCodec.ZigbeeAddressType.kZigbeeAddressType_InterpanLong:
            {
                str += "interpanLongAddress: ";
                str += InterpanLong.ToString();
                break;
            }
            case EnumCodec.ZigbeeAddressType.kZigbeeAddressType_NetworkedBroadcast:
            {
                str += "networkBroadcast: ";
                str += NetworkBroadcast.ToString();
                break;
            }
            case EnumCodec.ZigbeeAddressType.kZigbeeAddressType_EncryptedInterpanLong:
            {
                str += "encryptedInterpanLongAddress: ";
                str += EncryptedInterpanLong.ToString();
                break;
            }
        }
        str += "}\n";
        return str;
    }

    // IGroupSerializer's write, length and read: the same as Serialize, SerialLength and Deserialize.
    public int WriteGroup(byte[] buffer, int offset) { return Serialize(buffer, offset); }
    public int GroupLength() { return SerialLength(); }
    public int ReadGroup(byte[] buffer, int offset) { return Deserialize(buffer, offset); }
}
