/// <summary>
/// Encodes a single ushort group number as a 2-byte value through PrimitiveCodec, so serialLength
/// is always 2 and deserialize moves the offset forward by two. ToByteArray and FromByteArray wrap
/// serialize and deserialize for a buffer that holds only this value.
/// </summary>
public class GroupRequest : SerializableBase {
  private ushort group;
  public ushort Group {
    get {
      return group;
    }
    set {
      group = value;
    }
  }
  public GroupRequest () {
  }
  public GroupRequest (ushort param_group) {
    group = param_group;
  }
  public byte[] ToByteArray () {
    byte[] bytes = new byte[serialLength()];
    serialize(bytes, 0);
    return bytes;
  }

  public int serialize(byte[] _cgenDest, int _cgenOffset) {
    _cgenOffset = PrimitiveCodec.WriteUInt16(_cgenDest, _cgenOffset, group);
    return _cgenOffset;
  }

  public static GroupRequest FromByteArray (byte[] _cgenSrc) {
    return FromByteArrayAt(_cgenSrc,0);
  }

  public static GroupRequest FromByteArrayAt (byte[] _cgenSrc, int _cgenOffset) {
    GroupRequest retVal = new GroupRequest();
    retVal.deserialize(_cgenSrc, _cgenOffset);
    return retVal;
  }

  public int deserialize(byte[] _cgenSrc, int _cgenOffset) {
    _cgenOffset = PrimitiveCodec.ReadUInt16(_cgenSrc, _cgenOffset, out group);
    return _cgenOffset;
  }

  public int serialLength() {
    int serial_length = 0;
    serial_length += 2;
    return serial_length;
  }
  public override string ToString() {
    string outStr = "{";
    // printing syntax for this case
    outStr += "group: ";
    // Four hex digits cover the full ushort range, so 258 prints as 0x0102.
    outStr += "0x" + group.ToString("x4");
    outStr += "}\n";
    return outStr;
  }
}
