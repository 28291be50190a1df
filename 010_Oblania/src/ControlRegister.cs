/// <summary>
/// Wraps one 32-bit control word and converts it to and from four bytes through PrimitiveCodec.
/// serialLength returns the constant 4, so ToBytes returns a four-byte array and deserialize
/// returns the offset plus four for chaining.
/// </summary>
public class ControlRegister : SerializableBase
{
    /** Control general behavior of the manager similar to feature toggles in Ethernet. */
    private uint control;

    public uint Control
    {
        get
        {
            return control;
        }
        set
        {
            control = value;
        }
    }

    public ControlRegister()
    {
    }

    public ControlRegister(uint controlValue)
    {
        control = controlValue;
    }

    public byte[] ToBytes()
    {
        byte[] bytes = new byte[serialLength()];
        serialize(bytes, 0);
        return bytes;
    }

    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        _cgen_offset = PrimitiveCodec.WriteUInt32(_cgen_dest, _cgen_offset, this.Control);
        return _cgen_offset;
    }

    public static ControlRegister FromBytes(byte[] data)
    {
        return FromBytesAt(data, 0);
    }

    public static ControlRegister FromBytesAt(byte[] data, int offset)
    {
        ControlRegister val = new ControlRegister();
        val.deserialize(data, offset);
        return val;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        // Reads the four bytes at the offset straight into the backing field, without going
        // through the property setter.
        _cgen_offset = PrimitiveCodec.ReadUInt32(_cgen_src, _cgen_offset, out this.control);
        return _cgen_offset;
    }

    public int serialLength()
    {
        int length = 0;
        length = length + 4;
        return length;
    }

    public override string ToString()
    {
        string text = "{";
        text = text + "control: ";
        // The word prints as eight hex digits, so 1 shows as 0x00000001.
        text = text + "0x" + Control.ToString("x8");
        text = text + "}\n";
        return text;
    }
}
