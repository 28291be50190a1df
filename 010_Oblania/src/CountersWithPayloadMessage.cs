/*
 * Encodes two uint counters, a one-byte count and up to 32 payload bytes, in that order, and the
 * count decides how many payload bytes are written, read, measured and printed. Every loop stops
 * at the smaller of ByteCount and 32, so serialize, deserialize and serialLength agree on the byte
 * total, while the count byte itself is stored unclamped. FromBytesAt reads into the 32-byte array
 * made by the parameterless constructor.
 */
using System;

public class CountersWithPayloadMessage : IRecordSerializer {
	private uint _cgen_firstCounter;
	private uint _cgen_secondCounter;
	private byte _cgen_byteCount;
	private byte[] _cgen_payload;

	public uint FirstCounter {
		get {
			return _cgen_firstCounter;
		}
		set {
			_cgen_firstCounter = value;
		}
	}

	public uint SecondCounter {
		get {
			return _cgen_secondCounter;
		}
		set {
			_cgen_secondCounter = value;
		}
	}

	public byte ByteCount {
		get {
			return _cgen_byteCount;
		}
		set {
			_cgen_byteCount = value;
		}
	}

	public byte[] Payload {
		get {
			return _cgen_payload;
		}
		set {
			_cgen_payload = value;
		}
	}
	/// <summary>
	/// The loops and the constructor use the literal 32 rather than this constant, so each must be
	/// changed together with it.
	/// </summary>
	public const uint MaxPayloadLength = 32;

	public CountersWithPayloadMessage() {
		_cgen_payload = new byte[32];
	}

	public CountersWithPayloadMessage(uint firstCounter, uint secondCounter, byte byteCount, byte[] payload) {
		_cgen_firstCounter = firstCounter;
		_cgen_secondCounter = secondCounter;
		_cgen_byteCount = byteCount;
		// The payload array is stored as passed, not copied; it must hold at least min(byteCount,
		// 32) bytes or serialize throws IndexOutOfRangeException, and deserialize on this instance
		// writes into the caller's array.
		_cgen_payload = payload;
	}

	public byte[] ToBytes() {
		byte[] retval = new byte[serialLength()];

		serialize(retval, 0);
		return retval;
	}

	public int serialize(byte[] _cgen_dest, int _cgen_offset) {
		_cgen_offset = BigEndianCodec.WriteUInt32(_cgen_dest, _cgen_offset, FirstCounter);
		_cgen_offset = BigEndianCodec.WriteUInt32(_cgen_dest, _cgen_offset, SecondCounter);
		_cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, ByteCount);
		for (int _cgen_i0 = 0; _cgen_i0 < ByteCount && _cgen_i0 < 32; _cgen_i0++) {
			_cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, Payload[_cgen_i0]);
		}
		return _cgen_offset;
	}

	public static CountersWithPayloadMessage FromBytes(byte[] dat) {
		return FromBytesAt(dat, 0);
	}

	public static CountersWithPayloadMessage FromBytesAt(byte[] dat, int tip) {
		CountersWithPayloadMessage _cgen_val = new CountersWithPayloadMessage();
		_cgen_val.deserialize(dat, tip);

		return _cgen_val;
	}

	public int deserialize(byte[] _cgen_src, int _cgen_offset) {
		_cgen_offset = BigEndianCodec.ReadUInt32(_cgen_src, _cgen_offset, out _cgen_firstCounter);
		_cgen_offset = BigEndianCodec.ReadUInt32(_cgen_src, _cgen_offset, out _cgen_secondCounter);
		_cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out _cgen_byteCount);
		// Bytes are read into the existing array, so an instance built with a shorter payload
		// array fails here when ByteCount exceeds that array's length.
		for (int _cgen_i0 = 0; _cgen_i0 < ByteCount && _cgen_i0 < 32; _cgen_i0++) {
			_cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out _cgen_payload[_cgen_i0]);
		}
		return _cgen_offset;
	}

	public int serialLength() {
		int retval = 0;

		retval += 4;
		retval += 4;
		retval += 1;
		// Example: ByteCount 5 gives 4 + 4 + 1 + 5 = 14 bytes; ByteCount 40 gives 4 + 4 + 1 + 32 =
		// 41, while the count byte still holds 40.
		retval += (int)Math.Min((int)ByteCount, 32);
		return retval;
	}

	public override string ToString() {
		string str = StringLookup.GetString(23614);
		str += StringLookup.GetString(17391);
		str += StringLookup.GetString(23326)+FirstCounter.ToString(StringLookup.GetString(23549));
		str += StringLookup.GetString(23589);
		str += StringLookup.GetString(17363);
		str += StringLookup.GetString(23326)+SecondCounter.ToString(StringLookup.GetString(23549));
		str += StringLookup.GetString(23589);
		str += StringLookup.GetString(22143);
		str += StringLookup.GetString(23326)+ByteCount.ToString(StringLookup.GetString(23495));
		str += StringLookup.GetString(23589);
		str += StringLookup.GetString(22051);
		string _cgen_l1 = StringLookup.GetString(23497);
		for (int _cgen_i0 = 0; _cgen_i0 < ByteCount && _cgen_i0 < 32; _cgen_i0++) {
			str += _cgen_l1;
			str += StringLookup.GetString(23326)+Payload[_cgen_i0].ToString(StringLookup.GetString(23495));
			_cgen_l1 = StringLookup.GetString(23589);
		}
		str += StringLookup.GetString(23479);
		str += StringLookup.GetString(24020);

		return str;
	}

}
