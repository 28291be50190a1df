/// <summary>
/// Holds one channel byte and converts it to and from a one-byte record. ToBytes sizes a buffer
/// with serialLength and fills it through serialize, while FromBytes and FromBytesAt build an empty
/// instance and let deserialize fill the field from a given offset; serialize and deserialize both
/// return the offset just past the byte they handled.
/// </summary>
public class ChannelSetting : SerializableBase, IRecordSerializer {
	private byte channel;

	public byte Channel { get { return channel; } set { channel = value; } }

	public ChannelSetting() {
	}

	public ChannelSetting(byte channel) {
		this.channel = channel;
	}

	public byte[] ToBytes() {
		byte[] dest = new byte[serialLength()];
		this.serialize(dest, 0);
		return dest;
	}

	public int serialize(byte[] _cgen_dest, int _cgen_offset) {
		_cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, this.Channel);
		return _cgen_offset;
	}

	public static ChannelSetting FromBytes(byte[] bytes) {
		return FromBytesAt(bytes, 0);
	}

	public static ChannelSetting FromBytesAt(byte[] bytes, int offset) {
		ChannelSetting val = new ChannelSetting();
		val.deserialize(bytes, offset);
		return val;
	}

	public int deserialize(byte[] _cgen_src, int _cgen_offset) {
		_cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset,out this.channel);
		return _cgen_offset;
	}

	public int serialLength() {
		int len = 0;
		len++;
		return len;
	}

  public override string ToString() {
    string result = "{";
    result += "channel: ";
    // Prints the byte as two lowercase hex digits, so channel 11 shows as 0x0b.
    result = result + "0x" + this.Channel.ToString("x2");
    result += "}\n";
    return result;
  }

}
