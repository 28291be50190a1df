using System;
using System.Linq;
using Oblania;
using Oblania.Generated;

/// <summary>
/// Group of up to 8192 command responses, prefixed by a two-byte count.
/// </summary>
public class ResponseList : SerializableBase
{
/**
 * the number of responses in the array immediately following this struct
 */
private ushort count;

/**
 * the data responses loaded as a group from a distributed controller
 */
private CommandResponse2[] responses;
public const uint MaxResponseCount = 8192;

public ushort Count
{
  get
  {
    return this.count;
  }

  set
  {
    this.count = value;
  }
}
public CommandResponse2[] Responses
{
  get
  {
    return this.responses;
  }

  set
  {
    this.responses = value;
  }
}

public ResponseList()
{
  // Preallocates 8192 responses, each with its own parts, so every default instance, including
  // each one made by FromBytesAt, costs that many allocations.
  this.responses = new CommandResponse2[(8192)];
    for (int i = 0; i < Responses.Length; i++)
    {
        Responses[i] = new CommandResponse2();
    }
}

public ResponseList(ushort count, CommandResponse2[] responses)
{
    this.count = count;
    this.responses = responses;
}

public byte[] ToBytes()
{
  byte[] buffer = new byte[serialLength()];
  serialize(buffer, 0);
  return buffer;
}

/**
 * Write the struct data to a byte buffer
 *
 * _cgen_dest is a byte buffer large enough to serialize this struct/union into
 * _cgen_offset is the index into _cgen_dest where this struct/union should be serialized
 * returns the new offset, which is equal to the value of _cgen_offset + serialLength()
 */
public int serialize(byte[] _cgen_dest, int _cgen_offset)
{
    _cgen_offset = PrimitiveCodec.WriteUInt16(_cgen_dest, _cgen_offset, this.Count);
  // A ushort count can reach 65535, but at most 8192 responses are written after it.
  for (int i = 0; i < this.Count && i < 8192; i++)
  {
      _cgen_offset = this.Responses[i].serialize(_cgen_dest, _cgen_offset);
  }
  return _cgen_offset;
}

public static ResponseList FromBytes(byte[] data)
{
    return FromBytesAt(data, 0);
}

/**
 * Deserialize a byte buffer into a new struct/union
 * returns the new value
 */
public static ResponseList FromBytesAt(byte[] data, int offset)
{
    ResponseList result = new ResponseList();
    result.deserialize(data, offset);
    return result;
}

/**
 * Fill in the values of a struct/union from a byte buffer
 *
 * _cgen_src is a byte buffer containing serialized data that can be deserialized into a struct/union
 * _cgen_offset is the index into _cgen_src where this struct/union should be deserialized from
 * returns the new offset which is equal to the value of _cgen_offset + serialLength()
 */

public int deserialize(byte[] _cgen_src, int _cgen_offset)
{
    _cgen_offset = PrimitiveCodec.ReadUInt16(_cgen_src, _cgen_offset, out this.count);
  // Slots past the count are not cleared, so an instance that is deserialized again keeps older
  // responses beyond the new count.
  for (int i = 0; i < this.Count && i < 8192; i++)
  {
      _cgen_offset = this.Responses[i].deserialize(_cgen_src, _cgen_offset);
  }
  return _cgen_offset;
}

/**
 * the number of bytes required to represent this struct when serialized
 */
public int serialLength()
{
    int length = 0;
    // Two bytes for the ushort count; for example a count of 2 gives 2 plus the two response
    // lengths.
    length += 2;
  for (int i = 0; i < this.Count && i < 8192; i++)
  {
      length += this.responses[i].serialLength();
  }
  return length;
}

public override String ToString()
{
    String text = "{";
    text += "count: ";
    text += "0x" + this.Count.ToString("x4");
    text += ", ";
    text += "responses: ";

    String separator = "[";
    // Capped at 8192, so a larger count stays within the preallocated array.
    for (int i = 0; i < this.Count && i < 8192; i++)
    {
        text += separator;
        text += this.responses[i].ToString();
        separator = ", ";
    }
    text += "]";
    text += "}\n";
    return text;
}
}
