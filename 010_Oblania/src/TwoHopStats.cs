/// <summary>
/// Encodes link statistics for a two-hop path: three single bytes (first LQI, first RSSI, reset
/// counter), a 16-bit counter, then two InterfaceAddress values for the second hop and the
/// originator. The scalar fields go through PrimitiveCodec, while the addresses encode themselves
/// with SerializeInto, ReadFrom and GetSize. serialize, deserialize and serialLength walk the
/// fields in the same order, and ToBytes allocates from serialLength before serializing.
/// FromBytesAt relies on the parameterless constructor to create both addresses, because
/// deserialize reads into them in place.
/// </summary>
public class TwoHopStats : SerializableBase {
	private byte firstLqi;
	private byte firstRssi;
	private byte resetCounter;
	private ushort firstCounter;
	private InterfaceAddress secondHop;
	private InterfaceAddress originator;

	public byte FirstLqi { get { return firstLqi; } set { firstLqi = value; } }
	public byte FirstRssi { get { return firstRssi; } set { firstRssi = value; } }
	public byte ResetCounter { get { return resetCounter; } set { resetCounter = value; } }
	public ushort FirstCounter { get { return firstCounter; } set { firstCounter = value; } }
	public InterfaceAddress SecondHop { get { return secondHop; } set { secondHop = value; } }
	public InterfaceAddress Originator { get { return originator; } set { originator = value; } }

	/// <summary>
	/// Both addresses must exist before deserialize runs, since ReadFrom fills them and returns
	/// only the next offset.
	/// </summary>
	public TwoHopStats() {
		secondHop = new InterfaceAddress();
		originator = new InterfaceAddress();
	}

	public TwoHopStats(byte firstLqi, byte firstRssi, byte resetCounter, ushort firstCounter, InterfaceAddress secondHop, InterfaceAddress originator) {
		this.firstLqi = firstLqi;
		this.firstRssi = firstRssi;
		this.resetCounter = resetCounter;
		this.firstCounter = firstCounter;
		this.secondHop = secondHop;
		this.originator = originator;
	}

	public byte[] ToBytes() {
		byte[] dest = new byte[serialLength()];
		this.serialize(dest, 0);
		return dest;
	}

	/// <summary>
	/// secondHop is written before originator; deserialize reads them in that same order, so
	/// changing one side alone would swap the two addresses.
	/// </summary>
	public int serialize(byte[] _cgen_dest, int _cgen_offset) {
		_cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, this.FirstLqi);
		_cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, this.FirstRssi);
		_cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, this.ResetCounter);
		_cgen_offset = PrimitiveCodec.WriteUInt16(_cgen_dest, _cgen_offset, this.FirstCounter);
		_cgen_offset = this.SecondHop.SerializeInto(_cgen_dest, _cgen_offset);
		_cgen_offset = this.Originator.SerializeInto(_cgen_dest, _cgen_offset);
		return _cgen_offset;
	}

	public static TwoHopStats FromBytes(byte[] bytes) {
		return FromBytesAt(bytes, 0);
	}

	public static TwoHopStats FromBytesAt(byte[] bytes, int offset) {
		TwoHopStats val = new TwoHopStats();
		val.deserialize(bytes, offset);
		return val;
	}

	public int deserialize(byte[] _cgen_src, int _cgen_offset) {
		_cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset,out this.firstLqi);
		_cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset,out this.firstRssi);
		_cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset,out this.resetCounter);
		_cgen_offset = PrimitiveCodec.ReadUInt16(_cgen_src, _cgen_offset,out this.firstCounter);
		_cgen_offset = this.secondHop.ReadFrom(_cgen_src, _cgen_offset);
		_cgen_offset = this.originator.ReadFrom(_cgen_src, _cgen_offset);
		return _cgen_offset;
	}

	/// <summary>
	/// 5 fixed bytes (three single bytes plus the 2-byte counter) plus each address's GetSize; if
	/// each address reported 3 bytes, the total would be 11.
	/// </summary>
	public int serialLength() {
		int len = 0;
		len++;
		len++;
		len++;
		len += 2;
		len += this.SecondHop.GetSize();
		len += this.Originator.GetSize();
		return len;
	}

  /// <summary>
  /// Addresses are appended through their own ToString; the counter prints as four hex digits and
  /// the bytes as two, e.g. firstCounter 1000 becomes 0x03e8.
  /// </summary>
  public override string ToString() {
    string result = "{";
    result += "firstLqi: ";
    result = result + "0x" + this.FirstLqi.ToString("x2");
    result += ", ";
    result += "firstRssi: ";
    result = result + "0x" + this.FirstRssi.ToString("x2");
    result += ", ";
    result += "resetCounter: ";
    result = result + "0x" + this.ResetCounter.ToString("x2");
    result += ", ";
    result += "firstCounter: ";
    result = result + "0x" + this.FirstCounter.ToString("x4");
    result += ", ";
    result += "secondHop: ";
    result += this.SecondHop.ToString();
    result += ", ";
    result += "originator: ";
    result += this.Originator.ToString();
    result += "}\n";
    return result;
  }

}
