/// <summary>
/// Defines fixed-layout binary wire types for a serial protocol, each able to report its encoded
/// size, write itself into a byte array at an offset, read itself back from one, and print itself
/// as text. Each write or read method returns the offset just past the bytes it handled, so callers
/// chain them to lay out or parse fields in sequence. Encoding of single values is delegated to
/// PrimitiveCodec and of enum values to EnumCodec. The static FromBytes and FromBytesAt helpers
/// build a default instance and then read into it. The ToBytes-style helpers first allocate exactly
/// the reported size and then write from offset zero. InterfaceAddress is a tagged union: an
/// interface tag followed by just the one address member that the tag selects.
/// </summary>
public class InterfaceAddress
{
	/// <summary>
	/// The tag that decides which address member is encoded, decoded, sized and printed. For Timer,
	/// SAT_TxnManager or any tag not listed in the switches, only the tag itself is handled.
	/// </summary>
	private EnumCodec.InterfaceType interfaceType;
	/// <summary>
	/// Each member below holds the address for one interface kind. Only the member matching the tag
	/// takes part in encoding; the others are kept but never written or read.
	/// </summary>
	private ZigbeeAddress zigbee;
	private BatchInfo usb;
	private SequencePayload spi;
	private AddressPayload gphy;
	private AddressPayload gphyRepeater;
	private NetworkEndpoint eth;
	private NetworkEndpoint wifi;
	private GroupIdPayload groupUnicast;
	public EnumCodec.InterfaceType Interface
	{
	get
	{
		return interfaceType;
	}
	set
	{
	interfaceType = value;
	}
	}
	public ZigbeeAddress Zigbee
	{
	get
	{
		return zigbee;
	}
	set
	{
	zigbee = value;
	}
	}
	public BatchInfo Usb
	{
	get
	{
		return usb;
	}
	set
	{
	usb = value;
	}
	}
	public SequencePayload Spi
	{
	get
	{
		return spi;
	}
	set
	{
	spi = value;
	}
	}
	public AddressPayload Gphy
	{
	get
	{
		return gphy;
	}
	set
	{
	gphy = value;
	}
	}
	public AddressPayload GphyRepeater
	{
	get
	{
		return gphyRepeater;
	}
	set
	{
	gphyRepeater = value;
	}
	}
	public NetworkEndpoint Eth
	{
	get
	{
		return eth;
	}
	set
	{
	eth = value;
	}
	}
	public NetworkEndpoint Wifi
	{
	get
	{
		return wifi;
	}
	set
	{
	wifi = value;
	}
	}
	public GroupIdPayload GroupUnicast
	{
	get
	{
		return groupUnicast;
	}
	set
	{
	groupUnicast = value;
	}
	}
	/// <summary>
	/// Allocates an empty object for every member. ReadFrom decodes into whichever member the tag
	/// selects rather than creating it, so FromBytesAt depends on this constructor to make every
	/// member exist.
	/// </summary>
	public InterfaceAddress()
	{
	zigbee = new ZigbeeAddress();
	usb = new BatchInfo();
	spi = new SequencePayload();
	gphy = new AddressPayload();
	gphyRepeater = new AddressPayload();
	eth = new NetworkEndpoint();
	wifi = new NetworkEndpoint();
	groupUnicast = new GroupIdPayload();
	}
	/// <summary>
	/// The typed constructors set the tag and a single member and leave every other member null.
	/// The tag passed in must select the member the overload fills, because the serialize, size and
	/// print methods dereference the selected member.
	/// </summary>
	public InterfaceAddress(EnumCodec.InterfaceType type,ZigbeeAddress address)
	{
	Interface = type;
	Zigbee = address;
	}
	public InterfaceAddress(EnumCodec.InterfaceType type,BatchInfo address)
	{
	Interface = type;
	Usb = address;
	}
	public InterfaceAddress(EnumCodec.InterfaceType type,SequencePayload address)
	{
	Interface = type;
	Spi = address;
	}
	/// <summary>
	/// This overload fills Gphy, not GphyRepeater. To build a GphyRepeater address, use the default
	/// constructor and set GphyRepeater and Interface.
	/// </summary>
	public InterfaceAddress(EnumCodec.InterfaceType type,AddressPayload address)
	{
	Interface = type;
	Gphy = address;
	}
	/// <summary>
	/// This overload fills Eth, not Wifi. A Wifi address is likewise built with the default
	/// constructor followed by setting Wifi and Interface.
	/// </summary>
	public InterfaceAddress(EnumCodec.InterfaceType type,NetworkEndpoint address)
	{
	Interface = type;
	Eth = address;
	}
	public InterfaceAddress(EnumCodec.InterfaceType type,GroupIdPayload address)
	{
	Interface = type;
	GroupUnicast = address;
	}
	/// <summary>
	/// The buffer is sized by GetSize, so GetSize and SerializeInto must agree on the same tag and
	/// member. Changing Interface between the two calls would mismatch them.
	/// </summary>
	public byte[] Serialize()
	{
		byte[] result = new byte[GetSize()];
		SerializeInto(result, 0);
		return result;
	}
	/// <summary>
	/// Writes the tag first, then the selected member straight after it. The caller must provide at
	/// least GetSize() bytes from offset onward. The GroupUnicast member is written through
	/// WriteTo, whereas the other members use Serialize.
	/// </summary>
	public int SerializeInto(byte[]buffer,int offset)
	{
		offset = EnumCodec.WriteInterfaceType(buffer, offset, Interface);
		switch (Interface)
		{
		case EnumCodec.InterfaceType.kInterfaceType_ZigBee:
		offset = Zigbee.Serialize(buffer, offset);
		break;
		case EnumCodec.InterfaceType.kInterfaceType_Usb:
		offset = Usb.Serialize(buffer, offset);
		break;
		case EnumCodec.InterfaceType.kInterfaceType_SPI:
		offset = Spi.Serialize(buffer, offset);
		break;
		case EnumCodec.InterfaceType.kInterfaceType_Gphy:
		offset = Gphy.Serialize(buffer, offset);
		break;
		case EnumCodec.InterfaceType.kInterfaceType_GphyRepeater:
		offset = GphyRepeater.Serialize(buffer, offset);
		break;
		case EnumCodec.InterfaceType.kInterfaceType_Eth:
		offset = Eth.Serialize(buffer, offset);
		break;
		case EnumCodec.InterfaceType.kInterfaceType_Wifi:
		offset = Wifi.Serialize(buffer, offset);
		break;
		case EnumCodec.InterfaceType.kInterfaceType_GroupUnicast:
		offset = GroupUnicast.WriteTo(buffer, offset);
		break;
		case EnumCodec.InterfaceType.kInterfaceType_Timer:
		break;
		case EnumCodec.InterfaceType.kInterfaceType_SAT_TxnManager:
		break;
		}
		return offset;
	}
	public static InterfaceAddress FromBytes(byte[] buffer)
	{
		return FromBytesAt(buffer, 0);
	}
	/// <summary>
	/// A default instance is used here because ReadFrom needs every member already allocated before
	/// it decodes the one the tag picks.
	/// </summary>
	public static InterfaceAddress FromBytesAt(byte[] buffer,int offset)
	{
		InterfaceAddress result = new InterfaceAddress();
		result.ReadFrom(buffer, offset);
		return result;
	}
	/// <summary>
	/// The tag is read straight into the backing field, and the switch then reads it back through
	/// Interface. Decoding therefore targets the member chosen by the bytes just read, not by any
	/// earlier value. The returned offset lies past the tag and that member only; for tags without
	/// an address, the tag alone is consumed.
	/// </summary>
	public int ReadFrom(byte[] buffer,int offset)
	{
		offset = EnumCodec.ReadInterfaceType(buffer, offset, out interfaceType);
		switch (Interface)
		{
		case EnumCodec.InterfaceType.kInterfaceType_ZigBee:
		offset = Zigbee.Deserialize(buffer, offset);
		break;
		case EnumCodec.InterfaceType.kInterfaceType_Usb:
		offset = Usb.Deserialize(buffer, offset);
		break;
		case EnumCodec.InterfaceType.kInterfaceType_SPI:
		offset = Spi.Deserialize(buffer, offset);
		break;
		case EnumCodec.InterfaceType.kInterfaceType_Gphy:
		offset = Gphy.Deserialize(buffer, offset);
		break;
		case EnumCodec.InterfaceType.kInterfaceType_GphyRepeater:
		offset = GphyRepeater.Deserialize(buffer, offset);
		break;
		case EnumCodec.InterfaceType.kInterfaceType_Eth:
		offset = Eth.Deserialize(buffer, offset);
		break;
		case EnumCodec.InterfaceType.kInterfaceType_Wifi:
		offset = Wifi.Deserialize(buffer, offset);
		break;
		case EnumCodec.InterfaceType.kInterfaceType_GroupUnicast:
		offset = GroupUnicast.ReadFrom(buffer, offset);
		break;
		case EnumCodec.InterfaceType.kInterfaceType_Timer:
		break;
		case EnumCodec.InterfaceType.kInterfaceType_SAT_TxnManager:
		break;
		}
		return offset;
	}
	public int GetSize()
	{
		int size = 0;
		// The tag's encoded length is requested for the current value rather than being assumed to
		// be constant. For this reason GetSize must be evaluated after Interface is set.
		size += EnumCodec.InterfaceTypeLength(Interface);
		switch (Interface)
		{
		case EnumCodec.InterfaceType.kInterfaceType_ZigBee:
		size += Zigbee.SerialLength();
		break;
		case EnumCodec.InterfaceType.kInterfaceType_Usb:
		size += Usb.SerialLength();
		break;
		case EnumCodec.InterfaceType.kInterfaceType_SPI:
		size += Spi.SerialLength();
		break;
		case EnumCodec.InterfaceType.kInterfaceType_Gphy:
		size += Gphy.SerialLength();
		break;
		case EnumCodec.InterfaceType.kInterfaceType_GphyRepeater:
		size += GphyRepeater.SerialLength();
		break;
		case EnumCodec.InterfaceType.kInterfaceType_Eth:
		size += Eth.SerialLength();
		break;
		case EnumCodec.InterfaceType.kInterfaceType_Wifi:
		size += Wifi.SerialLength();
		break;
		// GroupIdPayload reports its size through GetSize, whereas the other member types use
		// SerialLength.
		case EnumCodec.InterfaceType.kInterfaceType_GroupUnicast:
		size += GroupUnicast.GetSize();
		break;
		case EnumCodec.InterfaceType.kInterfaceType_Timer:
		break;
		case EnumCodec.InterfaceType.kInterfaceType_SAT_TxnManager:
		break;
		}
		return size;
	}
	/// <summary>
	/// Prints the tag and then only the selected member. For tags with no address this gives
	/// "{oblaniaInterface: X, }" followed by a newline.
	/// </summary>
	public override string ToString()
	{
		string text = "{";
		text += "oblaniaInterface: ";
		// Casting to object and calling ToString gives the enum's member name, or its number when
		// the value has no named member.
		text += ((object)Interface).ToString();
		text += ", ";
		switch (Interface)
		{
		case EnumCodec.InterfaceType.kInterfaceType_ZigBee:
		text += "oblaniaZigbeeAddress: ";
		text += Zigbee.ToString();
		break;
		case EnumCodec.InterfaceType.kInterfaceType_Usb:
		text += "oblaniaUSBAddress: ";
		text += Usb.ToString();
		break;
		case EnumCodec.InterfaceType.kInterfaceType_SPI:
		text += "OblaniaSPIAddress: ";
		text += Spi.ToString();
		break;
		case EnumCodec.InterfaceType.kInterfaceType_Gphy:
		text += "oblaniaGphyAddress: ";
		text += Gphy.ToString();
		break;
		case EnumCodec.InterfaceType.kInterfaceType_GphyRepeater:
		text += "oblaniaRepeaterAddress: ";
		text += GphyRepeater.ToString();
		break;
		case EnumCodec.InterfaceType.kInterfaceType_Eth:
		text += "oblaniaEthAddress: ";
		text += Eth.ToString();
		break;
		case EnumCodec.InterfaceType.kInterfaceType_Wifi:
		text += "oblaniaWiFiAddress: ";
		text += Wifi.ToString();
		break;
		case EnumCodec.InterfaceType.kInterfaceType_GroupUnicast:
		text += "oblaniaGroupUnicastAddress: ";
		text += GroupUnicast.ToString();
		break;
		case EnumCodec.InterfaceType.kInterfaceType_Timer:
		break;
		case EnumCodec.InterfaceType.kInterfaceType_SAT_TxnManager:
		break;
		}
		text += "}\n";
		return text;
	}
}

public class SizeLimits
{
public const int Capacity = 60;
}

/// <summary>
/// Header laid out in this order: opcode, a one-byte length, and a two-byte serial id. Length is
/// stored exactly as assigned and is not computed from anything in this type.
/// </summary>
public class CommandHeader
{
	private EnumCodec.SerialOpcode opcode;
	private byte length;
	private ushort serialId;
	public EnumCodec.SerialOpcode Opcode
	{
	get
	{
		return opcode;
	}
	set
	{
	opcode = value;
	}
	}
	public byte Length
	{
	get
	{
		return length;
	}
	set
	{
	length = value;
	}
	}
	public ushort SerialId
	{
	get
	{
		return serialId;
	}
	set
	{
	serialId = value;
	}
	}
	public CommandHeader()
	{
	}
	public CommandHeader(EnumCodec.SerialOpcode opcodeValue,byte lengthValue,ushort serialIdValue)
	{
	Opcode = opcodeValue;
	Length = lengthValue;
	SerialId = serialIdValue;
	}
	public byte[] ToBytes()
	{
		byte[] result = new byte[GetSize()];
		WriteTo(result, 0);
		return result;
	}
	/// <summary>
	/// The field order here must match ReadFrom, because neither side writes markers or field
	/// names.
	/// </summary>
	public int WriteTo(byte[]buffer,int offset)
	{
		offset = EnumCodec.WriteSerialOpcode(buffer, offset, Opcode);
		offset = PrimitiveCodec.WriteByte(buffer, offset, Length);
		offset = PrimitiveCodec.WriteUInt16(buffer, offset, SerialId);
		return offset;
	}
	public static CommandHeader FromBytes(byte[] buffer)
	{
		return FromBytesAt(buffer, 0);
	}
	public static CommandHeader FromBytesAt(byte[] buffer,int offset)
	{
		CommandHeader result = new CommandHeader();
		result.ReadFrom(buffer, offset);
		return result;
	}
	/// <summary>
	/// The out arguments write directly into the backing fields, so the properties return the
	/// decoded values once this method returns.
	/// </summary>
	public int ReadFrom(byte[]buffer,int offset)
	{
		offset = EnumCodec.ReadSerialOpcode(buffer, offset, out opcode);
		offset = PrimitiveCodec.ReadByte(buffer, offset, out length);
		offset = PrimitiveCodec.ReadUInt16(buffer, offset, out serialId);
		return offset;
	}
	/// <summary>
	/// The size is the opcode's encoded length plus 1 for Length plus 2 for SerialId. For example,
	/// if SerialOpcodeSize returned 1, the header would take 1 + 1 + 2 = 4 bytes.
	/// </summary>
	public int GetSize()
	{
		int size = 0;
		size += EnumCodec.SerialOpcodeSize(Opcode);
		size += 1;
		size += 2;
		return size;
	}
	/// <summary>
	/// Length is printed as two hex digits and SerialId as four. A length of 5 with an id of 258
	/// prints as "0x05" and "0x0102".
	/// </summary>
	public override string ToString()
	{
		string text = "{";
		text += "opcode: ";
		text += ((object)Opcode).ToString();
		text += ", ";
		text += "length: ";
		text += "0x" + Length.ToString("x2");;
		text += ", ";
		text += "serialID: ";
		text += "0x" + SerialId.ToString("x4");;
		text += "}\n";
		return text;
	}
}

public class TimingLimits
{
public const int Timeout = 60;
}

/// <summary>
/// Wire layout is pan (2 bytes), logical address (2), interface tag, channel (2), subchannel (2).
/// Unlike InterfaceAddress, the tag here is a plain field and does not select any payload.
/// </summary>
public class ExtendedAddress : IRangeCodec
{
	private ushort pan;
	private ushort logicalAddress;
	private EnumCodec.InterfaceType interfaceType;
	private ushort channel;
	private ushort subChannel;
	public ushort Pan
	{
	get
	{
		return pan;
	}
	set
	{
	pan = value;
	}
	}
	public ushort LogicalAddress
	{
	get
	{
		return logicalAddress;
	}
	set
	{
	logicalAddress = value;
	}
	}
	public EnumCodec.InterfaceType Interface
	{
	get
	{
		return interfaceType;
	}
	set
	{
	interfaceType = value;
	}
	}
	public ushort Channel
	{
	get
	{
		return channel;
	}
	set
	{
	channel = value;
	}
	}
	public ushort SubChannel
	{
	get
	{
		return subChannel;
	}
	set
	{
	subChannel = value;
	}
	}
	public ExtendedAddress()
	{
	}
	public ExtendedAddress(ushort panValue,ushort logicalValue,EnumCodec.InterfaceType interfaceValue,ushort channelValue,ushort subChannelValue)
	{
	Pan = panValue;
	LogicalAddress = logicalValue;
	Interface = interfaceValue;
	Channel = channelValue;
	SubChannel = subChannelValue;
	}
	public byte[] ToBytes()
	{
		byte[] result = new byte[SerialLength()];
		Serialize(result, 0);
		return result;
	}
	/// <summary>
	/// The write order here must stay in step with Deserialize. Reordering either one shifts every
	/// later field.
	/// </summary>
	public int Serialize(byte[]buffer,int offset)
	{
		offset = PrimitiveCodec.WriteUInt16(buffer, offset, Pan);
		offset = PrimitiveCodec.WriteUInt16(buffer, offset, LogicalAddress);
		offset = EnumCodec.WriteInterfaceType(buffer, offset, Interface);
		offset = PrimitiveCodec.WriteUInt16(buffer, offset, Channel);
		offset = PrimitiveCodec.WriteUInt16(buffer, offset, SubChannel);
		return offset;
	}
	public static ExtendedAddress FromBytes(byte[] buffer)
	{
		return FromBytesAt(buffer, 0);
	}
	public static ExtendedAddress FromBytesAt(byte[] buffer,int offset)
	{
		ExtendedAddress result = new ExtendedAddress();
		result.Deserialize(buffer, offset);
		return result;
	}
	public int Deserialize(byte[]buffer,int offset)
	{
		offset = PrimitiveCodec.ReadUInt16(buffer, offset, out pan);
		offset = PrimitiveCodec.ReadUInt16(buffer, offset, out logicalAddress);
		offset = EnumCodec.ReadInterfaceType(buffer, offset, out interfaceType);
		offset = PrimitiveCodec.ReadUInt16(buffer, offset, out channel);
		offset = PrimitiveCodec.ReadUInt16(buffer, offset, out subChannel);
		return offset;
	}
	/// <summary>
	/// The size is 8 fixed bytes plus the tag length. For example, a 1-byte tag gives 2 + 2 + 1 + 2
	/// + 2 = 9 bytes.
	/// </summary>
	public int SerialLength()
	{
		int size = 0;
		size += 2;
		size += 2;
		size += EnumCodec.InterfaceTypeLength(Interface);
		size += 2;
		size += 2;
		return size;
	}
	public override string ToString()
	{
		string text = "{";
		text += "pan: ";
		text += "0x" + Pan.ToString("x4");;
		text += ", ";
		text += "logical: ";
		text += "0x" + LogicalAddress.ToString("x4");;
		text += ", ";
		text += "iface: ";
		text += ((object)Interface).ToString();
		text += ", ";
		text += "channel: ";
		text += "0x" + Channel.ToString("x4");;
		text += ", ";
		text += "subchannel: ";
		text += "0x" + SubChannel.ToString("x4");;
		text += "}\n";
		return text;
	}
}

/// <summary>
/// Fixed 4-byte encoding of pan then logical address, the same two fields and order that
/// ExtendedAddress puts first.
/// </summary>
public class PanLogicalAddress : IRangeCodec
{
	private ushort pan;
	private ushort logicalAddress;
	public ushort Pan
	{
	get
	{
		return pan;
	}
	set
	{
	pan = value;
	}
	}
	public ushort LogicalAddress
	{
	get
	{
		return logicalAddress;
	}
	set
	{
	logicalAddress = value;
	}
	}
	public PanLogicalAddress()
	{
	}
	public PanLogicalAddress(ushort panValue,ushort logicalValue)
	{
	Pan = panValue;
	LogicalAddress = logicalValue;
	}
	public byte[] ToBytes()
	{
		byte[] result = new byte[SerialLength()];
		Serialize(result, 0);
		return result;
	}
	public int Serialize(byte[]buffer,int offset)
	{
		offset = PrimitiveCodec.WriteUInt16(buffer, offset, Pan);
		offset = PrimitiveCodec.WriteUInt16(buffer, offset, LogicalAddress);
		return offset;
	}
	public static PanLogicalAddress FromBytes(byte[] buffer)
	{
		return FromBytesAt(buffer, 0);
	}
	public static PanLogicalAddress FromBytesAt(byte[] buffer,int offset)
	{
		PanLogicalAddress result = new PanLogicalAddress();
		result.Deserialize(buffer, offset);
		return result;
	}
	public int Deserialize(byte[]buffer,int offset)
	{
		offset = PrimitiveCodec.ReadUInt16(buffer, offset, out pan);
		offset = PrimitiveCodec.ReadUInt16(buffer, offset, out logicalAddress);
		return offset;
	}
	/// <summary>
	/// Always 4 bytes, because neither field depends on a value.
	/// </summary>
	public int SerialLength()
	{
		int size = 0;
		size += 2;
		size += 2;
		return size;
	}
	public override string ToString()
	{
		string text = "{";
		text += "pan: ";
		text += "0x" + Pan.ToString("x4");;
		text += ", ";
		text += "logical: ";
		text += "0x" + LogicalAddress.ToString("x4");;
		text += "}\n";
		return text;
	}
}

/// <summary>
/// Fixed 2-byte encoding holding only the pan value.
/// </summary>
public class PanAddress : IRangeCodec
{
	private ushort pan;
	public ushort Pan
	{
	get
	{
		return pan;
	}
	set
	{
	pan = value;
	}
	}
	public PanAddress()
	{
	}
	public PanAddress(ushort panValue)
	{
	Pan = panValue;
	}
	public byte[] ToBytes()
	{
		byte[] result = new byte[SerialLength()];
		Serialize(result, 0);
		return result;
	}
	public int Serialize(byte[]buffer,int offset)
	{
		offset = PrimitiveCodec.WriteUInt16(buffer, offset, Pan);
		return offset;
	}
	public static PanAddress FromBytes(byte[] buffer)
	{
		return FromBytesAt(buffer, 0);
	}
	public static PanAddress FromBytesAt(byte[] buffer,int offset)
	{
		PanAddress result = new PanAddress();
		result.Deserialize(buffer, offset);
		return result;
	}
	public int Deserialize(byte[]buffer,int offset)
	{
		offset = PrimitiveCodec.ReadUInt16(buffer, offset, out pan);
		return offset;
	}
	public int SerialLength()
	{
		int size = 0;
		size += 2;
		return size;
	}
	public override string ToString()
	{
		string text = "{";
		text += "pan: ";
		text += "0x" + Pan.ToString("x4");;
		text += "}\n";
		return text;
	}
}

/// <summary>
/// Encodes to zero bytes: Serialize and Deserialize return the offset unchanged, and SerialLength
/// is 0. Reserved is never written or read, so it does not survive a round trip.
/// </summary>
public class SentinelMessage : IRangeCodec
{
	private int reserved;
	public int Reserved
	{
	get
	{
		return reserved;
	}
	set
	{
	reserved = value;
	}
	}
	public SentinelMessage()
	{
	}
	public byte[] ToBytes()
	{
		byte[] result = new byte[SerialLength()];
		Serialize(result, 0);
		return result;
	}
	public int Serialize(byte[]buffer,int offset)
	{
		return offset;
	}
	public static SentinelMessage FromBytes(byte[] buffer)
	{
		return FromBytesAt(buffer, 0);
	}
	public static SentinelMessage FromBytesAt(byte[] buffer,int offset)
	{
		SentinelMessage result = new SentinelMessage();
		result.Deserialize(buffer, offset);
		return result;
	}
	public int Deserialize(byte[]buffer,int offset)
	{
		return offset;
	}
	public int SerialLength()
	{
		int size = 0;
		return size;
	}
	/// <summary>
	/// Prints "{}\n" because there are no encoded fields.
	/// </summary>
	public override string ToString()
	{
		string text = "{";
		text += "}\n";
		return text;
	}
}

/// <summary>
/// Like SentinelMessage, this is a zero-byte encoding. Padding is held in memory only and is
/// neither written nor read.
/// </summary>
public class FillerMessage : IRangeCodec
{
	private int padding;
	public int Padding
	{
	get
	{
		return padding;
	}
	set
	{
	padding = value;
	}
	}
	public FillerMessage()
	{
	}
	public byte[] ToBytes()
	{
		byte[] result = new byte[SerialLength()];
		Serialize(result, 0);
		return result;
	}
	public int Serialize(byte[]buffer,int offset)
	{
		return offset;
	}
	public static FillerMessage FromBytes(byte[] buffer)
	{
		return FromBytesAt(buffer, 0);
	}
	public static FillerMessage FromBytesAt(byte[] buffer,int offset)
	{
		FillerMessage result = new FillerMessage();
		result.Deserialize(buffer, offset);
		return result;
	}
	public int Deserialize(byte[]buffer,int offset)
	{
		return offset;
	}
	public int SerialLength()
	{
		int size = 0;
		return size;
	}
	public override string ToString()
	{
		string text = "{";
		text += "}\n";
		return text;
	}
}

/// <summary>
/// Sixteen raw bytes encoded one after another with no length prefix.
/// </summary>
public class Key16
{
public const uint Length = 16u;
	private byte[] bytes;
	public byte[] Bytes
	{
	get
	{
		return bytes;
	}
	set
	{
	bytes = value;
	}
	}
	/// <summary>
	/// Allocating 16 bytes here is what lets FromBytesAt call ReadFrom, which stores into the
	/// existing array.
	/// </summary>
	public Key16()
	{
	bytes = new byte[16];
	}
	/// <summary>
	/// Stores the caller's array reference itself, so later changes on either side are shared. The
	/// array must hold at least 16 entries for WriteTo and ToString; any extra entries are ignored.
	/// </summary>
	public Key16(byte[]value)
	{
	Bytes = value;
	}
	public byte[] ToBytes()
	{
		byte[] result = new byte[GetSize()];
		WriteTo(result, 0);
		return result;
	}
	public int WriteTo(byte[]buffer,int offset)
	{
		for (int i = 0; i < 16; ++i)
		{
			offset = PrimitiveCodec.WriteByte(buffer, offset, Bytes[i]);
		}
		return offset;
	}
	public static Key16 FromBytes(byte[] buffer)
	{
		return FromBytesAt(buffer, 0);
	}
	public static Key16 FromBytesAt(byte[] buffer,int offset)
	{
		Key16 result = new Key16();
		result.ReadFrom(buffer, offset);
		return result;
	}
	/// <summary>
	/// Overwrites the current bytes array in place instead of allocating a new one. An instance
	/// built from a caller's array therefore writes into that caller's array.
	/// </summary>
	public int ReadFrom(byte[]buffer,int offset)
	{
		for (int i = 0; i < 16; ++i)
		{
			offset = PrimitiveCodec.ReadByte(buffer, offset, out bytes[i]);
		}
		return offset;
	}
	public int GetSize()
	{
		int size = 0;
		size += 16;
		return size;
	}
	/// <summary>
	/// Prints the 16 bytes as a bracketed, comma-separated list of two-digit hex values, for
	/// example "{value: [0x00, 0x1f, ...]}" followed by a newline.
	/// </summary>
	public override string ToString()
	{
		string text = "{";
		text += "value: ";
		string separator = "[";
		for (int i = 0; i < 16; ++i)
		{
			text += separator;
			text += "0x" + Bytes[i].ToString("x2");
			separator = ", ";
		}
		text += "]";
		text += "}\n";
		return text;
	}
}

/// <summary>
/// Same scheme as Key16 but with 8 bytes. The array passed to the constructor is shared by
/// reference and must hold at least 8 entries.
/// </summary>
public class Key8
{
public const uint Length = 8u;
	private byte[] bytes;
	public byte[] Bytes
	{
	get
	{
		return bytes;
	}
	set
	{
	bytes = value;
	}
	}
	public Key8()
	{
	bytes = new byte[8];
	}
	public Key8(byte[]value)
	{
	Bytes = value;
	}
	public byte[] ToBytes()
	{
		byte[] result = new byte[GetSize()];
		WriteTo(result, 0);
		return result;
	}
	public int WriteTo(byte[]buffer,int offset)
	{
		for (int i = 0; i < 8; ++i)
		{
			offset = PrimitiveCodec.WriteByte(buffer, offset, Bytes[i]);
		}
		return offset;
	}
	public static Key8 FromBytes(byte[] buffer)
	{
		return FromBytesAt(buffer, 0);
	}
	public static Key8 FromBytesAt(byte[] buffer,int offset)
	{
		Key8 result = new Key8();
		result.ReadFrom(buffer, offset);
		return result;
	}
	/// <summary>
	/// Fills the existing array in place, so the default constructor's 8-byte allocation must come
	/// first.
	/// </summary>
	public int ReadFrom(byte[]buffer,int offset)
	{
		for (int i = 0; i < 8; ++i)
		{
			offset = PrimitiveCodec.ReadByte(buffer, offset, out bytes[i]);
		}
		return offset;
	}
	public int GetSize()
	{
		int size = 0;
		size += 8;
		return size;
	}
	public override string ToString()
	{
		string text = "{";
		text += "value: ";
		string separator = "[";
		for (int i = 0; i < 8; ++i)
		{
			text += separator;
			text += "0x" + Bytes[i].ToString("x2");
			separator = ", ";
		}
		text += "]";
		text += "}\n";
		return text;
	}
}

/// <summary>
/// Encodes 32 ushort entries, then a 4-byte InjectionMask, then a 1-byte EnabledStatus, with no
/// count prefix.
/// </summary>
public class BufferStatus
{
public const uint Length = 32u;
	private ushort[] buffer;
	private uint injectionMask;
	private byte enabledStatus;
	public ushort[] Buffer
	{
	get
	{
		return buffer;
	}
	set
	{
	buffer = value;
	}
	}
	public uint InjectionMask
	{
	get
	{
		return injectionMask;
	}
	set
	{
	injectionMask = value;
	}
	}
	public byte EnabledStatus
	{
	get
	{
		return enabledStatus;
	}
	set
	{
	enabledStatus = value;
	}
	}
	/// <summary>
	/// Only the buffer array needs allocating, because ReadFrom fills it element by element and the
	/// other two fields are value types.
	/// </summary>
	public BufferStatus()
	{
	buffer = new ushort[32];
	}
	/// <summary>
	/// The array is stored by reference and needs at least 32 entries, since WriteTo and ToString
	/// index 0 to 31 regardless of its length.
	/// </summary>
	public BufferStatus(ushort[]bufferValue,uint injectionMaskValue,byte enabledStatusValue)
	{
	Buffer = bufferValue;
	InjectionMask = injectionMaskValue;
	EnabledStatus = enabledStatusValue;
	}
	public byte[] ToBytes()
	{
		byte[] result = new byte[GetSize()];
		WriteTo(result, 0);
		return result;
	}
	public int WriteTo(byte[]data,int offset)
	{
		for (int i = 0; i < 32; ++i)
		{
			offset = PrimitiveCodec.WriteUInt16(data, offset, Buffer[i]);
		}
		offset = PrimitiveCodec.WriteUInt32(data, offset, InjectionMask);
		offset = PrimitiveCodec.WriteByte(data, offset, EnabledStatus);
		return offset;
	}
	public static BufferStatus FromBytes(byte[] data)
	{
		return FromBytesAt(data, 0);
	}
	public static BufferStatus FromBytesAt(byte[] data,int offset)
	{
		BufferStatus result = new BufferStatus();
		result.ReadFrom(data, offset);
		return result;
	}
	/// <summary>
	/// The 32 entries are read into the existing array, then the mask and the status. This order
	/// must match WriteTo.
	/// </summary>
	public int ReadFrom(byte[]data,int offset)
	{
		for (int i = 0; i < 32; ++i)
		{
			offset = PrimitiveCodec.ReadUInt16(data, offset, out buffer[i]);
		}
		offset = PrimitiveCodec.ReadUInt32(data, offset, out injectionMask);
		offset = PrimitiveCodec.ReadByte(data, offset, out enabledStatus);
		return offset;
	}
	/// <summary>
	/// The size is 32 × 2 = 64 bytes for the entries, plus 4 for the mask and 1 for the status,
	/// giving 69 bytes.
	/// </summary>
	public int GetSize()
	{
		int size = 0;
		size += 64;
		size += 4;
		size += 1;
		return size;
	}
	/// <summary>
	/// Entries print as four hex digits, the mask as eight and the status as two. A mask of 5
	/// prints as "0x00000005".
	/// </summary>
	public override string ToString()
	{
		string text = "{";
		text += "buffer: ";
		string separator = "[";
		for (int i = 0; i < 32; ++i)
		{
			text += separator;
			text += "0x" + Buffer[i].ToString("x4");
			separator = ", ";
		}
		text += "]";
		text += ", ";
		text += "injection_mask: ";
		text += "0x" + InjectionMask.ToString("x8");;
		text += ", ";
		text += "enabled_status: ";
		text += "0x" + EnabledStatus.ToString("x2");;
		text += "}\n";
		return text;
	}
}
