/*
 * Carries one 32-bit register value and encodes it as exactly 4 bytes through PrimitiveCodec.
 * ToByteArray allocates serialLength bytes and serializes at offset 0. FromBytesAt builds an empty
 * instance and deserializes into it from the given offset, ignoring the returned end offset.
 */
#pragma warning disable CS0219
#pragma warning disable CS1591

public class RegisterRead : SerializableBase
{
    private uint readRegister;

    public uint ReadRegister { get { return readRegister; } set { readRegister = value; } }

    public RegisterRead()
    {
    }

    public RegisterRead(uint readRegister)
    {
        this.readRegister = readRegister;
    }

    public byte[] ToByteArray()
    {
        byte[] _cgen_dest = new byte[serialLength()];
        serialize(_cgen_dest, 0);
        return _cgen_dest;
    }

    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        _cgen_offset = PrimitiveCodec.WriteUInt32(_cgen_dest, _cgen_offset, this.ReadRegister);

        return _cgen_offset;
    }

    public static RegisterRead FromBytes(byte[] bytes)
    {
        return FromBytesAt(bytes, 0);
    }

    public static RegisterRead FromBytesAt(byte[] bytes, int offset)
    {
        RegisterRead _cgen_obj = new RegisterRead();
        _cgen_obj.deserialize(bytes, offset);
        return _cgen_obj;
    }

    /// <summary>
    /// Consumes 4 bytes and returns the offset after them, so offset 2 returns 6 and a caller can
    /// read the next field from there.
    /// </summary>
    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        _cgen_offset = PrimitiveCodec.ReadUInt32(_cgen_src, _cgen_offset, out this.readRegister);

        return _cgen_offset;
    }

    public int serialLength()
    {
        int _cgen_length = 0;
        _cgen_length += 4;

        return _cgen_length;
    }

    /// <summary>Returns a human readable string representation of the object.</summary>
    public override string ToString()
    {
        string outStr = "{";

        outStr += "readRegister: ";
        // The x8 format pads to eight hex digits, so 255 prints as 0x000000ff.
        outStr += "0x"+this.ReadRegister.ToString("x8");

        outStr += "}\n";
        return outStr;
    }
}
