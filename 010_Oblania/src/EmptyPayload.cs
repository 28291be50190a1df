/// <summary>
/// Stands for a message body with no content. serialize and deserialize return the offset unchanged
/// and serialLength is 0, so ToByteArray yields an empty array and ToString yields only braces.
/// </summary>
public class EmptyPayload : SerializableBase
{
    private int value;
    public int Value { get { return value; } set { this.value = value; } }
    public EmptyPayload()
    {
    }
    public byte[] ToByteArray()
    {
        byte[] buffer = new byte[this.serialLength()]; this.serialize(buffer, 0); return buffer;
    }
    /// <summary>
    /// Returning the incoming offset lets an enclosing encoder continue at the same position.
    /// </summary>
    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        return _cgen_offset;
    }
    public static EmptyPayload FromBytes(byte[] bytes)
    {
        return FromBytesAt(bytes, 0);
    }
    public static EmptyPayload FromBytesAt(byte[] bytes, int offset)
    {
        var result = new EmptyPayload(); result.deserialize(bytes, offset); return result;
    }
    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        return _cgen_offset;
    }
    public int serialLength()
    {
        var result = 0;
        return result;
    }
    public override string ToString()
    {
        var result = "{";
        result += "}\n";
        return result;
    }
}
