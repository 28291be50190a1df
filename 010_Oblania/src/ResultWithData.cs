/// <summary>
/// Pairs a one-byte result code with a fixed block of ResultDataLength (20) data bytes, laid out
/// result first. The encoded size is 1 + 20 = 21 bytes. Decoding goes through the default
/// constructor, which allocates the 20-byte Data array that Deserialize fills in place.
/// </summary>
public class ResultWithData : IGroupCodec
{
    public const uint ResultDataLength = 20;
    private byte _result;
    private byte[] _data;

    public byte Result
    {
        get
        {
            return _result;
        }
        set
        {
            _result = value;
        }
    }

    public byte[] Data
    {
        get
        {
            return _data;
        }
        set
        {
            _data = value;
        }
    }

    public ResultWithData()
    {
        _data = new byte[ResultDataLength];
    }

    /// <summary>
    /// Data is kept as passed; Serialize and ToString read its first 20 entries, so it must hold at
    /// least 20 bytes.
    /// </summary>
    public ResultWithData(byte result, byte[] data)
    {
        this._result = result;
        this._data = data;
    }

    public byte[] ToBytes()
    {
        byte[] buf = new byte[SerialLength()];
        Serialize(buf, 0);
        return buf;
    }

    public int Serialize(byte[] buf, int offset)
    {
        offset = PrimitiveCodec.WriteByte(buf, offset, Result);
        // Only the first ResultDataLength entries are written, and any extra bytes in Data are
        // ignored.
        for (int _i = 0; _i < ResultDataLength; _i++)
        {
            offset = PrimitiveCodec.WriteByte(buf, offset, Data[_i]);
        }
        return offset;
    }

    public static ResultWithData FromBytes(byte[] buf)
    {
        return FromBytesAt(buf, 0);
    }

    public static ResultWithData FromBytesAt(byte[] buf, int offset)
    {
        ResultWithData result = new ResultWithData();
        result.Deserialize(buf, offset);
        return result;
    }

    public int Deserialize(byte[] buf, int offset)
    {
        offset = PrimitiveCodec.ReadByte(buf, offset, out _result);
        for (int _i = 0; _i < ResultDataLength; _i++)
        {
            // Overwrites the existing _data array element by element instead of allocating a new
            // one.
            offset = PrimitiveCodec.ReadByte(buf, offset, out _data[_i]);
        }
        return offset;
    }

    public int SerialLength()
    {
        int length = 0;
        length++;
        length += (int)ResultDataLength;
        return length;
    }


    public override string ToString()
    {
        string str = "{";
        str += "result: ";
        // Each byte prints as two hex digits, e.g. a result of 1 shows as 0x01.
        str += "0x" + Result.ToString("x2");
        str += ", ";
        str += "data: ";
        string delim = "[";
        uint i;
        for (i = 0; i < ResultDataLength; i++)
        {
            str += delim;
            str += "0x" + Data[i].ToString("x2");
            delim = ", ";
        }
        str += "]";
        str += "}\n";
        return str;
    }
}
