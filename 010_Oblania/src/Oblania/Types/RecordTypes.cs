using System;
using Oblania.Generated;

/// <summary>
/// Holds one fixed-layout record. It writes Kind, Identifier, Sequence and Count in that order,
/// followed by a variable run of payload bytes. serialize, deserialize and serialLength must
/// describe the same field order and widths so that a buffer written by one instance reads back
/// into another.
/// </summary>
public class PayloadBlock : IRecordSerializer
{
  /// <summary>
  /// This is the cap on payload bytes that are written, read or printed. The 64 written directly in
  /// the loops below matches this value, so any change has to be made in both places.
  /// </summary>
  public const uint MaxPayloadLength = 64;
  private ushort kind;
  private uint identifier;
  private ushort sequence;
  private ushort count;
  /// <summary>
  /// Only the first min(Count, 64) entries are used by serialization and ToString, so any bytes
  /// past that are ignored.
  /// </summary>
  private byte[] data;

  public ushort Kind
  {
    get {return kind;}
    set {kind = value;}
  }
  public uint Identifier
  {
    get {return identifier;}
    set {identifier = value;}
  }
  public ushort Sequence
  {
    get {return sequence;}
    set {sequence = value;}
  }
  public ushort Count
  {
    get {return count;}
    set {count = value;}
  }
  public byte[] Data
  {
    get {return data;}
    set {data = value;}
  }

  /// <summary>
  /// The 64-byte buffer is needed because deserialize fills the existing array in place rather than
  /// allocating one of the right size.
  /// </summary>
  public PayloadBlock()
  {
    data = new byte[64];
  }

  /// <summary>
  /// The given array is stored by reference. It must hold at least min(count, 64) bytes, or
  /// serialize, ToString and deserialize will index past its end.
  /// </summary>
  public PayloadBlock(ushort kind, uint identifier, ushort sequence, ushort count, byte[] data)
  {
    this.kind = kind;
    this.identifier = identifier;
    this.sequence = sequence;
    this.count = count;
    this.data = data;
  }

	/// <summary>
	/// The buffer is sized by serialLength, so its length exactly matches what serialize writes.
	/// For example, Count 5 gives a 15-byte array.
	/// </summary>
	public byte[] ToBytes()
	{
		byte[] data = new byte[serialLength()];
		serialize(data, 0);
		return data;
	}

  /// <summary>
  /// Each codec call writes one field at the given offset and returns the offset just past it. The
  /// method returns the end offset so that callers can chain further records into the same buffer.
  /// </summary>
  public int serialize(byte[] _cgen_dest, int _cgen_offset)
  {
    _cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, Kind);
    _cgen_offset = BigEndianCodec.WriteUInt32(_cgen_dest, _cgen_offset, Identifier);
    _cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, Sequence);
    _cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, Count);
    // Count goes out unchanged even when it is above 64, but no more than 64 payload bytes follow.
    // A reader therefore has to apply the same cap to find the end of the record.
    for (int i = 0; i < Count && i < 64; i++)
    {
      _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, Data[i]);
    }

    return _cgen_offset;
  }

	public static PayloadBlock FromBytes(byte[] source)
	{
		return FromBytes(source, 0);
	}

  public static PayloadBlock FromBytes(byte[] source, int offset)
  {
    PayloadBlock res = new PayloadBlock();
    res.deserialize(source, offset);
    return res;
  }

  /// <summary>
  /// The fields are read back in the order serialize writes them. The return value is the offset
  /// just past this record, which lets a caller continue parsing packed records.
  /// </summary>
  public int deserialize(byte[] _cgen_src, int _cgen_offset)
  {
    _cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out kind);
    _cgen_offset = BigEndianCodec.ReadUInt32(_cgen_src, _cgen_offset, out identifier);
    _cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out sequence);
    _cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out count);
    // The byte count comes from the Count value just read, capped at 64. For example, a stored
    // Count of 200 consumes only 64 payload bytes, while Count keeps the value 200.
    for (int i = 0; i < Count && i < 64; i++)
    {
      _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out data[i]);
    }

    return _cgen_offset;
  }

  /// <summary>
  /// The length is 10 header bytes plus the capped payload. Count 5 gives 15 and Count 100 gives
  /// 74, which matches what serialize writes.
  /// </summary>
  public int serialLength()
  {
    int ret = 0;
    ret += 2;
    ret += 4;
    ret += 2;
    ret += 2;
    ret += (int)(Math.Min((uint)Count, PayloadBlock.MaxPayloadLength));
    return ret;
  }

  /// <summary>
  /// The result is JSON-style text with fixed key names. Payload bytes appear as quoted hexadecimal
  /// without zero padding, so the value 10 prints as "A" and not "0A".
  /// </summary>
  public override string ToString()
  {
    var str = "{";
    str += "\"package_id\":" + Kind.ToString("D");
    str += ",";
    str += "\"data_start_address\":" + Identifier.ToString("G");
    str += ",";
    str += "\"flash_type\":" + Sequence.ToString("D");
    str += ",";
    str += "\"length\":" + Count.ToString("D");
    str += ",";
    str += "\"data\":" + "[";
    var sep = "";
    for (int i = 0; i < Count && i < 64; i++)
    {
      str += sep;
      str += "\"" + Data[i].ToString("X") + "\"";
      sep = ",";
    }
    str += ']';

    str += "}";
    return str;
  }
}

namespace Oblania.Types {
/// <summary>
/// Encodes a descriptor whose size depends on the hardware enum encoding and on the nested EUI-64
/// value. The nested value is written and read through that object's own serialize and deserialize
/// methods.
/// </summary>
public class DeviceDescriptor : IRecordSerializer
{
  private EnumCodec.HardwareType hardware;
  private ushort shortAddress;
  private OblaniaEUI64 euiAddress;
  private ushort profileId;
  private ushort index;

  public EnumCodec.HardwareType Hardware
  {
    get {return hardware;}
    set {hardware = value;}
  }
  public ushort ShortAddress
  {
    get {return shortAddress;}
    set {shortAddress = value;}
  }
  public OblaniaEUI64 EuiAddress
  {
    get {return euiAddress;}
    set {euiAddress = value;}
  }
  public ushort ProfileId
  {
    get {return profileId;}
    set {profileId = value;}
  }
  public ushort Index
  {
    get {return index;}
    set {index = value;}
  }

  /// <summary>
  /// An EUI-64 instance is created here because deserialize reads into EuiAddress in place. If
  /// EuiAddress were null, the call would throw instead.
  /// </summary>
  public DeviceDescriptor()
  {
    euiAddress = new OblaniaEUI64();
  }

  /// <summary>
  /// euiAddress is stored by reference, so later changes to that object show up in this
  /// descriptor's output.
  /// </summary>
  public DeviceDescriptor(EnumCodec.HardwareType hardware, ushort shortAddress, OblaniaEUI64 euiAddress, ushort profileId, ushort index)
  {
    this.hardware = hardware;
    this.shortAddress = shortAddress;
    this.euiAddress = euiAddress;
    this.profileId = profileId;
    this.index = index;
  }

	public byte[] ToBytes()
	{
		byte[] data = new byte[serialLength()];
		serialize(data, 0);
		return data;
	}

  public int serialize(byte[] _cgen_dest, int _cgen_offset)
  {
    _cgen_offset = EnumCodec.WriteHardwareType(_cgen_dest, _cgen_offset, Hardware);
    _cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, ShortAddress);
    // The nested object decides how many bytes it writes, and its returned offset is where
    // ProfileId begins.
    _cgen_offset = EuiAddress.serialize(_cgen_dest, _cgen_offset);
    _cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, ProfileId);
    _cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, Index);

    return _cgen_offset;
  }

	public static DeviceDescriptor FromBytes(byte[] source)
	{
		return FromBytes(source, 0);
	}

  public static DeviceDescriptor FromBytes(byte[] source, int offset)
  {
    DeviceDescriptor res = new DeviceDescriptor();
    res.deserialize(source, offset);
    return res;
  }

  /// <summary>
  /// The order here has to match serialize exactly. The hardware field is read first because its
  /// encoded width is decided by EnumCodec and not fixed here.
  /// </summary>
  public int deserialize(byte[] _cgen_src, int _cgen_offset)
  {
    _cgen_offset = EnumCodec.ReadHardwareType(_cgen_src, _cgen_offset, out hardware);
    _cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out shortAddress);
    // The existing EuiAddress object is overwritten rather than replaced, so any other holder of
    // that reference sees the new value.
    _cgen_offset = EuiAddress.deserialize(_cgen_src, _cgen_offset);
    _cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out profileId);
    _cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out index);

    return _cgen_offset;
  }

  /// <summary>
  /// The total is the hardware encoding size plus 2, plus the EUI-64 length, plus 4. ToBytes relies
  /// on this total matching serialize byte for byte.
  /// </summary>
  public int serialLength()
  {
    int ret = 0;
    ret += EnumCodec.GetHardwareTypeSize(Hardware);
    ret += 2;
    ret += EuiAddress.serialLength();
    ret += 2;
    ret += 2;
    return ret;
  }

  /// <summary>
  /// Hardware is appended through the enum's default string conversion with no quotes, while the
  /// other values print as decimal numbers.
  /// </summary>
  public override string ToString()
  {
    var str = "{";
    str += "\"hardware_type\":" + Hardware;
    str += ",";
    str += "\"hardware_id\":" + ShortAddress.ToString("D");
    str += ",";
    str += "\"serial_number\":" + EuiAddress.ToString();
    str += ",";
    str += "\"product_id\":" + ProfileId.ToString("D");
    str += ",";
    str += "\"version\":" + Index.ToString("D");
    str += "}";
    return str;
  }
}
}

/// <summary>
/// Two PacketHeader2 values are written back to back, First and then Second, and each one reports
/// its own encoded size.
/// </summary>
public class EndpointPair : IRecordSerializer
{
  private PacketHeader2 first;
  private PacketHeader2 second;

  public PacketHeader2 First
  {
    get {return first;}
    set {first = value;}
  }
  public PacketHeader2 Second
  {
    get {return second;}
    set {second = value;}
  }

  /// <summary>
  /// Both headers are created up front because deserialize calls ReadFrom on the existing
  /// instances. If either were null, it would throw.
  /// </summary>
  public EndpointPair()
  {
    first = new PacketHeader2();
    second = new PacketHeader2();
  }

  public EndpointPair(PacketHeader2 first, PacketHeader2 second)
  {
    this.first = first;
    this.second = second;
  }

	public byte[] ToBytes()
	{
		byte[] data = new byte[serialLength()];
		serialize(data, 0);
		return data;
	}

  /// <summary>
  /// Second is written at the offset returned by First, so the pair has no padding and no length
  /// prefix between the two headers.
  /// </summary>
  public int serialize(byte[] _cgen_dest, int _cgen_offset)
  {
    _cgen_offset = First.WriteTo(_cgen_dest, _cgen_offset);
    _cgen_offset = Second.WriteTo(_cgen_dest, _cgen_offset);

    return _cgen_offset;
  }

	public static EndpointPair FromBytes(byte[] source)
	{
		return FromBytes(source, 0);
	}

  public static EndpointPair FromBytes(byte[] source, int offset)
  {
    EndpointPair res = new EndpointPair();
    res.deserialize(source, offset);
    return res;
  }

  /// <summary>
  /// Reading stays in the same First-then-Second order as writing, and each header is filled in
  /// place.
  /// </summary>
  public int deserialize(byte[] _cgen_src, int _cgen_offset)
  {
    _cgen_offset = First.ReadFrom(_cgen_src, _cgen_offset);
    _cgen_offset = Second.ReadFrom(_cgen_src, _cgen_offset);

    return _cgen_offset;
  }

  /// <summary>
  /// The pair's size is simply the sum of the two headers' own sizes. If a header's size depends on
  /// its contents, so does this total.
  /// </summary>
  public int serialLength()
  {
    int ret = 0;
    ret += First.GetSerializedSize();
    ret += Second.GetSerializedSize();
    return ret;
  }

  public override string ToString()
  {
    var str = "{";
    str += "\"sender_euid\":" + First.ToString();
    str += ",";
    str += "\"receiver_euid\":" + Second.ToString();
    str += "}";
    return str;
  }
}

/// <summary>
/// Wraps a single PacketHeader2, and its encoded form is exactly that header's bytes.
/// </summary>
public class SingleEndpoint : IRecordSerializer
{
  private PacketHeader2 endpoint;

  public PacketHeader2 Endpoint
  {
    get {return endpoint;}
    set {endpoint = value;}
  }

  /// <summary>
  /// A default header is created so that deserialize has an instance to fill.
  /// </summary>
  public SingleEndpoint()
  {
    endpoint = new PacketHeader2();
  }

  public SingleEndpoint(PacketHeader2 endpoint)
  {
    this.endpoint = endpoint;
  }

	public byte[] ToBytes()
	{
		byte[] data = new byte[serialLength()];
		serialize(data, 0);
		return data;
	}

  public int serialize(byte[] _cgen_dest, int _cgen_offset)
  {
    _cgen_offset = Endpoint.WriteTo(_cgen_dest, _cgen_offset);

    return _cgen_offset;
  }

	public static SingleEndpoint FromBytes(byte[] source)
	{
		return FromBytes(source, 0);
	}

  public static SingleEndpoint FromBytes(byte[] source, int offset)
  {
    SingleEndpoint res = new SingleEndpoint();
    res.deserialize(source, offset);
    return res;
  }

  /// <summary>
  /// ReadFrom updates the existing Endpoint in place and returns the offset just past it.
  /// </summary>
  public int deserialize(byte[] _cgen_src, int _cgen_offset)
  {
    _cgen_offset = Endpoint.ReadFrom(_cgen_src, _cgen_offset);

    return _cgen_offset;
  }

  public int serialLength()
  {
    int ret = 0;
    ret += Endpoint.GetSerializedSize();
    return ret;
  }

  public override string ToString()
  {
    var str = "{";
    str += "\"response_euid\":" + Endpoint.ToString();
    str += "}";
    return str;
  }
}

/// <summary>
/// Packs three bytes, Red, Green and Blue, in that order, so the encoded record is always 3 bytes
/// long.
/// </summary>
public class RgbColor2 : IRecordSerializer
{
  private byte red;
  private byte green;
  private byte blue;

  public byte Red
  {
    get {return red;}
    set {red = value;}
  }
  public byte Green
  {
    get {return green;}
    set {green = value;}
  }
  public byte Blue
  {
    get {return blue;}
    set {blue = value;}
  }

  /// <summary>
  /// With no arguments, all three channel values keep their default of 0.
  /// </summary>
  public RgbColor2()
  {
  }

  public RgbColor2(byte red, byte green, byte blue)
  {
    this.red = red;
    this.green = green;
    this.blue = blue;
  }

	public byte[] ToBytes()
	{
		byte[] data = new byte[serialLength()];
		serialize(data, 0);
		return data;
	}

  public int serialize(byte[] _cgen_dest, int _cgen_offset)
  {
    _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, Red);
    _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, Green);
    _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, Blue);

    return _cgen_offset;
  }

	public static RgbColor2 FromBytes(byte[] source)
	{
		return FromBytes(source, 0);
	}

  public static RgbColor2 FromBytes(byte[] source, int offset)
  {
    RgbColor2 res = new RgbColor2();
    res.deserialize(source, offset);
    return res;
  }

  public int deserialize(byte[] _cgen_src, int _cgen_offset)
  {
    _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out red);
    _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out green);
    _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out blue);

    return _cgen_offset;
  }

  /// <summary>
  /// Each channel adds one byte, giving a fixed total of 3 that ToBytes uses to size its buffer.
  /// </summary>
  public int serialLength()
  {
    int ret = 0;
    ret += 1;
    ret += 1;
    ret += 1;
    return ret;
  }

  public override string ToString()
  {
    var str = "{";
    str += "\"response_id\":" + Red.ToString("D");
    str += ",";
    str += "\"response_status\":" + Green.ToString("D");
    str += ",";
    str += "\"response_ext_status\":" + Blue.ToString("D");
    str += "}";
    return str;
  }
}

/// <summary>
/// Uses the same layout as the payload record above but with a 12-byte header of Version, Flags,
/// Timestamp, Revision and Count, followed by at most 64 data bytes.
/// </summary>
public class LongDataBlock : IRecordSerializer
{
  /// <summary>
  /// This cap matches the 64 written directly in the loops.
  /// </summary>
  public const uint MaxDataLength = 64;
  private ushort version;
  private ushort flags;
  private uint timestamp;
  private ushort revision;
  private ushort count;
  private byte[] data;

  public ushort Version
  {
    get {return version;}
    set {version = value;}
  }
  public ushort Flags
  {
    get {return flags;}
    set {flags = value;}
  }
  public uint Timestamp
  {
    get {return timestamp;}
    set {timestamp = value;}
  }
  public ushort Revision
  {
    get {return revision;}
    set {revision = value;}
  }
  public ushort Count
  {
    get {return count;}
    set {count = value;}
  }
  public byte[] Data
  {
    get {return data;}
    set {data = value;}
  }

  /// <summary>
  /// The 64-byte buffer is required because deserialize writes into data[i] in place.
  /// </summary>
  public LongDataBlock()
  {
    data = new byte[64];
  }

  public LongDataBlock(ushort version, ushort flags, uint timestamp, ushort revision, ushort count, byte[] data)
  {
    this.version = version;
    this.flags = flags;
    this.timestamp = timestamp;
    this.revision = revision;
    this.count = count;
    this.data = data;
  }

	public byte[] ToBytes()
	{
		byte[] data = new byte[serialLength()];
		serialize(data, 0);
		return data;
	}

  /// <summary>
  /// Count is written unchanged, but the loop that follows stops at 64 bytes. A Count of 300
  /// therefore writes the value 300 and then 64 data bytes.
  /// </summary>
  public int serialize(byte[] _cgen_dest, int _cgen_offset)
  {
    _cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, Version);
    _cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, Flags);
    _cgen_offset = BigEndianCodec.WriteUInt32(_cgen_dest, _cgen_offset, Timestamp);
    _cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, Revision);
    _cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, Count);
    for (int i = 0; i < Count && i < 64; i++)
    {
      _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, Data[i]);
    }

    return _cgen_offset;
  }

	public static LongDataBlock FromBytes(byte[] source)
	{
		return FromBytes(source, 0);
	}

  public static LongDataBlock FromBytes(byte[] source, int offset)
  {
    LongDataBlock res = new LongDataBlock();
    res.deserialize(source, offset);
    return res;
  }

  /// <summary>
  /// Reading follows the same order as writing, and the number of data bytes consumed is min(Count,
  /// 64).
  /// </summary>
  public int deserialize(byte[] _cgen_src, int _cgen_offset)
  {
    _cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out version);
    _cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out flags);
    _cgen_offset = BigEndianCodec.ReadUInt32(_cgen_src, _cgen_offset, out timestamp);
    _cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out revision);
    _cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out count);
    for (int i = 0; i < Count && i < 64; i++)
    {
      _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out data[i]);
    }

    return _cgen_offset;
  }

  /// <summary>
  /// The length is 12 header bytes plus the capped data. Count 3 gives 15 and Count 80 gives 76.
  /// </summary>
  public int serialLength()
  {
    int ret = 0;
    ret += 2;
    ret += 2;
    ret += 4;
    ret += 2;
    ret += 2;
    ret += (int)(Math.Min((uint)Count, LongDataBlock.MaxDataLength));
    return ret;
  }

  /// <summary>
  /// Data bytes print as unpadded hexadecimal strings, just as in the payload record.
  /// </summary>
  public override string ToString()
  {
    var str = "{";
    str += "\"total_message_length\":" + Version.ToString("D");
    str += ",";
    str += "\"operation_location\":" + Flags.ToString("D");
    str += ",";
    str += "\"operation_start_address\":" + Timestamp.ToString("G");
    str += ",";
    str += "\"operation_type\":" + Revision.ToString("D");
    str += ",";
    str += "\"data_length\":" + Count.ToString("D");
    str += ",";
    str += "\"data\":" + "[";
    var sep = "";
    for (int i = 0; i < Count && i < 64; i++)
    {
      str += sep;
      str += "\"" + Data[i].ToString("X") + "\"";
      sep = ",";
    }
    str += ']';

    str += "}";
    return str;
  }
}

/// <summary>
/// Encodes a 16-bit count followed by up to 32 16-bit values. Each value takes 2 bytes, so the
/// length grows in steps of two.
/// </summary>
public class ChannelList2 : IRecordSerializer
{
  /// <summary>
  /// This cap matches the 32 written directly in the loops and in the default array size.
  /// </summary>
  public const uint MaxChannelCount = 32;
  private ushort count;
  private ushort[] channels;

  public ushort Count
  {
    get {return count;}
    set {count = value;}
  }
  public ushort[] Channels
  {
    get {return channels;}
    set {channels = value;}
  }

  /// <summary>
  /// The 32-element array lets deserialize store channels[i] without allocating.
  /// </summary>
  public ChannelList2()
  {
    channels = new ushort[32];
  }

  /// <summary>
  /// channels is stored by reference and needs at least min(count, 32) elements.
  /// </summary>
  public ChannelList2(ushort count, ushort[] channels)
  {
    this.count = count;
    this.channels = channels;
  }

	public byte[] ToBytes()
	{
		byte[] data = new byte[serialLength()];
		serialize(data, 0);
		return data;
	}

  public int serialize(byte[] _cgen_dest, int _cgen_offset)
  {
    _cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, Count);
    // Count is written unchanged even above 32, while at most 32 values follow it.
    for (int i = 0; i < Count && i < 32; i++)
    {
      _cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, Channels[i]);
    }

    return _cgen_offset;
  }

	public static ChannelList2 FromBytes(byte[] source)
	{
		return FromBytes(source, 0);
	}

  public static ChannelList2 FromBytes(byte[] source, int offset)
  {
    ChannelList2 res = new ChannelList2();
    res.deserialize(source, offset);
    return res;
  }

  /// <summary>
  /// The number of values read is taken from the Count just decoded, capped at 32. A stored Count
  /// of 50 reads 32 values and leaves the remainder of the buffer unread.
  /// </summary>
  public int deserialize(byte[] _cgen_src, int _cgen_offset)
  {
    _cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out count);
    for (int i = 0; i < Count && i < 32; i++)
    {
      _cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out channels[i]);
    }

    return _cgen_offset;
  }

  public int serialLength()
  {
    int ret = 0;
    ret += 2;
    // The length is 2 bytes for Count plus 2 bytes per written value. Count 3 gives 8 and Count 40
    // gives 66.
    ret += (int)(Math.Min((uint)Count, ChannelList2.MaxChannelCount)) * 2;
    return ret;
  }

  public override string ToString()
  {
    var str = "{";
    str += "\"boot_segments_count\":" + Count.ToString("D");
    str += ",";
    str += "\"boot_segments\":" + "[";
    var sep = "";
    for (int i = 0; i < Count && i < 32; i++)
    {
      str += sep;
      // Each value prints as a quoted decimal string rather than as a bare number.
      str += "\"" + Channels[i].ToString("D") + "\"";
      sep = ",";
    }
    str += ']';

    str += "}";
    return str;
  }
}
