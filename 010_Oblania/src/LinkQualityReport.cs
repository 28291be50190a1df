/// <summary>
/// Carries two sets of link readings, each an LQI byte, an RSSI byte and a 16-bit counter, in a
/// fixed 8-byte record. On the wire all four bytes come first (first LQI, first RSSI, second LQI,
/// second RSSI) and the two counters follow, so the pairs are not kept together. serialize,
/// deserialize and serialLength must list the fields in the same order and sizes; ToBytes allocates
/// from serialLength and FromBytesAt fills a new empty instance.
/// </summary>
public class LinkQualityReport : SerializableBase {
	private byte firstLqi;
	/// <summary>
	/// Unsigned here and printed in hex; no sign is applied to the RSSI bytes in this record.
	/// </summary>
	private byte firstRssi;
	private byte secondLqi;
	private byte secondRssi;
	private ushort firstCounter;
	private ushort secondCounter;

	public byte FirstLqi { get { return firstLqi; } set { firstLqi = value; } }
	public byte FirstRssi { get { return firstRssi; } set { firstRssi = value; } }
	public byte SecondLqi { get { return secondLqi; } set { secondLqi = value; } }
	public byte SecondRssi { get { return secondRssi; } set { secondRssi = value; } }
	public ushort FirstCounter { get { return firstCounter; } set { firstCounter = value; } }
	public ushort SecondCounter { get { return secondCounter; } set { secondCounter = value; } }

	public LinkQualityReport() {
	}

	public LinkQualityReport(byte firstLqi, byte firstRssi, byte secondLqi, byte secondRssi, ushort firstCounter, ushort secondCounter) {
		this.firstLqi = firstLqi;
		this.firstRssi = firstRssi;
		this.secondLqi = secondLqi;
		this.secondRssi = secondRssi;
		this.firstCounter = firstCounter;
		this.secondCounter = secondCounter;
	}

	public byte[] ToBytes() {
		byte[] dest = new byte[serialLength()];
		this.serialize(dest, 0);
		return dest;
	}

	/// <summary>
	/// Each write returns the offset past its field, so the calls chain; with 2 bytes per counter
	/// the returned offset is the start offset plus 8.
	/// </summary>
	public int serialize(byte[] _cgen_dest, int _cgen_offset) {
		_cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, this.FirstLqi);
		_cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, this.FirstRssi);
		_cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, this.SecondLqi);
		_cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, this.SecondRssi);
		_cgen_offset = PrimitiveCodec.WriteUInt16(_cgen_dest, _cgen_offset, this.FirstCounter);
		_cgen_offset = PrimitiveCodec.WriteUInt16(_cgen_dest, _cgen_offset, this.SecondCounter);
		return _cgen_offset;
	}

	public static LinkQualityReport FromBytes(byte[] bytes) {
		return FromBytesAt(bytes, 0);
	}

	public static LinkQualityReport FromBytesAt(byte[] bytes, int offset) {
		LinkQualityReport val = new LinkQualityReport();
		val.deserialize(bytes, offset);
		return val;
	}

	/// <summary>
	/// Reads in exactly the order serialize writes; reordering one side without the other would
	/// swap values with no error.
	/// </summary>
	public int deserialize(byte[] _cgen_src, int _cgen_offset) {
		_cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset,out this.firstLqi);
		_cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset,out this.firstRssi);
		_cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset,out this.secondLqi);
		_cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset,out this.secondRssi);
		_cgen_offset = PrimitiveCodec.ReadUInt16(_cgen_src, _cgen_offset,out this.firstCounter);
		_cgen_offset = PrimitiveCodec.ReadUInt16(_cgen_src, _cgen_offset,out this.secondCounter);
		return _cgen_offset;
	}

	/// <summary>
	/// 1 + 1 + 1 + 1 + 2 + 2 = 8, whatever the field values.
	/// </summary>
	public int serialLength() {
		int len = 0;
		len++;
		len++;
		len++;
		len++;
		len += 2;
		len += 2;
		return len;
	}

  /// <summary>
  /// Counters use four hex digits, so 300 prints as 0x012c, while the bytes use two.
  /// </summary>
  public override string ToString() {
    string result = "{";
    result += "firstLqi: ";
    result = result + "0x" + this.FirstLqi.ToString("x2");
    result += ", ";
    result += "firstRssi: ";
    result = result + "0x" + this.FirstRssi.ToString("x2");
    result += ", ";
    result += "secondLqi: ";
    result = result + "0x" + this.SecondLqi.ToString("x2");
    result += ", ";
    result += "secondRssi: ";
    result = result + "0x" + this.SecondRssi.ToString("x2");
    result += ", ";
    result += "firstCounter: ";
    result = result + "0x" + this.FirstCounter.ToString("x4");
    result += ", ";
    result += "secondCounter: ";
    result = result + "0x" + this.SecondCounter.ToString("x4");
    result += "}\n";
    return result;
  }

}
