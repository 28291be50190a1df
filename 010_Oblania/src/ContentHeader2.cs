/*
 * Reads and writes a header record: a ContentType kind, a 16-bit version, a 32-bit offset, 16-bit
 * flags, a 16-bit dataLength, and then dataLength data bytes capped at MaxDataLength (64).
 * serialize, deserialize, serialLength and ToString all clamp with the same two-part loop
 * condition, so the byte counts written, read, measured and printed agree for any dataLength.
 * ToBytes relies on that agreement when it sizes its buffer from serialLength before serialize
 * fills it.
 */
using System;

public class ContentHeader2 : IRecordSerializer {
	/// <summary>
	/// Upper bound on the data bytes handled, even when dataLength holds a larger value.
	/// </summary>
	public const uint MaxDataLength = 64u;

	EnumCodec.ContentType kind;
	ushort version;
	uint offset;
	ushort flags;
	/// <summary>
	/// Count of meaningful bytes in data; it can exceed 64, but only the first 64 bytes are ever
	/// serialized or read.
	/// </summary>
	ushort dataLength;
	byte[] data;

	public EnumCodec.ContentType Kind {
		get { return kind; }
		set { kind = value; }
	}
	public ushort Version {
		get { return version; }
		set { version = value; }
	}
	public uint Offset {
		get { return offset; }
		set { offset = value; }
	}
	public ushort Flags {
		get { return flags; }
		set { flags = value; }
	}
	public ushort DataLength {
		get { return dataLength; }
		set { dataLength = value; }
	}
	public byte[] Data {
		get { return data; }
		set { data = value; }
	}

	public ContentHeader2() {
		// The full 64-byte buffer is allocated so deserialize can store up to MaxDataLength bytes
		// in place by index.
		data = new byte[MaxDataLength];
	}

	public ContentHeader2(EnumCodec.ContentType _kind, ushort _version, uint _offset, ushort _flags, ushort _dataLength, byte[] _data) {
		kind = _kind;
		version = _version;
		offset = _offset;
		flags = _flags;
		dataLength = _dataLength;
		data = _data;
	}

	public byte[] ToBytes() {
		byte[] buffer = new byte[this.serialLength()];
		this.serialize(buffer, 0);
		return buffer;
	}

	public int serialize(byte[] _cgen_dest, int _cgen_offset) {
		_cgen_offset = EnumCodec.WriteContentType(_cgen_dest, _cgen_offset, kind);
		_cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, version);
		_cgen_offset = BigEndianCodec.WriteUInt32(_cgen_dest, _cgen_offset, offset);
		_cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, flags);
		_cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, dataLength);
		// The loop stops at whichever is smaller: dataLength 5 writes 5 bytes and dataLength 100
		// writes 64, so data must hold at least that many bytes.
		for (int i = 0; i < dataLength && i < MaxDataLength; i++) {
			_cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, data[i]);
		}
		return _cgen_offset;
	}

	public static ContentHeader2 FromBytes(byte[] _cgen_src) {
		return FromBytesAt(_cgen_src, 0);
	}

	public static ContentHeader2 FromBytesAt(byte[] _cgen_src, int _cgen_offset) {
		ContentHeader2 _cgen_obj = new ContentHeader2();
		_cgen_obj.deserialize(_cgen_src, _cgen_offset);
		return _cgen_obj;
	}

	public int deserialize(byte[] _cgen_src, int _cgen_offset) {
		_cgen_offset = EnumCodec.ReadContentType(_cgen_src, _cgen_offset, out kind);
		_cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out version);
		_cgen_offset = BigEndianCodec.ReadUInt32(_cgen_src, _cgen_offset, out offset);
		_cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out flags);
		_cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out dataLength);
		// Bytes are read into the existing data array, so the instance must already hold a buffer
		// of at least the clamped length, as the default constructor provides.
		for (int i = 0; i < dataLength && i < MaxDataLength; i++) {
			_cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out data[i]);
		}
		return _cgen_offset;
	}

	public int serialLength() {
		int length = 0;

		length += EnumCodec.ContentTypeSize(kind);
		length += 2; // uint16 version
		length += 4; // uint32 offset
		length += 2; // uint16 flags
		length += 2; // uint16 dataLength
		// The fixed fields take 10 bytes plus the kind's size. With dataLength 5 that gives 10 +
		// kind size + 5, and with dataLength 100 it gives 10 + kind size + 64.
		length += (int)Math.Min((uint)dataLength, MaxDataLength);

		return length;
	}

	public override string ToString() {
		string sOut = StringLookup.GetString(23614);

		sOut += StringLookup.GetString(22132);
		sOut += kind.ToString();
		sOut += StringLookup.GetString(23589);
		sOut += StringLookup.GetString(20767);
		sOut += StringLookup.GetString(23326) + version.ToString(StringLookup.GetString(23325));
		sOut += StringLookup.GetString(23589);
		sOut += StringLookup.GetString(20737);
		sOut += StringLookup.GetString(23326) + offset.ToString(StringLookup.GetString(23549));
		sOut += StringLookup.GetString(23589);
		sOut += StringLookup.GetString(22116);
		sOut += StringLookup.GetString(23326) + flags.ToString(StringLookup.GetString(23325));
		sOut += StringLookup.GetString(23589);
		sOut += StringLookup.GetString(22121);
		sOut += StringLookup.GetString(23326) + dataLength.ToString(StringLookup.GetString(23325));
		sOut += StringLookup.GetString(23589);
		sOut += StringLookup.GetString(22051);
		string separator = StringLookup.GetString(23497);
		// The first byte is preceded by one separator string and every later byte by another, both
		// looked up by id.
		for (int i = 0; i < dataLength && i < MaxDataLength; i++) {
			sOut += separator;
			sOut += StringLookup.GetString(23326) + data[i].ToString(StringLookup.GetString(23495));
			separator = StringLookup.GetString(23589);
		}
		sOut += StringLookup.GetString(23479);
		sOut += StringLookup.GetString(24020);

		return sOut;
	}
}
