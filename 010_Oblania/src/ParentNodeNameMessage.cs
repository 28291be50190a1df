/// <summary>
/// Wraps one NameField and forwards its encoding, decoding and length to that object's Serialize,
/// Deserialize and SerialLength methods, adding no bytes of its own. The parameterless constructor
/// creates a NameField so FromByteArrayAt has a target to read into. The other constructor stores
/// the caller's object by reference.
/// </summary>
public class ParentNodeNameMessage : SerializableBase {
  private NameField parentNodeName;
  public NameField ParentNodeName {
    get {
      return parentNodeName;
    }
    set {
      parentNodeName = value;
    }
  }
  public ParentNodeNameMessage () {
    parentNodeName = new NameField();
  }
  public ParentNodeNameMessage (NameField param_parentNodeName) {
    parentNodeName = param_parentNodeName;
  }

  public byte[] ToByteArray () {
    byte[] bytes = new byte[serialLength()];
    serialize(bytes, 0);
    return bytes;
  }

  public int serialize(byte[] _cgenDest, int _cgenOffset) {
    _cgenOffset = parentNodeName.Serialize(_cgenDest, _cgenOffset);
    return _cgenOffset;
  }

  public static ParentNodeNameMessage FromByteArray (byte[] _cgenSrc) {
    return FromByteArrayAt(_cgenSrc,0);
  }

  public static ParentNodeNameMessage FromByteArrayAt (byte[] _cgenSrc, int _cgenOffset) {
    ParentNodeNameMessage retVal = new ParentNodeNameMessage();
    retVal.deserialize(_cgenSrc, _cgenOffset);
    return retVal;
  }

  public int deserialize(byte[] _cgenSrc, int _cgenOffset) {
    // Decodes into the existing NameField, so the object returned by ParentNodeName is updated in
    // place rather than replaced.
    _cgenOffset = parentNodeName.Deserialize(_cgenSrc, _cgenOffset);
    return _cgenOffset;
  }

  public int serialLength() {
    int serial_length = 0;
    serial_length += parentNodeName.SerialLength();
    return serial_length;
  }
  public override string ToString() {
    string outStr = "{";
    // printing syntax for this case
    outStr += "parentNodeName: ";
    outStr += parentNodeName.ToString();
    outStr += "}\n";
    return outStr;
  }
}
