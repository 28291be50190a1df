/// <summary>
/// TFaceplateStorageHeader.
/// </summary>
public class FaceplateHeader : IRecordSerializer
{
    /// <summary>
    /// This is the single stored value; EnumCodec's storage-header chunk helpers supply its wire
    /// form, its reading and its size.
    /// </summary>
    private EnumCodec.TFaceplateStorageHeaderChunk _header;

    /// <summary>
    /// Structure with all faceplates entries in storage.
    /// </summary>
    public EnumCodec.TFaceplateStorageHeaderChunk Header
    {
        get { return _header; }
        set { _header = value; }
    }

    /// <summary>
    /// TFaceplateStorageHeader.
    /// </summary>
    public FaceplateHeader()
    {
    }

    /// <summary>
    /// TFaceplateStorageHeader.
    /// </summary>
    /// <param name="_header">Structure with all faceplates entries in storage.</param>
    public FaceplateHeader(EnumCodec.TFaceplateStorageHeaderChunk _header)
    {
        this._header = _header;
    }

    /// <summary>
    /// The array length is whatever EnumCodec reports as the chunk size for the current Header, and
    /// the header is then written from offset 0.
    /// </summary>
    public byte[] ToBytes()
    {
        byte[] buffer = new byte[serialLength()];
        serialize(buffer, 0);
        return buffer;
    }


    /// <summary>
    /// Hands the whole header to EnumCodec's writer at the given offset and returns the offset it
    /// reports, so this field can be chained in a larger buffer.
    /// </summary>
    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        _cgen_offset = EnumCodec.WriteFaceplateStorageHeaderChunk(_cgen_dest, _cgen_offset, Header);
        return _cgen_offset;
    }


    public static FaceplateHeader FromBytes(byte[] _cgen_src)
    {
        return FromBytesAt(_cgen_src, 0);
    }

    /// <summary>
    /// Fills a default instance through deserialize. The offset after the header is discarded.
    /// </summary>
    public static FaceplateHeader FromBytesAt(byte[] _cgen_src, int _cgen_offset)
    {
        FaceplateHeader _instance = new FaceplateHeader();
        _instance.deserialize(_cgen_src, _cgen_offset);
        return _instance;
    }


    /// <summary>
    /// Reads into _header through an out parameter, replacing whatever the instance held before.
    /// </summary>
    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        _cgen_offset = EnumCodec.ReadFaceplateStorageHeaderChunk(_cgen_src, _cgen_offset, out _header);
        return _cgen_offset;
    }



    /// <summary>
    /// Passes the current Header to EnumCodec, so call this after Header has been set to get the
    /// length that serialize will actually use.
    /// </summary>
    public int serialLength()
    {
        int _cgen_res = 0;
        _cgen_res += EnumCodec.FaceplateStorageHeaderChunkSize(Header);
        return _cgen_res;
    }


    /// <summary>
    /// Text representation.
    /// </summary>
    /// <returns></returns>
    public override string ToString()
    {
        string _cgen_sb = StringLookup.GetString(23614);
        _cgen_sb += StringLookup.GetString(32298);
        // The body of the text comes from the chunk's own ToString, placed between two fixed
        // fragments.
        _cgen_sb += Header.ToString();
        _cgen_sb += StringLookup.GetString(24020);

        return _cgen_sb;
    }


}
