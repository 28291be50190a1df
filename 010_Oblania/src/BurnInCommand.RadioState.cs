/// <summary>
/// Encodes and decodes a burn-in command as a command-set byte, an opcode and, only when the opcode
/// is kBurnInOpcode_ForceRadioState, a trailing RadioState block. serialize, deserialize,
/// serialLength and ToString all branch on Opcode with the same test, so the byte layout grows by
/// RadioState.GetSize() for that one opcode. ToBytes sizes its buffer with serialLength before
/// writing. FromBytesAt builds a default instance first, so a RadioState object exists for Read to
/// fill. Each codec method returns the offset just past what it handled, which lets callers chain
/// fields.
/// </summary>
public class BurnInCommand : SerializableBase
{
    // Private data members.
    private byte commandSet;
    private EnumCodec.TBurnInOpcode opcode;
    private RadioState radioState;  // Used when opcode is kBurnInOpcode_ForceRadioState.

    // Accessors and mutators.
    public byte CommandSet
    {
        get { return commandSet; }
        set { commandSet = value; }
    }

    public EnumCodec.TBurnInOpcode Opcode
    {
        get { return opcode; }
        set { opcode = value; }
    }

    public RadioState RadioState
    {
        get { return radioState; }
        set { radioState = value; }
    }

    // Default constructor.
    public BurnInCommand()
    {
        // The RadioState is created here so that deserialize can call RadioState.Read on it when
        // the decoded opcode asks for one.
        RadioState = new RadioState();
    }

    // Construct from values
    public BurnInCommand(byte _set, EnumCodec.TBurnInOpcode _opcode, RadioState _controller_radio_state)
    {
        commandSet = _set;
        opcode = _opcode;
        radioState = _controller_radio_state;
    }

    // Serialize the object and return the data.
    public byte[] ToBytes()
    {
        // serialLength applies the same opcode test as serialize, so the array fits exactly: one
        // byte for the set, plus the opcode's size, plus RadioState.GetSize() only for
        // ForceRadioState.
        byte[] dest = new byte[serialLength()];
        this.serialize(dest, 0);
        return dest;
    }

    // Serialize the object into the given array.
    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        // Serialize each member of the object
        _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, CommandSet);

        _cgen_offset = EnumCodec.WriteBurnInOpcode(_cgen_dest, _cgen_offset, Opcode);

        // For any other opcode the message ends right after the opcode, and whatever RadioState
        // holds is not written.
        if (Opcode == EnumCodec.TBurnInOpcode.kBurnInOpcode_ForceRadioState)
        {
            _cgen_offset = RadioState.Write(_cgen_dest, _cgen_offset);
        }

        return _cgen_offset;
    }

    public static BurnInCommand FromBytes(byte[] _cgen_src)
    {
        return FromBytesAt(_cgen_src, 0);
    }
    public static BurnInCommand FromBytesAt(byte[] _cgen_src, int _cgen_offset)
    {
        BurnInCommand newObj = new BurnInCommand();
        // The offset returned by deserialize is dropped here, so callers that need to know where
        // the next data starts should call deserialize themselves.
        newObj.deserialize(_cgen_src, _cgen_offset);
        return newObj;
    }

    // Deserialize from the passed array.
    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        // Deserialize each member of the object.
        _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out commandSet);

        _cgen_offset = EnumCodec.ReadBurnInOpcode(_cgen_src, _cgen_offset, out opcode);

        // Opcode is the value just decoded into the opcode field, so the incoming bytes decide
        // whether the optional block is read.
        if (Opcode == EnumCodec.TBurnInOpcode.kBurnInOpcode_ForceRadioState)
        {
            // Read fills the existing RadioState in place, which is why FromBytesAt starts from
            // the default constructor.
            _cgen_offset = RadioState.Read(_cgen_src, _cgen_offset);
        }

        return _cgen_offset;
    }

    // Return the number of bytes that serialize()/deserialize() expect.
    public int serialLength()
    {
        int byte_count = 0;

        // One byte for CommandSet, matching the WriteByte and ReadByte pair.
        byte_count += 1;

        byte_count += EnumCodec.SizeOfBurnInOpcode(Opcode);

        {
            EnumCodec.TBurnInOpcode opcode = this.Opcode;
            if (opcode == EnumCodec.TBurnInOpcode.kBurnInOpcode_ForceRadioState)
            {
                byte_count += RadioState.GetSize();
            }
        }
        return byte_count;
    }

    // Return a string representation of the object.
    public override string ToString()
    {
        string resultString = "{";

        resultString += "set: ";
        resultString += "0x" + CommandSet.ToString("x2");

        resultString += ", ";

        resultString += "opcode: ";
        resultString += Opcode.ToString();

        resultString += ", ";

        {
            EnumCodec.TBurnInOpcode opcode = this.Opcode;
            if (opcode == EnumCodec.TBurnInOpcode.kBurnInOpcode_ForceRadioState)
            {
                resultString += "controller_radio_state: ";
                resultString += RadioState.ToString();
            }

            resultString += "}\n";

            return resultString;
        }
    }
}
