/*
 * Holds a reset flag together with a channel direction and an interface type, and packs them into
 * bytes in that order: one byte for InReset, then the direction and interface values as encoded by
 * EnumCodec. serialLength adds the one flag byte to the sizes EnumCodec reports for the current
 * enum values. ToBytes allocates that many bytes and fills them through serialize, and deserialize
 * reads the three fields back in the same order.
 */
using System;
using System.Linq;

public class ResetChannel : SerializableBase {
	// Set/Get Request/Response member field accessors
	private Byte kInReset_member;
	private EnumCodec.TAIOChannelDirection kDirection_member;
	private EnumCodec.TAIOChannelInterface kInterfaceType_member;

	public Byte InReset {
		get {
			return kInReset_member;
		}

		set {
			kInReset_member = value;
		}
	}

	public EnumCodec.TAIOChannelDirection Direction {
		get {
			return kDirection_member;
		}

		set {
			kDirection_member = value;
		}
	}

	public EnumCodec.TAIOChannelInterface InterfaceType {
		get {
			return kInterfaceType_member;
		}

		set {
			kInterfaceType_member = value;
		}
	}



	// Constructor

	public ResetChannel() {
	}

	// Constructor with arguments

	public ResetChannel(Byte kInReset_arg, EnumCodec.TAIOChannelDirection kDirection_arg, EnumCodec.TAIOChannelInterface kInterfaceType_arg) {
		kInReset_member = kInReset_arg;
		kDirection_member = kDirection_arg;
		kInterfaceType_member = kInterfaceType_arg;
	}

	public Byte[] ToBytes() {
		Byte[] _bytes = new Byte[serialLength()];
		serialize(_bytes, 0);
		return _bytes;
	}

	public Int32 serialize(Byte[] _cgen_dest, Int32 _cgen_offset) {
		_cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, InReset);
		_cgen_offset = EnumCodec.WriteAioChannelDirection(_cgen_dest, _cgen_offset, Direction);
		_cgen_offset = EnumCodec.WriteAioChannelInterface(_cgen_dest, _cgen_offset, InterfaceType);
		return _cgen_offset;
	}

	public Int32 serialLength() {
		Int32 _Length = 0;

		_Length++;
		_Length += EnumCodec.GetAioChannelDirectionSize(Direction);
		// The total depends on the current Direction and InterfaceType values, so it must be
		// computed after they are set; serialize writes exactly these three pieces.
		_Length += EnumCodec.GetAioChannelInterfaceSize(InterfaceType);
		return _Length;
	}

	// Get deserialized transaction from buffer

	public static ResetChannel FromBytes(Byte[] _buffer) {
		return FromBytesAt(_buffer, 0);
	}

	public static ResetChannel FromBytesAt(Byte[] _buffer, Int32 _offset) {
		ResetChannel _retval = new ResetChannel();

		{
			// The end offset returned by deserialize is dropped here, so callers that need to know
			// how many bytes were read must call deserialize themselves.
			_retval.deserialize(_buffer, _offset);
		}
		return _retval;
	}

	public Int32 deserialize(Byte[] _cgen_src, Int32 _cgen_offset) {
		_cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out kInReset_member);
		// Direction is read before InterfaceType to match the order in which serialize writes
		// them.
		_cgen_offset = EnumCodec.ReadAioChannelDirection(_cgen_src, _cgen_offset, out kDirection_member);
		_cgen_offset = EnumCodec.ReadAioChannelInterface(_cgen_src, _cgen_offset, out kInterfaceType_member);
		return _cgen_offset;
	}

	public override string ToString() {
		var _kDeserialized = "{";

		_kDeserialized += "inReset: ";
		_kDeserialized += "0x" + (this.InReset).ToString("x2");
		_kDeserialized += ",";
		_kDeserialized += " ";
		_kDeserialized += "direction: ";
		_kDeserialized += this.Direction;
		_kDeserialized += ",";
		_kDeserialized += " ";
		_kDeserialized += "interfaceType: ";
		_kDeserialized += this.InterfaceType;
		_kDeserialized += "}";
		_kDeserialized += "\n";
		return _kDeserialized;
	}
}
