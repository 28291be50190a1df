/// <summary>
/// Wraps one HardwareInfo so it can be serialized as a record of its own. ToBytes sizes a new array
/// with GetSize and fills it through WriteTo. FromBytes and FromBytesAt build a default instance
/// and fill it through ReadFrom. Every serialization call is handed to the wrapped Address, so the
/// wrapper adds no bytes and its size equals the Address size.
/// </summary>
public class AddressWrapper
{
    private HardwareInfo _address;

    public HardwareInfo Address
    {
        get { return _address; }
        set { _address = value; }
    }

    public AddressWrapper()
    {
        _address = new HardwareInfo();
    }

    public AddressWrapper(HardwareInfo address)
    {
        _address = address;
    }

    public byte[] ToBytes()
    {
        byte[] data = new byte[GetSize()];
        WriteTo(data, 0);
        return data;
    }

    public  int WriteTo(byte[] buffer, int offset)
    {
        offset = Address.WriteTo(buffer, offset);
        return offset;
    }

    public static AddressWrapper FromBytes(byte[] data)
    {
        return FromBytesAt(data, 0);
    }

    public static AddressWrapper FromBytesAt(byte[] data, int offset)
    {
        AddressWrapper object_ = new AddressWrapper();
        object_.ReadFrom(data, offset);
        return object_;
    }

    /// <summary>
    /// Reads into the existing Address object rather than replacing it, so Address must be
    /// non-null. FromBytesAt relies on the default constructor having created one.
    /// </summary>
    public  int ReadFrom(byte[] buffer, int offset)
    {
        offset = Address.ReadFrom(buffer, offset);
        return offset;
    }

    public  int GetSize()
    {
        int size = 0;
        size += Address.GetSize();
        return size;
    }

    /// <summary>
    /// Text pieces come from StringLookup by number. The wrapped value contributes its own ToString
    /// between the opening and closing pieces.
    /// </summary>
    public override string ToString()
    {
        string result = StringLookup.GetString(23614);
        result += StringLookup.GetString(95094);
        result += Address.ToString();
        result += StringLookup.GetString(24020);
        return result;
    }
}
