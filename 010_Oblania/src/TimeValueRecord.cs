/*
 * Wraps a single 32-bit value and converts it to and from four bytes through BigEndianCodec.
 * ToBytes, FromBytes and FromBytesAt build on serialize and deserialize the same way the other
 * records do.
 */
using System;
using System.Text;



public class TimeValueRecord : IRecordSerializer
{
  private uint _value;

  public uint Value
  {
    get { return _value; }
    set { _value = value; }
  }

  public TimeValueRecord()
  {
  }

  public TimeValueRecord(uint value)
  {
    _value = value;
  }

  public byte[] ToBytes()
  {
    byte[] buf = new byte[serialLength()];
    serialize(buf, 0);
    return buf;
  }

  /// <summary>
  /// Returns offset + 4 if BigEndianCodec advances by the width it writes, matching serialLength.
  /// </summary>
  public int serialize(byte[] _cgen_dest, int _cgen_offset)
  {
    _cgen_offset = BigEndianCodec.WriteUInt32(_cgen_dest, _cgen_offset, this.Value);
    return _cgen_offset;
  }

  public static TimeValueRecord FromBytes(byte[] _cgen_src)
  {
    return FromBytesAt(_cgen_src, 0);
  }

  public static TimeValueRecord FromBytesAt(byte[] _cgen_src, int _cgen_offset)
  {
    TimeValueRecord _cgen_var = new TimeValueRecord();
    _cgen_var.deserialize(_cgen_src, _cgen_offset);
    return _cgen_var;
  }

  public int deserialize(byte[] _cgen_src, int _cgen_offset)
  {
    _cgen_offset = BigEndianCodec.ReadUInt32(_cgen_src, _cgen_offset, out this._value);
    return _cgen_offset;
  }

  /// <summary>
  /// The size does not depend on Value: it is 4 bytes for any value from 0 to uint.MaxValue.
  /// </summary>
  public int serialLength()
  {
    int _cgen_byte_count = 0;
    _cgen_byte_count += 4; //uint
    return _cgen_byte_count;
  }

  /// <summary>
  /// The value is formatted with looked-up format id 23549, the same one the timeout fields of the
  /// other records use.
  /// </summary>
  public override String ToString()
  {
    String _cgen_str = StringLookup.GetString(23614);
    _cgen_str += StringLookup.GetString(20321);
    _cgen_str += StringLookup.GetString(23326) + this.Value.ToString(StringLookup.GetString(23549));
    _cgen_str += StringLookup.GetString(24020);
    return _cgen_str;
  }
}
