/// <summary>
/// Wraps one unsigned 32-bit value and encodes it as four bytes through BigEndianCodec.
/// GetSerializedSize returns 4 whatever the value is, and SerializeTo and ReadFrom each return the
/// offset that BigEndianCodec gives back.
/// </summary>
public class UInt32Value2 {
	private uint rawValue;
	public uint Value {
		get {
			return this.rawValue;
		}
		set {
			this.rawValue = value;
		}
	}

	public UInt32Value2() {
	}
	public UInt32Value2(uint value) {
		this.rawValue = value;
	}


	public byte[] Serialize() {
		byte[] buffer = new byte[this.GetSerializedSize()];
		this.SerializeTo(buffer, 0);
		
		return buffer;
	}
	
	public int SerializeTo(byte[] buffer, int offset) {
		offset = BigEndianCodec.WriteUInt32(buffer, offset, (uint)this.Value);
		
		return offset;
	}
	
	public static UInt32Value2 Deserialize(byte[] buffer) {
		return UInt32Value2.DeserializeFrom(buffer, 0);
	}
	
	/// <summary>
	/// A new instance starts with the value 0, which ReadFrom then overwrites; the consumed length
	/// is dropped.
	/// </summary>
	public static UInt32Value2 DeserializeFrom(byte[] buffer, int offset) {
		UInt32Value2 result = new UInt32Value2();
		result.ReadFrom(buffer, offset);
		return result;
	}
	
	public int ReadFrom(byte[] buffer, int offset) {
		offset = BigEndianCodec.ReadUInt32(buffer, offset, out this.rawValue);
		
		return offset;
	}
	
	public int GetSerializedSize() {
		int size = 0;
		size += 4;
		
		return size;
	}
	
	/// <summary>
	/// Prints the value with a looked-up prefix and format string, between looked-up opening and
	/// closing text.
	/// </summary>
	public override string ToString() {
		string text = StringLookup.GetString(23614);
		text += StringLookup.GetString(20845);
		text = text + StringLookup.GetString(23326) + this.Value.ToString(StringLookup.GetString(23549));
		text += StringLookup.GetString(24020);
		
		return text;
	}
}
