/// <summary>
/// Bundles a 16-byte key, a 16-byte IV and a trailing master setting, and encodes them as 16 key
/// bytes, then 16 IV bytes, then the footer. Both byte arrays are copied one byte at a time through
/// BigEndianCodec, and the footer delegates to MasterSetting. The encoded size is therefore 32
/// bytes plus the footer's size.
/// </summary>
public class SessionKeys {
	public const uint KeyLength = 16;
	public const uint IvLength = 16;
	private byte[] key;
	private byte[] iv;
	private MasterSetting footer;
	public byte[] Key {
		get {
			return this.key;
		}
		set {
			this.key = value;
		}
	}
	public byte[] Iv {
		get {
			return this.iv;
		}
		set {
			this.iv = value;
		}
	}
	public MasterSetting Footer {
		get {
			return this.footer;
		}
		set {
			this.footer = value;
		}
	}

	/// <summary>
	/// The arrays are allocated at 16 bytes because ReadFrom writes into them element by element
	/// instead of replacing them.
	/// </summary>
	public SessionKeys() {
		this.key = new byte[16];
		this.iv = new byte[16];
		this.footer = new MasterSetting();
	}
	public SessionKeys(byte[] key, byte[] iv, MasterSetting footer) {
		this.key = key;
		this.iv = iv;
		this.footer = footer;
	}


	public byte[] Serialize() {
		byte[] buffer = new byte[this.GetSerializedSize()];
		this.SerializeTo(buffer, 0);
		
		return buffer;
	}
	
	/// <summary>
	/// Writes exactly the first 16 bytes of each array, so Key and Iv must each hold at least 16
	/// bytes; any bytes beyond that are not written.
	/// </summary>
	public int SerializeTo(byte[] buffer, int offset) {
		for (int i = 0; i < 16; i++) {
			offset = BigEndianCodec.WriteByte(buffer, offset, (byte)this.Key[i]);
		}
		for (int j = 0; j < 16; j++) {
			offset = BigEndianCodec.WriteByte(buffer, offset, (byte)this.Iv[j]);
		}
		offset = this.Footer.SerializeTo(buffer, offset);
		
		return offset;
	}
	
	public static SessionKeys Deserialize(byte[] buffer) {
		return SessionKeys.DeserializeFrom(buffer, 0);
	}
	
	public static SessionKeys DeserializeFrom(byte[] buffer, int offset) {
		SessionKeys result = new SessionKeys();
		result.ReadFrom(buffer, offset);
		return result;
	}
	
	/// <summary>
	/// Fills the existing key and iv arrays in place, so any arrays assigned through the setters
	/// must be at least 16 long before this is called.
	/// </summary>
	public int ReadFrom(byte[] buffer, int offset) {
		for (int i = 0; i < 16; i++) {
			offset = BigEndianCodec.ReadByte(buffer, offset, out this.key[i]);
		}
		for (int j = 0; j < 16; j++) {
			offset = BigEndianCodec.ReadByte(buffer, offset, out this.iv[j]);
		}
		offset = this.Footer.ReadFrom(buffer, offset);
		
		return offset;
	}
	
	public int GetSerializedSize() {
		int size = 0;
		size += 16;
		size += 16;
		size += this.Footer.GetSerializedSize();
		
		return size;
	}
	
	public override string ToString() {
		string text = StringLookup.GetString(23614);
		text += StringLookup.GetString(97197);
		string keySeparator = StringLookup.GetString(23497);
		int keyIndex;
		// The separator starts as one looked-up string and switches to another after the first
		// byte, so the first byte gets a different prefix from the rest.
		for (keyIndex = 0; keyIndex < 16; keyIndex++) {
			text += keySeparator;
			text = text + StringLookup.GetString(23326) + this.Key[keyIndex].ToString(StringLookup.GetString(23495));
			keySeparator = StringLookup.GetString(23589);
		}
		text += StringLookup.GetString(23479);
		text += StringLookup.GetString(23589);
		text += StringLookup.GetString(97180);
		string ivSeparator = StringLookup.GetString(23497);
		for (int ivIndex = 0; ivIndex < 16; ivIndex++) {
			text += ivSeparator;
			text = text + StringLookup.GetString(23326) + this.Iv[ivIndex].ToString(StringLookup.GetString(23495));
			ivSeparator = StringLookup.GetString(23589);
		}
		text += StringLookup.GetString(23479);
		text += StringLookup.GetString(23589);
		text += StringLookup.GetString(21462);
		text += this.Footer.ToString();
		text += StringLookup.GetString(24020);
		
		return text;
	}
}
