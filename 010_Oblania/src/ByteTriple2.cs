/// <summary>
/// Holds three bytes and serializes them as three consecutive bytes in the order ValueA, ValueB,
/// ValueC. ToBytes sizes an array from GetSize and fills it with WriteTo. FromBytesAt creates a
/// default instance and fills it with ReadFrom, which reads in the same order. Because every field
/// is one byte, the record is always 3 bytes long and no value needs validation.
/// </summary>
public class ByteTriple2
{
    private byte _valueA;
    private byte _valueB;
    private byte _valueC;

    public  byte ValueA
    {
        get { return _valueA; }
        set { _valueA = value; }
    }
    public  byte ValueB
    {
        get { return _valueB; }
        set { _valueB = value; }
    }
    public  byte ValueC
    {
        get { return _valueC; }
        set { _valueC = value; }
    }

    public ByteTriple2()
    {
    }

    public ByteTriple2(byte valueA, byte valueB, byte valueC)
    {
        _valueA = valueA;
        _valueB = valueB;
        _valueC = valueC;
    }

    public byte[] ToBytes()
    {
        byte[] data = new byte[GetSize()];
        WriteTo(data, 0);
        return data;
    }

    /// <summary>
    /// Chains the returned offsets, so the result is the position just after ValueC. The buffer
    /// needs three free bytes from offset.
    /// </summary>
    public  int WriteTo(byte[] buffer, int offset)
    {
        offset = BigEndianCodec.WriteByte(buffer, offset, ValueA);
        offset = BigEndianCodec.WriteByte(buffer, offset, ValueB);
        offset = BigEndianCodec.WriteByte(buffer, offset, ValueC);
        return offset;
    }

    public static ByteTriple2 FromBytes(byte[] data)
    {
        return FromBytesAt(data, 0);
    }

    public static ByteTriple2 FromBytesAt(byte[] data, int offset)
    {
        ByteTriple2 object_ = new ByteTriple2();
        object_.ReadFrom(data, offset);
        return object_;
    }

    /// <summary>
    /// Uses out parameters on the backing fields, so values land without going through the setters.
    /// The read order must stay identical to WriteTo, or the bytes would be assigned to the wrong
    /// properties.
    /// </summary>
    public  int ReadFrom(byte[] buffer, int offset)
    {
        offset = BigEndianCodec.ReadByte(buffer, offset, out _valueA);
        offset = BigEndianCodec.ReadByte(buffer, offset, out _valueB);
        offset = BigEndianCodec.ReadByte(buffer, offset, out _valueC);
        return offset;
    }

    /// <summary>
    /// One increment per field gives the fixed size 3. If a field is added, it must also be added
    /// here, or ToBytes allocates too small an array.
    /// </summary>
    public  int GetSize()
    {
        int size = 0;
        size++;
        size++;
        size++;
        return size;
    }

    /// <summary>
    /// Each value is preceded by its own looked-up label, and the values are separated by the same
    /// looked-up piece. All three use one shared format string.
    /// </summary>
    public override string ToString()
    {
        string result = StringLookup.GetString(23614);
        result += StringLookup.GetString(95171);
        result = result + StringLookup.GetString(23326) + ValueA.ToString(StringLookup.GetString(23495));
        result += StringLookup.GetString(23589);
        result += StringLookup.GetString(95159);
        result = result + StringLookup.GetString(23326) + ValueB.ToString(StringLookup.GetString(23495));
        result += StringLookup.GetString(23589);
        result += StringLookup.GetString(20845);
        result = result + StringLookup.GetString(23326) + ValueC.ToString(StringLookup.GetString(23495));
        result += StringLookup.GetString(24020);
        return result;
    }
}
