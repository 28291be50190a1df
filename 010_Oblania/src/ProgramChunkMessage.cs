/// <summary>
/// Pairs a 32-bit chunk number with a ProgramChunk and serializes them back to back, number first.
/// The nested chunk does its own encoding, and the offset it passes back is returned so an
/// enclosing FotaPacket can append its checksum next.
/// </summary>
public class ProgramChunkMessage
{
    private uint chunkNumber;
    /// <summary>
    /// Created with the instance so ReadFrom can parse into it in place; Parse therefore starts
    /// from a chunk with a fresh 1024-byte buffer.
    /// </summary>
    private ProgramChunk chunk = new ProgramChunk();

    public uint ChunkNumber
    {
        get { return chunkNumber; }
        set { chunkNumber = value; }
    }

    public ProgramChunk Chunk
    {
        get { return chunk; }
        set { chunk = value; }
    }

    public ProgramChunkMessage() {}

    public ProgramChunkMessage(uint chunkNumber, ProgramChunk chunk) : this()
    {
        this.chunkNumber = chunkNumber;
        this.chunk = chunk;
    }

    public byte[] ToBytes() {
        byte[] bytes = new byte[GetSize()];
        WriteTo(bytes, 0);
        return bytes;
    }

    public int WriteTo(byte[] buffer, int offset) {
        offset = PrimitiveCodec.WriteUInt32(buffer, offset, ChunkNumber);
        offset = Chunk.WriteTo(buffer, offset);
        return offset;
    }

    public static ProgramChunkMessage Parse(byte[] buffer) {
        return Parse(buffer, 0);
    }

    public static ProgramChunkMessage Parse(byte[] buffer, int offset) {
        ProgramChunkMessage x = new ProgramChunkMessage();
        x.ReadFrom(buffer, offset);
        return x;
    }

    public int ReadFrom(byte[] buffer, int offset) {
        offset = PrimitiveCodec.ReadUInt32(buffer, offset, out chunkNumber);
        offset = Chunk.ReadFrom(buffer, offset);
        return offset;
    }

    /// <summary>
    /// Four bytes for the number plus the chunk's size; a chunk holding 100 bytes gives 4 + 6 + 100
    /// = 110.
    /// </summary>
    public int GetSize() {
        int sz = 0;
        sz += 4; // chunk_number
        sz += Chunk.GetSize();
        return sz;
    }

    public override string ToString() {
        string result = "{";
        result += "chunk_number: ";
        result += "0x" + (ChunkNumber.ToString("x8"));
        result += ", ";
        result += "chunk: ";
        result += Chunk;
        result += "}\n";

        return result;
    }
};
