public class StatusRecord4 : IRecordSerializer
{

	uint _firstValue;
	uint _secondValue;
	uint _thirdValue;
	uint _fourthValue;
	EnumCodec.TEBIState _state;
	public uint FirstValue
	{
		get { return _firstValue; }
		set { _firstValue = value; }
	}
	public uint SecondValue
	{
		get { return _secondValue; }
		set { _secondValue = value; }
	}
	public uint ThirdValue
	{
		get { return _thirdValue; }
		set { _thirdValue = value; }
	}
	public uint FourthValue
	{
		get { return _fourthValue; }
		set { _fourthValue = value; }
	}
	public EnumCodec.TEBIState State
	{
		get { return _state; }
		set { _state = value; }
	}

	// Constructors
	public StatusRecord4()
	{
	}
	public StatusRecord4(uint l_firstValue, uint l_secondValue, uint l_thirdValue, uint l_fourthValue, EnumCodec.TEBIState l_state)
	{
		_firstValue = l_firstValue;
		_secondValue = l_secondValue;
		_thirdValue = l_thirdValue;
		_fourthValue = l_fourthValue;
		_state = l_state;
	}

	// Methods
	public byte[] ToBytes()
	{
		// The buffer is sized from serialLength() before anything is written, so the length and
		// serialize must agree field for field; a field added to one and not the other leaves
		// trailing zero bytes or overruns the array.
		byte[] _cgen_bits = new byte[serialLength()];
		serialize(_cgen_bits, 0);
		return _cgen_bits;
	}

	// Serialize this structure into a byte array.  'dest' is the destination, and
	// 'offset' is an offset into that destination. The return value is the new
	// offset, which is the old offset + the number of bytes written.
	public int serialize(byte[] _cgen_dest, int _cgen_offset)
	{
		// Field order here is the wire order: four 32-bit values most significant byte first, then
		// the state. deserialize reads in the same order, so reordering either side breaks round
		// trips.
		_cgen_offset = BigEndianCodec.WriteUInt32(_cgen_dest, _cgen_offset, FirstValue);
		_cgen_offset = BigEndianCodec.WriteUInt32(_cgen_dest, _cgen_offset, SecondValue);
		_cgen_offset = BigEndianCodec.WriteUInt32(_cgen_dest, _cgen_offset, ThirdValue);
		_cgen_offset = BigEndianCodec.WriteUInt32(_cgen_dest, _cgen_offset, FourthValue);
		_cgen_offset = EnumCodec.WriteEbiState(_cgen_dest, _cgen_offset, State);
		return _cgen_offset;
	}
	public static StatusRecord4 FromBytes(byte[] _cgen_bits)
	{
		return FromBytes(_cgen_bits, 0);
	}

	// Deserialize a class of this type out of 'src', an array of bytes representing
	// the serialized form of this structure.
	public static StatusRecord4 FromBytes(byte[] _cgen_src, int _cgen_offset)
	{
		// FromBytes returns the new record but drops the end offset; callers that need to know how
		// many bytes were consumed should call deserialize on an instance instead.
		StatusRecord4 r = new StatusRecord4();
		r.deserialize(_cgen_src, _cgen_offset);
		return r;
	}

	// Deserialize this structure out of 'src'.
	public int deserialize(byte[] _cgen_src, int _cgen_offset)
	{
		// Reads straight into the backing fields through out parameters, so the property setters
		// are not run while decoding.
		_cgen_offset = BigEndianCodec.ReadUInt32(_cgen_src, _cgen_offset, out _firstValue);
		_cgen_offset = BigEndianCodec.ReadUInt32(_cgen_src, _cgen_offset, out _secondValue);
		_cgen_offset = BigEndianCodec.ReadUInt32(_cgen_src, _cgen_offset, out _thirdValue);
		_cgen_offset = BigEndianCodec.ReadUInt32(_cgen_src, _cgen_offset, out _fourthValue);
		_cgen_offset = EnumCodec.ReadEbiState(_cgen_src, _cgen_offset, out _state);
		return _cgen_offset;
	}

	// How long is the array that this structure would
	// serialize into?
	public int serialLength()
	{
		int ret = 0;
		ret += 4;
		ret += 4;
		ret += 4;
		ret += 4;
		// The state's encoded size is asked of EnumCodec with the current State rather than fixed,
		// so the total length is 16 plus whatever that returns for this value, e.g. 16 + 1 = 17 if
		// the state encodes in one byte.
		ret += EnumCodec.GetEbiStateSize(State);
		return ret;
	}
	public override string ToString()
	{
		// The text form is built from looked-up string pieces around each field, with the four
		// values formatted by one shared format string and nested records adding their own text in
		// place.
		string _cgenOutput = StringLookup.GetString(23614);
		_cgenOutput += StringLookup.GetString(30104);
		_cgenOutput += StringLookup.GetString(23326) + FirstValue.ToString(StringLookup.GetString(23549));
		_cgenOutput += StringLookup.GetString(23589);
		_cgenOutput += StringLookup.GetString(30090);
		_cgenOutput += StringLookup.GetString(23326) + SecondValue.ToString(StringLookup.GetString(23549));
		_cgenOutput += StringLookup.GetString(23589);
		_cgenOutput += StringLookup.GetString(30330);
		_cgenOutput += StringLookup.GetString(23326) + ThirdValue.ToString(StringLookup.GetString(23549));
		_cgenOutput += StringLookup.GetString(23589);
		_cgenOutput += StringLookup.GetString(30317);
		_cgenOutput += StringLookup.GetString(23326) + FourthValue.ToString(StringLookup.GetString(23549));
		_cgenOutput += StringLookup.GetString(23589);
		_cgenOutput += StringLookup.GetString(30303);
		_cgenOutput += State.ToString();
		_cgenOutput += StringLookup.GetString(24020);
		return _cgenOutput;
	}
}

public class TokenEntry : IRecordSerializer
{

	EnumCodec.TI2cEETokenIds _token;
	StatusRecord4 _record;
	public EnumCodec.TI2cEETokenIds Token
	{
		get { return _token; }
		set { _token = value; }
	}
	public StatusRecord4 Record
	{
		get { return _record; }
		set { _record = value; }
	}

	// Constructors
	public TokenEntry()
	{
		// The parameterless constructor creates an empty record so that deserialize can fill it in
		// place; Record.deserialize would fail on a null record.
		_record = new StatusRecord4();
	}
	public TokenEntry(EnumCodec.TI2cEETokenIds l_token, StatusRecord4 l_record)
	{
		_token = l_token;
		// The record passed in is kept by reference, not copied, so later changes to it through
		// the caller's reference show up in this entry's bytes and text.
		_record = l_record;
	}

	// Methods
	public byte[] ToBytes()
	{
		byte[] _cgen_bits = new byte[serialLength()];
		serialize(_cgen_bits, 0);
		return _cgen_bits;
	}

	// Serialize this structure into a byte array.  'dest' is the destination, and
	// 'offset' is an offset into that destination. The return value is the new
	// offset, which is the old offset + the number of bytes written.
	public int serialize(byte[] _cgen_dest, int _cgen_offset)
	{
		// The token comes first on the wire and its width is taken from EnumCodec, so the nested
		// record's bytes start right after however many bytes the token used.
		_cgen_offset = EnumCodec.WriteI2cEeTokenId(_cgen_dest, _cgen_offset, Token);
		_cgen_offset = Record.serialize(_cgen_dest, _cgen_offset);
		return _cgen_offset;
	}
	public static TokenEntry FromBytes(byte[] _cgen_bits)
	{
		return FromBytes(_cgen_bits, 0);
	}

	// Deserialize a class of this type out of 'src', an array of bytes representing
	// the serialized form of this structure.
	public static TokenEntry FromBytes(byte[] _cgen_src, int _cgen_offset)
	{
		TokenEntry r = new TokenEntry();
		r.deserialize(_cgen_src, _cgen_offset);
		return r;
	}

	// Deserialize this structure out of 'src'.
	public int deserialize(byte[] _cgen_src, int _cgen_offset)
	{
		_cgen_offset = EnumCodec.ReadI2cEeTokenId(_cgen_src, _cgen_offset, out _token);
		// Decodes into the existing Record object rather than replacing it, so any other holder of
		// that reference sees the new values.
		_cgen_offset = Record.deserialize(_cgen_src, _cgen_offset);
		return _cgen_offset;
	}

	// How long is the array that this structure would
	// serialize into?
	public int serialLength()
	{
		int ret = 0;
		// The total is the token size plus the record's own length; with a null Record this and
		// serialize both throw.
		ret += EnumCodec.GetI2cEeTokenIdSize(Token);
		ret += Record.serialLength();
		return ret;
	}
	public override string ToString()
	{
		string _cgenOutput = StringLookup.GetString(23614);
		_cgenOutput += StringLookup.GetString(23544);
		_cgenOutput += Token.ToString();
		_cgenOutput += StringLookup.GetString(23589);
		_cgenOutput += StringLookup.GetString(30287);
		_cgenOutput += Record.ToString();
		_cgenOutput += StringLookup.GetString(24020);
		return _cgenOutput;
	}
}

public class RecordBox : IRecordSerializer
{

	StatusRecord4 _record;
	public StatusRecord4 Record
	{
		get { return _record; }
		set { _record = value; }
	}

	// Constructors
	public RecordBox()
	{
		// Needed for the same reason as in TokenEntry: deserialize fills the record in place and
		// cannot run with a null one.
		_record = new StatusRecord4();
	}
	public RecordBox(StatusRecord4 l_record)
	{
		_record = l_record;
	}

	// Methods
	public byte[] ToBytes()
	{
		byte[] _cgen_bits = new byte[serialLength()];
		serialize(_cgen_bits, 0);
		return _cgen_bits;
	}

	// Serialize this structure into a byte array.  'dest' is the destination, and
	// 'offset' is an offset into that destination. The return value is the new
	// offset, which is the old offset + the number of bytes written.
	public int serialize(byte[] _cgen_dest, int _cgen_offset)
	{
		// Adds no header or tag of its own, so its bytes are exactly the bytes of the wrapped
		// record.
		_cgen_offset = Record.serialize(_cgen_dest, _cgen_offset);
		return _cgen_offset;
	}
	public static RecordBox FromBytes(byte[] _cgen_bits)
	{
		return FromBytes(_cgen_bits, 0);
	}

	// Deserialize a class of this type out of 'src', an array of bytes representing
	// the serialized form of this structure.
	public static RecordBox FromBytes(byte[] _cgen_src, int _cgen_offset)
	{
		RecordBox r = new RecordBox();
		r.deserialize(_cgen_src, _cgen_offset);
		return r;
	}

	// Deserialize this structure out of 'src'.
	public int deserialize(byte[] _cgen_src, int _cgen_offset)
	{
		_cgen_offset = Record.deserialize(_cgen_src, _cgen_offset);
		return _cgen_offset;
	}

	// How long is the array that this structure would
	// serialize into?
	public int serialLength()
	{
		int ret = 0;
		ret += Record.serialLength();
		return ret;
	}
	public override string ToString()
	{
		string _cgenOutput = StringLookup.GetString(23614);
		_cgenOutput += StringLookup.GetString(30287);
		_cgenOutput += Record.ToString();
		_cgenOutput += StringLookup.GetString(24020);
		return _cgenOutput;
	}
}

namespace Oblania.Types
{
public class Packet2 : IRecordSerializer
{

	byte _tag;
	TokenEntry _payload;
	public byte Tag
	{
		get { return _tag; }
		set { _tag = value; }
	}
	public TokenEntry Payload
	{
		get { return _payload; }
		set { _payload = value; }
	}

	// Constructors
	public Packet2()
	{
		// Creates the payload up front so deserialize has an object to decode into after reading
		// the tag.
		_payload = new TokenEntry();
	}
	public Packet2(byte l_tag, TokenEntry l_payload)
	{
		_tag = l_tag;
		_payload = l_payload;
	}

	// Methods
	public byte[] ToBytes()
	{
		byte[] _cgen_bits = new byte[serialLength()];
		serialize(_cgen_bits, 0);
		return _cgen_bits;
	}

	// Serialize this structure into a byte array.  'dest' is the destination, and
	// 'offset' is an offset into that destination. The return value is the new
	// offset, which is the old offset + the number of bytes written.
	public int serialize(byte[] _cgen_dest, int _cgen_offset)
	{
		// One tag byte precedes the payload, which is why serialLength adds 1 ahead of the
		// payload's length; e.g. 1 + token size + 16 + state size.
		_cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, Tag);
		_cgen_offset = Payload.serialize(_cgen_dest, _cgen_offset);
		return _cgen_offset;
	}
	public static Packet2 FromBytes(byte[] _cgen_bits)
	{
		return FromBytes(_cgen_bits, 0);
	}

	// Deserialize a class of this type out of 'src', an array of bytes representing
	// the serialized form of this structure.
	public static Packet2 FromBytes(byte[] _cgen_src, int _cgen_offset)
	{
		Packet2 r = new Packet2();
		r.deserialize(_cgen_src, _cgen_offset);
		return r;
	}

	// Deserialize this structure out of 'src'.
	public int deserialize(byte[] _cgen_src, int _cgen_offset)
	{
		// The tag is read before the payload so the payload starts one byte after the given
		// offset.
		_cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out _tag);
		_cgen_offset = Payload.deserialize(_cgen_src, _cgen_offset);
		return _cgen_offset;
	}

	// How long is the array that this structure would
	// serialize into?
	public int serialLength()
	{
		int ret = 0;
		ret += 1;
		ret += Payload.serialLength();
		return ret;
	}
	public override string ToString()
	{
		string _cgenOutput = StringLookup.GetString(23614);
		_cgenOutput += StringLookup.GetString(20835);
		_cgenOutput += StringLookup.GetString(23326) + Tag.ToString(StringLookup.GetString(23495));
		_cgenOutput += StringLookup.GetString(23589);
		_cgenOutput += StringLookup.GetString(30259);
		_cgenOutput += Payload.ToString();
		_cgenOutput += StringLookup.GetString(24020);
		return _cgenOutput;
	}
}
}

public class Frame : IRecordSerializer
{

	RecordBox _content;
	public RecordBox Content
	{
		get { return _content; }
		set { _content = value; }
	}

	// Constructors
	public Frame()
	{
		// Creates the content up front so deserialize can decode into it; the frame writes nothing
		// itself, so its length equals the content's length.
		_content = new RecordBox();
	}
	public Frame(RecordBox l_content)
	{
		_content = l_content;
	}

	// Methods
	public byte[] ToBytes()
	{
		byte[] _cgen_bits = new byte[serialLength()];
		serialize(_cgen_bits, 0);
		return _cgen_bits;
	}

	// Serialize this structure into a byte array.  'dest' is the destination, and
	// 'offset' is an offset into that destination. The return value is the new
	// offset, which is the old offset + the number of bytes written.
	public int serialize(byte[] _cgen_dest, int _cgen_offset)
	{
		_cgen_offset = Content.serialize(_cgen_dest, _cgen_offset);
		return _cgen_offset;
	}
	public static Frame FromBytes(byte[] _cgen_bits)
	{
		return FromBytes(_cgen_bits, 0);
	}

	// Deserialize a class of this type out of 'src', an array of bytes representing
	// the serialized form of this structure.
	public static Frame FromBytes(byte[] _cgen_src, int _cgen_offset)
	{
		Frame r = new Frame();
		r.deserialize(_cgen_src, _cgen_offset);
		return r;
	}

	// Deserialize this structure out of 'src'.
	public int deserialize(byte[] _cgen_src, int _cgen_offset)
	{
		_cgen_offset = Content.deserialize(_cgen_src, _cgen_offset);
		return _cgen_offset;
	}

	// How long is the array that this structure would
	// serialize into?
	public int serialLength()
	{
		int ret = 0;
		ret += Content.serialLength();
		return ret;
	}
	public override string ToString()
	{
		string _cgenOutput = StringLookup.GetString(23614);
		_cgenOutput += StringLookup.GetString(30250);
		_cgenOutput += Content.ToString();
		_cgenOutput += StringLookup.GetString(24020);
		return _cgenOutput;
	}
}
