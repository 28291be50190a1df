/*
 * Defines small value records that turn themselves into a flat byte layout and back, plus two
 * classes that hold only a constant. Every record follows one pattern. Serialize sizes a new array
 * with GetSerializedLength and fills it through SerializeTo from offset 0. SerializeTo and
 * DeserializeFrom pass an offset through a chain of codec or nested-member calls, each returning
 * the position after its field, and they return the final position so several records can share
 * one buffer. The static Deserialize overloads build a default instance and fill it in place, so
 * each parameterless constructor must allocate any array or nested object that DeserializeFrom
 * writes into.
 */
using System;
using Oblania;
using Oblania.Generated;

/// <summary>
/// Holds a key as a raw byte array and encodes it as a fixed 16 bytes, with no length or count in
/// front.
/// </summary>
public class SecurityKey
{
    /// <summary>
    /// Matches the literal 16 used by the loops, the length and ToString below; the layout stays
    /// consistent only while all of them agree.
    /// </summary>
    public const UInt32 KeyLength = 16;
    private byte[] key;
    public byte[] Key { get { return key; } set { key = value; } }
    /// <summary>
    /// Allocates 16 zero bytes, because DeserializeFrom writes into this array in place and never
    /// creates one.
    /// </summary>
    public SecurityKey() { key = new byte[16]; }
    /// <summary>
    /// The array is stored as given, not copied, and SerializeTo and ToString read indices 0 to 15,
    /// so it needs at least 16 bytes.
    /// </summary>
    public SecurityKey(byte[] initialKey) {key = initialKey;}
	/// <summary>
	/// The buffer is exactly GetSerializedLength bytes, and the end offset from SerializeTo is
	/// dropped because it should equal the array length.
	/// </summary>
	public byte[] Serialize()
	{
		byte[] bytes = new byte[GetSerializedLength()];
		SerializeTo(bytes, 0);
		return bytes;
	}
	/// <summary>
	/// Writes the 16 bytes in index order, each call starting where the previous one ended; the
	/// returned offset is where the next field in a shared buffer begins.
	/// </summary>
	public int SerializeTo(byte[] bytes, int offset)
	{
		for(int i = 0; i < 16; ++i)
		{
			offset = PrimitiveCodec.WriteByte(bytes, offset, this.Key[i]);
		}
		return offset;
	}
	/// <summary>
	/// Reads from offset 0 and drops the end offset; callers that need to know where the key ended
	/// should call DeserializeFrom.
	/// </summary>
	public static SecurityKey Deserialize(byte[] bytes)
	{
		return Deserialize(bytes, 0);
	}
	public static SecurityKey Deserialize(byte[] bytes, int offset)
	{
		var result = new SecurityKey();
		result.DeserializeFrom(bytes, offset);
		return result;
	}
	/// <summary>
	/// Overwrites the existing key array element by element, so any caller that holds the array
	/// from Key sees the new bytes.
	/// </summary>
	public int DeserializeFrom(byte[] bytes, int offset)
	{
		for(int i = 0; i < 16; ++i)
		{
			offset = PrimitiveCodec.ReadByte(bytes, offset, out this.key[i]);
		}
		return offset;
	}
	/// <summary>
	/// Returns 16 whatever the array's actual length is, because SerializeTo always writes exactly
	/// 16 bytes.
	/// </summary>
	public int GetSerializedLength()
	{
		int length = 0;
		length += 16;
		return length;
	}
/// <summary>
/// Produces "{contents: [0x.., 0x.., ...]}" and a newline, each byte as two lowercase hex digits;
/// the separator starts as "[" so the first element opens the list instead of taking a comma.
/// </summary>
override public string ToString()
{
    string ret = "{";
	ret += "contents: ";
	string separator = "[";
	for(int i = 0; i < 16; ++i)
	{
	    ret += separator;
	    ret = ret + "0x" + this.Key[i].ToString("x2");
		separator = ", ";
	}
	ret += "]";
	ret += "}\n";
	return ret;
}
}

/// <summary>
/// Encodes an interface type followed by a 16-bit channel and a 16-bit subchannel, in that order.
/// </summary>
public class InterfaceChannel
{
    private EnumCodec.InterfaceType iface;
    private UInt16 channel;
    private UInt16 subchannel;
    public EnumCodec.InterfaceType Interface { get { return iface; } set { iface = value; } }
    public UInt16 Channel { get { return channel; } set { channel = value; } }
    public UInt16 Subchannel { get { return subchannel; } set { subchannel = value; } }
    public InterfaceChannel() { }
    public InterfaceChannel(EnumCodec.InterfaceType initialInterface, UInt16 initialChannel, UInt16 initialSubchannel) {iface = initialInterface;channel = initialChannel;subchannel = initialSubchannel;}
	public byte[] Serialize()
	{
		byte[] bytes = new byte[GetSerializedLength()];
		SerializeTo(bytes, 0);
		return bytes;
	}
	public int SerializeTo(byte[] bytes, int offset)
	{
		// The enum's encoding and width belong to EnumCodec, so this record's size depends on it;
		// GetSerializedLength asks the same codec for that width.
		offset = EnumCodec.WriteInterfaceType(bytes, offset, this.Interface);
		offset = PrimitiveCodec.WriteUInt16(bytes, offset, this.Channel);
		offset = PrimitiveCodec.WriteUInt16(bytes, offset, this.Subchannel);
		return offset;
	}
	public static InterfaceChannel Deserialize(byte[] bytes)
	{
		return Deserialize(bytes, 0);
	}
	public static InterfaceChannel Deserialize(byte[] bytes, int offset)
	{
		var result = new InterfaceChannel();
		result.DeserializeFrom(bytes, offset);
		return result;
	}
	public int DeserializeFrom(byte[] bytes, int offset)
	{
		// Reads into the backing fields through out parameters, so the property setters are not
		// run. The order must match SerializeTo, because the bytes carry no field markers.
		offset = EnumCodec.ReadInterfaceType(bytes, offset, out iface);
		offset = PrimitiveCodec.ReadUInt16(bytes, offset, out channel);
		offset = PrimitiveCodec.ReadUInt16(bytes, offset, out subchannel);
		return offset;
	}
	/// <summary>
	/// Sums the enum's encoded width and 2 + 2 for the two 16-bit fields. For example, an enum that
	/// encodes in one byte gives 5 bytes in total.
	/// </summary>
	public int GetSerializedLength()
	{
		int length = 0;
		length += EnumCodec.InterfaceTypeLength(this.Interface);
		length += 2;
		length += 2;
		return length;
	}
/// <summary>
/// The interface prints by its enum name, and the two channel values print as four lowercase hex
/// digits, for example 0x000a.
/// </summary>
override public string ToString()
{
    string ret = "{";
	ret += "iface: ";
	ret += this.Interface.ToString();
	ret += ", ";
	ret += "channel: ";
	ret = ret + "0x" + this.Channel.ToString("x4");
	ret += ", ";
	ret += "subchannel: ";
	ret = ret + "0x" + this.Subchannel.ToString("x4");
	ret += "}\n";
	return ret;
}
}

/// <summary>
/// Encodes a 32-bit interface bitmask followed by a 16-bit hardware revision, 6 bytes in all.
/// </summary>
public class HardwareVersion
{
    private UInt32 interfaceBitmask;
    private UInt16 hardwareRevision;
    public UInt32 InterfaceBitmask { get { return interfaceBitmask; } set { interfaceBitmask = value; } }
    public UInt16 HardwareRevision { get { return hardwareRevision; } set { hardwareRevision = value; } }
    public HardwareVersion() { }
    public HardwareVersion(UInt32 initialBitmask, UInt16 initialRevision) {interfaceBitmask = initialBitmask;hardwareRevision = initialRevision;}
	public byte[] Serialize()
	{
		byte[] bytes = new byte[GetSerializedLength()];
		SerializeTo(bytes, 0);
		return bytes;
	}
	public int SerializeTo(byte[] bytes, int offset)
	{
		offset = PrimitiveCodec.WriteUInt32(bytes, offset, this.InterfaceBitmask);
		offset = PrimitiveCodec.WriteUInt16(bytes, offset, this.HardwareRevision);
		return offset;
	}
	public static HardwareVersion Deserialize(byte[] bytes)
	{
		return Deserialize(bytes, 0);
	}
	public static HardwareVersion Deserialize(byte[] bytes, int offset)
	{
		var result = new HardwareVersion();
		result.DeserializeFrom(bytes, offset);
		return result;
	}
	public int DeserializeFrom(byte[] bytes, int offset)
	{
		// Reads in the same order SerializeTo writes: the 4-byte bitmask first, then the 2-byte
		// revision.
		offset = PrimitiveCodec.ReadUInt32(bytes, offset, out interfaceBitmask);
		offset = PrimitiveCodec.ReadUInt16(bytes, offset, out hardwareRevision);
		return offset;
	}
	/// <summary>
	/// Fixed size: 4 for the bitmask plus 2 for the revision gives 6.
	/// </summary>
	public int GetSerializedLength()
	{
		int length = 0;
		length += 4;
		length += 2;
		return length;
	}
/// <summary>
/// The bitmask is padded to eight hex digits, so 5 prints as 0x00000005; the revision is padded to
/// four.
/// </summary>
override public string ToString()
{
    string ret = "{";
	ret += "interfaceBitmask: ";
	ret = ret + "0x" + this.InterfaceBitmask.ToString("x8");
	ret += ", ";
	ret += "hardwareRevision: ";
	ret = ret + "0x" + this.HardwareRevision.ToString("x4");
	ret += "}\n";
	return ret;
}
}

/// <summary>
/// Variable-length record: an in-use byte, a nested fixture config, a 16-bit entry count, then as
/// many offset entries as that count allows, capped at MaxOffsets.
/// </summary>
public class FixtureRecord
{
    /// <summary>
    /// Caps the entries handled by SerializeTo, DeserializeFrom, GetSerializedLength and ToString,
    /// and matches the 12 entries the default constructor allocates.
    /// </summary>
    public const UInt32 MaxOffsets = 12;
    private byte isInUse;
    private DmxFixtureConfig2 fixtureInfo;
    private UInt16 numOffsets;
    private DmxOffsetEntry[] offsets;
    public byte IsInUse { get { return isInUse; } set { isInUse = value; } }
    public DmxFixtureConfig2 FixtureInfo { get { return fixtureInfo; } set { fixtureInfo = value; } }
    public UInt16 NumOffsets { get { return numOffsets; } set { numOffsets = value; } }
    public DmxOffsetEntry[] Offsets { get { return offsets; } set { offsets = value; } }
    /// <summary>
    /// Pre-creates the fixture config and all 12 offset entries, because DeserializeFrom calls
    /// ReadFrom on existing objects and never creates any.
    /// </summary>
    public FixtureRecord() {fixtureInfo = new DmxFixtureConfig2();offsets = new DmxOffsetEntry[12];for(int i=0;i<Offsets.Length;i++) { Offsets[i] = new DmxOffsetEntry(); }}
    /// <summary>
    /// The config and array are stored as given. SerializeTo and GetSerializedLength index entries
    /// 0 to min(NumOffsets, 12) - 1, so at least that many entries must be present and non-null.
    /// </summary>
    public FixtureRecord(byte initialInUse, DmxFixtureConfig2 initialInfo, UInt16 initialCount, DmxOffsetEntry[] initialOffsets) {isInUse = initialInUse;fixtureInfo = initialInfo;numOffsets = initialCount;offsets = initialOffsets;}
	public byte[] Serialize()
	{
		byte[] bytes = new byte[GetSerializedLength()];
		SerializeTo(bytes, 0);
		return bytes;
	}
	/// <summary>
	/// Writes NumOffsets as stored, even above 12, but only the first min(NumOffsets, 12) entries.
	/// For example, a count of 20 writes the number 20 followed by 12 entries.
	/// </summary>
	public int SerializeTo(byte[] bytes, int offset)
	{
		offset = PrimitiveCodec.WriteByte(bytes, offset, this.IsInUse);
		offset = this.FixtureInfo.WriteTo(bytes, offset);
		offset = PrimitiveCodec.WriteUInt16(bytes, offset, this.NumOffsets);
		// Both bounds are needed: MaxOffsets keeps the index inside the 12-slot array, and
		// NumOffsets stops at the entries in use.
		for(UInt32 i=0; i<MaxOffsets && i < this.NumOffsets; i++)
		{
			offset = this.Offsets[i].WriteTo(bytes, offset);
		}
		return offset;
	}
	public static FixtureRecord Deserialize(byte[] bytes)
	{
		return Deserialize(bytes, 0);
	}
	public static FixtureRecord Deserialize(byte[] bytes, int offset)
	{
		var result = new FixtureRecord();
		result.DeserializeFrom(bytes, offset);
		return result;
	}
	/// <summary>
	/// Fills the existing FixtureInfo and Offsets objects in place. Entries beyond the count just
	/// read keep whatever they held before.
	/// </summary>
	public int DeserializeFrom(byte[] bytes, int offset)
	{
		offset = PrimitiveCodec.ReadByte(bytes, offset, out isInUse);
		offset = this.FixtureInfo.ReadFrom(bytes, offset);
		offset = PrimitiveCodec.ReadUInt16(bytes, offset, out numOffsets);
		// Uses the same cap as SerializeTo, so a stored count of 20 reads back exactly the 12
		// entries that were written, keeping the two sides aligned.
		for(UInt32 i=0; i<MaxOffsets && i < this.NumOffsets; i++)
		{
			offset = this.Offsets[i].ReadFrom(bytes, offset);
		}
		return offset;
	}
	/// <summary>
	/// Total = 1 (in-use byte) + the config's size + 2 (count) + the sizes of the first
	/// min(NumOffsets, 12) entries. With a count of 0 it is 3 plus the config's size.
	/// </summary>
	public int GetSerializedLength()
	{
		int length = 0;
		length += 1;
		length += this.FixtureInfo.GetSize();
		length += 2;
		for(UInt32 i=0; i<MaxOffsets && i < this.NumOffsets; i++)
		{
			length += this.Offsets[i].GetSize();
		}
		return length;
	}
/// <summary>
/// Lists the count in hex and only the entries within min(NumOffsets, 12); with a count of 0 the
/// list prints as "]" alone, because the opening "[" is only added as the first separator.
/// </summary>
override public string ToString()
{
    string ret = "{";
	ret += "isInUse: ";
	ret = ret + "0x" + this.IsInUse.ToString("x2");
	ret += ", ";
	ret += "fixtureInfo: ";
	ret += this.FixtureInfo.ToString();
	ret += ", ";
	ret += "numOffsets: ";
	ret = ret + "0x" + this.NumOffsets.ToString("x4");
	ret += ", ";
	ret += "offsets: ";
	string separator = "[";
	UInt32 index;
	for(index = 0; index < this.NumOffsets && index < MaxOffsets; ++index)
	{
	    ret += separator;
	    ret += this.Offsets[index].ToString();
		separator = ", ";
	}
	ret += "]";
	ret += "}\n";
	return ret;
}
}

/// <summary>
/// Encodes a 6-byte address as exactly 6 raw bytes, with no length in front.
/// </summary>
public class MacAddress
{
    public const uint AddressLength = 6;
    private byte[] address;
    public byte[] Address { get { return address; } set { address = value; } }
    /// <summary>
    /// Allocates 6 zero bytes so DeserializeFrom has an array to fill in place.
    /// </summary>
    public MacAddress() { address = new byte[6]; }
    /// <summary>
    /// The array is stored as given, not copied; SerializeTo and ToString read indices 0 to 5, so
    /// it needs at least 6 bytes.
    /// </summary>
    public MacAddress(byte[] initialAddress) {address = initialAddress;}
	public byte[] Serialize()
	{
		byte[] bytes = new byte[GetSerializedLength()];
		SerializeTo(bytes, 0);
		return bytes;
	}
	/// <summary>
	/// Writes the six bytes in index order, each call starting at the offset returned by the
	/// previous one.
	/// </summary>
	public int SerializeTo(byte[] bytes, int offset)
	{
		for(int i = 0; i < 6; ++i)
		{
			offset = PrimitiveCodec.WriteByte(bytes, offset, this.Address[i]);
		}
		return offset;
	}
	public static MacAddress Deserialize(byte[] bytes)
	{
		return Deserialize(bytes, 0);
	}
	public static MacAddress Deserialize(byte[] bytes, int offset)
	{
		var result = new MacAddress();
		result.DeserializeFrom(bytes, offset);
		return result;
	}
	/// <summary>
	/// Overwrites the existing address array in place, so anyone holding the array from Address
	/// sees the new bytes.
	/// </summary>
	public int DeserializeFrom(byte[] bytes, int offset)
	{
		for(int i = 0; i < 6; ++i)
		{
			offset = PrimitiveCodec.ReadByte(bytes, offset, out this.address[i]);
		}
		return offset;
	}
	/// <summary>
	/// Fixed at 6 regardless of the array's actual length, matching the six bytes SerializeTo
	/// writes.
	/// </summary>
	public int GetSerializedLength()
	{
		int length = 0;
		length += 6;
		return length;
	}
/// <summary>
/// Prints the bytes under the label "site" as two-digit lowercase hex, bracketed and
/// comma-separated, followed by a newline.
/// </summary>
override public string ToString()
{
    string ret = "{";
	ret += "site: ";
	string separator = "[";
	for(int i = 0; i < 6; ++i)
	{
	    ret += separator;
	    ret = ret + "0x" + this.Address[i].ToString("x2");
		separator = ", ";
	}
	ret += "]";
	ret += "}\n";
	return ret;
}

    // The same write, length and read as SerializeTo, GetSerializedLength and DeserializeFrom.
    public int WriteTo(byte[] buffer, int offset) { return SerializeTo(buffer, offset); }
    public int GetSize() { return GetSerializedLength(); }
    public int ReadFrom(byte[] buffer, int offset) { return DeserializeFrom(buffer, offset); }
}

/// <summary>
/// Carries only the Timeout constant; instances hold no state.
/// </summary>
public class TimeoutDefaults
{
    public const int Timeout = 60;
    public TimeoutDefaults() { }
}

/// <summary>
/// Encodes one 16-bit short address, 2 bytes.
/// </summary>
public class NodeAddress
{
    private UInt16 shortAddress;
    public UInt16 ShortAddress { get { return shortAddress; } set { shortAddress = value; } }
    public NodeAddress() { }
    public NodeAddress(UInt16 initialAddress) {shortAddress = initialAddress;}
	public byte[] Serialize()
	{
		byte[] bytes = new byte[GetSerializedLength()];
		SerializeTo(bytes, 0);
		return bytes;
	}
	public int SerializeTo(byte[] bytes, int offset)
	{
		offset = PrimitiveCodec.WriteUInt16(bytes, offset, this.ShortAddress);
		return offset;
	}
	public static NodeAddress Deserialize(byte[] bytes)
	{
		return Deserialize(bytes, 0);
	}
	public static NodeAddress Deserialize(byte[] bytes, int offset)
	{
		var result = new NodeAddress();
		result.DeserializeFrom(bytes, offset);
		return result;
	}
	/// <summary>
	/// Reads into the backing field directly, bypassing the property setter.
	/// </summary>
	public int DeserializeFrom(byte[] bytes, int offset)
	{
		offset = PrimitiveCodec.ReadUInt16(bytes, offset, out shortAddress);
		return offset;
	}
	public int GetSerializedLength()
	{
		int length = 0;
		length += 2;
		return length;
	}
override public string ToString()
{
    string ret = "{";
	ret += "shortAddress: ";
	ret = ret + "0x" + this.ShortAddress.ToString("x4");
	ret += "}\n";
	return ret;
}
}

/// <summary>
/// Wraps an EUI-64 value and hands all encoding, decoding and sizing to that object's own
/// serialize, deserialize and serialLength.
/// </summary>
public class Eui64Value
{
    private Oblania.Generated.OblaniaEUI64 eui64;
    public Oblania.Generated.OblaniaEUI64 Eui64 { get { return eui64; } set { eui64 = value; } }
    /// <summary>
    /// Creates the inner value up front, because DeserializeFrom fills it in place through
    /// deserialize.
    /// </summary>
    public Eui64Value() { eui64 = new Oblania.Generated.OblaniaEUI64(); }
    /// <summary>
    /// Keeps the passed object by reference, so later changes to it show up in this wrapper's
    /// output.
    /// </summary>
    public Eui64Value(Oblania.Generated.OblaniaEUI64 initialEui64) {eui64 = initialEui64;}
	public byte[] Serialize()
	{
		byte[] bytes = new byte[GetSerializedLength()];
		SerializeTo(bytes, 0);
		return bytes;
	}
	public int SerializeTo(byte[] bytes, int offset)
	{
		offset = this.Eui64.serialize(bytes, offset);
		return offset;
	}
	public static Eui64Value Deserialize(byte[] bytes)
	{
		return Deserialize(bytes, 0);
	}
	public static Eui64Value Deserialize(byte[] bytes, int offset)
	{
		var result = new Eui64Value();
		result.DeserializeFrom(bytes, offset);
		return result;
	}
	public int DeserializeFrom(byte[] bytes, int offset)
	{
		offset = this.Eui64.deserialize(bytes, offset);
		return offset;
	}
	/// <summary>
	/// The size is whatever the inner value reports, so it is not fixed in this class.
	/// </summary>
	public int GetSerializedLength()
	{
		int length = 0;
		length += this.Eui64.serialLength();
		return length;
	}
override public string ToString()
{
    string ret = "{";
	ret += "oblaniaEui64: ";
	ret += this.Eui64.ToString();
	ret += "}\n";
	return ret;
}
}

/// <summary>
/// Encodes a 16-bit PAN id followed by a 16-bit short address, 4 bytes; reading must use the same
/// order.
/// </summary>
public class PanAddress2
{
    private UInt16 panId;
    private UInt16 shortAddress;
    public UInt16 PanId { get { return panId; } set { panId = value; } }
    public UInt16 ShortAddress { get { return shortAddress; } set { shortAddress = value; } }
    public PanAddress2() { }
    public PanAddress2(UInt16 initialPanId, UInt16 initialAddress) {panId = initialPanId;shortAddress = initialAddress;}
	public byte[] Serialize()
	{
		byte[] bytes = new byte[GetSerializedLength()];
		SerializeTo(bytes, 0);
		return bytes;
	}
	public int SerializeTo(byte[] bytes, int offset)
	{
		offset = PrimitiveCodec.WriteUInt16(bytes, offset, this.PanId);
		offset = PrimitiveCodec.WriteUInt16(bytes, offset, this.ShortAddress);
		return offset;
	}
	public static PanAddress2 Deserialize(byte[] bytes)
	{
		return Deserialize(bytes, 0);
	}
	public static PanAddress2 Deserialize(byte[] bytes, int offset)
	{
		var result = new PanAddress2();
		result.DeserializeFrom(bytes, offset);
		return result;
	}
	public int DeserializeFrom(byte[] bytes, int offset)
	{
		offset = PrimitiveCodec.ReadUInt16(bytes, offset, out panId);
		offset = PrimitiveCodec.ReadUInt16(bytes, offset, out shortAddress);
		return offset;
	}
	/// <summary>
	/// Fixed size: 2 for the PAN id plus 2 for the address gives 4.
	/// </summary>
	public int GetSerializedLength()
	{
		int length = 0;
		length += 2;
		length += 2;
		return length;
	}
override public string ToString()
{
    string ret = "{";
	ret += "panId: ";
	ret = ret + "0x" + this.PanId.ToString("x4");
	ret += ", ";
	ret += "shortAddress: ";
	ret = ret + "0x" + this.ShortAddress.ToString("x4");
	ret += "}\n";
	return ret;
}
}

/// <summary>
/// Encodes a 16-bit PAN id followed by an EUI-64 whose encoding belongs to that type.
/// </summary>
public class PanEui64
{
    private UInt16 panId;
    private Oblania.Generated.OblaniaEUI64 eui64;
    public UInt16 PanId { get { return panId; } set { panId = value; } }
    public Oblania.Generated.OblaniaEUI64 Eui64 { get { return eui64; } set { eui64 = value; } }
    /// <summary>
    /// Allocates the EUI-64 so DeserializeFrom can fill it in place after reading the PAN id.
    /// </summary>
    public PanEui64() { eui64 = new Oblania.Generated.OblaniaEUI64(); }
    public PanEui64(UInt16 initialPanId, Oblania.Generated.OblaniaEUI64 initialEui64) {panId = initialPanId;eui64 = initialEui64;}
	public byte[] Serialize()
	{
		byte[] bytes = new byte[GetSerializedLength()];
		SerializeTo(bytes, 0);
		return bytes;
	}
	public int SerializeTo(byte[] bytes, int offset)
	{
		offset = PrimitiveCodec.WriteUInt16(bytes, offset, this.PanId);
		offset = this.Eui64.serialize(bytes, offset);
		return offset;
	}
	public static PanEui64 Deserialize(byte[] bytes)
	{
		return Deserialize(bytes, 0);
	}
	public static PanEui64 Deserialize(byte[] bytes, int offset)
	{
		var result = new PanEui64();
		result.DeserializeFrom(bytes, offset);
		return result;
	}
	/// <summary>
	/// The PAN id is read first, so the EUI-64 starts at the offset just after it.
	/// </summary>
	public int DeserializeFrom(byte[] bytes, int offset)
	{
		offset = PrimitiveCodec.ReadUInt16(bytes, offset, out panId);
		offset = this.Eui64.deserialize(bytes, offset);
		return offset;
	}
	/// <summary>
	/// Total = 2 + the EUI-64's serialLength. An 8-byte encoding would give 10.
	/// </summary>
	public int GetSerializedLength()
	{
		int length = 0;
		length += 2;
		length += this.Eui64.serialLength();
		return length;
	}
override public string ToString()
{
    string ret = "{";
	ret += "panId: ";
	ret = ret + "0x" + this.PanId.ToString("x4");
	ret += ", ";
	ret += "oblaniaEui64: ";
	ret += this.Eui64.ToString();
	ret += "}\n";
	return ret;
}
}

/// <summary>
/// Encodes a single hop count as one byte.
/// </summary>
public class RouteHops
{
    private byte hops;
    public byte Hops { get { return hops; } set { hops = value; } }
    public RouteHops() { }
    public RouteHops(byte initialHops) {hops = initialHops;}
	public byte[] Serialize()
	{
		byte[] bytes = new byte[GetSerializedLength()];
		SerializeTo(bytes, 0);
		return bytes;
	}
	public int SerializeTo(byte[] bytes, int offset)
	{
		offset = PrimitiveCodec.WriteByte(bytes, offset, this.Hops);
		return offset;
	}
	public static RouteHops Deserialize(byte[] bytes)
	{
		return Deserialize(bytes, 0);
	}
	public static RouteHops Deserialize(byte[] bytes, int offset)
	{
		var result = new RouteHops();
		result.DeserializeFrom(bytes, offset);
		return result;
	}
	public int DeserializeFrom(byte[] bytes, int offset)
	{
		offset = PrimitiveCodec.ReadByte(bytes, offset, out hops);
		return offset;
	}
	public int GetSerializedLength()
	{
		int length = 0;
		length += 1;
		return length;
	}
override public string ToString()
{
    string ret = "{";
	ret += "hops: ";
	// The hop count prints as two lowercase hex digits, so 12 hops shows as 0x0c.
	ret = ret + "0x" + this.Hops.ToString("x2");
	ret += "}\n";
	return ret;
}
}

/// <summary>
/// Encodes network settings in this fixed order: 16-bit PAN id, extended PAN id, network key,
/// trust-centre EUI-64, then a one-byte channel.
/// </summary>
public class NetworkParameters
{
    private UInt16 panId;
    private Key8 extendedPanId;
    private Key16 networkKey;
    private Oblania.Generated.OblaniaEUI64 trustCenterEui64;
    private byte channel;
    public UInt16 PanId { get { return panId; } set { panId = value; } }
    public Key8 ExtendedPanId { get { return extendedPanId; } set { extendedPanId = value; } }
    public Key16 NetworkKey { get { return networkKey; } set { networkKey = value; } }
    public Oblania.Generated.OblaniaEUI64 TrustCenterEui64 { get { return trustCenterEui64; } set { trustCenterEui64 = value; } }
    public byte Channel { get { return channel; } set { channel = value; } }
    /// <summary>
    /// Allocates the three nested values because DeserializeFrom reads into them in place; the PAN
    /// id and channel start at zero.
    /// </summary>
    public NetworkParameters() { extendedPanId = new Key8();networkKey = new Key16();trustCenterEui64 = new Oblania.Generated.OblaniaEUI64(); }
    /// <summary>
    /// Nested values are stored by reference, not copied.
    /// </summary>
    public NetworkParameters(UInt16 initialPanId, Key8 initialExtendedPanId, Key16 initialNetworkKey, Oblania.Generated.OblaniaEUI64 initialTrustCenter, byte initialChannel) {panId = initialPanId;extendedPanId = initialExtendedPanId;networkKey = initialNetworkKey;trustCenterEui64 = initialTrustCenter;channel = initialChannel;}
	public byte[] Serialize()
	{
		byte[] bytes = new byte[GetSerializedLength()];
		SerializeTo(bytes, 0);
		return bytes;
	}
	/// <summary>
	/// Each nested member writes itself and returns the next offset, so the channel byte lands
	/// right after the trust-centre EUI-64, however long the nested encodings are.
	/// </summary>
	public int SerializeTo(byte[] bytes, int offset)
	{
		offset = PrimitiveCodec.WriteUInt16(bytes, offset, this.PanId);
		offset = this.ExtendedPanId.WriteTo(bytes, offset);
		offset = this.NetworkKey.WriteTo(bytes, offset);
		offset = this.TrustCenterEui64.serialize(bytes, offset);
		offset = PrimitiveCodec.WriteByte(bytes, offset, this.Channel);
		return offset;
	}
	public static NetworkParameters Deserialize(byte[] bytes)
	{
		return Deserialize(bytes, 0);
	}
	public static NetworkParameters Deserialize(byte[] bytes, int offset)
	{
		var result = new NetworkParameters();
		result.DeserializeFrom(bytes, offset);
		return result;
	}
	/// <summary>
	/// Must read in exactly the order SerializeTo writes, because nothing in the bytes marks where
	/// one field ends.
	/// </summary>
	public int DeserializeFrom(byte[] bytes, int offset)
	{
		offset = PrimitiveCodec.ReadUInt16(bytes, offset, out panId);
		offset = this.ExtendedPanId.ReadFrom(bytes, offset);
		offset = this.NetworkKey.ReadFrom(bytes, offset);
		offset = this.TrustCenterEui64.deserialize(bytes, offset);
		offset = PrimitiveCodec.ReadByte(bytes, offset, out channel);
		return offset;
	}
	/// <summary>
	/// Total = 2 + extended PAN id size + key size + EUI-64 length + 1. Only the two primitive
	/// fields have fixed sizes here.
	/// </summary>
	public int GetSerializedLength()
	{
		int length = 0;
		length += 2;
		length += this.ExtendedPanId.GetSize();
		length += this.NetworkKey.GetSize();
		length += this.TrustCenterEui64.serialLength();
		length += 1;
		return length;
	}
/// <summary>
/// Each nested value contributes its own ToString text between the labels, so this output's layout
/// depends partly on those types.
/// </summary>
override public string ToString()
{
    string ret = "{";
	ret += "panId: ";
	ret = ret + "0x" + this.PanId.ToString("x4");
	ret += ", ";
	ret += "extendedPanId: ";
	ret += this.ExtendedPanId.ToString();
	ret += ", ";
	ret += "networkKey: ";
	ret += this.NetworkKey.ToString();
	ret += ", ";
	ret += "trustCenterEui64: ";
	ret += this.TrustCenterEui64.ToString();
	ret += ", ";
	ret += "channel: ";
	ret = ret + "0x" + this.Channel.ToString("x2");
	ret += "}\n";
	return ret;
}
	// The same write, read and length as SerializeTo, DeserializeFrom and GetSerializedLength.
	public int serialize(byte[] bytes, int offset) { return SerializeTo(bytes, offset); }
	public int deserialize(byte[] bytes, int offset) { return DeserializeFrom(bytes, offset); }
	public int serialLength() { return GetSerializedLength(); }
}

/// <summary>
/// Carries only the Delay constant; instances hold no state.
/// </summary>
public class DelayDefaults
{
    public const int Delay = 60;
    public DelayDefaults() { }
}

/// <summary>
/// Encodes an X then a Y coordinate as two 16-bit values, 4 bytes.
/// </summary>
public class Coordinates
{
    private UInt16 x;
    private UInt16 y;
    public UInt16 X { get { return x; } set { x = value; } }
    public UInt16 Y { get { return y; } set { y = value; } }
    public Coordinates() { }
    public Coordinates(UInt16 initialX, UInt16 initialY) {x = initialX;y = initialY;}
	public byte[] Serialize()
	{
		byte[] bytes = new byte[GetSerializedLength()];
		SerializeTo(bytes, 0);
		return bytes;
	}
	public int SerializeTo(byte[] bytes, int offset)
	{
		offset = PrimitiveCodec.WriteUInt16(bytes, offset, this.X);
		offset = PrimitiveCodec.WriteUInt16(bytes, offset, this.Y);
		return offset;
	}
	public static Coordinates Deserialize(byte[] bytes)
	{
		return Deserialize(bytes, 0);
	}
	public static Coordinates Deserialize(byte[] bytes, int offset)
	{
		var result = new Coordinates();
		result.DeserializeFrom(bytes, offset);
		return result;
	}
	/// <summary>
	/// X must be read before Y to match the write order; swapping them would transpose the values
	/// without any error.
	/// </summary>
	public int DeserializeFrom(byte[] bytes, int offset)
	{
		offset = PrimitiveCodec.ReadUInt16(bytes, offset, out x);
		offset = PrimitiveCodec.ReadUInt16(bytes, offset, out y);
		return offset;
	}
	public int GetSerializedLength()
	{
		int length = 0;
		length += 2;
		length += 2;
		return length;
	}
/// <summary>
/// Both coordinates print as four-digit lowercase hex, so X = 300 shows as 0x012c.
/// </summary>
override public string ToString()
{
    string ret = "{";
	ret += "x: ";
	ret = ret + "0x" + this.X.ToString("x4");
	ret += ", ";
	ret += "y: ";
	ret = ret + "0x" + this.Y.ToString("x4");
	ret += "}\n";
	return ret;
}
}

/// <summary>
/// Same 2-byte layout as ShortData and ShortCell; it differs only in implementing
/// IMatrixSerializer.
/// </summary>
public class ShortValue : IMatrixSerializer
{
    private UInt16 data;
    public UInt16 Value { get { return data; } set { data = value; } }
    public ShortValue() { }
    public ShortValue(UInt16 initialValue) {data = initialValue;}
	public byte[] Serialize()
	{
		byte[] bytes = new byte[GetSerializedLength()];
		SerializeTo(bytes, 0);
		return bytes;
	}
	public int SerializeTo(byte[] bytes, int offset)
	{
		offset = PrimitiveCodec.WriteUInt16(bytes, offset, this.Value);
		return offset;
	}
	public static ShortValue Deserialize(byte[] bytes)
	{
		return Deserialize(bytes, 0);
	}
	public static ShortValue Deserialize(byte[] bytes, int offset)
	{
		var result = new ShortValue();
		result.DeserializeFrom(bytes, offset);
		return result;
	}
	/// <summary>
	/// Reads the one 16-bit value into the backing field through an out parameter, bypassing the
	/// setter.
	/// </summary>
	public int DeserializeFrom(byte[] bytes, int offset)
	{
		offset = PrimitiveCodec.ReadUInt16(bytes, offset, out data);
		return offset;
	}
	public int GetSerializedLength()
	{
		int length = 0;
		length += 2;
		return length;
	}
override public string ToString()
{
    string ret = "{";
	ret += "value: ";
	ret = ret + "0x" + this.Value.ToString("x4");
	ret += "}\n";
	return ret;
}

    // IMatrixSerializer's write, length and read: the same as SerializeTo, GetSerializedLength and DeserializeFrom.
    public int WriteMatrix(byte[] buffer, int offset) { return SerializeTo(buffer, offset); }
    public int MatrixLength() { return GetSerializedLength(); }
    public int ReadMatrix(byte[] buffer, int offset) { return DeserializeFrom(buffer, offset); }
}

/// <summary>
/// Same 2-byte layout as ShortValue, and it also offers the WriteTo, GetSize and ReadFrom names
/// that this file's records call on their nested members.
/// </summary>
public class ShortData
{
    private UInt16 data;
    public UInt16 Value { get { return data; } set { data = value; } }
    public ShortData() { }
    public ShortData(UInt16 initialValue) {data = initialValue;}
	public byte[] Serialize()
	{
		byte[] bytes = new byte[GetSerializedLength()];
		SerializeTo(bytes, 0);
		return bytes;
	}
	public int SerializeTo(byte[] bytes, int offset)
	{
		offset = PrimitiveCodec.WriteUInt16(bytes, offset, this.Value);
		return offset;
	}
	public static ShortData Deserialize(byte[] bytes)
	{
		return Deserialize(bytes, 0);
	}
	public static ShortData Deserialize(byte[] bytes, int offset)
	{
		var result = new ShortData();
		result.DeserializeFrom(bytes, offset);
		return result;
	}
	/// <summary>
	/// Reads the one 16-bit value into the backing field.
	/// </summary>
	public int DeserializeFrom(byte[] bytes, int offset)
	{
		offset = PrimitiveCodec.ReadUInt16(bytes, offset, out data);
		return offset;
	}
	public int GetSerializedLength()
	{
		int length = 0;
		length += 2;
		return length;
	}
override public string ToString()
{
    string ret = "{";
	ret += "value: ";
	ret = ret + "0x" + this.Value.ToString("x4");
	ret += "}\n";
	return ret;
}

    // The same write, length and read as SerializeTo, GetSerializedLength and DeserializeFrom.
    public int WriteTo(byte[] buffer, int offset) { return SerializeTo(buffer, offset); }
    public int GetSize() { return GetSerializedLength(); }
    public int ReadFrom(byte[] buffer, int offset) { return DeserializeFrom(buffer, offset); }
}

/// <summary>
/// Same 2-byte layout as ShortValue and ShortData, with only the Serialize, Deserialize and length
/// members.
/// </summary>
public class ShortCell
{
    private UInt16 data;
    public UInt16 Value { get { return data; } set { data = value; } }
    public ShortCell() { }
    public ShortCell(UInt16 initialValue) {data = initialValue;}
	public byte[] Serialize()
	{
		byte[] bytes = new byte[GetSerializedLength()];
		SerializeTo(bytes, 0);
		return bytes;
	}
	public int SerializeTo(byte[] bytes, int offset)
	{
		offset = PrimitiveCodec.WriteUInt16(bytes, offset, this.Value);
		return offset;
	}
	public static ShortCell Deserialize(byte[] bytes)
	{
		return Deserialize(bytes, 0);
	}
	public static ShortCell Deserialize(byte[] bytes, int offset)
	{
		var result = new ShortCell();
		result.DeserializeFrom(bytes, offset);
		return result;
	}
	/// <summary>
	/// Reads the one 16-bit value into the backing field.
	/// </summary>
	public int DeserializeFrom(byte[] bytes, int offset)
	{
		offset = PrimitiveCodec.ReadUInt16(bytes, offset, out data);
		return offset;
	}
	public int GetSerializedLength()
	{
		int length = 0;
		length += 2;
		return length;
	}
/// <summary>
/// Prints "{value: 0x....}" with four lowercase hex digits, followed by a newline.
/// </summary>
override public string ToString()
{
    string ret = "{";
	ret += "value: ";
	ret = ret + "0x" + this.Value.ToString("x4");
	ret += "}\n";
	return ret;
}
}
