/// <summary>
/// Packs four neighbour-table fields into five bytes and reads them back, in the order tableSize,
/// emberNodeId, closerIndex, olderIndex. Each step writes or reads at the offset the previous step
/// returned, so serialize, deserialize and serialLength must stay in the same order. ToByteArray
/// sizes its buffer from serialLength and writes from offset 0. FromBytesAt fills a blank instance
/// starting at any offset.
/// </summary>
public class NeighborTableEntry : SerializableBase {
  private byte tableSize;
  private ushort emberNodeId;
  private byte closerIndex;
  private byte olderIndex;
  public byte TableSize {
    get {
      return tableSize;
    } set {
      tableSize = value;
    }
  }
  public ushort EmberNodeId {
    get {
      return emberNodeId;
    } set {
      emberNodeId = value;
    }
  }
  public byte CloserIndex {
    get {
      return closerIndex;
    } set {
      closerIndex = value;
    }
  }
  public byte OlderIndex {
    get {
      return olderIndex;
    } set {
      olderIndex = value;
    }
  }
  public NeighborTableEntry() {
  }
  public NeighborTableEntry(byte tableSize, ushort emberNodeId, byte closerIndex, byte olderIndex) {
    this.tableSize = tableSize;
    this.emberNodeId = emberNodeId;
    this.closerIndex = closerIndex;
    this.olderIndex = olderIndex;
  }
  /** Access and manipulation functions from here on **/
  public byte[] ToByteArray() {
    byte[] _cgen_buff = new byte[serialLength()];
    serialize(_cgen_buff, 0);
    return _cgen_buff;
  }
  public int serialize(byte[] _cgen_dest, int _cgen_offset) {
    _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, TableSize);
    // The node id counts as two bytes, so when writing from 0 CloserIndex lands at offset 3 and
    // OlderIndex at offset 4.
    _cgen_offset = PrimitiveCodec.WriteUInt16(_cgen_dest, _cgen_offset, EmberNodeId);
    _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, CloserIndex);
    _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, OlderIndex);
    return _cgen_offset;
  }
  public static NeighborTableEntry FromBytes(byte[] bytes) {
    return NeighborTableEntry.FromBytesAt(bytes, 0);
  }
  public static NeighborTableEntry FromBytesAt(byte[] bytes, int offset) {
    NeighborTableEntry _cgen_obj = new NeighborTableEntry();
    _cgen_obj.deserialize(bytes, offset);
    return _cgen_obj;
  }
  public int deserialize(byte[] _cgen_src, int _cgen_offset) {
    _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out tableSize);
    _cgen_offset = PrimitiveCodec.ReadUInt16(_cgen_src, _cgen_offset, out emberNodeId);
    _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out closerIndex);
    _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out olderIndex);
    return _cgen_offset;
  }
  /// <summary>
  /// Sums 1 + 2 + 1 + 1 = 5; changing a field's type means changing its count here as well as in
  /// serialize and deserialize.
  /// </summary>
  public int serialLength() {
    int _cgen_count = 0;
    _cgen_count++;
    _cgen_count += 2;
    _cgen_count++;
    _cgen_count++;
    return _cgen_count;
  }
  public override string ToString() {
    string _cgen_string = "{";
    _cgen_string += "tableSize: ";
    _cgen_string += "0x" + TableSize.ToString("x2");
    _cgen_string += ", ";
    _cgen_string += "emberNodeId: ";
    // x4 pads the node id to four hex digits, so 0x2a prints as 0x002a.
    _cgen_string += "0x" + EmberNodeId.ToString("x4");
    _cgen_string += ", ";
    _cgen_string += "closerIndex: ";
    _cgen_string += "0x" + CloserIndex.ToString("x2");
    _cgen_string += ", ";
    _cgen_string += "olderIndex: ";
    _cgen_string += "0x" + OlderIndex.ToString("x2");
    _cgen_string += "}\n";
    return _cgen_string;
  }
}
