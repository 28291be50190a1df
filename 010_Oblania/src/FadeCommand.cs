/// <summary>
/// Holds one fade request and converts it to and from a flat byte buffer. The fields go in one
/// fixed order: origin entry, origin index, destination entry, lamp state options, fade time, fade
/// type, master setting, flags, duration, checksum. Nested objects are handled by their own writers
/// and readers, and each call returns the offset just past what it handled. Serialize sizes its
/// buffer with GetSerializedSize, so that method, SerializeTo and ReadFrom must list the same
/// fields in the same order.
/// </summary>
public class FadeCommand {
	private LampStateEntry origin;
	private byte originIndex;
	private LampStateEntry destination;
	private EnumCodec.SetLampStateOptions lampState;
	private uint fadeTime;
	private EnumCodec.FadeType fadeType;
	private MasterSetting master;
	private byte flags;
	private uint duration;
	private ushort checksum;
	public LampStateEntry Origin {
		get {
			return this.origin;
		}
		set {
			this.origin = value;
		}
	}
	public byte OriginIndex {
		get {
			return this.originIndex;
		}
		set {
			this.originIndex = value;
		}
	}
	public LampStateEntry Destination {
		get {
			return this.destination;
		}
		set {
			this.destination = value;
		}
	}
	public EnumCodec.SetLampStateOptions LampState {
		get {
			return this.lampState;
		}
		set {
			this.lampState = value;
		}
	}
	public uint FadeTime {
		get {
			return this.fadeTime;
		}
		set {
			this.fadeTime = value;
		}
	}
	public EnumCodec.FadeType FadeType {
		get {
			return this.fadeType;
		}
		set {
			this.fadeType = value;
		}
	}
	public MasterSetting Master {
		get {
			return this.master;
		}
		set {
			this.master = value;
		}
	}
	public byte Flags {
		get {
			return this.flags;
		}
		set {
			this.flags = value;
		}
	}
	public uint Duration {
		get {
			return this.duration;
		}
		set {
			this.duration = value;
		}
	}
	public ushort Checksum {
		get {
			return this.checksum;
		}
		set {
			this.checksum = value;
		}
	}

	/// <summary>
	/// Creates the nested origin, destination and master objects because ReadFrom reads into them
	/// in place rather than replacing them, and DeserializeFrom depends on this constructor for
	/// that.
	/// </summary>
	public FadeCommand() {
		this.origin = new LampStateEntry();
		this.destination = new LampStateEntry();
		this.master = new MasterSetting();
	}
	/// <summary>
	/// Stores each argument as given; the nested objects passed here are the ones SerializeTo later
	/// writes and ReadFrom overwrites in place.
	/// </summary>
	public FadeCommand(LampStateEntry origin, byte originIndex, LampStateEntry destination, EnumCodec.SetLampStateOptions lampState, uint fadeTime, EnumCodec.FadeType fadeType, MasterSetting master, byte flags, uint duration, ushort checksum) {
		this.origin = origin;
		this.originIndex = originIndex;
		this.destination = destination;
		this.lampState = lampState;
		this.fadeTime = fadeTime;
		this.fadeType = fadeType;
		this.master = master;
		this.flags = flags;
		this.duration = duration;
		this.checksum = checksum;
	}


	/// <summary>
	/// Allocates exactly GetSerializedSize bytes and fills them from offset 0; the end offset from
	/// SerializeTo is dropped.
	/// </summary>
	public byte[] Serialize() {
		byte[] buffer = new byte[this.GetSerializedSize()];
		this.SerializeTo(buffer, 0);
		
		return buffer;
	}
	
	/// <summary>
	/// Writes the fields in wire order starting at offset and returns the offset just past the last
	/// byte, so calls can be chained to pack several messages into one buffer. The buffer must
	/// already have GetSerializedSize bytes available from offset on.
	/// </summary>
	public int SerializeTo(byte[] buffer, int offset) {
		offset = this.Origin.WriteTo(buffer, offset);
		offset = BigEndianCodec.WriteByte(buffer, offset, (byte)this.OriginIndex);
		offset = this.Destination.WriteTo(buffer, offset);
		offset = EnumCodec.WriteLampStateOptions(buffer, offset, (EnumCodec.SetLampStateOptions)this.LampState);
		offset = BigEndianCodec.WriteUInt32(buffer, offset, (uint)this.FadeTime);
		offset = EnumCodec.WriteFadeType(buffer, offset, (EnumCodec.FadeType)this.FadeType);
		offset = this.Master.SerializeTo(buffer, offset);
		offset = BigEndianCodec.WriteByte(buffer, offset, (byte)this.Flags);
		offset = BigEndianCodec.WriteUInt32(buffer, offset, (uint)this.Duration);
		offset = BigEndianCodec.WriteUInt16(buffer, offset, (ushort)this.Checksum);
		
		return offset;
	}
	
	public static FadeCommand Deserialize(byte[] buffer) {
		return FadeCommand.DeserializeFrom(buffer, 0);
	}
	
	/// <summary>
	/// Reads into a freshly constructed instance and discards the end offset from ReadFrom, so a
	/// caller that needs the number of bytes consumed should call ReadFrom itself.
	/// </summary>
	public static FadeCommand DeserializeFrom(byte[] buffer, int offset) {
		FadeCommand result = new FadeCommand();
		result.ReadFrom(buffer, offset);
		return result;
	}
	
	/// <summary>
	/// Overwrites every field from buffer in the order SerializeTo writes them and returns the
	/// offset after the checksum. The checksum is loaded as a plain field; nothing here compares it
	/// against the other bytes.
	/// </summary>
	public int ReadFrom(byte[] buffer, int offset) {
		offset = this.Origin.ReadFrom(buffer, offset);
		offset = BigEndianCodec.ReadByte(buffer, offset, out this.originIndex);
		offset = this.Destination.ReadFrom(buffer, offset);
		offset = EnumCodec.ReadLampStateOptions(buffer, offset, out this.lampState);
		offset = BigEndianCodec.ReadUInt32(buffer, offset, out this.fadeTime);
		offset = EnumCodec.ReadFadeType(buffer, offset, out this.fadeType);
		offset = this.Master.ReadFrom(buffer, offset);
		offset = BigEndianCodec.ReadByte(buffer, offset, out this.flags);
		offset = BigEndianCodec.ReadUInt32(buffer, offset, out this.duration);
		offset = BigEndianCodec.ReadUInt16(buffer, offset, out this.checksum);
		
		return offset;
	}
	
	/// <summary>
	/// Adds the nested and enum sizes, which depend on current values, to the fixed fields: origin
	/// index 1, fade time 4, flags 1, duration 4 and checksum 2, so 12 fixed bytes in all.
	/// </summary>
	public int GetSerializedSize() {
		int size = 0;
		size += this.Origin.GetSize();
		size += 1;
		size += this.Destination.GetSize();
		size += EnumCodec.GetLampStateOptionsLength((EnumCodec.SetLampStateOptions)this.LampState);
		size += 4;
		size += EnumCodec.SizeOfFadeType((EnumCodec.FadeType)this.FadeType);
		size += this.Master.GetSerializedSize();
		size += 1;
		size += 4;
		size += 2;
		
		return size;
	}
	
	/// <summary>
	/// Concatenates looked-up labels and separators with each field's text; numeric fields get a
	/// looked-up prefix and format string, and nested objects supply their own ToString.
	/// </summary>
	public override string ToString() {
		string text = StringLookup.GetString(23614);
		text += StringLookup.GetString(97259);
		text += this.Origin.ToString();
		text += StringLookup.GetString(23589);
		text += StringLookup.GetString(97244);
		text = text + StringLookup.GetString(23326) + this.OriginIndex.ToString(StringLookup.GetString(23495));
		text += StringLookup.GetString(23589);
		text += StringLookup.GetString(97219);
		text += this.Destination.ToString();
		text += StringLookup.GetString(23589);
		text += StringLookup.GetString(21354);
		text += ((object)this.LampState).ToString();
		text += StringLookup.GetString(23589);
		text += StringLookup.GetString(20079);
		text = text + StringLookup.GetString(23326) + this.FadeTime.ToString(StringLookup.GetString(23549));
		text += StringLookup.GetString(23589);
		text += StringLookup.GetString(20056);
		text += ((object)this.FadeType).ToString();
		text += StringLookup.GetString(23589);
		text += StringLookup.GetString(97201);
		text += this.Master.ToString();
		text += StringLookup.GetString(23589);
		text += StringLookup.GetString(97252);
		text = text + StringLookup.GetString(23326) + this.Flags.ToString(StringLookup.GetString(23495));
		text += StringLookup.GetString(23589);
		text += StringLookup.GetString(22486);
		text = text + StringLookup.GetString(23326) + this.Duration.ToString(StringLookup.GetString(23549));
		text += StringLookup.GetString(23589);
		text += StringLookup.GetString(22490);
		text = text + StringLookup.GetString(23326) + this.Checksum.ToString(StringLookup.GetString(23325));
		text += StringLookup.GetString(24020);
		
		return text;
	}
}
