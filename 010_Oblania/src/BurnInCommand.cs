/// <summary>
/// Encodes and decodes a command record made of one byte, an opcode written through EnumCodec, and
/// a BytePair6 body that appears on the wire only when the opcode is kBurnInOpcode_ForceRadioState.
/// ToBytes sizes a buffer with serialLength and then fills it with serialize. The opcode switch in
/// serialize, deserialize and serialLength must therefore stay in step, or the buffer will not
/// match what is written. FromBytesAt builds a default instance, whose body already exists, and
/// lets deserialize read into it.
/// </summary>
public class BurnInCommand : IRecordSerializer
{
    byte parameter1;
    EnumCodec.TBurnInOpcode opcode;
    BytePair6 parameterOptional;

    public byte Channel
    {
        get { return parameter1; }
        set { parameter1 = value; }
    }
    public EnumCodec.TBurnInOpcode Opcode
    {
        get { return opcode; }
        set { opcode = value; }
    }
    public BytePair6 Body
    {
        get { return parameterOptional; }
        set { parameterOptional = value; }
    }
	public BurnInCommand() {
		// The body is created here because deserialize calls ReadFrom on this existing instance
		// and does not create one.
		parameterOptional = new BytePair6();
	}

	public BurnInCommand(byte _parameter1, EnumCodec.TBurnInOpcode _opcode, BytePair6 _parameterOptional) {
		parameter1 = _parameter1;
		opcode = _opcode;
		parameterOptional = _parameterOptional; 
	}

	public byte[] ToBytes() {
		byte[] buffer = new byte[this.serialLength()];
		this.serialize(buffer, 0);
		return buffer;
	}

	public int serialize(byte[] _cgen_dest, int _cgen_offset) {
		_cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, parameter1);
		// uint8 parameter1
		// TBurnInOpcode opcode
		_cgen_offset = EnumCodec.WriteBurnInOpcode(_cgen_dest, _cgen_offset, opcode);
		// Only ForceRadioState carries the body, and for every other opcode the record ends after
		// the opcode. A new opcode with a body needs a case here and in deserialize, serialLength
		// and ToString.
		switch (opcode) {
			case EnumCodec.TBurnInOpcode.kBurnInOpcode_ForceRadioState:
				_cgen_offset = parameterOptional.SerializeTo(_cgen_dest, _cgen_offset);
				break;
			default:
				break;
		}
		return _cgen_offset;
	}
	public static BurnInCommand FromBytes(byte[] _cgen_src) {
		return FromBytesAt(_cgen_src, 0);
	}

	public static BurnInCommand FromBytesAt(byte[] _cgen_src, int _cgen_offset) {
		BurnInCommand _cgen_obj = new BurnInCommand();
		_cgen_obj.deserialize(_cgen_src, _cgen_offset);
		return _cgen_obj;
	}

	public int deserialize(byte[] _cgen_src, int _cgen_offset) {
		_cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out parameter1);
		// uint8 parameter1
		// TBurnInOpcode opcode
		_cgen_offset = EnumCodec.ReadBurnInOpcode(_cgen_src, _cgen_offset, out opcode);
		// The opcode just read decides whether the body follows; for other opcodes the body keeps
		// whatever it held before the call.
		switch (opcode) {
			case EnumCodec.TBurnInOpcode.kBurnInOpcode_ForceRadioState:
				_cgen_offset = parameterOptional.ReadFrom(_cgen_src, _cgen_offset);
				break;
			default:
				break;
		}
		return _cgen_offset;
	}

	public int serialLength() {
		int length = 0;

		length += 1; // uint8 parameter1
		// TBurnInOpcode opcode
		length += EnumCodec.GetBurnInOpcodeSize(opcode);
		switch (opcode) {
			case EnumCodec.TBurnInOpcode.kBurnInOpcode_ForceRadioState:
				length += parameterOptional.GetSize();
				break;
			default:
				break;
		}
		return length;
	}
	
	public override string ToString() {
		string sOut = "";

		sOut += "{";
		sOut += "\"parameter1\":";
		sOut += parameter1.ToString("d");
		sOut += ",";
		sOut += "\"opcode\":";
		sOut += opcode;
		sOut += ",";
		switch (opcode) {
			case EnumCodec.TBurnInOpcode.kBurnInOpcode_ForceRadioState:
				sOut += "\"parameterOptional\":";
				sOut += parameterOptional.ToString();
				break;
			default:
				break;
		}
		sOut += "}";

		return sOut;
	}
}
