/// <summary>
/// Describes one LED setting as a 16-bit LED index followed by a color mask. The index always takes
/// two bytes through BigEndianCodec, while the mask is written, read and sized by AuxBoardProtocol.
/// The record's total length is therefore two plus whatever GetLedColorMaskSize returns for the
/// current mask.
/// </summary>
public class LedColorEntry : IPacketSerializer {
	private ushort _ledIndex;
	private AuxBoardProtocol.TAuxBoardLEDColorMask _colorMask;

#region properties
	public ushort LedIndex {
		get {
			return _ledIndex;
		}
		set {
			_ledIndex = value;
		}
	}

	public AuxBoardProtocol.TAuxBoardLEDColorMask ColorMask {
		get {
			return _colorMask;
		}
		set {
			_colorMask = value;
		}
	}
#endregion properties

	public LedColorEntry() {
	}

	public LedColorEntry(ushort ledIndex, AuxBoardProtocol.TAuxBoardLEDColorMask colorMask) {
		_ledIndex = ledIndex;
		_colorMask = colorMask;
	}

	// serialize helper method
	public byte[] ToBytes() {
		byte[] data = new byte[PacketLength()];
		WritePacket(data,0);
		return data;
	}

	public int WritePacket(byte[] _cgen_dest, int _cgen_offset) {
		_cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, LedIndex);
		_cgen_offset = AuxBoardProtocol.WriteLedColorMask(_cgen_dest, _cgen_offset, ColorMask);
		return _cgen_offset;
	}

	// deserialize static helper method
	public static LedColorEntry FromBytes(byte[] data) {
		return FromBytesAt(data, 0);
	}

	public static LedColorEntry FromBytesAt(byte[] data, int offset) {
		LedColorEntry cgen_rec = new LedColorEntry();
		cgen_rec.ReadPacket(data, offset);
		return cgen_rec;
	}

	/// <summary>
	/// Reads the index and then the mask, in the order WritePacket writes them; the returned offset
	/// points past the mask.
	/// </summary>
	public int ReadPacket(byte[] _cgen_src, int _cgen_offset) {
		_cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out _ledIndex);
		_cgen_offset = AuxBoardProtocol.ReadLedColorMask(_cgen_src, _cgen_offset, out _colorMask);
		return _cgen_offset;
	}

	/// <summary>
	/// The mask size is requested with the current ColorMask value, so compute the length after
	/// ColorMask is set.
	/// </summary>
	public int PacketLength() {
		int _cgen_length = 0;
		// _ledIndex
		_cgen_length += 2;
		// _colorMask
		_cgen_length += AuxBoardProtocol.GetLedColorMaskSize(this.ColorMask);
		return _cgen_length;
	}

	// overridden System.Object methods

	// toString method
	public override System.String ToString() {
		System.String _cgen_s = StringLookup.GetString(23614);
		_cgen_s += StringLookup.GetString(23445);
		_cgen_s = _cgen_s + StringLookup.GetString(23326);
		// Labels, separators and the index format all come from StringLookup by id; ColorMask uses
		// the enum's own ToString.
		_cgen_s += this.LedIndex.ToString(StringLookup.GetString(23325));
		_cgen_s += StringLookup.GetString(23589);
		_cgen_s += StringLookup.GetString(23448);
		_cgen_s += this.ColorMask.ToString();
		_cgen_s += StringLookup.GetString(24020);
		return _cgen_s;
	}
}
