using System;
using System.Linq;
using Oblania;
using Oblania.Generated;

//union of structs representing the config blocks

public class DistributedConfig
{
/**
 * struct header indicating which data is populated in the union
 */
private EnumCodec.TDistributedControllerConfigHeader header;

/**
 * data that applies to the whole DC (not a single TRIAC)
 */
private HardwareVersion hardwareConfig;

/**
 * configuration specific to one TRIAC in the DC
 */
private TriacConfigPacket triacConfigData;

/// <summary>
/// The header chooses which member is on the wire; the other member is ignored by every codec
/// method.
/// </summary>
public EnumCodec.TDistributedControllerConfigHeader Header
{
  get
  {
    return this.header;
  }

  set
  {
    this.header = value;
  }
}
public HardwareVersion HardwareConfig
{
  get
  {
    return this.hardwareConfig;
  }

  set
  {
    this.hardwareConfig = value;
  }
}
public TriacConfigPacket TriacConfigData
{
  get
  {
    return this.triacConfigData;
  }

  set
  {
    this.triacConfigData = value;
  }
}

/// <summary>
/// The default constructor creates both members because the header read later may select either
/// one.
/// </summary>
public DistributedConfig()
{
  this.hardwareConfig = new HardwareVersion();
  this.triacConfigData = new TriacConfigPacket();
}

/// <summary>
/// The member not supplied stays null, which is harmless only while the header selects the supplied
/// one.
/// </summary>
public DistributedConfig(EnumCodec.TDistributedControllerConfigHeader header, HardwareVersion hardwareConfig)
{
    this.header = header;
    this.hardwareConfig = hardwareConfig;
}

public DistributedConfig(EnumCodec.TDistributedControllerConfigHeader header, TriacConfigPacket triacConfigData)
{
    this.header = header;
    this.triacConfigData = triacConfigData;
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
    _cgen_offset = EnumCodec.WriteDistributedControllerHeader(_cgen_dest, _cgen_offset, this.Header);
    // A header matching neither case writes only the header and no body, and the length and read
    // methods agree with that.
    switch (this.Header)
    {
        // HardwareVersion uses SerializeTo, DeserializeFrom and GetSerializedLength instead of the
        // WriteTo naming used elsewhere.
        case EnumCodec.TDistributedControllerConfigHeader.kDistributedControllerHeader_HardwareConfig_ver1:
        _cgen_offset = this.HardwareConfig.SerializeTo(_cgen_dest, _cgen_offset);
        break;
        case EnumCodec.TDistributedControllerConfigHeader.kDistributedControllerHeader_TriacConfig_ver1:
        _cgen_offset = this.TriacConfigData.WriteTo(_cgen_dest, _cgen_offset);
        break;
    }
  return _cgen_offset;
}

public static DistributedConfig FromBytes(byte[] data)
{
    return FromBytesAt(data, 0);
}

/**
 * Deserialize a byte buffer into a new struct/union
 * returns the new value
 */
public static DistributedConfig FromBytesAt(byte[] data, int offset)
{
    DistributedConfig result = new DistributedConfig();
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
    _cgen_offset = EnumCodec.ReadDistributedControllerHeader(_cgen_src, _cgen_offset, out this.header);
    // Switching on the value just read decides how many bytes follow, so the header must be read
    // before the body.
    switch (this.Header)
    {
        case EnumCodec.TDistributedControllerConfigHeader.kDistributedControllerHeader_HardwareConfig_ver1:
        _cgen_offset = this.HardwareConfig.DeserializeFrom(_cgen_src, _cgen_offset);
        break;
        case EnumCodec.TDistributedControllerConfigHeader.kDistributedControllerHeader_TriacConfig_ver1:
        _cgen_offset = this.TriacConfigData.ReadFrom(_cgen_src, _cgen_offset);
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
    // The length is the header size plus only the selected member, for example header plus
    // TriacConfigPacket for the TRIAC case.
    length += EnumCodec.DistributedControllerHeaderSize(this.Header);
    switch (this.Header)
    {
        case EnumCodec.TDistributedControllerConfigHeader.kDistributedControllerHeader_HardwareConfig_ver1:
        length += this.HardwareConfig.GetSerializedLength();
        break;
        case EnumCodec.TDistributedControllerConfigHeader.kDistributedControllerHeader_TriacConfig_ver1:
        length += this.TriacConfigData.GetSerialLength();
        break;
    }
  return length;
}

public override String ToString()
{
    String text = "{";
    text += "header: ";
    text += this.Header.ToString();
    text += ", ";
        // Unknown headers print no body, which matches what is encoded.
        switch (this.Header)
        {
            case EnumCodec.TDistributedControllerConfigHeader.kDistributedControllerHeader_HardwareConfig_ver1:
        text += "hardwareConfig: ";
        text += this.HardwareConfig.ToString();
            break;
            case EnumCodec.TDistributedControllerConfigHeader.kDistributedControllerHeader_TriacConfig_ver1:
        text += "triacConfigData: ";
        text += this.TriacConfigData.ToString();
            break;
        }
    text += "}\n";
    return text;
}
}
