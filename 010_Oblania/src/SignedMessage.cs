/*
 * Serializes a message as source and destination HardwareInfo, a fixed 10-byte signature, a
 * version byte and a BytePair4 body, in that order. WriteTo and ReadFrom walk the same sequence,
 * and GetSize sums the same parts. ReadFrom decodes into objects the default constructor has
 * already allocated, including the 10-element signature array that it fills by index.
 */
using System;

public class SignedMessage
{
    /// <summary>
    /// Declared as 10, the same count that the signature loops and the size computation write out
    /// directly.
    /// </summary>
    public const uint SignatureLength = 10;
    private HardwareInfo _source;
    private HardwareInfo _destination;
    private byte[] _signature;
    private byte _version;
    private BytePair4 _body;

    public HardwareInfo Source
    {
        get { return _source; }
        set { _source = value; }
    }
    public HardwareInfo Destination
    {
        get { return _destination; }
        set { _destination = value; }
    }
    public byte[] Signature
    {
        get { return _signature; }
        set { _signature = value; }
    }
    public byte Version
    {
        get { return _version; }
        set { _version = value; }
    }
    public BytePair4 Body
    {
        get { return _body; }
        set { _body = value; }
    }

    /// <summary>
    /// Preallocates every part, including a 10-byte signature. This is what lets ReadFrom fill
    /// existing objects instead of creating them.
    /// </summary>
    public SignedMessage()
    {
        _source = new HardwareInfo();
        _destination = new HardwareInfo();
        _signature = new byte[10];
        _body = new BytePair4();
    }

    public SignedMessage(HardwareInfo source, HardwareInfo destination, byte[] signature, byte version, BytePair4 body)
    {
        _source = source;
        _destination = destination;
        _signature = signature;
        _version = version;
        _body = body;
    }

    public byte[] ToBytes()
    {
        byte[] data = new byte[GetSize()];
        WriteTo(data, 0);
        return data;
    }

    /// <summary>
    /// The signature loop indexes positions 0 to 9, so Signature must hold at least 10 bytes. A
    /// shorter array throws IndexOutOfRangeException, and any bytes past index 9 are not written.
    /// </summary>
    public  int WriteTo(byte[] buffer, int offset)
    {
        offset = Source.WriteTo(buffer, offset);
        offset = Destination.WriteTo(buffer, offset);
        for (int index = 0; index < 10; ++index)
        {
            offset = BigEndianCodec.WriteByte(buffer, offset, Signature[index]);
        }
        offset = BigEndianCodec.WriteByte(buffer, offset, Version);
        offset = Body.WriteTo(buffer, offset);
        return offset;
    }

    public static SignedMessage FromBytes(byte[] data)
    {
        return FromBytesAt(data, 0);
    }

    public static SignedMessage FromBytesAt(byte[] data, int offset)
    {
        SignedMessage object_ = new SignedMessage();
        object_.ReadFrom(data, offset);
        return object_;
    }

    /// <summary>
    /// The signature bytes are read through out parameters directly into the existing array, so the
    /// array must already have 10 elements. A caller that replaced Signature also sees it
    /// overwritten.
    /// </summary>
    public  int ReadFrom(byte[] buffer, int offset)
    {
        offset = Source.ReadFrom(buffer, offset);
        offset = Destination.ReadFrom(buffer, offset);
        for (int index = 0; index < 10; ++index)
        {
            offset = BigEndianCodec.ReadByte(buffer, offset, out _signature[index]);
        }
        offset = BigEndianCodec.ReadByte(buffer, offset, out _version);
        offset = Body.ReadFrom(buffer, offset);
        return offset;
    }

    /// <summary>
    /// Two HardwareInfo sizes, plus 10 signature bytes, plus 1 version byte, plus the body size.
    /// The body reports its length through GetSerializedSize.
    /// </summary>
    public  int GetSize()
    {
        int size = 0;
        size += Source.GetSize();
        size += Destination.GetSize();
        size +=  10;
        size++;
        size += Body.GetSerializedSize();
        return size;
    }

    public override string ToString()
    {
        string result = StringLookup.GetString(23614);
        result += StringLookup.GetString(95096);
        result += Source.ToString();
        result += StringLookup.GetString(23589);
        result += StringLookup.GetString(95061);
        result += Destination.ToString();
        result += StringLookup.GetString(23589);
        result += StringLookup.GetString(95054);
        // The separator starts as one looked-up piece and switches to another after the first
        // byte. This way the first signature byte gets a different prefix from the rest, and the
        // list is closed by the piece appended after the loop.
        string separator;
        separator = StringLookup.GetString(23497);
        for (int index = 0; index < 10; ++index)
        {
            result += separator;
            result = result + StringLookup.GetString(23326) + Signature[index].ToString(StringLookup.GetString(23495));
            separator = StringLookup.GetString(23589);
        }
        result += StringLookup.GetString(23479);
        result += StringLookup.GetString(23589);
        result += StringLookup.GetString(17338);
        result = result + StringLookup.GetString(23326) + Version.ToString(StringLookup.GetString(23495));
        result += StringLookup.GetString(23589);
        result += StringLookup.GetString(17323);
        result += Body.ToString();
        result += StringLookup.GetString(24020);
        return result;
    }
}
