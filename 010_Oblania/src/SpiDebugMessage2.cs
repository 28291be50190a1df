/// <summary>
/// Encodes an SPI debug message as an opcode followed by a payload that depends on the opcode. Only
/// kSPIDebugCommand_queryErrorsResponse carries a payload, an ErrorCounters2 block; every other
/// opcode encodes as the opcode alone. Serialize, Deserialize, SerialLength and ToString each
/// switch on Opcode the same way, so adding a payload case means updating all four.
/// </summary>
public class SpiDebugMessage2 : IGroupCodec
{
    private EnumCodec.SPIDebugCommand _opcode;
    private ErrorCounters2 _queryErrorsResponse;

    public EnumCodec.SPIDebugCommand Opcode
    {
        get
        {
            return _opcode;
        }
        set
        {
            _opcode = value;
        }
    }

    public ErrorCounters2 QueryErrors
    {
        get
        {
            return _queryErrorsResponse;
        }
        set
        {
            _queryErrorsResponse = value;
        }
    }

    public SpiDebugMessage2()
    {
        // The counters are created here so Deserialize can fill them in place when the decoded
        // opcode is queryErrorsResponse.
        QueryErrors = new ErrorCounters2();
    }

    /// <summary>
    /// queryErrorsResponse must be non-null when opcode is queryErrorsResponse, because Serialize,
    /// SerialLength and ToString call into it.
    /// </summary>
    public SpiDebugMessage2(EnumCodec.SPIDebugCommand opcode, ErrorCounters2 queryErrorsResponse)
    {
        this._opcode = opcode;
        this._queryErrorsResponse = queryErrorsResponse;
    }

    public byte[] ToBytes()
    {
        byte[] buf = new byte[SerialLength()];
        Serialize(buf, 0);
        return buf;
    }

    public int Serialize(byte[] buf, int offset)
    {
        offset = EnumCodec.WriteSPIDebugCommand(buf, offset, Opcode);
        switch (Opcode)
        {
            case EnumCodec.SPIDebugCommand.kSPIDebugCommand_queryErrorsResponse:
                offset = QueryErrors.Serialize(buf,offset);
                break;
        }
        return offset;
    }

    public static SpiDebugMessage2 FromBytes(byte[] buf)
    {
        return FromBytesAt(buf, 0);
    }

    public static SpiDebugMessage2 FromBytesAt(byte[] buf, int offset)
    {
        SpiDebugMessage2 result = new SpiDebugMessage2();
        result.Deserialize(buf, offset);
        return result;
    }

    public int Deserialize(byte[] buf, int offset)
    {
        offset = EnumCodec.ReadSPIDebugCommand(buf, offset, out _opcode);
        // Opcode now holds the value just read, so the switch picks the payload from the input
        // rather than from earlier state.
        switch (Opcode)
        {
            case EnumCodec.SPIDebugCommand.kSPIDebugCommand_queryErrorsResponse:
                offset = QueryErrors.Deserialize(buf,offset);
                break;
        }
        return offset;
    }

    public int SerialLength()
    {
        int length = 0;
        length += EnumCodec.SizeOfSPIDebugCommand(Opcode);
        switch (Opcode)
        {
            case EnumCodec.SPIDebugCommand.kSPIDebugCommand_queryErrorsResponse:
                // For queryErrorsResponse this adds the three counter bytes, giving the opcode's
                // size plus 3.
                length += QueryErrors.SerialLength();
                break;
        }
        return length;
    }


    public override string ToString()
    {
        string str = "{";
        str += "opcode: ";
        str += Opcode.ToString();
        str += ", ";
        switch (Opcode)
        {
            case EnumCodec.SPIDebugCommand.kSPIDebugCommand_queryErrorsResponse:
                str += "queryErrorsResponse: ";
                str += QueryErrors.ToString();
                break;
        }
        str += "}\n";
        return str;
    }
}
