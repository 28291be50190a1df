/// <summary>
/// Pairs a keypad command with a signed 32-bit argument and encodes the pair as the command,
/// written through EnumCodec, followed by four argument bytes. SerializeTo, ReadFrom and
/// GetSerializedSize walk the two fields in that same order, and each step returns the offset after
/// what it handled.
/// </summary>
public class KeypadCommandEntry {
	private EnumCodec.TKeypadCommand command;
	private int argument;
	public EnumCodec.TKeypadCommand Command {
		get {
			return this.command;
		}
		set {
			this.command = value;
		}
	}
	public int Argument {
		get {
			return this.argument;
		}
		set {
			this.argument = value;
		}
	}

	public KeypadCommandEntry() {
	}
	public KeypadCommandEntry(EnumCodec.TKeypadCommand command, int argument) {
		this.command = command;
		this.argument = argument;
	}


	public byte[] Serialize() {
		byte[] buffer = new byte[this.GetSerializedSize()];
		this.SerializeTo(buffer, 0);
		
		return buffer;
	}
	
	public int SerializeTo(byte[] buffer, int offset) {
		offset = EnumCodec.WriteKeypadCommand(buffer, offset, (EnumCodec.TKeypadCommand)this.Command);
		offset = BigEndianCodec.WriteInt32(buffer, offset, (int)this.Argument);
		
		return offset;
	}
	
	public static KeypadCommandEntry Deserialize(byte[] buffer) {
		return KeypadCommandEntry.DeserializeFrom(buffer, 0);
	}
	
	public static KeypadCommandEntry DeserializeFrom(byte[] buffer, int offset) {
		KeypadCommandEntry result = new KeypadCommandEntry();
		result.ReadFrom(buffer, offset);
		return result;
	}
	
	public int ReadFrom(byte[] buffer, int offset) {
		offset = EnumCodec.ReadKeypadCommand(buffer, offset, out this.command);
		offset = BigEndianCodec.ReadInt32(buffer, offset, out this.argument);
		
		return offset;
	}
	
	/// <summary>
	/// The command part's length comes from EnumCodec for the current command value, so the total
	/// is that length plus 4.
	/// </summary>
	public int GetSerializedSize() {
		int size = 0;
		size += EnumCodec.KeypadCommandSize((EnumCodec.TKeypadCommand)this.Command);
		size += 4;
		
		return size;
	}
	
	/// <summary>
	/// Unlike the numeric fields in the other types here, Argument is printed with the default int
	/// format rather than a looked-up one.
	/// </summary>
	public override string ToString() {
		string text = StringLookup.GetString(23614);
		text += StringLookup.GetString(22058);
		text += ((object)this.Command).ToString();
		text += StringLookup.GetString(23589);
		text += StringLookup.GetString(22051);
		text += this.Argument.ToString();
		text += StringLookup.GetString(24020);
		
		return text;
	}
}
