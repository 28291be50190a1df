/// <summary>
/// Wrapper around a storage chunk.
/// </summary>
public class ObjectChunk : IRecordSerializer
{
    /// <summary>
    /// Holds the wrapped chunk; every operation in this class forwards to it.
    /// </summary>
    private StorageChunk _payload;

    /// <summary>
    /// Wrapped storage chunk.
    /// </summary>
    public StorageChunk Payload
    {
        get { return _payload; }
        set { _payload = value; }
    }

    /// <summary>
    /// Creates an empty StorageChunk so deserialize has an object to read into.
    /// </summary>
    public ObjectChunk()
    {
        _payload = new StorageChunk();
    }

    /// <param name="_payload">Wrapped storage chunk.</param>
    public ObjectChunk(StorageChunk _payload)
    {
        // Stores the given reference, so later changes to that chunk show up in this wrapper's
        // output.
        this._payload = _payload;
    }

    public byte[] ToBytes()
    {
        byte[] buffer = new byte[serialLength()];
        serialize(buffer, 0);
        return buffer;
    }


    /// <summary>
    /// Adds no bytes of its own: the encoded form is exactly what the chunk's WriteTo produces.
    /// </summary>
    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        _cgen_offset = Payload.WriteTo(_cgen_dest, _cgen_offset);
        return _cgen_offset;
    }


    public static ObjectChunk FromBytes(byte[] _cgen_src)
    {
        return FromBytesAt(_cgen_src, 0);
    }

    /// <summary>
    /// Deserializes into the chunk that the default constructor made. The end offset is dropped.
    /// </summary>
    public static ObjectChunk FromBytesAt(byte[] _cgen_src, int _cgen_offset)
    {
        ObjectChunk _instance = new ObjectChunk();
        _instance.deserialize(_cgen_src, _cgen_offset);
        return _instance;
    }


    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        _cgen_offset = Payload.ReadFrom(_cgen_src, _cgen_offset);
        return _cgen_offset;
    }



    /// <summary>
    /// The size is the chunk's GetSize, since the wrapper adds nothing around the chunk.
    /// </summary>
    public int serialLength()
    {
        int _cgen_res = 0;
        _cgen_res += Payload.GetSize();
        return _cgen_res;
    }


    /// <summary>
    /// Text representation.
    /// </summary>
    /// <returns></returns>
    public override string ToString()
    {
        string _cgen_sb = StringLookup.GetString(23614);
        _cgen_sb += StringLookup.GetString(22051);
        // Places the chunk's own text between two fixed fragments.
        _cgen_sb += Payload.ToString();
        _cgen_sb += StringLookup.GetString(24020);

        return _cgen_sb;
    }


}
