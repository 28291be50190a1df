using System;
using System.Linq;
using Oblania;
using Oblania.Generated;

//the various TRIAC configuration options

public class TriacConfigPacket
{
/**
 * boolean bitmask enumerating the options in this struct that are valid
 */
private ushort options;

/**
 * the phase mode to set this TRIAC to
 */
private TriacConfig data;

/// <summary>
/// Options is carried as is and never checked here; every TriacConfig field is written whatever
/// bits are set.
/// </summary>
public ushort Options
{
    get { return this.options; }
    set { this.options = value; }
}
public TriacConfig Data
{
  get
  {
    return this.data;
  }

  set
  {
    this.data = value;
  }
}

public TriacConfigPacket()
{
  // The default constructor creates Data so ReadFrom can fill it in place.
  this.data = new TriacConfig();
}

public TriacConfigPacket(ushort options, TriacConfig data)
{
    this.options = options;
    this.data = data;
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
    // Wire layout is a two-byte options mask followed by the full TriacConfig.
    _cgen_offset = PrimitiveCodec.WriteUInt16(_cgen_dest, _cgen_offset, this.Options);
    _cgen_offset = this.Data.WriteTo(_cgen_dest, _cgen_offset);
  return _cgen_offset;
}

public static TriacConfigPacket FromBytes(byte[] data)
{
    return FromBytesAt(data, 0);
}

/**
 * Deserialize a byte buffer into a new struct/union
 * returns the new value
 */
public static TriacConfigPacket FromBytesAt(byte[] data, int offset)
{
    TriacConfigPacket result = new TriacConfigPacket();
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
    _cgen_offset = PrimitiveCodec.ReadUInt16(_cgen_src, _cgen_offset, out this.options);
    _cgen_offset = this.Data.ReadFrom(_cgen_src, _cgen_offset);
  return _cgen_offset;
}

/**
 * the number of bytes required to represent this struct when serialized
 */
public int GetSerialLength()
{
    // Two bytes for the options plus the nested config, so it grows with the curve sizes.
    int length = 0;
    length += 2;
    length += this.Data.GetSerialLength();
  return length;
}

public override String ToString()
{
    String text = "{";
    text += "opts: ";
    text += "0x" + this.Options.ToString("x4");
    text += ", ";
    text += "data: ";
    text += this.Data.ToString();
    text += "}\n";
    return text;
}
}
