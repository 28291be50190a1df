using System;
using System.Linq;
using Oblania;
using Oblania.Generated;

/// <summary>
/// Diagnostic reply made of a status and an opcode, then a body whose type depends on the opcode.
/// </summary>
public class DiagnosticResponse
{
private Oblania.Generated.OblaniaStatus status;
private EnumCodec.TDCDiagnosticCommandCode opcode;
private RawValue buttonMask;
private TemperatureCalibration productionInfo;

public Oblania.Generated.OblaniaStatus Status
{
  get
  {
    return this.status;
  }

  set
  {
    this.status = value;
  }
}
public EnumCodec.TDCDiagnosticCommandCode Opcode
{
  get
  {
    return this.opcode;
  }

  set
  {
    this.opcode = value;
  }
}
public RawValue ButtonMask
{
  get
  {
    return this.buttonMask;
  }

  set
  {
    this.buttonMask = value;
  }
}
public TemperatureCalibration ProductionInfo
{
  get
  {
    return this.productionInfo;
  }

  set
  {
    this.productionInfo = value;
  }
}

public DiagnosticResponse()
{
  // The default constructor creates every body so ReadFrom can fill whichever one the opcode
  // selects; opcode starts at its enum default.
  this.status = new Oblania.Generated.OblaniaStatus();
  this.buttonMask = new RawValue();
  this.productionInfo = new TemperatureCalibration();
}

/// <summary>
/// productionInfo stays null here, so the opcode must select the button mask.
/// </summary>
public DiagnosticResponse(Oblania.Generated.OblaniaStatus status, EnumCodec.TDCDiagnosticCommandCode opcode, RawValue buttonMask)
{
    this.status = status;
    this.opcode = opcode;
    this.buttonMask = buttonMask;
}

/// <summary>
/// buttonMask stays null here, so the opcode must select the production info.
/// </summary>
public DiagnosticResponse(Oblania.Generated.OblaniaStatus status, EnumCodec.TDCDiagnosticCommandCode opcode, TemperatureCalibration productionInfo)
{
    this.status = status;
    this.opcode = opcode;
    this.productionInfo = productionInfo;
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
    _cgen_offset = this.Status.serialize(_cgen_dest, _cgen_offset);
    _cgen_offset = EnumCodec.WriteDiagnosticCommandCode(_cgen_dest, _cgen_offset, this.Opcode);
    // Other opcodes write only the status and the opcode, with no body.
    switch (this.Opcode)
    {
        case EnumCodec.TDCDiagnosticCommandCode.kDCDiagnosticCommandCode_GetButtonPushedMask:
        _cgen_offset = this.ButtonMask.WriteTo(_cgen_dest, _cgen_offset);
        break;
        case EnumCodec.TDCDiagnosticCommandCode.kDCDiagnosticCommandCode_GetTriacProductionInfo:
        _cgen_offset = this.ProductionInfo.WriteTo(_cgen_dest, _cgen_offset);
        break;
    }
  return _cgen_offset;
}

public static DiagnosticResponse FromBytes(byte[] data)
{
    return FromBytesAt(data, 0);
}

/**
 * Deserialize a byte buffer into a new struct/union
 * returns the new value
 */
public static DiagnosticResponse FromBytesAt(byte[] data, int offset)
{
    DiagnosticResponse result = new DiagnosticResponse();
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
    _cgen_offset = this.Status.deserialize(_cgen_src, _cgen_offset);
    _cgen_offset = EnumCodec.ReadDiagnosticCommandCode(_cgen_src, _cgen_offset, out this.opcode);
    // The opcode must be read before the body because it decides which body follows and how long
    // it is.
    switch (this.Opcode)
    {
        case EnumCodec.TDCDiagnosticCommandCode.kDCDiagnosticCommandCode_GetButtonPushedMask:
        _cgen_offset = this.ButtonMask.ReadFrom(_cgen_src, _cgen_offset);
        break;
        case EnumCodec.TDCDiagnosticCommandCode.kDCDiagnosticCommandCode_GetTriacProductionInfo:
        _cgen_offset = this.ProductionInfo.ReadFrom(_cgen_src, _cgen_offset);
        break;
    }
  return _cgen_offset;
}

/**
 * the number of bytes required to represent this struct when serialized
 */
public int GetSerialLength()
{
    int length = 0;
    length += this.Status.serialLength();
    // The total is the status length plus the opcode size plus the selected body, for example plus
    // 4 for the button mask or plus 2 for the production info.
    length += EnumCodec.GetDiagnosticCommandCodeSize(this.Opcode);
    switch (this.Opcode)
    {
        case EnumCodec.TDCDiagnosticCommandCode.kDCDiagnosticCommandCode_GetButtonPushedMask:
        length += this.ButtonMask.GetSerialLength();
        break;
        case EnumCodec.TDCDiagnosticCommandCode.kDCDiagnosticCommandCode_GetTriacProductionInfo:
        length += this.ProductionInfo.GetSerialLength();
        break;
    }
  return length;
}

public override String ToString()
{
    String text = "{";
    text += "status: ";
    text += this.Status.ToString();
    text += ", ";
    text += "opcode: ";
    text += this.Opcode.ToString();
    text += ", ";
        switch (this.Opcode)
        {
            case EnumCodec.TDCDiagnosticCommandCode.kDCDiagnosticCommandCode_GetButtonPushedMask:
        text += "buttonMask: ";
        text += this.ButtonMask.ToString();
            break;
            case EnumCodec.TDCDiagnosticCommandCode.kDCDiagnosticCommandCode_GetTriacProductionInfo:
        text += "productionInfo: ";
        text += this.ProductionInfo.ToString();
            break;
        }
    text += "}\n";
    return text;
}
}
