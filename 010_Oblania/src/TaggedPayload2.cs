/// <summary>
/// Pairs a 16-bit tag with a UInt32Value2 payload and encodes them as the tag followed by the
/// payload's bytes; LampStateMessage uses it as its header. ReadFrom reads into the existing
/// payload object, which is why the parameterless constructor creates one. GetSerializedSize adds 2
/// bytes for the tag to the payload's 4, giving 6.
/// </summary>
public class TaggedPayload2 {
	private ushort tag;
	private UInt32Value2 payload;
	public ushort Tag {
		get {
			return this.tag;
		}
		set {
			this.tag = value;
		}
	}
	public UInt32Value2 Payload {
		get {
			return this.payload;
		}
		set {
			this.payload = value;
		}
	}

	public TaggedPayload2() {
		this.payload = new UInt32Value2();
	}
	public TaggedPayload2(ushort tag, UInt32Value2 payload) {
		this.tag = tag;
		this.payload = payload;
	}


	public byte[] Serialize() {
		byte[] buffer = new byte[this.GetSerializedSize()];
		this.SerializeTo(buffer, 0);
		
		return buffer;
	}
	
	public int SerializeTo(byte[] buffer, int offset) {
		offset = BigEndianCodec.WriteUInt16(buffer, offset, (ushort)this.Tag);
		offset = this.Payload.SerializeTo(buffer, offset);
		
		return offset;
	}
	
	public static TaggedPayload2 Deserialize(byte[] buffer) {
		return TaggedPayload2.DeserializeFrom(buffer, 0);
	}
	
	public static TaggedPayload2 DeserializeFrom(byte[] buffer, int offset) {
		TaggedPayload2 result = new TaggedPayload2();
		result.ReadFrom(buffer, offset);
		return result;
	}
	
	/// <summary>
	/// Returns the offset after the payload, which the enclosing message then uses for its next
	/// field.
	/// </summary>
	public int ReadFrom(byte[] buffer, int offset) {
		offset = BigEndianCodec.ReadUInt16(buffer, offset, out this.tag);
		offset = this.Payload.ReadFrom(buffer, offset);
		
		return offset;
	}
	
	public int GetSerializedSize() {
		int size = 0;
		size += 2;
		size += this.Payload.GetSerializedSize();
		
		return size;
	}
	
	/// <summary>
	/// Tag is printed with a different looked-up format string than the 32-bit fields use.
	/// </summary>
	public override string ToString() {
		string text = StringLookup.GetString(23614);
		text += StringLookup.GetString(20101);
		text = text + StringLookup.GetString(23326) + this.Tag.ToString(StringLookup.GetString(23325));
		text += StringLookup.GetString(23589);
		text += StringLookup.GetString(16388);
		text += this.Payload.ToString();
		text += StringLookup.GetString(24020);
		
		return text;
	}
}
