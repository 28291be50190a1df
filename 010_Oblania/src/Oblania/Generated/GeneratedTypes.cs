/// <summary>
/// Defines binary wire records that share one encoding contract. serialLength sums the byte width
/// of each field. serialize(dest, offset) writes the fields in declaration order and returns the
/// offset just past its last byte, and deserialize reads them back in the same order.
/// SerializeToBytes sizes an array with serialLength and serializes into it at offset 0, so
/// serialLength must match the byte count serialize writes. The static FromBytes helpers build an
/// empty record and deserialize into it. PublishingPropagatorCommand and
/// PublishingPropagatorResponse are tagged: an enum opcode written first decides which single
/// payload follows. ToString joins text fragments fetched from StringLookup.
/// </summary>
public class PublishingPropagatorCommand : IRecordSerializer {
	/// <summary>
	/// The opcode is the tag: serialize, deserialize, serialLength and ToString all switch on it to
	/// pick the one live payload field.
	/// </summary>
	private EnumCodec.PublishingPropagatorOpcode _opcode; // PublishingPropagatorOpcode
	private IntRecord _startPayload;
	private SingleByteRecord _errorPayload;
	public EnumCodec.PublishingPropagatorOpcode Opcode { get { return _opcode; } set { _opcode = value; } }
	public IntRecord StartPayload { get { return _startPayload; } set { _startPayload = value; } }
	public SingleByteRecord ErrorPayload { get { return _errorPayload; } set { _errorPayload = value; } }
	/// <summary>
	/// Both payloads are created here so deserialize can fill whichever one the decoded opcode
	/// selects without a null check.
	/// </summary>
	public PublishingPropagatorCommand() {
		_startPayload = new IntRecord();
		_errorPayload = new SingleByteRecord();
	}
	/// <summary>
	/// Only StartPayload is set, and ErrorPayload stays null. The opcode passed should therefore be
	/// the Start case, because a GetError opcode would make serialize, serialLength and ToString
	/// dereference the null ErrorPayload.
	/// </summary>
	public PublishingPropagatorCommand(EnumCodec.PublishingPropagatorOpcode opcode, IntRecord startPayload) {
		this.Opcode = opcode;
		_startPayload = startPayload;
	}
	/// <summary>
	/// Mirror of the Start constructor: StartPayload stays null, so the opcode should be the
	/// GetError case for the encoding methods to touch only ErrorPayload.
	/// </summary>
	public PublishingPropagatorCommand(EnumCodec.PublishingPropagatorOpcode opcode, SingleByteRecord errorPayload) {
		this.Opcode = opcode;
		_errorPayload = errorPayload;
	}
	/// <summary>
	/// The array is exactly serialLength bytes long, so any write by serialize beyond that count
	/// would run past its end.
	/// </summary>
	public byte[] SerializeToBytes() {
		byte[] bufferName9 = new byte[this.serialLength()];
		this.serialize(bufferName9, 0);
		return bufferName9;
	}
	/// <summary>
	/// Writes the opcode tag first, then at most one payload directly after it. An opcode matching
	/// neither case writes only the tag, and the returned offset then sits just past the tag.
	/// </summary>
	public int serialize(byte[] _cgen_dest, int _cgen_offset) {
		_cgen_offset = EnumCodec.WritePublishingPropagatorOpcode(_cgen_dest, _cgen_offset, this.Opcode);
		// The cases here must stay aligned with those in deserialize and serialLength, or a
		// written record would be read back with a different payload or sized wrongly.
		switch (this.Opcode) {
		case EnumCodec.PublishingPropagatorOpcode.kPublishingPropagatorOpcode_Start:
			_cgen_offset = this.StartPayload.serialize(_cgen_dest, _cgen_offset);
			break;
		case EnumCodec.PublishingPropagatorOpcode.kPublishingPropagatorOpcode_GetError:
			_cgen_offset = this.ErrorPayload.serialize(_cgen_dest, _cgen_offset);
			break;
		}
		return _cgen_offset;
	}
	public static PublishingPropagatorCommand FromBytes(byte[] bytes) {
		return FromBytesAt(bytes, 0);
	}
	/// <summary>
	/// The end offset that deserialize returns is dropped here; to learn how many bytes a command
	/// used, call deserialize on an instance instead.
	/// </summary>
	public static PublishingPropagatorCommand FromBytesAt(byte[] bytes, int offset) {
		PublishingPropagatorCommand bufferName9 = new PublishingPropagatorCommand();
		bufferName9.deserialize(bytes, offset);
		return bufferName9;
	}
	/// <summary>
	/// The tag is read through the out parameter straight into _opcode, so the switch below already
	/// sees the decoded value. The payload objects made by the constructor are reused and
	/// overwritten in place. For an opcode outside both cases only the tag bytes are consumed.
	/// </summary>
	public int deserialize(byte[] _cgen_src, int _cgen_offset) {
		_cgen_offset = EnumCodec.ReadPublishingPropagatorOpcode(_cgen_src, _cgen_offset, out _opcode);
		switch (this.Opcode) {
		case EnumCodec.PublishingPropagatorOpcode.kPublishingPropagatorOpcode_Start:
			_cgen_offset = this.StartPayload.deserialize(_cgen_src, _cgen_offset);
			break;
		case EnumCodec.PublishingPropagatorOpcode.kPublishingPropagatorOpcode_GetError:
			_cgen_offset = this.ErrorPayload.deserialize(_cgen_src, _cgen_offset);
			break;
		}
		return _cgen_offset;
	}
	/// <summary>
	/// Example: with the Start opcode the length is the opcode's encoded size plus
	/// StartPayload.serialLength(); with an unlisted opcode it is the opcode size alone.
	/// </summary>
	public int serialLength() {
		int bufferName9 = 0;
		bufferName9 += EnumCodec.GetPublishingPropagatorOpcodeSize(this.Opcode);
		switch (this.Opcode) {
		case EnumCodec.PublishingPropagatorOpcode.kPublishingPropagatorOpcode_Start:
			bufferName9 += this.StartPayload.serialLength();
			break;
		case EnumCodec.PublishingPropagatorOpcode.kPublishingPropagatorOpcode_GetError:
			bufferName9 += this.ErrorPayload.serialLength();
			break;
		}
		return bufferName9;
	}
	/// <summary>
	/// Shows the opcode and then only the payload the opcode selects, so the text never touches a
	/// payload field that may be null.
	/// </summary>
	public override string ToString() {
		string s = StringLookup.GetString(23614);
		s += StringLookup.GetString(23612);
		s += this.Opcode.ToString();
		s += StringLookup.GetString(23589);
		switch (this.Opcode) {
		case EnumCodec.PublishingPropagatorOpcode.kPublishingPropagatorOpcode_Start:
			s += StringLookup.GetString(16556);
			s += this.StartPayload.ToString();
			break;
		case EnumCodec.PublishingPropagatorOpcode.kPublishingPropagatorOpcode_GetError:
			s += StringLookup.GetString(16528);
			s += this.ErrorPayload.ToString();
			break;
		}
		s += StringLookup.GetString(24020);
		return s;
	}
}
/// <summary>
/// Response record laid out as a status enum, then a response opcode, then at most one payload
/// chosen by that opcode. The status never selects a payload.
/// </summary>
public class PublishingPropagatorResponse : IRecordSerializer {
	private EnumCodec.PublishingPropagatorStatus _status; // PublishingPropagatorStatus
	private EnumCodec.PublishingPropagatorResponseOpcode _responseOpcode; // PublishingPropagatorResponseOpcode
	private HeaderRecord _progressPayload;
	private EnvelopeRecord _errorPayload;
	public EnumCodec.PublishingPropagatorStatus Status { get { return _status; } set { _status = value; } }
	public EnumCodec.PublishingPropagatorResponseOpcode ResponseOpcode { get { return _responseOpcode; } set { _responseOpcode = value; } }
	public HeaderRecord ProgressPayload { get { return _progressPayload; } set { _progressPayload = value; } }
	public EnvelopeRecord ErrorPayload { get { return _errorPayload; } set { _errorPayload = value; } }
	/// <summary>
	/// Both payloads are pre-created so deserialize can fill the one the decoded response opcode
	/// picks.
	/// </summary>
	public PublishingPropagatorResponse() {
		_progressPayload = new HeaderRecord();
		_errorPayload = new EnvelopeRecord();
	}
	/// <summary>
	/// ErrorPayload stays null here, so responseOpcode should be the GetProgressResponse case for
	/// the encoding methods to reach only ProgressPayload.
	/// </summary>
	public PublishingPropagatorResponse(EnumCodec.PublishingPropagatorStatus status, EnumCodec.PublishingPropagatorResponseOpcode responseOpcode, HeaderRecord progressPayload) {
		this.Status = status;
		this.ResponseOpcode = responseOpcode;
		_progressPayload = progressPayload;
	}
	/// <summary>
	/// ProgressPayload stays null here, so responseOpcode should be the GetErrorResponse case.
	/// </summary>
	public PublishingPropagatorResponse(EnumCodec.PublishingPropagatorStatus status, EnumCodec.PublishingPropagatorResponseOpcode responseOpcode, EnvelopeRecord errorPayload) {
		this.Status = status;
		this.ResponseOpcode = responseOpcode;
		_errorPayload = errorPayload;
	}
	public byte[] SerializeToBytes() {
		byte[] bufferName10 = new byte[this.serialLength()];
		this.serialize(bufferName10, 0);
		return bufferName10;
	}
	/// <summary>
	/// Status goes first, then the response opcode, then the payload. deserialize reads in exactly
	/// this order, and reordering either side would misread every field after the change.
	/// </summary>
	public int serialize(byte[] _cgen_dest, int _cgen_offset) {
		_cgen_offset = EnumCodec.WritePublishingPropagatorStatus(_cgen_dest, _cgen_offset, this.Status);
		_cgen_offset = EnumCodec.WritePublishingPropagatorResponseOpcode(_cgen_dest, _cgen_offset, this.ResponseOpcode);
		switch (this.ResponseOpcode) {
		case EnumCodec.PublishingPropagatorResponseOpcode.kPublishingPropagatorResponseOpcode_GetProgressResponse:
			_cgen_offset = this.ProgressPayload.serialize(_cgen_dest, _cgen_offset);
			break;
		case EnumCodec.PublishingPropagatorResponseOpcode.kPublishingPropagatorResponseOpcode_GetErrorResponse:
			_cgen_offset = this.ErrorPayload.serialize(_cgen_dest, _cgen_offset);
			break;
		}
		return _cgen_offset;
	}
	public static PublishingPropagatorResponse FromBytes(byte[] bytes) {
		return FromBytesAt(bytes, 0);
	}
	/// <summary>
	/// As with the command, the consumed-byte count is discarded. Use the instance deserialize when
	/// records are packed back to back.
	/// </summary>
	public static PublishingPropagatorResponse FromBytesAt(byte[] bytes, int offset) {
		PublishingPropagatorResponse bufferName10 = new PublishingPropagatorResponse();
		bufferName10.deserialize(bytes, offset);
		return bufferName10;
	}
	/// <summary>
	/// Both enums are read through out parameters straight into the backing fields, so the switch
	/// sees the freshly decoded response opcode.
	/// </summary>
	public int deserialize(byte[] _cgen_src, int _cgen_offset) {
		_cgen_offset = EnumCodec.ReadPublishingPropagatorStatus(_cgen_src, _cgen_offset, out _status);
		_cgen_offset = EnumCodec.ReadPublishingPropagatorResponseOpcode(_cgen_src, _cgen_offset, out _responseOpcode);
		switch (this.ResponseOpcode) {
		case EnumCodec.PublishingPropagatorResponseOpcode.kPublishingPropagatorResponseOpcode_GetProgressResponse:
			_cgen_offset = this.ProgressPayload.deserialize(_cgen_src, _cgen_offset);
			break;
		case EnumCodec.PublishingPropagatorResponseOpcode.kPublishingPropagatorResponseOpcode_GetErrorResponse:
			_cgen_offset = this.ErrorPayload.deserialize(_cgen_src, _cgen_offset);
			break;
		}
		return _cgen_offset;
	}
	/// <summary>
	/// Example: a GetErrorResponse record takes the status size, plus the response-opcode size,
	/// plus ErrorPayload.serialLength(). Sizes come from EnumCodec, so their width is not fixed in
	/// this class.
	/// </summary>
	public int serialLength() {
		int bufferName10 = 0;
		bufferName10 += EnumCodec.GetPublishingPropagatorStatusSize(this.Status);
		bufferName10 += EnumCodec.GetPublishingPropagatorResponseOpcodeSize(this.ResponseOpcode);
		switch (this.ResponseOpcode) {
		case EnumCodec.PublishingPropagatorResponseOpcode.kPublishingPropagatorResponseOpcode_GetProgressResponse:
			bufferName10 += this.ProgressPayload.serialLength();
			break;
		case EnumCodec.PublishingPropagatorResponseOpcode.kPublishingPropagatorResponseOpcode_GetErrorResponse:
			bufferName10 += this.ErrorPayload.serialLength();
			break;
		}
		return bufferName10;
	}
	/// <summary>
	/// Always prints status and response opcode, and then only the payload that matches the opcode.
	/// </summary>
	public override string ToString() {
		string s = StringLookup.GetString(23614);
		s += StringLookup.GetString(22354);
		s += this.Status.ToString();
		s += StringLookup.GetString(23589);
		s += StringLookup.GetString(23612);
		s += this.ResponseOpcode.ToString();
		s += StringLookup.GetString(23589);
		switch (this.ResponseOpcode) {
		case EnumCodec.PublishingPropagatorResponseOpcode.kPublishingPropagatorResponseOpcode_GetProgressResponse:
			s += StringLookup.GetString(16515);
			s += this.ProgressPayload.ToString();
			break;
		case EnumCodec.PublishingPropagatorResponseOpcode.kPublishingPropagatorResponseOpcode_GetErrorResponse:
			s += StringLookup.GetString(16765);
			s += this.ErrorPayload.ToString();
			break;
		}
		s += StringLookup.GetString(24020);
		return s;
	}
}
/// <summary>
/// Single-field record holding one routing-method enum. Its encoded width is whatever EnumCodec
/// reports for the value, so serialLength is not a constant here.
/// </summary>
public class ZigbeeRoutingMethodPayload : IRecordSerializer {
	private EnumCodec.ZigbeeRoutingMethod _routingMethod; // ZigbeeRoutingMethod
	public EnumCodec.ZigbeeRoutingMethod RoutingMethod { get { return _routingMethod; } set { _routingMethod = value; } }
	public ZigbeeRoutingMethodPayload() {
	}
	public ZigbeeRoutingMethodPayload(EnumCodec.ZigbeeRoutingMethod routingMethod) {
		this.RoutingMethod = routingMethod;
	}
	public byte[] SerializeToBytes() {
		byte[] bufferName11 = new byte[this.serialLength()];
		this.serialize(bufferName11, 0);
		return bufferName11;
	}
	public int serialize(byte[] _cgen_dest, int _cgen_offset) {
		// The returned offset advances by the width EnumCodec writes, which is the same width
		// serialLength adds.
		_cgen_offset = EnumCodec.WriteZigbeeRoutingMethod(_cgen_dest, _cgen_offset, this.RoutingMethod);
		return _cgen_offset;
	}
	public static ZigbeeRoutingMethodPayload FromBytes(byte[] bytes) {
		return FromBytesAt(bytes, 0);
	}
	public static ZigbeeRoutingMethodPayload FromBytesAt(byte[] bytes, int offset) {
		ZigbeeRoutingMethodPayload bufferName11 = new ZigbeeRoutingMethodPayload();
		bufferName11.deserialize(bytes, offset);
		return bufferName11;
	}
	public int deserialize(byte[] _cgen_src, int _cgen_offset) {
		_cgen_offset = EnumCodec.ReadZigbeeRoutingMethod(_cgen_src, _cgen_offset, out _routingMethod);
		return _cgen_offset;
	}
	public int serialLength() {
		int bufferName11 = 0;
		bufferName11 += EnumCodec.GetZigbeeRoutingMethodSize(this.RoutingMethod);
		return bufferName11;
	}
	public override string ToString() {
		string s = StringLookup.GetString(23614);
		s += StringLookup.GetString(16744);
		s += this.RoutingMethod.ToString();
		s += StringLookup.GetString(24020);
		return s;
	}
}
/// <summary>
/// Single-field record holding one peripheral-state enum, encoded and sized by EnumCodec.
/// </summary>
public class PeripheralStatePayload : IRecordSerializer {
	private EnumCodec.OblaniaPeripheralState _peripheralState; // OblaniaPeripheralState
	public EnumCodec.OblaniaPeripheralState PeripheralState { get { return _peripheralState; } set { _peripheralState = value; } }
	public PeripheralStatePayload() {
	}
	public PeripheralStatePayload(EnumCodec.OblaniaPeripheralState peripheralState) {
		this.PeripheralState = peripheralState;
	}
	public byte[] SerializeToBytes() {
		byte[] bufferName12 = new byte[this.serialLength()];
		this.serialize(bufferName12, 0);
		return bufferName12;
	}
	public int serialize(byte[] _cgen_dest, int _cgen_offset) {
		_cgen_offset = EnumCodec.WriteOblaniaPeripheralState(_cgen_dest, _cgen_offset, this.PeripheralState);
		return _cgen_offset;
	}
	public static PeripheralStatePayload FromBytes(byte[] bytes) {
		return FromBytesAt(bytes, 0);
	}
	/// <summary>
	/// The returned record holds the decoded state, but the end offset is dropped. Chain through
	/// deserialize when more data follows.
	/// </summary>
	public static PeripheralStatePayload FromBytesAt(byte[] bytes, int offset) {
		PeripheralStatePayload bufferName12 = new PeripheralStatePayload();
		bufferName12.deserialize(bytes, offset);
		return bufferName12;
	}
	public int deserialize(byte[] _cgen_src, int _cgen_offset) {
		_cgen_offset = EnumCodec.ReadOblaniaPeripheralState(_cgen_src, _cgen_offset, out _peripheralState);
		return _cgen_offset;
	}
	public int serialLength() {
		int bufferName12 = 0;
		bufferName12 += EnumCodec.GetOblaniaPeripheralStateSize(this.PeripheralState);
		return bufferName12;
	}
	public override string ToString() {
		string s = StringLookup.GetString(23614);
		s += StringLookup.GetString(22354);
		s += this.PeripheralState.ToString();
		s += StringLookup.GetString(24020);
		return s;
	}
}
/// <summary>
/// Single-field record holding one radio hardware type enum, encoded and sized by EnumCodec.
/// </summary>
public class RadioHardwareTypePayload : IRecordSerializer {
	private EnumCodec.RadioHardwareType _hardwareType; // RadioHardwareType
	public EnumCodec.RadioHardwareType HardwareType { get { return _hardwareType; } set { _hardwareType = value; } }
	public RadioHardwareTypePayload() {
	}
	public RadioHardwareTypePayload(EnumCodec.RadioHardwareType hardwareType) {
		this.HardwareType = hardwareType;
	}
	public byte[] SerializeToBytes() {
		byte[] bufferName13 = new byte[this.serialLength()];
		this.serialize(bufferName13, 0);
		return bufferName13;
	}
	public int serialize(byte[] _cgen_dest, int _cgen_offset) {
		_cgen_offset = EnumCodec.WriteRadioHardwareType(_cgen_dest, _cgen_offset, this.HardwareType);
		return _cgen_offset;
	}
	public static RadioHardwareTypePayload FromBytes(byte[] bytes) {
		return FromBytesAt(bytes, 0);
	}
	public static RadioHardwareTypePayload FromBytesAt(byte[] bytes, int offset) {
		RadioHardwareTypePayload bufferName13 = new RadioHardwareTypePayload();
		bufferName13.deserialize(bytes, offset);
		return bufferName13;
	}
	public int deserialize(byte[] _cgen_src, int _cgen_offset) {
		_cgen_offset = EnumCodec.ReadRadioHardwareType(_cgen_src, _cgen_offset, out _hardwareType);
		return _cgen_offset;
	}
	public int serialLength() {
		int bufferName13 = 0;
		// The size comes from EnumCodec.SizeOfRadioHardwareType, the helper that matches the Write
		// and Read calls for this enum.
		bufferName13 += EnumCodec.SizeOfRadioHardwareType(this.HardwareType);
		return bufferName13;
	}
	public override string ToString() {
		string s = StringLookup.GetString(23614);
		s += StringLookup.GetString(22132);
		s += this.HardwareType.ToString();
		s += StringLookup.GetString(24020);
		return s;
	}
}
/// <summary>
/// One raw byte. serialLength is the constant 1, whatever the value.
/// </summary>
public class ByteValuePayload : IRecordSerializer {
	private byte _value; // byte
	public byte Value { get { return _value; } set { _value = value; } }
	public ByteValuePayload() {
	}
	public ByteValuePayload(byte value) {
		this.Value = value;
	}
	public byte[] SerializeToBytes() {
		byte[] bufferName14 = new byte[this.serialLength()];
		this.serialize(bufferName14, 0);
		return bufferName14;
	}
	public int serialize(byte[] _cgen_dest, int _cgen_offset) {
		// Exactly one byte at _cgen_offset, so the returned offset is _cgen_offset + 1; for
		// example, writing at offset 4 returns 5.
		_cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, this.Value);
		return _cgen_offset;
	}
	public static ByteValuePayload FromBytes(byte[] bytes) {
		return FromBytesAt(bytes, 0);
	}
	public static ByteValuePayload FromBytesAt(byte[] bytes, int offset) {
		ByteValuePayload bufferName14 = new ByteValuePayload();
		bufferName14.deserialize(bytes, offset);
		return bufferName14;
	}
	public int deserialize(byte[] _cgen_src, int _cgen_offset) {
		_cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out _value);
		return _cgen_offset;
	}
	public int serialLength() {
		int bufferName14 = 0;
		bufferName14 += 1;
		return bufferName14;
	}
	public override string ToString() {
		string s = StringLookup.GetString(23614);
		s += StringLookup.GetString(16616);
		// The byte is formatted with a format string fetched from StringLookup rather than with
		// the default decimal ToString.
		s = s + StringLookup.GetString(23326) + this.Value.ToString(StringLookup.GetString(23495));
		s += StringLookup.GetString(24020);
		return s;
	}
}
namespace Oblania.Generated {
	/// <summary>
	/// Neighbor-table entry record with six fixed-width numeric fields followed by a nested mac
	/// record. This class uses serialize() returning an array, a static deserialize(byte[]) and
	/// deserialize_in, in place of SerializeToBytes, FromBytes and FromBytesAt.
	/// </summary>
	public class DiagnosticReadNeighborTableEntryResponsePayload : IRecordSerializer {
		private byte _entriesUtilized; // byte
		private ushort _emberNodeId; // ushort
		private byte _lqi; // byte
		private byte _inCost; // byte
		private byte _outCost; // byte
		private byte _age; // byte
		private OblaniaEUI64 _mac; // OblaniaEUI64
		public byte entriesUtilized { get { return this._entriesUtilized; } set { _entriesUtilized = value; } }
		public ushort emberNodeId { get { return this._emberNodeId; } set { _emberNodeId = value; } }
		public byte lqi { get { return this._lqi; } set { _lqi = value; } }
		public byte inCost { get { return this._inCost; } set { _inCost = value; } }
		public byte outCost { get { return this._outCost; } set { _outCost = value; } }
		public byte age { get { return this._age; } set { _age = value; } }
		public OblaniaEUI64 mac { get { return this._mac; } set { _mac = value; } }
		public DiagnosticReadNeighborTableEntryResponsePayload() {
			// mac is created up front because deserialize calls mac.deserialize on the existing
			// object instead of constructing one.
			_mac = new OblaniaEUI64();
		}
		/// <summary>
		/// Stores the given mac reference as is. Later changes made to that object through another
		/// reference show up when this record serializes.
		/// </summary>
		public DiagnosticReadNeighborTableEntryResponsePayload(byte entriesUtilized, ushort emberNodeId, byte lqi, byte inCost, byte outCost, byte age, OblaniaEUI64 mac) {
			this._entriesUtilized = entriesUtilized;
			this._emberNodeId = emberNodeId;
			this._lqi = lqi;
			this._inCost = inCost;
			this._outCost = outCost;
			this._age = age;
			this._mac = mac;
		}
		public byte[] serialize() {
			byte[] bufferName15 = new byte[this.serialLength()];
			this.serialize(bufferName15, 0);
			return bufferName15;
		}
		/// <summary>
		/// Layout relative to _cgen_offset: byte 0 entriesUtilized, bytes 1–2 emberNodeId, byte 3
		/// lqi, byte 4 inCost, byte 5 outCost, byte 6 age, and mac from byte 7 on. deserialize
		/// depends on this exact order.
		/// </summary>
		public int serialize(byte[] _cgen_dest, int _cgen_offset) {
			_cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, this.entriesUtilized);
			_cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, this.emberNodeId);
			_cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, this.lqi);
			_cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, this.inCost);
			_cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, this.outCost);
			_cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, this.age);
			_cgen_offset = this.mac.serialize(_cgen_dest, _cgen_offset);
			return _cgen_offset;
		}
		/// <summary>
		/// This static overload takes only the array and starts at offset 0. The instance overload
		/// with an offset fills an existing object and returns the end offset.
		/// </summary>
		public static DiagnosticReadNeighborTableEntryResponsePayload deserialize(byte[] _cgen_src) {
			return deserialize_in(_cgen_src, 0);
		}
		/// <summary>
		/// Builds an empty entry, so the constructor supplies mac, and then fills it from
		/// _cgen_offset. The end offset from the instance call is discarded.
		/// </summary>
		public static DiagnosticReadNeighborTableEntryResponsePayload deserialize_in(byte[] _cgen_src, int _cgen_offset) {
			DiagnosticReadNeighborTableEntryResponsePayload bufferName15 = new DiagnosticReadNeighborTableEntryResponsePayload();
			bufferName15.deserialize(_cgen_src, _cgen_offset);
			return bufferName15;
		}
		public int deserialize(byte[] _cgen_src, int _cgen_offset) {
			_cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out _entriesUtilized);
			_cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out _emberNodeId);
			_cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out _lqi);
			_cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out _inCost);
			_cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out _outCost);
			_cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out _age);
			// mac reads from wherever the six numeric fields stopped, which is _cgen_offset + 7 of
			// the original start, and it reports its own end offset.
			_cgen_offset = this.mac.deserialize(_cgen_src, _cgen_offset);
			return _cgen_offset;
		}
		/// <summary>
		/// Seven bytes of fixed fields (1+2+1+1+1+1) plus mac.serialLength(). A mac reporting N
		/// bytes gives an array of 7+N.
		/// </summary>
		public int serialLength() {
			int bufferName15 = 0;
			bufferName15 += 1;
			bufferName15 += 2;
			bufferName15 += 1;
			bufferName15 += 1;
			bufferName15 += 1;
			bufferName15 += 1;
			bufferName15 += this.mac.serialLength();
			return bufferName15;
		}
		public override string ToString() {
			string s = StringLookup.GetString(23614);
			s += StringLookup.GetString(16721);
			s = s + StringLookup.GetString(23326) + this.entriesUtilized.ToString(StringLookup.GetString(23495));
			s += StringLookup.GetString(23589);
			s += StringLookup.GetString(16719);
			// emberNodeId is a ushort and uses a different format string from the byte fields
			// around it.
			s = s + StringLookup.GetString(23326) + this.emberNodeId.ToString(StringLookup.GetString(23325));
			s += StringLookup.GetString(23589);
			s += StringLookup.GetString(16689);
			s = s + StringLookup.GetString(23326) + this.lqi.ToString(StringLookup.GetString(23495));
			s += StringLookup.GetString(23589);
			s += StringLookup.GetString(16699);
			s = s + StringLookup.GetString(23326) + this.inCost.ToString(StringLookup.GetString(23495));
			s += StringLookup.GetString(23589);
			s += StringLookup.GetString(16672);
			s = s + StringLookup.GetString(23326) + this.outCost.ToString(StringLookup.GetString(23495));
			s += StringLookup.GetString(23589);
			s += StringLookup.GetString(16662);
			s = s + StringLookup.GetString(23326) + this.age.ToString(StringLookup.GetString(23495));
			s += StringLookup.GetString(23589);
			// mac formats itself through its own ToString, nested inside this record's text.
			s += StringLookup.GetString(18250);
			s += this.mac.ToString();
			s += StringLookup.GetString(24020);
			return s;
		}
	}
}
/// <summary>
/// One raw byte stored as State. It is encoded like ByteValuePayload: a constant length of 1 and a
/// one-byte advance of the offset.
/// </summary>
public class ByteStatePayload : IRecordSerializer {
	private byte _state; // byte
	public byte State { get { return _state; } set { _state = value; } }
	public ByteStatePayload() {
	}
	public ByteStatePayload(byte state) {
		this.State = state;
	}
	public byte[] SerializeToBytes() {
		byte[] bufferName16 = new byte[this.serialLength()];
		this.serialize(bufferName16, 0);
		return bufferName16;
	}
	public int serialize(byte[] _cgen_dest, int _cgen_offset) {
		_cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, this.State);
		return _cgen_offset;
	}
	public static ByteStatePayload FromBytes(byte[] bytes) {
		return FromBytesAt(bytes, 0);
	}
	public static ByteStatePayload FromBytesAt(byte[] bytes, int offset) {
		ByteStatePayload bufferName16 = new ByteStatePayload();
		bufferName16.deserialize(bytes, offset);
		return bufferName16;
	}
	public int deserialize(byte[] _cgen_src, int _cgen_offset) {
		// Reads a single byte into _state through the out parameter and returns the offset
		// advanced by one.
		_cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out _state);
		return _cgen_offset;
	}
	public int serialLength() {
		int bufferName16 = 0;
		bufferName16 += 1;
		return bufferName16;
	}
	public override string ToString() {
		string s = StringLookup.GetString(23614);
		s += StringLookup.GetString(16616);
		s = s + StringLookup.GetString(23326) + this.State.ToString(StringLookup.GetString(23495));
		s += StringLookup.GetString(24020);
		return s;
	}
}
public class IntValuePayload : IRecordSerializer {
	private int _value;
	public int Value { get { return _value; } set { _value = value; } }
	public IntValuePayload() {
	}
	public byte[] SerializeToBytes() {
		byte[] bufferName17 = new byte[this.serialLength()];
		this.serialize(bufferName17, 0);
		return bufferName17;
	}
	public int serialize(byte[] _cgen_dest, int _cgen_offset) {
		return _cgen_offset;
	}
	public static IntValuePayload FromBytes(byte[] bytes) {
		return FromBytesAt(bytes, 0);
	}
	public static IntValuePayload FromBytesAt(byte[] bytes, int offset) {
		IntValuePayload bufferName17 = new IntValuePayload();
		bufferName17.deserialize(bytes, offset);
		return bufferName17;
	}
	public int deserialize(byte[] _cgen_src, int _cgen_offset) {
		return _cgen_offset;
	}
	public int serialLength() {
		int bufferName17 = 0;
		return bufferName17;
	}
	public override string ToString() {
		string s = StringLookup.GetString(23614);
		s += StringLookup.GetString(24020);
		return s;
	}
}
/// <summary>
/// One raw byte stored as Code, with the same one-byte encoding, constant length and offset
/// arithmetic as the other single-byte records.
/// </summary>
public class ByteCodePayload : IRecordSerializer {
	private byte _code; // byte
	public byte Code { get { return _code; } set { _code = value; } }
	public ByteCodePayload() {
	}
	public ByteCodePayload(byte code) {
		this.Code = code;
	}
	public byte[] SerializeToBytes() {
		byte[] bufferName18 = new byte[this.serialLength()];
		this.serialize(bufferName18, 0);
		return bufferName18;
	}
	public int serialize(byte[] _cgen_dest, int _cgen_offset) {
		_cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, this.Code);
		return _cgen_offset;
	}
	public static ByteCodePayload FromBytes(byte[] bytes) {
		return FromBytesAt(bytes, 0);
	}
	public static ByteCodePayload FromBytesAt(byte[] bytes, int offset) {
		ByteCodePayload bufferName18 = new ByteCodePayload();
		bufferName18.deserialize(bytes, offset);
		return bufferName18;
	}
	public int deserialize(byte[] _cgen_src, int _cgen_offset) {
		// Reads one byte into _code. Given a source array and offset 0, the returned offset is 1,
		// which is where the next record would start.
		_cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out _code);
		return _cgen_offset;
	}
	public int serialLength() {
		int bufferName18 = 0;
		bufferName18 += 1;
		return bufferName18;
	}
	public override string ToString() {
		string s = StringLookup.GetString(23614);
		s += StringLookup.GetString(16616);
		// Code is shown through the same lookup-supplied format string that the other byte fields
		// use.
		s = s + StringLookup.GetString(23326) + this.Code.ToString(StringLookup.GetString(23495));
		s += StringLookup.GetString(24020);
		return s;
	}
}
