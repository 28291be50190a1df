using System;
using System.Linq;
using Oblania;
using Oblania.Generated;

//a struct containing data from the factory when the device was in production

public class TemperatureCalibration
{
/**
 * the maximum temperature the DC has reported while on
 */
private byte maxTemperature;

/**
 * the expected temperature extracted from DC calibration on production
 */
private byte productionCalValue;

public byte MaxTemperature
{
  get
  {
    return this.maxTemperature;
  }

  set
  {
    this.maxTemperature = value;
  }
}
public byte ProductionCalValue
{
  get
  {
    return this.productionCalValue;
  }

  set
  {
    this.productionCalValue = value;
  }
}

public TemperatureCalibration()
{
}

public TemperatureCalibration(byte maxTemperature, byte productionCalValue)
{
    this.maxTemperature = maxTemperature;
    this.productionCalValue = productionCalValue;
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
    // Maximum temperature comes first on the wire, then the production value; ReadFrom uses the
    // same order.
    _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, this.MaxTemperature);
    _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, this.ProductionCalValue);
  return _cgen_offset;
}

public static TemperatureCalibration FromBytes(byte[] data)
{
    return FromBytesAt(data, 0);
}

/**
 * Deserialize a byte buffer into a new struct/union
 * returns the new value
 */
public static TemperatureCalibration FromBytesAt(byte[] data, int offset)
{
    TemperatureCalibration result = new TemperatureCalibration();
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
    _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out this.maxTemperature);
    _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out this.productionCalValue);
  return _cgen_offset;
}

/**
 * the number of bytes required to represent this struct when serialized
 */
public int GetSerialLength()
{
    // The length is always 2 bytes, one per field.
    int length = 0;
    length += 1;
    length += 1;
  return length;
}

public override String ToString()
{
    String text = "{";
    text += "maxTemperature: ";
    text += "0x" + this.MaxTemperature.ToString("x2");
    text += ", ";
    text += "productionCalValue: ";
    text += "0x" + this.ProductionCalValue.ToString("x2");
    text += "}\n";
    return text;
}
}
