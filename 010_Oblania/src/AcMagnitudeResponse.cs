/// <summary>
/// Holds a uint magnitude and two EnumCodec status values, and encodes them in a fixed order:
/// magnitude, AcMagnitudeStatus, then BrownoutStatus. serialize and deserialize pass a running
/// offset through PrimitiveCodec and EnumCodec calls, and each call returns the offset just past
/// what it handled, so both methods must keep the same field order. serialLength adds up the same
/// pieces, which lets ToByteArray allocate an exact buffer before writing from offset 0.
/// FromByteArrayAt builds an empty instance and fills it through deserialize.
/// </summary>
public class AcMagnitudeResponse : SerializableBase {
  private uint magnitude;
  private EnumCodec.AcMagnitudeStatus ac_magnitude_status;
  private EnumCodec.BrownoutStatus in_brownout;
  public uint Magnitude {
    get {
      return magnitude;
    }
    set {
      magnitude = value;
    }
  }
  public EnumCodec.AcMagnitudeStatus AcMagnitudeStatus {
    get {
      return ac_magnitude_status;
    }
    set {
      ac_magnitude_status = value;
    }
  }
  public EnumCodec.BrownoutStatus BrownoutStatus {
    get {
      return in_brownout;
    }
    set {
      in_brownout = value;
    }
  }
  public AcMagnitudeResponse () {
  }
  public AcMagnitudeResponse (uint param_magnitude, EnumCodec.AcMagnitudeStatus param_ac_magnitude_status, EnumCodec.BrownoutStatus param_in_brownout) {
    magnitude = param_magnitude;
    ac_magnitude_status = param_ac_magnitude_status;
    in_brownout = param_in_brownout;
  }

  public byte[] ToByteArray () {
    byte[] bytes = new byte[serialLength()];
    serialize(bytes, 0);
    return bytes;
  }

  /// <summary>
  /// Writes the three fields starting at _cgenOffset and returns the offset after the last one. The
  /// destination must have serialLength() bytes free from that point.
  /// </summary>
  public int serialize(byte[] _cgenDest, int _cgenOffset) {
    _cgenOffset = PrimitiveCodec.WriteUInt32(_cgenDest, _cgenOffset, magnitude);
    _cgenOffset = EnumCodec.WriteAcMagnitudeStatus(_cgenDest, _cgenOffset, ac_magnitude_status);
    _cgenOffset = EnumCodec.WriteBrownoutStatus(_cgenDest, _cgenOffset, in_brownout);
    return _cgenOffset;
  }

  public static AcMagnitudeResponse FromByteArray (byte[] _cgenSrc) {
    return FromByteArrayAt(_cgenSrc,0);
  }

  /// <summary>
  /// The end offset returned by deserialize is dropped here. A caller parsing several values from
  /// one buffer should call deserialize on an instance to learn where the next value starts.
  /// </summary>
  public static AcMagnitudeResponse FromByteArrayAt (byte[] _cgenSrc, int _cgenOffset) {
    AcMagnitudeResponse retVal = new AcMagnitudeResponse();
    retVal.deserialize(_cgenSrc, _cgenOffset);
    return retVal;
  }

  public int deserialize(byte[] _cgenSrc, int _cgenOffset) {
    _cgenOffset = PrimitiveCodec.ReadUInt32(_cgenSrc, _cgenOffset, out magnitude);
    _cgenOffset = EnumCodec.ReadAcMagnitudeStatus(_cgenSrc, _cgenOffset, out ac_magnitude_status);
    _cgenOffset = EnumCodec.ReadBrownoutStatus(_cgenSrc, _cgenOffset, out in_brownout);
    return _cgenOffset;
  }

  public int serialLength() {
    int serial_length = 0;
    // The magnitude takes 4 bytes, matching the uint32 that serialize writes. The enum sizes come
    // from EnumCodec for the current values.
    serial_length += 4;
    serial_length += EnumCodec.AcMagnitudeStatusSize(ac_magnitude_status);
    serial_length += EnumCodec.BrownoutStatusSize(in_brownout);
    return serial_length;
  }
  public override string ToString() {
    string outStr = "{";
    // printing syntax for this case
    outStr += "magnitude: ";
    // Printed as eight hex digits, so a magnitude of 300 shows as 0x0000012c.
    outStr += "0x" + magnitude.ToString("x8");
    outStr += ", ";
    outStr += "ac_magnitude_status: ";
    outStr += ac_magnitude_status.ToString();
    outStr += ", ";
    outStr += "in_brownout: ";
    outStr += in_brownout.ToString();
    outStr += "}\n";
    return outStr;
  }
}
