/// <summary>
/// Three binary message types get encoded into and decoded from byte buffers, each with the same
/// call pattern. ToBytes sizes an array with GetSize and then calls Serialize at offset 0. ParseAt
/// builds a default object and fills it with Deserialize. Serialize and Deserialize both return the
/// advanced offset, so nested calls can be chained. NetworkInfo2 is a fixed-order record,
/// NetworkInfoSet is a count byte followed by a table of NetworkInfo2 entries, and
/// HostActionMessage passes its single request to MmeCodec.
/// </summary>
public class NetworkInfo2 {
  public const uint NetworkIdLength = 7;

  byte subNetworkId;
  byte terminalId;
  byte stationRole;
  byte access;
  byte coordinatorNetworkCount;

  public
    byte[]
    NetworkId {
    get {
      return networkId;
    }

    set {
      networkId = value;
    }
  }    // Network ID

  public
    byte
    SubNetworkId {
    get {
      return subNetworkId;
    }

    set {
      subNetworkId = value;
    }
  }     // Network subID

  public
    byte
    TerminalId {
    get {
      return terminalId;
    }

    set {
      terminalId = value;
    }
  }      // Node tei

  public
    byte
    StationRole {
    get {
      return stationRole;
    }

    set {
      stationRole = value;
    }
  }     // Station Role

  public
    DeviceAddress
    CoordinatorAddress {
    get {
      return coordinatorAddress;
    }

    set {
      coordinatorAddress = value;
    }
  }      // CCO address

  public
    byte
    Access {
    get {
      return access;
    }

    set {
      access = value;
    }
  }       // Access

  public
    byte
    CoordinatorNetworkCount {
    get {
      return coordinatorNetworkCount;
    }

    set {
      coordinatorNetworkCount = value;
    }
  }     // Number of coordinating networks
  /// <summary>
  /// Serialize, Deserialize and ToString index this array from 0 to NetworkIdLength-1, so any array
  /// assigned through the setter or constructor must hold at least 7 bytes or those calls throw.
  /// </summary>
  byte[] networkId = new byte[NetworkIdLength];
  /// <summary>
  /// Deserialize reads into this existing instance through ReadFrom, so a parsed object fills the
  /// default address in place rather than replacing it.
  /// </summary>
  DeviceAddress coordinatorAddress = new DeviceAddress();

  public NetworkInfo2() {
  }

  public NetworkInfo2(
    byte[] id, byte subId, byte tei, byte role, DeviceAddress ccoAddress, byte accessMode, byte coordNetworks

  )
    : this()                                                                // Constructor
  {
    // The caller's array reference is stored, not copied, so a later Deserialize overwrites the
    // caller's bytes too.
    networkId = id;
    subNetworkId = subId;
    terminalId = tei;
    stationRole = role;
    coordinatorAddress = ccoAddress;
    access = accessMode;
    coordinatorNetworkCount = coordNetworks;
  }

  public byte[] ToBytes() {
    // GetSize and Serialize walk the same fields, so the array is filled exactly; Serialize's
    // returned offset is ignored here.
    byte[] result = new byte[GetSize(

    )];
    Serialize(result, 0);
    return result;
  }

  public int Serialize(byte[] buffer, int offset) {
    // Only the first NetworkIdLength bytes are written, even if the array is longer.
    for (int i = 0; i < NetworkIdLength; i++) {
      offset =
      PrimitiveCodec.WriteByteLittleEndian(buffer, offset, NetworkId[i]);
    }

    offset = PrimitiveCodec.WriteByteLittleEndian(buffer, offset, SubNetworkId);

    offset = PrimitiveCodec.WriteByteLittleEndian(buffer, offset, TerminalId);

    offset = PrimitiveCodec.WriteByteLittleEndian(buffer, offset, StationRole);

    // The address writes its own bytes and returns the next offset, which keeps the remaining
    // fields in sequence; this order must match Deserialize and GetSize.
    offset = CoordinatorAddress.WriteTo(buffer, offset);

    offset = PrimitiveCodec.WriteByteLittleEndian(buffer, offset, Access);
    offset = PrimitiveCodec.WriteByteLittleEndian(buffer, offset, CoordinatorNetworkCount);

    return offset;

  }

  public static NetworkInfo2 Parse(byte[] buffer) {
    return ParseAt(buffer, 0);
  }
  public static NetworkInfo2 ParseAt(byte[] buffer, int offset) {
    NetworkInfo2 result = new NetworkInfo2(

    );
    result.Deserialize(buffer, offset);
    return result;
  }

  public int Deserialize(byte[] buffer, int offset) {
    for (int i = 0; i < NetworkIdLength; i++) {
      // Passing each element as an out argument writes straight into the existing networkId array.
      offset =
      PrimitiveCodec.ReadByteLittleEndian(buffer, offset, out networkId[i]);
    }

    offset = PrimitiveCodec.ReadByteLittleEndian(buffer, offset, out subNetworkId);

    offset = PrimitiveCodec.ReadByteLittleEndian(buffer, offset, out terminalId);

    offset = PrimitiveCodec.ReadByteLittleEndian(buffer, offset, out stationRole);

    // The read goes through the property into the current address object, not a new one.
    offset = CoordinatorAddress.ReadFrom(buffer, offset);

    offset = PrimitiveCodec.ReadByteLittleEndian(buffer, offset, out access);
    offset = PrimitiveCodec.ReadByteLittleEndian(buffer, offset, out coordinatorNetworkCount);

    return offset;

  }

  public int GetSize(   // Serialize Size
  )
  {
    int result = 0;
    // Worked size: 7 id bytes + 3 one-byte fields + the address size + 2 one-byte fields, giving
    // 12 plus the address size.
    result += (int)NetworkIdLength;
    result += 1;
    result += 1;
    result += 1;
    result += CoordinatorAddress.GetSerializedSize();
    result += 1;
    result += 1;
    return result;
  }

  public override string ToString() {
    // Every byte is shown as two-digit lowercase hex, and the string ends with a newline.
    string result = "{";
    result += "nid: ";
    string separator = "[";
    for (int i = 0; i < NetworkIdLength; i++) {
      result += separator;
      result = result + "0x" + NetworkId[i].ToString("x2");
      separator = ", ";
    }
    result += "]";
    result += ", ";
    result += "snid: ";
    result = result + "0x" + SubNetworkId.ToString("x2");
    result += ", ";
    result += "tei: ";
    result = result + "0x" + TerminalId.ToString("x2");
    result += ", ";
    result += "sta_role: ";
    result = result + "0x" + StationRole.ToString("x2");
    result += ", ";
    result += "cco_addr: ";
    result += CoordinatorAddress.ToString();
    result += ", ";
    result += "access: ";
    result = result + "0x" + Access.ToString("x2");
    result += ", ";
    result += "num_coord_nws: ";
    result = result + "0x" + CoordinatorNetworkCount.ToString("x2");
    result += "}\n";

    return result;
  }

}

public class NetworkInfoSet {
  /// <summary>
  /// Every loop over the table stops at this cap as well as at NetworkCount.
  /// </summary>
  public const uint MaxNetworks = 1;

  byte networkCount;

  public
    byte
    NetworkCount {
    get {
      return networkCount;
    }

    set {
      networkCount = value;
    }
  }     // Number of Actual NW Infos in NW Info Table

  public
    NetworkInfo2[]
    Networks {
    get {
      return networks;
    }

    set {
      networks = value;
    }
  }    // NW Info Table (Max: 1)

  NetworkInfo2[] networks;

  public NetworkInfoSet() {

    // One default entry is created in advance so that Deserialize has an object to fill without
    // allocating.
    networks = new NetworkInfo2[MaxNetworks];
    for (int i = 0; i < Networks.Length; i++) {
      Networks[i] = new NetworkInfo2();
    }

  }

  public NetworkInfoSet(
    byte count, NetworkInfo2[] infos

  )
    : this()                                                                // Constructor
  {
    networkCount = count;
    // This replaces the array built by this(); infos needs a non-null entry at index 0 whenever
    // count is nonzero.
    networks = infos;
  }

  public byte[] ToBytes() {
    byte[] result = new byte[GetSize(

    )];
    Serialize(result, 0);
    return result;
  }

  public int Serialize(byte[] buffer, int offset) {
    // The count byte is written exactly as stored, but only min(NetworkCount, MaxNetworks) entries
    // follow it. For example, a count of 3 writes the byte 3 and then one entry, and a count of 0
    // writes only the count byte.
    offset =
      PrimitiveCodec.WriteByteLittleEndian(buffer, offset, NetworkCount);
    for (int a = 0; a < NetworkCount && a < MaxNetworks; a++) {
      offset = Networks[a].Serialize(
        buffer, offset
      );
    }
    return offset;
  }

  public static NetworkInfoSet Parse(byte[] buffer) {
    return ParseAt(buffer, 0);
  }
  public static NetworkInfoSet ParseAt(byte[] buffer, int offset) {
    NetworkInfoSet result = new NetworkInfoSet(

    );
    result.Deserialize(buffer, offset);
    return result;
  }

  public int Deserialize(byte[] buffer, int offset) {
    offset =
      PrimitiveCodec.ReadByteLittleEndian(buffer, offset, out networkCount);
    // The entry is filled in place from the preallocated table. A count of 0 consumes one byte and
    // leaves the default entry untouched.
    for (int a = 0; a < NetworkCount && a < MaxNetworks; a++) {
      offset = Networks[a].Deserialize(
        buffer, offset
      );
    }
    return offset;
  }

  public int GetSize(   // Serialize Size
  )
  {
    int result = 0;
    result += 1;
    // Example: a count of 1 gives 1 + that entry's size, and a count of 0 gives 1. This must use
    // the same bound as Serialize to fill the ToBytes array exactly.
    for (int a = 0; a < NetworkCount && a < MaxNetworks; a++) {
      result += Networks[a].GetSize(
      );
    }
    return result;
  }

  public override string ToString() {
    string result = "{";
    result += "num_nws: ";
    result = result + "0x" + NetworkCount.ToString("x2");
    result += ", ";
    result += "nwinfo: ";
    string separator = "[";
    int i;
    // Only the entries that Serialize would write are listed, so a count of 0 prints an empty "]"
    // without an opening bracket.
    for (i = 0; i < NetworkCount && i < MaxNetworks; i++) {
      result += separator;
      result += Networks[i].ToString();
      separator = ", ";
    }
    result += "]";
    result += "}\n";

    return result;
  }

}

public class HostActionMessage {

  /// <summary>
  /// The field is a plain field rather than only the property because Deserialize must pass it as
  /// an out argument.
  /// </summary>
  MmeCodec.HostActionReq hostAction;
  public MmeCodec.HostActionReq
    HostAction {
    get {
      return hostAction;
    }

    set {
      hostAction = value;
    }
  }     // Host action request

  public HostActionMessage() {
  }

  public HostActionMessage(
    MmeCodec.HostActionReq
      action
  )
    : this()                                                                // Constructor
  {
    hostAction = action;
  }

  public byte[] ToBytes() {
    byte[] result = new byte[GetSize(

    )];
    Serialize(result, 0);
    return result;
  }

  public int Serialize(byte[] buffer, int offset) {
    // The whole layout is left to MmeCodec; GetSize relies on GetHostActionReqLength reporting the
    // same number of bytes that this write produces.
    offset = MmeCodec.WriteHostActionReq(
      buffer, offset, HostAction
    );
    return offset;
  }

  public static HostActionMessage Parse(byte[] buffer) {
    return ParseAt(buffer, 0);
  }
  public static HostActionMessage ParseAt(byte[] buffer, int offset) {
    HostActionMessage result = new HostActionMessage(

    );
    result.Deserialize(buffer, offset);
    return result;
  }

  public int Deserialize(byte[] buffer, int offset) {
    // The decoded request replaces the field through the out argument, and the returned offset
    // points just past it.
    offset = MmeCodec.ReadHostActionReq(
      buffer, offset, out hostAction
    );
    return offset;
  }

  public int GetSize(   // Serialize Size
  )
  {
    int result = 0;
    // The size depends on the current HostAction value, so it should be computed after the request
    // is set.
    result +=
      MmeCodec.GetHostActionReqLength(
        HostAction
      );
    return result;
  }

  public override string ToString() {
    string result = "{";
    result += "host_action_req: ";
    result += HostAction.ToString();
    result += "}\n";

    return result;
  }


    // The same write and read as Serialize and Deserialize.
    public int WriteTo(byte[] buffer, int offset) { return Serialize(buffer, offset); }
    public int ReadFrom(byte[] buffer, int offset) { return Deserialize(buffer, offset); }
}
