/*
 * Wraps a single TelemetryPacket so it can be handled like the other records, passing writing,
 * reading and sizing straight through to the packet's WriteTo, ReadFrom and GetSize.
 */
using System;
using System.Text;



public class NestedPayloadRecord : IRecordSerializer
{
  private TelemetryPacket _block;

  public TelemetryPacket Block
  {
    get { return _block; }
    set { _block = value; }
  }

  /// <summary>
  /// Creates the packet up front because deserialize calls ReadFrom on the existing Block instead
  /// of making a new one, so FromBytesAt needs an instance to fill.
  /// </summary>
  public NestedPayloadRecord()
  {
    _block = new TelemetryPacket();
  }

  public NestedPayloadRecord(TelemetryPacket block)
  {
    _block = block;
  }

  public byte[] ToBytes()
  {
    byte[] buf = new byte[serialLength()];
    serialize(buf, 0);
    return buf;
  }

  /// <summary>
  /// The record adds no header of its own; its bytes are exactly the packet's bytes.
  /// </summary>
  public int serialize(byte[] _cgen_dest, int _cgen_offset)
  {
    _cgen_offset = this.Block.WriteTo(_cgen_dest, _cgen_offset);
    return _cgen_offset;
  }

  public static NestedPayloadRecord FromBytes(byte[] _cgen_src)
  {
    return FromBytesAt(_cgen_src, 0);
  }

  public static NestedPayloadRecord FromBytesAt(byte[] _cgen_src, int _cgen_offset)
  {
    NestedPayloadRecord _cgen_var = new NestedPayloadRecord();
    _cgen_var.deserialize(_cgen_src, _cgen_offset);
    return _cgen_var;
  }

  public int deserialize(byte[] _cgen_src, int _cgen_offset)
  {
    _cgen_offset = this.Block.ReadFrom(_cgen_src, _cgen_offset);
    return _cgen_offset;
  }

  /// <summary>
  /// The size is whatever the packet reports, so ToBytes is only as exact as GetSize and WriteTo
  /// agree.
  /// </summary>
  public int serialLength()
  {
    int _cgen_byte_count = 0;
    _cgen_byte_count += this.Block.GetSize();
    return _cgen_byte_count;
  }

  public override String ToString()
  {
    String _cgen_str = StringLookup.GetString(23614);
    _cgen_str += StringLookup.GetString(22051);
    _cgen_str += this.Block.ToString();
    _cgen_str += StringLookup.GetString(24020);
    return _cgen_str;
  }
}
