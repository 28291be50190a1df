/// <summary>
/// Encodes a RadioSettings block followed by one channel byte, handing the block to RadioSettings
/// and writing the byte through BigEndianCodec. RadioSettings always measures 18 bytes, so
/// serialLength returns 19, and ToBytes uses that to size its buffer.
/// </summary>
public class RadioCommand : IRecordSerializer {
	RadioSettings settings;
	byte channel;

	public RadioSettings Settings {
		get { return settings; }
		set { settings = value; }
	}
	public byte Channel {
		get { return channel; }
		set { channel = value; }
	}

	public RadioCommand() {
		// Created up front so deserialize can fill the existing settings in place.
		settings = new RadioSettings();
	}

	public RadioCommand(RadioSettings _settings, byte _channel) {
		settings = _settings;
		channel = _channel;
	}

	public byte[] ToBytes() {
		byte[] buffer = new byte[this.serialLength()];
		this.serialize(buffer, 0);
		return buffer;
	}

	public int serialize(byte[] _cgen_dest, int _cgen_offset) {
		_cgen_offset = settings.serialize(_cgen_dest, _cgen_offset);
		_cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, channel);
		return _cgen_offset;
	}

	public static RadioCommand FromBytes(byte[] _cgen_src) {
		return FromBytesAt(_cgen_src, 0);
	}

	public static RadioCommand FromBytesAt(byte[] _cgen_src, int _cgen_offset) {
		RadioCommand _cgen_obj = new RadioCommand();
		_cgen_obj.deserialize(_cgen_src, _cgen_offset);
		return _cgen_obj;
	}

	public int deserialize(byte[] _cgen_src, int _cgen_offset) {
		// Settings come first, and the returned offset places the channel byte right after them;
		// reading in the reverse order would not match serialize.
		_cgen_offset = settings.deserialize(_cgen_src, _cgen_offset);
		_cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out channel);
		return _cgen_offset;
	}

	public int serialLength() {
		int length = 0;

		length += settings.serialLength();
		length += 1; // uint8 channel

		return length;
	}

	public override string ToString() {
		string sOut = StringLookup.GetString(23614);

		sOut += StringLookup.GetString(21209);
		sOut += settings.ToString();
		sOut += StringLookup.GetString(23589);
		sOut += StringLookup.GetString(20835);
		// The channel is formatted with the same looked-up format string as the byte fields of
		// RadioSettings.
		sOut += StringLookup.GetString(23326) + channel.ToString(StringLookup.GetString(23495));
		sOut += StringLookup.GetString(24020);

		return sOut;
	}
}
