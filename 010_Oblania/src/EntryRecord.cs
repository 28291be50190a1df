/*
 * Holds one numbered entry out of a total, wrapping a FixtureChannel, and converts it to and from
 * bytes: the Total byte, then the EntryNumber byte, then the FixtureChannel's own encoding.
 * serialLength sizes the buffer that ToBytes fills through serialize. deserialize reads the same
 * fields back in the same order and hands the remaining bytes to the nested channel.
 */
using System;
using System.Linq;

public class EntryRecord : SerializableBase {
	// Set/Get Request/Response member field accessors
	private Byte kTotal_member;
	private Byte kEntryNumber_member;
	private FixtureChannel kConfigEntry_member;

	public Byte Total {
		get {
			return kTotal_member;
		}

		set {
			kTotal_member = value;
		}
	}

	public Byte EntryNumber {
		get {
			return kEntryNumber_member;
		}

		set {
			kEntryNumber_member = value;
		}
	}

	public FixtureChannel ConfigEntry {
		get {
			return kConfigEntry_member;
		}

		set {
			kConfigEntry_member = value;
		}
	}



	// Constructor

	public EntryRecord() {
		// The nested channel must exist before deserialize runs, because deserialize fills the
		// existing ConfigEntry in place rather than creating a new one.
		kConfigEntry_member = new FixtureChannel();
	}

	// Constructor with arguments

	public EntryRecord(Byte kTotal_arg, Byte kEntryNumber_arg, FixtureChannel kConfigEntry_arg) {
		kTotal_member = kTotal_arg;
		kEntryNumber_member = kEntryNumber_arg;
		// Stores the reference as given, so later changes to that FixtureChannel object show up in
		// this record.
		kConfigEntry_member = kConfigEntry_arg;
	}

	public Byte[] ToBytes() {
		Byte[] _bytes = new Byte[serialLength()];
		serialize(_bytes, 0);
		return _bytes;
	}

	public Int32 serialize(Byte[] _cgen_dest, Int32 _cgen_offset) {
		_cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, Total);
		_cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, EntryNumber);
		_cgen_offset = ConfigEntry.serialize(_cgen_dest, _cgen_offset);
		return _cgen_offset;
	}

	public Int32 serialLength() {
		Int32 _Length = 0;

		_Length++;
		_Length++;
		// The nested length changes with the channel's enum values and variable parts; for
		// example, a 20-byte channel makes this record 2 + 20 = 22 bytes.
		_Length += ConfigEntry.serialLength();
		return _Length;
	}

	// Get deserialized transaction from buffer

	public static EntryRecord FromBytes(Byte[] _buffer) {
		return FromBytesAt(_buffer, 0);
	}

	public static EntryRecord FromBytesAt(Byte[] _buffer, Int32 _offset) {
		EntryRecord _retval = new EntryRecord();

		{
			_retval.deserialize(_buffer, _offset);
		}
		return _retval;
	}

	public Int32 deserialize(Byte[] _cgen_src, Int32 _cgen_offset) {
		_cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out kTotal_member);
		_cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out kEntryNumber_member);
		_cgen_offset = ConfigEntry.deserialize(_cgen_src, _cgen_offset);
		return _cgen_offset;
	}

	public override string ToString() {
		var _kDeserialized = "{";

		_kDeserialized += "total: ";
		_kDeserialized += "0x" + (this.Total).ToString("x2");
		_kDeserialized += ",";
		_kDeserialized += " ";
		_kDeserialized += "entryNumber: ";
		_kDeserialized += "0x" + (this.EntryNumber).ToString("x2");
		_kDeserialized += ",";
		_kDeserialized += " ";
		_kDeserialized += "configEntry: ";
		_kDeserialized += (this.ConfigEntry).ToString();
		_kDeserialized += "}";
		_kDeserialized += "\n";
		return _kDeserialized;
	}
}
