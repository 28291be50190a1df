using System;
using System.Linq;
using Oblania;
using Oblania.Generated;

/// <summary>
/// Wraps a single 32-bit value that is always encoded as four bytes.
/// </summary>
public class RawValue
{
private uint value;

public uint Value
{
  get
  {
    return this.value;
  }

  set
  {
    this.value = value;
  }
}

public RawValue()
{
}

public RawValue(uint value)
{
    this.value = value;
}

public byte[] ToBytes()
{
  byte[] buffer = new byte[GetSerialLength()];
  WriteTo(buffer, 0);
  return buffer;
}

/**
 * Write the struct data to a byte buffer
 *
 * _cgen_dest is a byte buffer large enough to serialize this struct/union into
 * _cgen_offset is the index into _cgen_dest where this struct/union should be serialized
 * returns the new offset, which is equal to the value of _cgen_offset + serialLength()
 */
public int WriteTo(byte[] _cgen_dest, int _cgen_offset)
{
    _cgen_offset = PrimitiveCodec.WriteUInt32(_cgen_dest, _cgen_offset, this.Value);
  return _cgen_offset;
}

public static RawValue FromBytes(byte[] data)
{
    return FromBytesAt(data, 0);
}

/**
 * Deserialize a byte buffer into a new struct/union
 * returns the new value
 */
public static RawValue FromBytesAt(byte[] data, int offset)
{
    RawValue result = new RawValue();
    result.ReadFrom(data, offset);
    return result;
}

/**
 * Fill in the values of a struct/union from a byte buffer
 *
 * _cgen_src is a byte buffer containing serialized data that can be deserialized into a struct/union
 * _cgen_offset is the index into _cgen_src where this struct/union should be deserialized from
 * returns the new offset which is equal to the value of _cgen_offset + serialLength()
 */

public int ReadFrom(byte[] _cgen_src, int _cgen_offset)
{
    _cgen_offset = PrimitiveCodec.ReadUInt32(_cgen_src, _cgen_offset, out this.value);
  return _cgen_offset;
}

/**
 * the number of bytes required to represent this struct when serialized
 */
public int GetSerialLength()
{
    int length = 0;
    // The length is fixed at 4 whatever the value.
    length += 4;
  return length;
}

public override String ToString()
{
    String text = "{";
    text += "value: ";
    // Printed as eight hexadecimal digits, for example 255 prints as 0x000000ff.
    text += "0x" + this.Value.ToString("x8");
    text += "}\n";
    return text;
}
}
