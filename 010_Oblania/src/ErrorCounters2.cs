/// <summary>
/// Packs three one-byte error counters, for invalid, write and read commands, into a fixed
/// three-byte record in that order. ToBytes allocates SerialLength bytes and calls Serialize at
/// offset 0. FromBytesAt creates an empty instance and calls Deserialize, which returns the offset
/// just past the record so a caller can keep reading.
/// </summary>
public class ErrorCounters2 : IGroupCodec
{
    private byte _invalidCommandErrors;
    private byte _writeCommandErrors;
    private byte _readCommandErrors;

    public byte InvalidCommandErrors
    {
        get
        {
            return _invalidCommandErrors;
        }
        set
        {
            _invalidCommandErrors = value;
        }
    }

    public byte WriteCommandErrors
    {
        get
        {
            return _writeCommandErrors;
        }
        set
        {
            _writeCommandErrors = value;
        }
    }

    public byte ReadCommandErrors
    {
        get
        {
            return _readCommandErrors;
        }
        set
        {
            _readCommandErrors = value;
        }
    }

    public ErrorCounters2()
    {
    }

    /// <summary>
    /// Arguments are taken in wire order: invalid, then write, then read.
    /// </summary>
    public ErrorCounters2(byte invalidCommandErrors, byte writeCommandErrorss, byte readCommandErrorss)
    {
        this._invalidCommandErrors = invalidCommandErrors;
        this._writeCommandErrors = writeCommandErrorss;
        this._readCommandErrors = readCommandErrorss;
    }

    public byte[] ToBytes()
    {
        byte[] buf = new byte[SerialLength()];
        Serialize(buf, 0);
        return buf;
    }

    public int Serialize(byte[] buf, int offset)
    {
        // Each write returns the next offset; starting at offset 4, the counters land at 4, 5 and
        // 6, and 7 is returned.
        offset = PrimitiveCodec.WriteByte(buf, offset, InvalidCommandErrors);
        offset = PrimitiveCodec.WriteByte(buf, offset, WriteCommandErrors);
        offset = PrimitiveCodec.WriteByte(buf, offset, ReadCommandErrors);
        return offset;
    }

    public static ErrorCounters2 FromBytes(byte[] buf)
    {
        return FromBytesAt(buf, 0);
    }

    public static ErrorCounters2 FromBytesAt(byte[] buf, int offset)
    {
        ErrorCounters2 result = new ErrorCounters2();
        result.Deserialize(buf, offset);
        return result;
    }

    public int Deserialize(byte[] buf, int offset)
    {
        // Reads into the backing fields in the same order Serialize wrote them; swapping these
        // lines would swap the counters.
        offset = PrimitiveCodec.ReadByte(buf, offset, out _invalidCommandErrors);
        offset = PrimitiveCodec.ReadByte(buf, offset, out _writeCommandErrors);
        offset = PrimitiveCodec.ReadByte(buf, offset, out _readCommandErrors);
        return offset;
    }

    public int SerialLength()
    {
        int length = 0;
        // One byte per counter, so the length is always 3.
        length++;
        length++;
        length++;
        return length;
    }


    public override string ToString()
    {
        string str = "{";
        str += "invalidCommandErrors: ";
        // Each counter prints as two lowercase hex digits, so 10 shows as 0x0a.
        str += "0x" + InvalidCommandErrors.ToString("x2");
        str += ", ";
        str += "writeCommandErrorss: ";
        str += "0x" + WriteCommandErrors.ToString("x2");
        str += ", ";
        str += "readCommandErrorss: ";
        str += "0x" + ReadCommandErrors.ToString("x2");
        str += "}\n";
        return str;
    }
}
