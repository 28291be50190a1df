/// <summary>
/// Reads and writes a header value followed by one chunk, like FaceplateStorageRecord, but
/// recognises only the factory header, which yields a DeviceInfo2. Writing uses whatever chunk is
/// set, so Chunk must be non-null before Write, GetSize or ToBytes.
/// </summary>
public class FactoryStorageRecord {
/// file: ket_structs.h v60
/// TFaceplateStorageHeaderChunk headerChunk; = TFaceplateStorageHeaderChunk (enum)
private EnumCodec.TFaceplateStorageHeaderChunk header;
/// file: ket_structs.h v60
/// (header)? struct TFaceplateFileChunkFactory
private ICursorCodec chunk;
    public EnumCodec.TFaceplateStorageHeaderChunk Header {
        get {
            return header;
        }
        set {
            header = value;
        }
    }
    public ICursorCodec Chunk {
        get {
            return chunk;
        }
        set {
            chunk = value;
        }
    }
    /// <summary>
    /// Returns null unless the chunk is a DeviceInfo2.
    /// </summary>
    public DeviceInfo2 AsFactoryPayload {
        get {
            return chunk as DeviceInfo2;
        }
    }
    public FactoryStorageRecord() {
    }
    public FactoryStorageRecord(
        EnumCodec.TFaceplateStorageHeaderChunk headerValue, 
        ICursorCodec chunkValue
        ) {
        header = headerValue;
        chunk = chunkValue;
    }
    public byte [] ToBytes () {
        byte [] b = new byte [GetSize ()];
        Write (b, 0);
        return b;
    }
    public int Write (byte [] buffer, int offset) {
        offset = EnumCodec.WriteFaceplateStorageHeaderChunk (buffer, offset, Header);
        offset = Chunk.Serialize (buffer, offset);
        return offset;
    }
    public static FactoryStorageRecord FromBytes (byte [] data) {
        return FromBytesAt (data, 0);
    }
    public static FactoryStorageRecord FromBytesAt (byte [] data, int offset) {
        var r = new FactoryStorageRecord ();
        r.Read (data, offset);
        return r;
    }
    /// <summary>
    /// Any other header leaves the chunk unchanged (null on a new record) and returns the offset
    /// just past the header without consuming more bytes.
    /// </summary>
    public int Read (byte [] buffer, int offset) {
        offset = EnumCodec.ReadFaceplateStorageHeaderChunk (buffer, offset, out header);
        switch (Header) {
        case EnumCodec.TFaceplateStorageHeaderChunk.kFaceplateStorageHeader_factory:
            chunk = new DeviceInfo2 ();
            offset = Chunk.Deserialize (buffer, offset);
            break;
        }
        return offset;
    }
    public int GetSize () {
        int sizeNeeded = 0;
        sizeNeeded += EnumCodec.FaceplateStorageHeaderChunkSize (Header);
        sizeNeeded += Chunk.SerialLength ();
        return sizeNeeded;
    }
    /// file: ket_structs.h v60
    /// struct TFaceplateFile {
    /// TFaceplateStorageHeaderChunk headerChunk; = TFaceplateStorageHeaderChunk (enum)
    /// (header)? struct TFaceplateFileChunkFactory
    /// } 
    public override string ToString () {
        string s = "{";
        s += "headerChunk: ";
        s += Header;
        s += ", ";
        s += "faceplate_storage_chunks: ";
        // A null chunk appends nothing, leaving the chunk field empty in the dump.
        s += Chunk;
        s += "}\n";
        return s;
    }
}
