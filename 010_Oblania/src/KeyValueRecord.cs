/// <summary>
/// Encodes and decodes a 16-bit key followed directly by one FixtureDefinition, with no separator
/// or length field. serialize writes the key and then hands the advanced offset to the definition's
/// WriteTo; deserialize reads in the same order through ReadFrom, so the two must stay aligned.
/// serialLength adds two bytes to the size the definition reports for its current contents, and
/// ToBytes allocates exactly that before serializing from offset zero. The default constructor
/// creates the definition so FromBytes, which starts from an empty instance, has an object to read
/// into.
/// </summary>
public class KeyValueRecord : IRecordSerializer
{
    private ushort key;
    private FixtureDefinition value;

    public ushort Key
    {
        get { return this.key; }
        set { this.key = value; }
    }

    public FixtureDefinition Value
    {
        get { return this.value; }
        set { this.value = value; }
    }

    public KeyValueRecord()
    {
        this.value = new FixtureDefinition();
    }

    public KeyValueRecord(ushort key, FixtureDefinition value)
    {
        this.key = key;
        this.value = value;
    }

    public byte[] ToBytes()
    {
        byte[] dest = new byte[this.serialLength()];
        this.serialize(dest, 0);
        return dest;
    }

    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        _cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, this.Key);
        _cgen_offset = this.Value.WriteTo(_cgen_dest, _cgen_offset);
        return _cgen_offset;
    }

    public static KeyValueRecord FromBytes(byte[] _cgen_src)
    {
        return FromBytes(_cgen_src, 0);
    }

    public static KeyValueRecord FromBytes(byte[] _cgen_src, int _cgen_offset)
    {
        KeyValueRecord temp = new KeyValueRecord();
        temp.deserialize(_cgen_src, _cgen_offset);
        return temp;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        _cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out this.key);
        _cgen_offset = this.Value.ReadFrom(_cgen_src, _cgen_offset);
        return _cgen_offset;
    }

    public int serialLength()
    {
        int _cgen_bit_length = 0;
        _cgen_bit_length += 2; //key
        _cgen_bit_length += this.Value.GetSize();   //value

        return _cgen_bit_length;
    }

    public override string ToString()
    {
        string ret = "{";
        ret += "(uint16:2byte)";
        ret += " CommandID = " + this.Key.ToString("D");
        ret += ", (PacketizationversionInfo:roundupto4byte)";
        ret += " PacketizationversionInfo = " + this.Value.ToString();
        ret += "}";
        return ret;
    }
}
