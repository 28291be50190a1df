/// <summary>
/// Encodes a radio test request as an EnumCodec test name followed by exactly ArgCount (20)
/// argument bytes. Serialize, Deserialize, SerialLength and ToString all loop over ArgCount rather
/// than Args.Length. FromBytesAt relies on the default constructor allocating a 20-byte Args array,
/// which Deserialize then fills in place.
/// </summary>
public class RadioTestCommand : IGroupCodec
{
    public const uint ArgCount = 20;
    private EnumCodec.RadioTestName _testName;
    private byte[] _args;

    public EnumCodec.RadioTestName TestName
    {
        get
        {
            return _testName;
        }
        set
        {
            _testName = value;
        }
    }

    public byte[] Args
    {
        get
        {
            return _args;
        }
        set
        {
            _args = value;
        }
    }

    public RadioTestCommand()
    {
        _args = new byte[ArgCount];
    }

    /// <summary>
    /// Args is stored as given; Serialize and ToString index it from 0 through 19, so it needs at
    /// least 20 bytes.
    /// </summary>
    public RadioTestCommand(EnumCodec.RadioTestName testName, byte[] args)
    {
        this._testName = testName;
        this._args = args;
    }

    public byte[] ToBytes()
    {
        byte[] buf = new byte[SerialLength()];
        Serialize(buf, 0);
        return buf;
    }

    public int Serialize(byte[] buf, int offset)
    {
        offset = EnumCodec.WriteRadioTestName(buf, offset, TestName);
        for (int _i = 0; _i < ArgCount; _i++)
        {
            offset = PrimitiveCodec.WriteByte(buf, offset, Args[_i]);
        }
        return offset;
    }

    public static RadioTestCommand FromBytes(byte[] buf)
    {
        return FromBytesAt(buf, 0);
    }

    public static RadioTestCommand FromBytesAt(byte[] buf, int offset)
    {
        RadioTestCommand result = new RadioTestCommand();
        result.Deserialize(buf, offset);
        return result;
    }

    public int Deserialize(byte[] buf, int offset)
    {
        offset = EnumCodec.ReadRadioTestName(buf, offset, out _testName);
        for (int _i = 0; _i < ArgCount; _i++)
        {
            offset = PrimitiveCodec.ReadByte(buf, offset, out _args[_i]);
        }
        return offset;
    }

    public int SerialLength()
    {
        int length = 0;
        length += EnumCodec.GetRadioTestNameSize(TestName);
        // For example, if the name encodes in one byte, the total is 1 + 20 = 21.
        length += (int)ArgCount;
        return length;
    }


    public override string ToString()
    {
        string str = "{";
        str += "testName: ";
        str += TestName.ToString();
        str += ", ";
        str += "args: ";
        string delim = "[";
        // Prints every argument, e.g. [0x00, 0x01, ...]; the first delimiter is the opening
        // bracket and later ones are commas.
        for (uint i = 0; i < ArgCount; i++)
        {
            str += delim;
            str += "0x" + Args[i].ToString("x2");
            delim = ", ";
        }
        str += "]";
        str += "}\n";
        return str;
    }
}
