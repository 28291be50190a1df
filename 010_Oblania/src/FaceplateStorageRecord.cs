/// <summary>
/// Pairs a header value with one chunk and reads or writes them as a single record. The header
/// comes first, and when reading, its value picks which chunk class to construct and fill from the
/// bytes that follow. Writing uses the chunk as set, without comparing its class to the header. The
/// As* properties cast the chunk to each known class. The lowercase serialize, serialLength and
/// deserialize forward to Write, GetSize and Read.
/// </summary>
public class FaceplateStorageRecord : IRecordSerializer {
/// file: ket_structs.h v60
/// TFaceplateStorageHeaderChunk headerChunk; = TFaceplateStorageHeaderChunk (enum)
private EnumCodec.TFaceplateStorageHeaderChunk header;
/// file: ket_structs.h v60
/// (header)? struct TFaceplateStorageChunkSchema
private ICursorCodec chunk;
    public EnumCodec.TFaceplateStorageHeaderChunk Header {
        get {
            return header;
        }
        set {
            header = value;
        }
    }
    /// <summary>
    /// Accepts any ICursorCodec. It must be non-null before Write, GetSize or ToBytes, which all
    /// call into it.
    /// </summary>
    public ICursorCodec Chunk {
        get {
            return chunk;
        }
        set {
            chunk = value;
        }
    }
    /// <summary>
    /// Each As* view uses as, so it returns null whenever the chunk is unset or of another class.
    /// </summary>
    public SchemaVersion AsSchemaChunk {
        get {
            return chunk as SchemaVersion;
        }
    }
    public EmptyRecord AsEndOfFileChunk {
        get {
            return chunk as EmptyRecord;
        }
    }
    public FaceplateV1Chunk AsFaceplateV1 {
        get {
            return chunk as FaceplateV1Chunk;
        }
    }
    public ButtonV1Chunk AsButtonV1 {
        get {
            return chunk as ButtonV1Chunk;
        }
    }
    public DeviceInfoV2 AsFactoryChunk {
        get {
            return chunk as DeviceInfoV2;
        }
    }
    public ButtonChunk AsButton {
        get {
            return chunk as ButtonChunk;
        }
    }
    public FaceplateChunk AsFaceplate {
        get {
            return chunk as FaceplateChunk;
        }
    }
    public FaceplateConfig AsX2Factory {
        get {
            return chunk as FaceplateConfig;
        }
    }
    public ButtonNameTable AsX2FactoryButtonNames {
        get {
            return chunk as ButtonNameTable;
        }
    }
    public FaceplateStorageRecord() {
    }
    public FaceplateStorageRecord(
        EnumCodec.TFaceplateStorageHeaderChunk headerValue, 
        ICursorCodec chunkValue
        ) {
        header = headerValue;
        chunk = chunkValue;
    }
    /// <summary>
    /// GetSize and Write add the same two parts, header then chunk, so the buffer is sized for
    /// exactly what Write handles.
    /// </summary>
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
    public static FaceplateStorageRecord FromBytes (byte [] data) {
        return FromBytesAt (data, 0);
    }
    public static FaceplateStorageRecord FromBytesAt (byte [] data, int offset) {
        var r = new FaceplateStorageRecord ();
        r.Read (data, offset);
        return r;
    }
    /// <summary>
    /// Constructs a fresh chunk for the header just read and lets it consume its own bytes. A
    /// header matching no case leaves the chunk as it was (null on a new record) and returns the
    /// offset just past the header.
    /// </summary>
    public int Read (byte [] buffer, int offset) {
        offset = EnumCodec.ReadFaceplateStorageHeaderChunk (buffer, offset, out header);
        // Header values are tied to chunk classes here. A new chunk kind needs its own case, and
        // an As* view to reach it.
        switch (Header) {
        case EnumCodec.TFaceplateStorageHeaderChunk.kFaceplateStorageHeader_schema:
            chunk = new SchemaVersion ();
            offset = Chunk.Deserialize (buffer, offset);
            break;
        case EnumCodec.TFaceplateStorageHeaderChunk.kFaceplateStorageHeader_endOfFile:
            chunk = new EmptyRecord ();
            offset = Chunk.Deserialize (buffer, offset);
            break;
        case EnumCodec.TFaceplateStorageHeaderChunk.kFaceplateStorageHeader_faceplate_ver1:
            chunk = new FaceplateV1Chunk ();
            offset = Chunk.Deserialize (buffer, offset);
            break;
        case EnumCodec.TFaceplateStorageHeaderChunk.kFaceplateStorageHeader_button_ver1:
            chunk = new ButtonV1Chunk ();
            offset = Chunk.Deserialize (buffer, offset);
            break;
        case EnumCodec.TFaceplateStorageHeaderChunk.kFaceplateStorageHeader_factory:
            chunk = new DeviceInfoV2 ();
            offset = Chunk.Deserialize (buffer, offset);
            break;
        case EnumCodec.TFaceplateStorageHeaderChunk.kFaceplateStorageHeader_button:
            chunk = new ButtonChunk ();
            offset = Chunk.Deserialize (buffer, offset);
            break;
        case EnumCodec.TFaceplateStorageHeaderChunk.kFaceplateStorageHeader_faceplate:
            chunk = new FaceplateChunk ();
            offset = Chunk.Deserialize (buffer, offset);
            break;
        case EnumCodec.TFaceplateStorageHeaderChunk.kFaceplateStorageHeader_x2Factory:
            chunk = new FaceplateConfig ();
            offset = Chunk.Deserialize (buffer, offset);
            break;
        case EnumCodec.TFaceplateStorageHeaderChunk.kFaceplateStorageHeader_x2FactoryButtonNames:
            chunk = new ButtonNameTable ();
            offset = Chunk.Deserialize (buffer, offset);
            break;
        }
        return offset;
    }
    /// <summary>
    /// Sums the header's encoded size for the current Header and the chunk's own SerialLength.
    /// </summary>
    public int GetSize () {
        int sizeNeeded = 0;
        sizeNeeded += EnumCodec.FaceplateStorageHeaderChunkSize (Header);
        sizeNeeded += Chunk.SerialLength ();
        return sizeNeeded;
    }
    /// <summary>
    /// As the payload of SetFaceplateConfig / SetButtonConfig and their replies (OpcodePacket).
    /// </summary>
    public int serialize (byte [] _cgen_dest, int _cgen_offset) {
        // Forwards unchanged to Write; serialLength and deserialize likewise forward to GetSize
        // and Read.
        return Write (_cgen_dest, _cgen_offset);
    }
    public int serialLength () {
        return GetSize ();
    }
    public int deserialize (byte [] _cgen_src, int _cgen_offset) {
        return Read (_cgen_src, _cgen_offset);
    }
    /// file: ket_structs.h v60
    /// struct TFaceplateStorage {
    /// TFaceplateStorageHeaderChunk headerChunk; = TFaceplateStorageHeaderChunk (enum)
    /// (header)? struct TFaceplateStorageChunkSchema
    /// } 
    public override string ToString () {
        string s = "{";
        s += "headerChunk: ";
        s += Header;
        s += ", ";
        s += "faceplate_storage_chunks: ";
        // Appends the chunk's own ToString, which for the button and faceplate chunks ends with a
        // newline. A null chunk appends nothing.
        s += Chunk;
        s += "}\n";
        return s;
    }
    // Aliases of the record's header, and of the chunk views
    // its header kinds select.
    public EnumCodec.TFaceplateStorageHeaderChunk headerChunk { get { return header; } set { header = value; } }
    /// <summary>
    /// headerChunk, faceplateStorageType and opCode all read and write the same field as Header.
    /// </summary>
    public EnumCodec.TFaceplateStorageHeaderChunk faceplateStorageType { get { return header; } set { header = value; } }
    /// <summary>
    /// These views are read-only and return null unless the chunk is of the matching class;
    /// writePayload and readPayload behave the same way.
    /// </summary>
    public ButtonV1Chunk ButtonColor { get { return AsButtonV1; } }
    public ButtonChunk BriefButtonConfig { get { return AsButton; } }
    public FaceplateV1Chunk fileStorage { get { return AsFaceplateV1; } }
    public FaceplateChunk mqttStorage { get { return AsFaceplate; } }
    // Aliases of the header, the written faceplate (version 1
    // chunk) and the read one.
    public EnumCodec.TFaceplateStorageHeaderChunk opCode { get { return header; } set { header = value; } }
    public FaceplateV1Chunk writePayload { get { return AsFaceplateV1; } }
    public FaceplateChunk readPayload { get { return AsFaceplate; } }
}
