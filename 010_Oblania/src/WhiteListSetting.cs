/// <summary>
/// Encodes one set byte followed by a fixed word list, whose own Serialize, Deserialize and
/// SerialLength handle the list's part. The length is one plus the list's length. The default
/// constructor creates the list so that a fresh instance can be decoded into.
/// </summary>
public class WhiteListSetting : SerializableBase
{
    /** Set or get the whitelisted NIDs.  Pull by index parameter. */
    private byte set;

    private FixedWordList whiteList;

    public byte Set
    {
        get
        {
            return set;
        }
        set
        {
            set = value;
        }
    }

    public FixedWordList WhiteList
    {
        get
        {
            return whiteList;
        }
        set
        {
            whiteList = value;
        }
    }

    public WhiteListSetting()
    {
        WhiteList = new FixedWordList();
    }

    public WhiteListSetting(byte setValue, FixedWordList whiteListValue)
    {
        set = setValue;
        whiteList = whiteListValue;
    }

    public byte[] ToBytes()
    {
        byte[] bytes = new byte[serialLength()];
        serialize(bytes, 0);
        return bytes;
    }

    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, this.Set);
        // The list continues from the offset after the set byte, and its returned offset is this
        // record's end.
        _cgen_offset = this.WhiteList.Serialize(_cgen_dest, _cgen_offset);
        return _cgen_offset;
    }

    public static WhiteListSetting FromBytes(byte[] data)
    {
        return FromBytesAt(data, 0);
    }

    public static WhiteListSetting FromBytesAt(byte[] data, int offset)
    {
        WhiteListSetting val = new WhiteListSetting();
        val.deserialize(data, offset);
        return val;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out this.set);
        // The list decodes in place into the object already held, so a list assigned through the
        // property receives the decoded words.
        _cgen_offset = this.WhiteList.Deserialize(_cgen_src, _cgen_offset);
        return _cgen_offset;
    }

    public int serialLength()
    {
        int length = 0;
        length++;
        length = length + this.WhiteList.SerialLength();
        return length;
    }

    public override string ToString()
    {
        string text = "{";
        text = text + "set: ";
        // The set byte prints as two hex digits, so 1 becomes 0x01.
        text = text + "0x" + Set.ToString("x2");
        text = text + ", ";
        text = text + "whiteList: ";
        text = text + WhiteList.ToString();
        text = text + "}\n";
        return text;
    }
}
