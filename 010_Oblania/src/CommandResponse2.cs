using System;
using System.Linq;
using Oblania;
using Oblania.Generated;

/// <summary>
/// One command response: locator, address and payload concatenated with no length prefix, so each
/// part must know its own size.
/// </summary>
public partial class CommandResponse2 : SerializableBase
{
/**
 * addressing information for the command
 */
private CommandLocator commandInfo;

/**
 * the address's data
 */
private ExtendedAddress address;

/**
 * the response from the command
 */
private OpcodePacket response;

public CommandLocator CommandInfo
{
  get
  {
    return this.commandInfo;
  }

  set
  {
    this.commandInfo = value;
  }
}
public ExtendedAddress Address
{
  get
  {
    return this.address;
  }

  set
  {
    this.address = value;
  }
}
public OpcodePacket Response
{
  get
  {
    return this.response;
  }

  set
  {
    this.response = value;
  }
}

/// <summary>
/// The default constructor creates every part so deserialize can fill them in place; the
/// three-argument constructor stores its arguments unchecked, and null parts fail at serialize
/// time.
/// </summary>
public CommandResponse2()
{
  this.commandInfo = new CommandLocator();
  this.address = new ExtendedAddress();
  this.response = new OpcodePacket();
}

public CommandResponse2(CommandLocator commandInfo, ExtendedAddress address, OpcodePacket response)
{
    this.commandInfo = commandInfo;
    this.address = address;
    this.response = response;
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
    _cgen_offset = this.CommandInfo.serialize(_cgen_dest, _cgen_offset);
    // Address and Response use capitalised Serialize and Deserialize while CommandInfo uses
    // lowercase; the three calls are not interchangeable.
    _cgen_offset = this.Address.Serialize(_cgen_dest, _cgen_offset);
    _cgen_offset = this.Response.Serialize(_cgen_dest, _cgen_offset);
  return _cgen_offset;
}

public static CommandResponse2 FromBytes(byte[] data)
{
    return FromBytesAt(data, 0);
}

/**
 * Deserialize a byte buffer into a new struct/union
 * returns the new value
 */
public static CommandResponse2 FromBytesAt(byte[] data, int offset)
{
    CommandResponse2 result = new CommandResponse2();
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
    // Read order must match the write order above because nothing on the wire marks where each
    // part starts.
    _cgen_offset = this.CommandInfo.deserialize(_cgen_src, _cgen_offset);
    _cgen_offset = this.Address.Deserialize(_cgen_src, _cgen_offset);
    _cgen_offset = this.Response.Deserialize(_cgen_src, _cgen_offset);
  return _cgen_offset;
}

/**
 * the number of bytes required to represent this struct when serialized
 */
public int serialLength()
{
    // The total is the sum of the parts, and ToBytes sizes its buffer from it, so a part whose
    // length disagrees with its serializer breaks the buffer size.
    int length = 0;
    length += this.commandInfo.serialLength();
    length += this.address.SerialLength();
    length += this.response.SerialLength();
  return length;
}

public override String ToString()
{
    String text = "{";
    text += "cmdInfo: ";
    text += this.commandInfo.ToString();
    text += ", ";
    text += "address: ";
    text += this.address.ToString();
    text += ", ";
    text += "response: ";
    text += this.response.ToString();
    text += "}\n";
    return text;
}
}
