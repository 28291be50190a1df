/// <summary>
/// Frames a heartbeat reply as a version field followed by a payload chosen by that version,
/// mirroring HeartbeatMessage with TripleRecord as the payload type. Writing and sizing skip a null
/// Payload. Reading decodes the version and builds a TripleRecord only for
/// kAuxBoardHeartbeatResponseVer0, leaving Payload as it was for other versions. With that payload
/// the length is the version size plus six bytes.
/// </summary>
public class HeartbeatResponse : IPacketSerializer {
	private AuxBoardProtocol.TAuxBoardHeartbeatResponseVer _version;
	private IPacketSerializer _payload;

#region properties
	public AuxBoardProtocol.TAuxBoardHeartbeatResponseVer Version {
		get {
			return _version;
		}
		set {
			_version = value;
		}
	}

	public IPacketSerializer Payload {
		get {
			return _payload;
		}
		set {
			_payload = value;
		}
	}

	/// <summary>
	/// Null unless Payload holds a TripleRecord.
	/// </summary>
	public TripleRecord TriplePayload {
		get {
			return _payload as TripleRecord;
		}
	}
#endregion properties

	public HeartbeatResponse() {
	}

	public HeartbeatResponse(AuxBoardProtocol.TAuxBoardHeartbeatResponseVer version, IPacketSerializer payload) {
		_version = version;
		_payload = payload;
	}

	// serialize helper method
	public byte[] ToBytes() {
		byte[] data = new byte[PacketLength()];
		WritePacket(data,0);
		return data;
	}

	public int WritePacket(byte[] _cgen_dest, int _cgen_offset) {
		_cgen_offset = AuxBoardProtocol.WriteHeartbeatResponseVersion(_cgen_dest, _cgen_offset, Version);
		if (Payload != null)
			_cgen_offset = Payload.WritePacket(_cgen_dest, _cgen_offset);
		return _cgen_offset;
	}

	// deserialize static helper method
	public static HeartbeatResponse FromBytes(byte[] data) {
		return FromBytesAt(data, 0);
	}

	public static HeartbeatResponse FromBytesAt(byte[] data, int offset) {
		HeartbeatResponse cgen_rec = new HeartbeatResponse();
		cgen_rec.ReadPacket(data, offset);
		return cgen_rec;
	}

	public int ReadPacket(byte[] _cgen_src, int _cgen_offset) {
		_cgen_offset = AuxBoardProtocol.ReadHeartbeatResponseVersion(_cgen_src, _cgen_offset, out _version);
		switch (Version) {
			case AuxBoardProtocol.TAuxBoardHeartbeatResponseVer.kAuxBoardHeartbeatResponseVer0:
				// A fresh TripleRecord is allocated on each read, so a Payload set earlier is
				// replaced rather than filled in place.
				_payload = new TripleRecord();
				_cgen_offset = Payload.ReadPacket(_cgen_src, _cgen_offset);
				break;
		}
		return _cgen_offset;
	}

	/// <summary>
	/// Sums the same two parts that WritePacket emits, so ToBytes allocates exactly the buffer it
	/// needs.
	/// </summary>
	public int PacketLength() {
		int _cgen_length = 0;
		// _version
		_cgen_length += AuxBoardProtocol.GetHeartbeatResponseVersionSize(_version);
		// _payload
		if (Payload != null)
			_cgen_length += Payload.PacketLength();
		return _cgen_length;
	}

	// overridden System.Object methods

	// toString method
	public override System.String ToString() {
		System.String _cgen_s = StringLookup.GetString(23614);
		_cgen_s += StringLookup.GetString(23471);
		_cgen_s += this.Version.ToString();
		_cgen_s += StringLookup.GetString(23589);
		_cgen_s += StringLookup.GetString(21534);
		// String concatenation turns a null Payload into nothing, so this line needs no null
		// check.
		_cgen_s += this.Payload;
		_cgen_s += StringLookup.GetString(24020);
		return _cgen_s;
	}
}
