/// <summary>
/// Declares a family of serialization contracts that all share one shape: write into a byte array
/// starting at an int offset, report a length with no arguments, and read back from a byte array at
/// an offset, each returning an int. Only signatures are fixed here, so what the int results mean
/// is set by each implementer. Because every interface uses its own method names, one class can
/// implement several of them without explicit interface implementation or name clashes.
/// </summary>
public interface IFrameSerializer
{
    int WriteFrame(byte[] _cgen_dest,
                   int _cgen_offset);
    int FrameLength();
    int ReadFrame(byte[] _cgen_src,
                  int _cgen_offset);
}

/// <summary>
/// Same contract as the frame form, with Packet-named members, so a type can act as frame and
/// packet serializer at once.
/// </summary>
public interface IPacketSerializer
{
    int WritePacket(byte[] _cgen_dest,
                    int _cgen_offset);
    /// <summary>
    /// Takes no buffer, so the length it reports can depend only on the implementing object's own
    /// state.
    /// </summary>
    int PacketLength();
    /// <summary>
    /// Mirrors WritePacket's array-plus-offset form, so a caller can write and then read back at
    /// the same offset.
    /// </summary>
    int ReadPacket(byte[] _cgen_src,
                   int _cgen_offset);
}

/// <summary>
/// Breaks the Write/Length/Read naming used elsewhere with lowercase serialize, serialLength and
/// deserialize, so searches for Write* or Read* members will not find it.
/// </summary>
public interface IRecordSerializer
{
    /// <summary>
    /// Takes the destination buffer first and the start offset second, the same order as every
    /// other writer here.
    /// </summary>
    int serialize(byte[] _cgen_dest,
                  int _cgen_offset);

    int serialLength();
    int deserialize(byte[] _cgen_src,
                    int _cgen_offset);
}

public interface IBlockSerializer
{
    int WriteBlock(byte[] _cgen_dest,
                   int _cgen_offset);
    int BlockLength();
    int ReadBlock(byte[] _cgen_src,
                  int _cgen_offset);
}

public interface ISegmentSerializer
{
    int WriteSegment(byte[] _cgen_dest,
                     int _cgen_offset);
    int SegmentLength();
    int ReadSegment(byte[] _cgen_src,
                    int _cgen_offset);
}

public interface IChunkSerializer
{
    int WriteChunk(byte[] _cgen_dest,
                   int _cgen_offset);
    int ChunkLength();
    int ReadChunk(byte[] _cgen_src,
                  int _cgen_offset);
}

public interface IMessageSerializer
{
    int WriteMessage(byte[] _cgen_dest,
                     int _cgen_offset);
    int MessageLength();
    int ReadMessage(byte[] _cgen_src,
                    int _cgen_offset);
}

/// <summary>
/// Header and payload contracts are separate, so one object may implement both and keep their
/// lengths apart.
/// </summary>
public interface IHeaderSerializer
{
    int WriteHeader(byte[] _cgen_dest,
                    int _cgen_offset);
    int HeaderLength();
    int ReadHeader(byte[] _cgen_src,
                   int _cgen_offset);
}

public interface IPayloadSerializer
{
    int WritePayload(byte[] _cgen_dest,
                     int _cgen_offset);
    int PayloadLength();
    int ReadPayload(byte[] _cgen_src,
                    int _cgen_offset);
}

public interface IRowSerializer
{
    int WriteRow(byte[] _cgen_dest,
                 int _cgen_offset);
    int RowLength();
    int ReadRow(byte[] _cgen_src,
                int _cgen_offset);
}

public interface ICellSerializer
{
    int WriteCell(byte[] _cgen_dest,
                  int _cgen_offset);
    int CellLength();
    int ReadCell(byte[] _cgen_src,
                 int _cgen_offset);
}

public interface ITokenSerializer
{
    int WriteToken(byte[] _cgen_dest,
                   int _cgen_offset);
    int TokenLength();
    int ReadToken(byte[] _cgen_src,
                  int _cgen_offset);
}

public interface IFieldSerializer
{
    int WriteField(byte[] _cgen_dest,
                   int _cgen_offset);
    int FieldLength();
    int ReadField(byte[] _cgen_src,
                  int _cgen_offset);
}

public interface IPropertySerializer
{
    int WriteProperty(byte[] _cgen_dest,
                      int _cgen_offset);
    int PropertyLength();
    int ReadProperty(byte[] _cgen_src,
                     int _cgen_offset);
}

public interface IValueSerializer
{
    int WriteValue(byte[] _cgen_dest,
                   int _cgen_offset);
    int ValueLength();
    int ReadValue(byte[] _cgen_src,
                  int _cgen_offset);
}

public interface IEntrySerializer
{
    int WriteEntry(byte[] _cgen_dest,
                   int _cgen_offset);
    int EntryLength();
    int ReadEntry(byte[] _cgen_src,
                  int _cgen_offset);
}

/// <summary>
/// Despite the name, it works on byte arrays with offsets rather than on System.IO.Stream objects.
/// </summary>
public interface IStreamSerializer
{
    int WriteStream(byte[] _cgen_dest,
                    int _cgen_offset);
    int StreamLength();
    int ReadStream(byte[] _cgen_src,
                   int _cgen_offset);
}

public interface ISectionSerializer
{
    int WriteSection(byte[] _cgen_dest,
                     int _cgen_offset);
    int SectionLength();
    int ReadSection(byte[] _cgen_src,
                    int _cgen_offset);
}

public interface IGroupSerializer
{
    int WriteGroup(byte[] _cgen_dest,
                   int _cgen_offset);
    int GroupLength();
    int ReadGroup(byte[] _cgen_src,
                  int _cgen_offset);
}

public interface ITableSerializer
{
    int WriteTable(byte[] _cgen_dest,
                   int _cgen_offset);
    int TableLength();
    int ReadTable(byte[] _cgen_src,
                  int _cgen_offset);
}

public interface IColumnSerializer
{
    int WriteColumn(byte[] _cgen_dest,
                    int _cgen_offset);
    int ColumnLength();
    int ReadColumn(byte[] _cgen_src,
                   int _cgen_offset);
}

/// <summary>
/// Vector and matrix contracts follow the identical pattern; nothing in the signatures carries
/// dimensions, so any shape data must live in the implementing object.
/// </summary>
public interface IVectorSerializer
{
    int WriteVector(byte[] _cgen_dest,
                    int _cgen_offset);
    int VectorLength();
    int ReadVector(byte[] _cgen_src,
                   int _cgen_offset);
}

/// <summary>
/// Like every interface in this family, it has no members beyond the write, length and read trio.
/// </summary>
public interface IMatrixSerializer
{
    int WriteMatrix(byte[] _cgen_dest,
                    int _cgen_offset);
    int MatrixLength();
    int ReadMatrix(byte[] _cgen_src,
                   int _cgen_offset);
}
