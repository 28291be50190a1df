/// <summary>
/// Holds one flag byte and one device family value and converts them to and from a byte buffer,
/// with the byte first and the family encoded by EnumCodec after it. ToBytes sizes a new array with
/// SerialLength and fills it through Serialize. FromBytes and FromBytesAt build an empty instance
/// and fill it through Deserialize. Each step passes on the offset returned by the previous codec
/// call, so fields must be read in the order they were written.
/// </summary>
public class DeviceFamilySetting : IGroupCodec
{
    private byte _set;
    private EnumCodec.DeviceFamilyType _value;

    public byte Selector
    {
        get
        {
            return _set;
        }
        set
        {
            _set = value;
        }
    }

    public EnumCodec.DeviceFamilyType Family
    {
        get
        {
            return _value;
        }
        set
        {
            _value = value;
        }
    }

    // Aliases of an entry's flag byte (Selector) and its family (Family).
    public byte Flags { get { return Selector; } set { Selector = value; } }

    public EnumCodec.DeviceFamilyType FamilyType { get { return Family; } set { Family = value; } }

    public DeviceFamilySetting()
    {
    }

    public DeviceFamilySetting(byte set, EnumCodec.DeviceFamilyType value)
    {
        this._set = set;
        this._value = value;
    }

    public byte[] ToBytes()
    {
        byte[] buf = new byte[SerialLength()];
        Serialize(buf, 0);
        return buf;
    }

    public int Serialize(byte[] buf, int offset)
    {
        offset = PrimitiveCodec.WriteByte(buf, offset, Selector);
        offset = EnumCodec.WriteDeviceFamilyType(buf, offset, Family);
        return offset;
    }

    public static DeviceFamilySetting FromBytes(byte[] buf)
    {
        return FromBytesAt(buf, 0);
    }

    public static DeviceFamilySetting FromBytesAt(byte[] buf, int offset)
    {
        DeviceFamilySetting result = new DeviceFamilySetting();
        result.Deserialize(buf, offset);
        return result;
    }

    public int Deserialize(byte[] buf, int offset)
    {
        // Reads straight into the backing fields rather than through the properties, and returns
        // the offset just past the family value.
        offset = PrimitiveCodec.ReadByte(buf, offset, out _set);
        offset = EnumCodec.ReadDeviceFamilyType(buf, offset, out _value);
        return offset;
    }

    public int SerialLength()
    {
        int length = 0;
        length++;
        // One byte for Selector plus whatever EnumCodec reports for the current Family, so the
        // size follows the family as it stands now.
        length += EnumCodec.SizeOfDeviceFamilyType(Family);
        return length;
    }


    public override string ToString()
    {
        string str = "{";
        str += "set: ";
        str += "0x" + Selector.ToString("x2");
        str += ", ";
        str += "value: ";
        str += Family.ToString();
        str += "}\n";
        return str;
    }
}
