/// <summary>
/// Holds a master configuration made of an identity, master options, a 32-bit sequence and a flags
/// byte, and encodes them in that order. FadeCommand, LampStateMessage and SessionKeys embed it and
/// call its SerializeTo, ReadFrom and GetSerializedSize as part of their own encoding. Each method
/// returns the offset just past its bytes, so the enclosing message can continue from there.
/// </summary>
public class MasterSetting {
	private ShortId identity;
	private EnumCodec.SetMasterOptions options;
	private uint sequence;
	private byte flags;
	public ShortId Identity {
		get {
			return this.identity;
		}
		set {
			this.identity = value;
		}
	}
	public EnumCodec.SetMasterOptions Options {
		get {
			return this.options;
		}
		set {
			this.options = value;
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
	public byte Flags {
		get {
			return this.flags;
		}
		set {
			this.flags = value;
		}
	}

	/// <summary>
	/// Only the identity is allocated, since ReadFrom reads into it in place; the options, sequence
	/// and flags start at their default values.
	/// </summary>
	public MasterSetting() {
		this.identity = new ShortId();
	}
	public MasterSetting(ShortId identity, EnumCodec.SetMasterOptions options, uint sequence, byte flags) {
		this.identity = identity;
		this.options = options;
		this.sequence = sequence;
		this.flags = flags;
	}


	public byte[] Serialize() {
		byte[] buffer = new byte[this.GetSerializedSize()];
		this.SerializeTo(buffer, 0);
		
		return buffer;
	}
	
	public int SerializeTo(byte[] buffer, int offset) {
		offset = this.Identity.WriteTo(buffer, offset);
		offset = EnumCodec.WriteSetMasterOptions(buffer, offset, (EnumCodec.SetMasterOptions)this.Options);
		offset = BigEndianCodec.WriteUInt32(buffer, offset, (uint)this.Sequence);
		offset = BigEndianCodec.WriteByte(buffer, offset, (byte)this.Flags);
		
		return offset;
	}
	
	public static MasterSetting Deserialize(byte[] buffer) {
		return MasterSetting.DeserializeFrom(buffer, 0);
	}
	
	public static MasterSetting DeserializeFrom(byte[] buffer, int offset) {
		MasterSetting result = new MasterSetting();
		result.ReadFrom(buffer, offset);
		return result;
	}
	
	/// <summary>
	/// Consumes identity, options, sequence and flags in the order SerializeTo writes them, and
	/// returns the next offset for the enclosing message to continue with.
	/// </summary>
	public int ReadFrom(byte[] buffer, int offset) {
		offset = this.Identity.ReadFrom(buffer, offset);
		offset = EnumCodec.ReadSetMasterOptions(buffer, offset, out this.options);
		offset = BigEndianCodec.ReadUInt32(buffer, offset, out this.sequence);
		offset = BigEndianCodec.ReadByte(buffer, offset, out this.flags);
		
		return offset;
	}
	
	/// <summary>
	/// The identity and option sizes come from their own helpers and depend on current values;
	/// sequence adds 4 and flags 1, giving 5 fixed bytes.
	/// </summary>
	public int GetSerializedSize() {
		int size = 0;
		size += this.Identity.GetSize();
		size += EnumCodec.SetMasterOptionsSize((EnumCodec.SetMasterOptions)this.Options);
		size += 4;
		size += 1;
		
		return size;
	}
	
	public override string ToString() {
		string text = StringLookup.GetString(23614);
		text += StringLookup.GetString(19993);
		text += this.Identity.ToString();
		text += StringLookup.GetString(23589);
		text += StringLookup.GetString(97278);
		text += ((object)this.Options).ToString();
		text += StringLookup.GetString(23589);
		text += StringLookup.GetString(21284);
		text = text + StringLookup.GetString(23326) + this.Sequence.ToString(StringLookup.GetString(23549));
		text += StringLookup.GetString(23589);
		text += StringLookup.GetString(97252);
		text = text + StringLookup.GetString(23326) + this.Flags.ToString(StringLookup.GetString(23495));
		text += StringLookup.GetString(24020);
		
		return text;
	}
}
