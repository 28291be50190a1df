/// <summary>
/// Carries a lamp state change as a header, a sequence number, a master setting, lamp state
/// options, a duration and a checksum, and converts it to and from bytes in exactly that order.
/// SerializeTo and ReadFrom each pass a running offset through the nested header and master objects
/// and the codec helpers. GetSerializedSize must sum the same pieces, because Serialize uses it to
/// size the buffer.
/// </summary>
public class LampStateMessage {
	private TaggedPayload2 header;
	private uint sequence;
	private MasterSetting master;
	private EnumCodec.SetLampStateOptions lampState;
	private uint duration;
	private ushort checksum;
	public TaggedPayload2 Header {
		get {
			return this.header;
		}
		set {
			this.header = value;
		}
	}
	public uint Sequence {
		get {
			return this.sequence;
		}
		set {
			this.sequence = value;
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
	public EnumCodec.SetLampStateOptions LampState {
		get {
			return this.lampState;
		}
		set {
			this.lampState = value;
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
	/// Header and master are created so that ReadFrom has objects to read into; the parameterised
	/// constructor stores whatever it is given instead.
	/// </summary>
	public LampStateMessage() {
		this.header = new TaggedPayload2();
		this.master = new MasterSetting();
	}
	public LampStateMessage(TaggedPayload2 header, uint sequence, MasterSetting master, EnumCodec.SetLampStateOptions lampState, uint duration, ushort checksum) {
		this.header = header;
		this.sequence = sequence;
		this.master = master;
		this.lampState = lampState;
		this.duration = duration;
		this.checksum = checksum;
	}


	public byte[] Serialize() {
		byte[] buffer = new byte[this.GetSerializedSize()];
		this.SerializeTo(buffer, 0);
		
		return buffer;
	}
	
	/// <summary>
	/// Returns the offset after the checksum. With a start offset of 0 this equals the message
	/// length, provided each piece advances by the size GetSerializedSize counts for it.
	/// </summary>
	public int SerializeTo(byte[] buffer, int offset) {
		offset = this.Header.SerializeTo(buffer, offset);
		offset = BigEndianCodec.WriteUInt32(buffer, offset, (uint)this.Sequence);
		offset = this.Master.SerializeTo(buffer, offset);
		offset = EnumCodec.WriteLampStateOptions(buffer, offset, (EnumCodec.SetLampStateOptions)this.LampState);
		offset = BigEndianCodec.WriteUInt32(buffer, offset, (uint)this.Duration);
		offset = BigEndianCodec.WriteUInt16(buffer, offset, (ushort)this.Checksum);
		
		return offset;
	}
	
	public static LampStateMessage Deserialize(byte[] buffer) {
		return LampStateMessage.DeserializeFrom(buffer, 0);
	}
	
	public static LampStateMessage DeserializeFrom(byte[] buffer, int offset) {
		LampStateMessage result = new LampStateMessage();
		result.ReadFrom(buffer, offset);
		return result;
	}
	
	/// <summary>
	/// Reads into the existing header and master and overwrites the scalar fields; the checksum is
	/// loaded as stored, with no comparison against the other bytes.
	/// </summary>
	public int ReadFrom(byte[] buffer, int offset) {
		offset = this.Header.ReadFrom(buffer, offset);
		offset = BigEndianCodec.ReadUInt32(buffer, offset, out this.sequence);
		offset = this.Master.ReadFrom(buffer, offset);
		offset = EnumCodec.ReadLampStateOptions(buffer, offset, out this.lampState);
		offset = BigEndianCodec.ReadUInt32(buffer, offset, out this.duration);
		offset = BigEndianCodec.ReadUInt16(buffer, offset, out this.checksum);
		
		return offset;
	}
	
	/// <summary>
	/// The header counts 2 tag bytes plus its 4-byte payload, so together with sequence 4, duration
	/// 4 and checksum 2 the fixed part is 16 bytes; the master setting and the lamp state option
	/// length vary with their values.
	/// </summary>
	public int GetSerializedSize() {
		int size = 0;
		size += this.Header.GetSerializedSize();
		size += 4;
		size += this.Master.GetSerializedSize();
		size += EnumCodec.GetLampStateOptionsLength((EnumCodec.SetLampStateOptions)this.LampState);
		size += 4;
		size += 2;
		
		return size;
	}
	
	public override string ToString() {
		string text = StringLookup.GetString(23614);
		text += StringLookup.GetString(21903);
		text += this.Header.ToString();
		text += StringLookup.GetString(23589);
		text += StringLookup.GetString(22036);
		text = text + StringLookup.GetString(23326) + this.Sequence.ToString(StringLookup.GetString(23549));
		text += StringLookup.GetString(23589);
		text += StringLookup.GetString(21462);
		text += this.Master.ToString();
		text += StringLookup.GetString(23589);
		text += StringLookup.GetString(22525);
		text += ((object)this.LampState).ToString();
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
