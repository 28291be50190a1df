/*
 * Serializes a lifetime-count status followed by a uint count. The status goes through EnumCodec,
 * whose length is asked per value, and the count goes through BigEndianCodec as 4 bytes. serialize
 * and deserialize chain the offset so the count starts right after however many bytes the status
 * used, and the returned offset points past the count.
 */
using System;

public class LifetimeStatusAndCountMessage : IRecordSerializer {
	private EnumCodec.AcdcLifetimecountStatus _cgen_lifetimeStatus;
	private uint _cgen_count;

	public EnumCodec.AcdcLifetimecountStatus LifetimeStatus {
		get {
			return _cgen_lifetimeStatus;
		}
		set {
			_cgen_lifetimeStatus = value;
		}
	}

	public uint Count {
		get {
			return _cgen_count;
		}
		set {
			_cgen_count = value;
		}
	}

	public LifetimeStatusAndCountMessage() {
	}

	public LifetimeStatusAndCountMessage(EnumCodec.AcdcLifetimecountStatus lifetimeStatus, uint count) {
		_cgen_lifetimeStatus = lifetimeStatus;
		_cgen_count = count;
	}

	public byte[] ToBytes() {
		byte[] retval = new byte[serialLength()];

		serialize(retval, 0);
		return retval;
	}

	public int serialize(byte[] _cgen_dest, int _cgen_offset) {
		_cgen_offset = EnumCodec.WriteAcdcLifetimecountStatus(_cgen_dest, _cgen_offset, LifetimeStatus);
		_cgen_offset = BigEndianCodec.WriteUInt32(_cgen_dest, _cgen_offset, Count);
		return _cgen_offset;
	}

	public static LifetimeStatusAndCountMessage FromBytes(byte[] dat) {
		return FromBytesAt(dat, 0);
	}

	public static LifetimeStatusAndCountMessage FromBytesAt(byte[] dat, int tip) {
		LifetimeStatusAndCountMessage _cgen_val = new LifetimeStatusAndCountMessage();
		_cgen_val.deserialize(dat, tip);

		return _cgen_val;
	}

	public int deserialize(byte[] _cgen_src, int _cgen_offset) {
		_cgen_offset = EnumCodec.ReadAcdcLifetimecountStatus(_cgen_src, _cgen_offset, out _cgen_lifetimeStatus);
		// The count's read position depends on the status length just consumed, so the two reads
		// must stay in this order and match the write order in serialize.
		_cgen_offset = BigEndianCodec.ReadUInt32(_cgen_src, _cgen_offset, out _cgen_count);
		return _cgen_offset;
	}

	public int serialLength() {
		int retval = 0;

		retval += EnumCodec.GetAcdcLifetimecountStatusLength(LifetimeStatus);
		// If the status encodes in 1 byte, the message totals 1 + 4 = 5 bytes.
		retval += 4;
		return retval;
	}

	public override string ToString() {
		string str = StringLookup.GetString(23614);
		str += StringLookup.GetString(21419);
		str += ((System.Object)LifetimeStatus).ToString();
		str += StringLookup.GetString(23589);
		str += StringLookup.GetString(17156);
		str += StringLookup.GetString(23326)+Count.ToString(StringLookup.GetString(23549));
		str += StringLookup.GetString(24020);

		return str;
	}

}
