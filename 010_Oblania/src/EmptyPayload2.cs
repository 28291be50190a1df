/// <summary>
/// Adds no bytes to the wire; Reserved is never serialized, so its value is dropped in a round
/// trip.
/// </summary>
public class EmptyPayload2 : SerializableBase
{
    // Private data members.
    private int reserved;

    // Accessors and mutators.
    public int Reserved
    {
        get { return reserved; }
        set { reserved = value; }
    }

    // Default constructor.
    public EmptyPayload2()
    {
    }

    // Serialize the object and return the data.
    public byte[] ToBytes()
    {
        byte[] dest = new byte[serialLength()];
        this.serialize(dest, 0);
        return dest;
    }

    // Serialize the object into the given array.
    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        // Zero-length payload; the offset comes back unchanged.
        return _cgen_offset;
    }

    public static EmptyPayload2 FromBytes(byte[] _cgen_src)
    {
        return FromBytesAt(_cgen_src, 0);
    }
    public static EmptyPayload2 FromBytesAt(byte[] _cgen_src, int _cgen_offset)
    {
        EmptyPayload2 newObj = new EmptyPayload2();
        newObj.deserialize(_cgen_src, _cgen_offset);
        return newObj;
    }

    // Deserialize from the passed array.
    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        // Reads nothing, so a decode leaves Reserved at its default.
        return _cgen_offset;
    }

    // Return the number of bytes that serialize()/deserialize() expect.
    public int serialLength()
    {
        int byte_count = 0;
        return byte_count;
    }

    // Return a string representation of the object.
    public override string ToString()
    {
        string resultString = "{";

        resultString += "}\n";

        return resultString;
    }
}
