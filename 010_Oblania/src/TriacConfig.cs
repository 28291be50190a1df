using System;
using System.Linq;
using Oblania;
using Oblania.Generated;

/// <summary>
/// Dimmer settings for one TRIAC, covering current and factory values, written as a fixed sequence
/// of fields.
/// </summary>
public class TriacConfig
{
/**
 * the TRIAC's phase mode
 */
private EnumCodec.TTriacPhaseMode phaseMode;

/**
 * the dimming curve's ID
 */
private ushort dimCurveId;

/**
 * the mode's dimming curve
 */
private ChromaticityCurve dimCurve;

/**
 * the TRIAC's brightness percentage
 */
private ShortData brightness;

/**
 * the factory's original brightness percentage setting
 */
private ShortData factoryBrightness;

/**
 * high trim value
 */
private ushort highTrim;

/**
 * low trim value
 */
private ushort lowTrim;

/**
 * factory high trim value
 */
private ushort factoryHighTrim;

/**
 * factory low trim value
 */
private ushort factoryLowTrim;

/**
 * the factory's original dimming curve
 */
private ChromaticityCurve factoryDimCurve;

public EnumCodec.TTriacPhaseMode PhaseMode
{
  get
  {
    return this.phaseMode;
  }

  set
  {
    this.phaseMode = value;
  }
}
public ushort DimCurveId
{
    get { return this.dimCurveId; }
    set { this.dimCurveId = value; }
}
public ChromaticityCurve DimCurve
{
  get
  {
    return this.dimCurve;
  }

  set
  {
    this.dimCurve = value;
  }
}
public ShortData Brightness
{
  get
  {
    return this.brightness;
  }

  set
  {
    this.brightness = value;
  }
}
public ShortData FactoryBrightness
{
  get
  {
    return this.factoryBrightness;
  }

  set
  {
    this.factoryBrightness = value;
  }
}
public ushort HighTrim
{
    get { return this.highTrim; }
    set { this.highTrim = value; }
}
public ushort LowTrim
{
    get { return this.lowTrim; }
    set { this.lowTrim = value; }
}
public ushort FactoryHighTrim
{
    get { return this.factoryHighTrim; }
    set { this.factoryHighTrim = value; }
}
public ushort FactoryLowTrim
{
    get { return this.factoryLowTrim; }
    set { this.factoryLowTrim = value; }
}
public ChromaticityCurve FactoryDimCurve
{
  get
  {
    return this.factoryDimCurve;
  }

  set
  {
    this.factoryDimCurve = value;
  }
}

/// <summary>
/// phaseMode, dimCurveId and the trims start at their default values; only the nested objects are
/// created so ReadFrom can fill them in place.
/// </summary>
public TriacConfig()
{
  this.dimCurve = new ChromaticityCurve();
  this.brightness = new ShortData();
  this.factoryBrightness = new ShortData();
  this.factoryDimCurve = new ChromaticityCurve();
}

public TriacConfig(EnumCodec.TTriacPhaseMode phaseMode, ushort dimCurveId, ChromaticityCurve dimCurve, ShortData brightness, ShortData factoryBrightness, ushort highTrim, ushort lowTrim, ushort factoryHighTrim, ushort factoryLowTrim, ChromaticityCurve factoryDimCurve)
{
    this.phaseMode = phaseMode;
    this.dimCurveId = dimCurveId;
    this.dimCurve = dimCurve;
    this.brightness = brightness;
    this.factoryBrightness = factoryBrightness;
    this.highTrim = highTrim;
    this.lowTrim = lowTrim;
    this.factoryHighTrim = factoryHighTrim;
    this.factoryLowTrim = factoryLowTrim;
    this.factoryDimCurve = factoryDimCurve;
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
    // Field order is the wire layout: phase mode, curve id, curve, brightness, factory brightness,
    // four trims, then the factory curve. ReadFrom and GetSerialLength follow the same order.
    _cgen_offset = EnumCodec.WriteTriacPhaseMode(_cgen_dest, _cgen_offset, this.PhaseMode);
    _cgen_offset = PrimitiveCodec.WriteUInt16(_cgen_dest, _cgen_offset, this.DimCurveId);
    _cgen_offset = this.DimCurve.WriteTo(_cgen_dest, _cgen_offset);
    _cgen_offset = this.Brightness.WriteTo(_cgen_dest, _cgen_offset);
    _cgen_offset = this.FactoryBrightness.WriteTo(_cgen_dest, _cgen_offset);
    // The four trims each take two bytes, in the order high, low, factory high, factory low.
    _cgen_offset = PrimitiveCodec.WriteUInt16(_cgen_dest, _cgen_offset, this.HighTrim);
    _cgen_offset = PrimitiveCodec.WriteUInt16(_cgen_dest, _cgen_offset, this.LowTrim);
    _cgen_offset = PrimitiveCodec.WriteUInt16(_cgen_dest, _cgen_offset, this.FactoryHighTrim);
    _cgen_offset = PrimitiveCodec.WriteUInt16(_cgen_dest, _cgen_offset, this.FactoryLowTrim);
    _cgen_offset = this.FactoryDimCurve.WriteTo(_cgen_dest, _cgen_offset);
  return _cgen_offset;
}

public static TriacConfig FromBytes(byte[] data)
{
    return FromBytesAt(data, 0);
}

/**
 * Deserialize a byte buffer into a new struct/union
 * returns the new value
 */
public static TriacConfig FromBytesAt(byte[] data, int offset)
{
    TriacConfig result = new TriacConfig();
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
    // Each value read here overwrites the field directly through an out parameter, so a read that
    // fails partway leaves the earlier fields already changed.
    _cgen_offset = EnumCodec.ReadTriacPhaseMode(_cgen_src, _cgen_offset, out this.phaseMode);
    _cgen_offset = PrimitiveCodec.ReadUInt16(_cgen_src, _cgen_offset, out this.dimCurveId);
    _cgen_offset = this.DimCurve.ReadFrom(_cgen_src, _cgen_offset);
    _cgen_offset = this.Brightness.ReadFrom(_cgen_src, _cgen_offset);
    _cgen_offset = this.FactoryBrightness.ReadFrom(_cgen_src, _cgen_offset);
    _cgen_offset = PrimitiveCodec.ReadUInt16(_cgen_src, _cgen_offset, out this.highTrim);
    _cgen_offset = PrimitiveCodec.ReadUInt16(_cgen_src, _cgen_offset, out this.lowTrim);
    _cgen_offset = PrimitiveCodec.ReadUInt16(_cgen_src, _cgen_offset, out this.factoryHighTrim);
    _cgen_offset = PrimitiveCodec.ReadUInt16(_cgen_src, _cgen_offset, out this.factoryLowTrim);
    _cgen_offset = this.FactoryDimCurve.ReadFrom(_cgen_src, _cgen_offset);
  return _cgen_offset;
}

/**
 * the number of bytes required to represent this struct when serialized
 */
public int GetSerialLength()
{
    int length = 0;
    // The phase mode size comes from the codec and may depend on the value, so it is not a fixed
    // 1.
    length += EnumCodec.TriacPhaseModeSize(this.PhaseMode);
    // Two bytes for dimCurveId.
    length += 2;
    length += this.DimCurve.GetSize();
    length += this.Brightness.GetSize();
    length += this.FactoryBrightness.GetSize();
    // The four twos are the trims. If the nested parts are, for example, 10 bytes in total and the
    // phase mode takes 1, the total is 1 + 2 + 10 + 8 = 21.
    length += 2;
    length += 2;
    length += 2;
    length += 2;
    length += this.FactoryDimCurve.GetSize();
  return length;
}

public override String ToString()
{
    String text = "{";
    text += "phaseMode: ";
    text += this.PhaseMode.ToString();
    text += ", ";
    text += "dimCurveId: ";
    text += "0x" + this.DimCurveId.ToString("x4");
    text += ", ";
    text += "dimCurve: ";
    text += this.DimCurve.ToString();
    text += ", ";
    text += "brightness: ";
    text += this.Brightness.ToString();
    text += ", ";
    text += "factoryBrightness: ";
    text += this.FactoryBrightness.ToString();
    text += ", ";
    text += "highTrim: ";
    text += "0x" + this.HighTrim.ToString("x4");
    text += ", ";
    text += "lowTrim: ";
    text += "0x" + this.LowTrim.ToString("x4");
    text += ", ";
    text += "factoryHighTrim: ";
    text += "0x" + this.FactoryHighTrim.ToString("x4");
    text += ", ";
    text += "factoryLowTrim: ";
    text += "0x" + this.FactoryLowTrim.ToString("x4");
    text += ", ";
    text += "factoryDimCurve: ";
    text += this.FactoryDimCurve.ToString();
    text += "}\n";
    return text;
}
}
