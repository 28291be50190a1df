/// <summary>
/// Wraps a single DualLookup value as a stream message. The IStreamSerializer members WriteStream,
/// ReadStream and StreamLength all delegate straight to the lamp object, so the message's bytes are
/// exactly the lamp's bytes, with nothing added.
/// </summary>
public class LampMessage : IStreamSerializer {
	private DualLookup lamp;
	public DualLookup Lamp {
		get {
			return this.lamp;
		}
		set {
			this.lamp = value;
		}
	}

	/// <summary>
	/// The lamp is created here because ReadStream reads into the existing object rather than
	/// assigning a new one.
	/// </summary>
	public LampMessage() {
		this.lamp = new DualLookup();
	}
	public LampMessage(DualLookup lamp) : base() {
		this.lamp = lamp;
	}


	public byte[] Serialize() {
		byte[] buffer = new byte[this.StreamLength()];
		this.WriteStream(buffer, 0);
		
		return buffer;
	}
	
	public int WriteStream(byte[] buffer, int offset) {
		offset = this.Lamp.WriteTo(buffer, offset);
		
		return offset;
	}
	
	public static LampMessage Deserialize(byte[] buffer) {
		return LampMessage.DeserializeFrom(buffer, 0);
	}
	
	public static LampMessage DeserializeFrom(byte[] buffer, int offset) {
		LampMessage result = new LampMessage();
		result.ReadStream(buffer, offset);
		return result;
	}
	
	public int ReadStream(byte[] buffer, int offset) {
		offset = this.Lamp.ReadFrom(buffer, offset);
		
		return offset;
	}
	
	public int StreamLength() {
		int size = 0;
		size += this.Lamp.GetSize();
		
		return size;
	}
	
	public override string ToString() {
		string text = StringLookup.GetString(23614);
		text += StringLookup.GetString(97164);
		text += this.Lamp.ToString();
		text += StringLookup.GetString(24020);
		
		return text;
	}
}
