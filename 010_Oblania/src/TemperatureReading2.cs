/// <summary>
/// Holds one temperature byte and encodes it as a one-byte record, with serialize and deserialize
/// returning the offset after it, ToBytes allocating serialLength bytes and FromBytesAt filling a
/// new empty instance.
/// </summary>
public class TemperatureReading2 : SerializableBase {
	private byte temperature;

	public byte Temperature { get { return temperature; } set { temperature = value; } }

	public TemperatureReading2() {
	}

	public TemperatureReading2(byte temperature) {
		this.temperature = temperature;
	}

	public byte[] ToBytes() {
		byte[] dest = new byte[serialLength()];
		this.serialize(dest, 0);
		return dest;
	}

	public int serialize(byte[] _cgen_dest, int _cgen_offset) {
		_cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, this.Temperature);
		return _cgen_offset;
	}

	public static TemperatureReading2 FromBytes(byte[] bytes) {
		return FromBytesAt(bytes, 0);
	}

	public static TemperatureReading2 FromBytesAt(byte[] bytes, int offset) {
		TemperatureReading2 val = new TemperatureReading2();
		val.deserialize(bytes, offset);
		return val;
	}

	public int deserialize(byte[] _cgen_src, int _cgen_offset) {
		// No range check: any value from 0 to 255 is accepted as read.
		_cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset,out this.temperature);
		return _cgen_offset;
	}

	public int serialLength() {
		int len = 0;
		len++;
		return len;
	}

  public override string ToString() {
    string result = "{";
    result += "temperature: ";
    // The raw unsigned byte is shown in hex with no unit or scaling, so 25 prints as 0x19.
    result = result + "0x" + this.Temperature.ToString("x2");
    result += "}\n";
    return result;
  }

}
