/*
 * Holds a one-byte connection flag and a 32-bit register value, and converts them to and from a
 * fixed 5-byte layout through PrimitiveCodec: the byte first, then the 32-bit value. ToByteArray
 * sizes a buffer with serialLength and fills it with serialize. FromBytesAt builds a default
 * instance and lets deserialize overwrite both fields, dropping the end offset that deserialize
 * returns.
 */
#pragma warning disable CS0219
#pragma warning disable CS1591

public class ConnectionStatus : SerializableBase
{
    private byte connected;
    private uint regValue;

    public byte Connected { get { return connected; } set { connected = value; } }
    public uint RegValue { get { return regValue; } set { regValue = value; } }

    public ConnectionStatus()
    {
    }

    public ConnectionStatus(byte connected, uint regValue)
    {
        this.connected = connected;
        this.regValue = regValue;
    }

    public byte[] ToByteArray()
    {
        byte[] _cgen_dest = new byte[serialLength()];
        serialize(_cgen_dest, 0);
        return _cgen_dest;
    }

    /// <summary>
    /// Returns the offset just past the written bytes so the caller can chain the next field;
    /// writing at offset 10 returns 15.
    /// </summary>
    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, this.Connected);
        _cgen_offset = PrimitiveCodec.WriteUInt32(_cgen_dest, _cgen_offset, this.RegValue);

        return _cgen_offset;
    }

    public static ConnectionStatus FromBytes(byte[] bytes)
    {
        return FromBytesAt(bytes, 0);
    }

    public static ConnectionStatus FromBytesAt(byte[] bytes, int offset)
    {
        ConnectionStatus _cgen_obj = new ConnectionStatus();
        _cgen_obj.deserialize(bytes, offset);
        return _cgen_obj;
    }

    /// <summary>
    /// Reads in the same order serialize writes. Swapping the two steps would put bytes into the
    /// wrong fields.
    /// </summary>
    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out this.connected);
        _cgen_offset = PrimitiveCodec.ReadUInt32(_cgen_src, _cgen_offset, out this.regValue);

        return _cgen_offset;
    }

    public int serialLength()
    {
        int _cgen_length = 0;
        _cgen_length += 1;
        _cgen_length += 4;

        return _cgen_length;
    }

    /// <summary>Returns a human readable string representation of the object.</summary>
    public override string ToString()
    {
        string outStr = "{";

        outStr += "connected: ";
        // With connected 1 and regValue 0x1234 the output is {connected: 0x01, regValue:
        // 0x00001234} followed by a newline.
        outStr += "0x"+this.Connected.ToString("x2");
        outStr += ", ";
        outStr += "regValue: ";
        outStr += "0x"+this.RegValue.ToString("x8");

        outStr += "}\n";
        return outStr;
    }
}
