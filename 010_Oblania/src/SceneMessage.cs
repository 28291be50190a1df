/// <summary>
/// A scene message carries a single TripleLookup; its size and bytes are whatever that type writes.
/// </summary>
public class SceneMessage : IStreamSerializer {
	private TripleLookup scene;
	public TripleLookup Scene {
		get {
			return this.scene;
		}
		set {
			this.scene = value;
		}
	}

	/// <summary>
	/// The scene object is created here so ReadStream can fill it in place.
	/// </summary>
	public SceneMessage() {
		this.scene = new TripleLookup();
	}
	public SceneMessage(TripleLookup scene) : base() {
		this.scene = scene;
	}


	public byte[] Serialize() {
		byte[] buffer = new byte[this.StreamLength()];
		this.WriteStream(buffer, 0);
		
		return buffer;
	}
	
	public int WriteStream(byte[] buffer, int offset) {
		offset = this.Scene.WriteTo(buffer, offset);
		
		return offset;
	}
	
	public static SceneMessage Deserialize(byte[] buffer) {
		return SceneMessage.DeserializeFrom(buffer, 0);
	}
	
	public static SceneMessage DeserializeFrom(byte[] buffer, int offset) {
		SceneMessage result = new SceneMessage();
		result.ReadStream(buffer, offset);
		return result;
	}
	
	public int ReadStream(byte[] buffer, int offset) {
		offset = this.Scene.ReadFrom(buffer, offset);
		
		return offset;
	}
	
	/// <summary>
	/// Returns just the TripleLookup size; the message adds no header or length of its own.
	/// </summary>
	public int StreamLength() {
		int size = 0;
		size += this.Scene.GetSize();
		
		return size;
	}
	
	public override string ToString() {
		string text = StringLookup.GetString(23614);
		text += StringLookup.GetString(97164);
		text += this.Scene.ToString();
		text += StringLookup.GetString(24020);
		
		return text;
	}
}
