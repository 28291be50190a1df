using System;
using System.Linq;

using Oblania.Generated;

public class ImageStatus : SerializableBase {
    // per non-repeating field fields
    private byte status;
    private byte imageIsValid;

    public byte Status {
        get { return status; }
        set { status = value; }
    }

    public byte ImageIsValid {
        get { return imageIsValid; }
        set { imageIsValid = value; }
    }

	public ImageStatus() {
        
	}

    public ImageStatus(
  byte _status, byte _imageIsValid)
        {
   status = _status;
   imageIsValid = _imageIsValid;
}

    /** Serialize this ImageStatus into a new byte array **/
    public byte[] ToBytes() {
        // The buffer is sized by serialLength, so serialize must write exactly that many bytes.
        // The same holds for every ToBytes in this file.
        byte[] ret = new byte[serialLength()];
        serialize(ret, 0);
        return ret;
    }

    /** Serialize this ImageStatus into a given byte array at the given offset **/
    public int serialize(byte[] _cgen_dest, int _cgen_offset)
        {
      _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, status);
      _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, imageIsValid);
        return _cgen_offset;
        }

    /** Deserialize a ImageStatus from a given byte array **/
    public static ImageStatus FromBytes(byte[] _cgen_src)
    {
        return FromBytesAt(_cgen_src, 0);
    }

    /** Deserialize a ImageStatus from a given byte array at the given offset **/
    public static ImageStatus FromBytesAt(byte[] _cgen_src, int _cgen_offset)
    {
        ImageStatus ret = new ImageStatus();
        ret.deserialize(_cgen_src, _cgen_offset);
        return ret;
    }

    /** Deserialize a ImageStatus from a given byte array **/
    public int deserialize(byte[] _cgen_src, int _cgen_offset) {
            _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out status);
            _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out imageIsValid);
        return _cgen_offset;
        }

    /** Determine the length of this object represented in serial **/
    public int serialLength() {
        // The record is two fixed one-byte fields, so it is always 2 bytes long.
        int len = 0;
        len += 1; // for status field
        len += 1; // for imageIsValid field
        return len;
    }

    /** Print a string representation of the current ImageStatus object **/
    public override string ToString() {
        String ret = "{";
        ret += "status: " +  "0x" + status.ToString("x2");
        ret += ", ";
        ret += "imageIsValid: " +  "0x" + imageIsValid.ToString("x2");
        ret += "}\n";  
        return ret;
    }
} // end ImageStatus


// end WordValue


/// <summary>
/// The record is an address, a hop count byte, and then as many route addresses as hops gives, up
/// to ten. Its encoded length varies with hops and with the address sizes.
/// </summary>
public class RouteEntry : SerializableBase {
    // per non-repeating field fields
    private DeviceAddress executionLoc;
    private byte hops;
     /// <summary>
     /// This constant matches the literal 10 used by the constructor and the loops below, but none
     /// of them reads it. Changing it alone changes nothing.
     /// </summary>
     public const uint MaxRouteHops = 10; // for route serial buffers
    // per repeating field fields
    private DeviceAddress[] route;

    public DeviceAddress Address {
        get { return executionLoc; }
        set { executionLoc = value; }
    }

    public byte Hops {
        get { return hops; }
        set { hops = value; }
    }

    public DeviceAddress[] Route {
        get { return route; }
        set { route = value; }
    }

	public RouteEntry() {
        
        executionLoc = new DeviceAddress();
        // The route array is filled to ten entries before deserialize runs, because deserialize
        // reads into existing elements rather than creating them. Shrinking the array below ten
        // would make route[i] throw for any hops value above its length.
        route = new DeviceAddress[10];
        // init repeating packed array route
        for (int i=0; i < route.Length; i++) {
            route[i] = new DeviceAddress();  
        }
	}

    public RouteEntry(
  DeviceAddress _executionLoc, byte _hops, DeviceAddress[] _route)
        {
   // The caller's route array is kept by reference, not copied. Serialize and serialLength index
   // it up to the smaller of hops and 10, so it must hold at least that many non-null entries.
   executionLoc = _executionLoc;
   hops = _hops;
   route = _route;
}

    /** Serialize this RouteEntry into a new byte array **/
    public byte[] ToBytes() {
        byte[] ret = new byte[serialLength()];
        serialize(ret, 0);
        return ret;
    }

    /** Serialize this RouteEntry into a given byte array at the given offset **/
    public int serialize(byte[] _cgen_dest, int _cgen_offset)
        {
      // The address comes first, then hops. Readers depend on this order because hops must be
      // decoded before they know how many route entries follow.
      _cgen_offset = executionLoc.WriteTo(_cgen_dest, _cgen_offset);
      _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, hops);
        // for each route elements
        for (int i=0; i < hops && i < 10; i++) {
          _cgen_offset = route[i].WriteTo(_cgen_dest, _cgen_offset);
        } // end each route elements

        return _cgen_offset;
        }

    /** Deserialize a RouteEntry from a given byte array **/
    public static RouteEntry FromBytes(byte[] _cgen_src)
    {
        return FromBytesAt(_cgen_src, 0);
    }

    /** Deserialize a RouteEntry from a given byte array at the given offset **/
    public static RouteEntry FromBytesAt(byte[] _cgen_src, int _cgen_offset)
    {
        RouteEntry ret = new RouteEntry();
        ret.deserialize(_cgen_src, _cgen_offset);
        return ret;
    }

    /** Deserialize a RouteEntry from a given byte array **/
    public int deserialize(byte[] _cgen_src, int _cgen_offset) {
            _cgen_offset = executionLoc.ReadFrom(_cgen_src, _cgen_offset);
            _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out hops);
    // for each route element
    for (int i = 0; i < hops && i < 10; i++) {
      _cgen_offset = route[i].ReadFrom(_cgen_src, _cgen_offset);
    } // end each route element
        return _cgen_offset;
        }

    /** Determine the length of this object represented in serial **/
    public int serialLength() {
        int len = 0;
        len += executionLoc.GetSerializedSize(); // for executionLoc field
        len += 1; // for hops field
    // for each route element
    for (int i = 0; i < hops && i < 10; i++) {
      len += route[i].GetSerializedSize();
    } // end each route element
        return len;
    }

    /** Print a string representation of the current RouteEntry object **/
    public override string ToString() {
        String ret = "{";
        ret += "addr: ";
        ret += (executionLoc.ToString());
        ret += ", ";
        ret += "hops: " +  "0x" + hops.ToString("x2");
        ret += ", ";
        ret += "route: ";
         string delim = "[";
          // The printed route lists only the entries covered by hops, capped at 10. With hops = 0
          // it prints "[]".
          for (int m = 0; m < hops && m < 10; m++) {
                ret += delim;
                ret += route[m].ToString();
                delim = ", ";
            }
            ret += "]";;
        ret += "}\n";  
        return ret;
    }
} // end RouteEntry


public class SetupHoldTiming : SerializableBase {
    // per non-repeating field fields
    private uint setupAndHoldTimeTicks;

    public uint SetupAndHoldTimeTicks {
        get { return setupAndHoldTimeTicks; }
        set { setupAndHoldTimeTicks = value; }
    }

	public SetupHoldTiming() {
        
	}

    public SetupHoldTiming(
  uint _setupAndHoldTimeTicks)
        {
   setupAndHoldTimeTicks = _setupAndHoldTimeTicks;
}

    /** Serialize this SetupHoldTiming into a new byte array **/
    public byte[] ToBytes() {
        byte[] ret = new byte[serialLength()];
        serialize(ret, 0);
        return ret;
    }

    /** Serialize this SetupHoldTiming into a given byte array at the given offset **/
    public int serialize(byte[] _cgen_dest, int _cgen_offset)
        {
      _cgen_offset = PrimitiveCodec.WriteUInt32(_cgen_dest, _cgen_offset, setupAndHoldTimeTicks);
        return _cgen_offset;
        }

    /** Deserialize a SetupHoldTiming from a given byte array **/
    public static SetupHoldTiming FromBytes(byte[] _cgen_src)
    {
        return FromBytesAt(_cgen_src, 0);
    }

    /** Deserialize a SetupHoldTiming from a given byte array at the given offset **/
    public static SetupHoldTiming FromBytesAt(byte[] _cgen_src, int _cgen_offset)
    {
        SetupHoldTiming ret = new SetupHoldTiming();
        ret.deserialize(_cgen_src, _cgen_offset);
        return ret;
    }

    /** Deserialize a SetupHoldTiming from a given byte array **/
    public int deserialize(byte[] _cgen_src, int _cgen_offset) {
            _cgen_offset = PrimitiveCodec.ReadUInt32(_cgen_src, _cgen_offset, out setupAndHoldTimeTicks);
        return _cgen_offset;
        }

    /** Determine the length of this object represented in serial **/
    public int serialLength() {
        // The record is a fixed 4 bytes.
        int len = 0;
        len += 4; // for setupAndHoldTimeTicks field
        return len;
    }

    /** Print a string representation of the current SetupHoldTiming object **/
    public override string ToString() {
        String ret = "{";
        ret += "setupAndHoldTimeTicks: " +  "0x" + setupAndHoldTimeTicks.ToString("x8");
        ret += "}\n";  
        return ret;
    }
} // end SetupHoldTiming


/// <summary>
/// The record is 9 bytes: a 4-byte tick count, a 1-byte flag and a 4-byte count, in that order.
/// </summary>
public class BrownoutTiming : SerializableBase {
    // per non-repeating field fields
    private uint setupAndHoldTimeTicks;
    private byte inBrownout;
    private uint brownoutCount;

    public uint SetupAndHoldTimeTicks {
        get { return setupAndHoldTimeTicks; }
        set { setupAndHoldTimeTicks = value; }
    }

    public byte InBrownout {
        get { return inBrownout; }
        set { inBrownout = value; }
    }

    public uint BrownoutCount {
        get { return brownoutCount; }
        set { brownoutCount = value; }
    }

	public BrownoutTiming() {
        
	}

    public BrownoutTiming(
  uint _setupAndHoldTimeTicks, byte _inBrownout, uint _brownoutCount)
        {
   setupAndHoldTimeTicks = _setupAndHoldTimeTicks;
   inBrownout = _inBrownout;
   brownoutCount = _brownoutCount;
}

    /** Serialize this BrownoutTiming into a new byte array **/
    public byte[] ToBytes() {
        byte[] ret = new byte[serialLength()];
        serialize(ret, 0);
        return ret;
    }

    /** Serialize this BrownoutTiming into a given byte array at the given offset **/
    public int serialize(byte[] _cgen_dest, int _cgen_offset)
        {
      // The write order must match deserialize and serialLength. For example, a tick value
      // occupies offsets 0 to 3, inBrownout offset 4 and brownoutCount offsets 5 to 8.
      _cgen_offset = PrimitiveCodec.WriteUInt32(_cgen_dest, _cgen_offset, setupAndHoldTimeTicks);
      _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, inBrownout);
      _cgen_offset = PrimitiveCodec.WriteUInt32(_cgen_dest, _cgen_offset, brownoutCount);
        return _cgen_offset;
        }

    /** Deserialize a BrownoutTiming from a given byte array **/
    public static BrownoutTiming FromBytes(byte[] _cgen_src)
    {
        return FromBytesAt(_cgen_src, 0);
    }

    /** Deserialize a BrownoutTiming from a given byte array at the given offset **/
    public static BrownoutTiming FromBytesAt(byte[] _cgen_src, int _cgen_offset)
    {
        BrownoutTiming ret = new BrownoutTiming();
        ret.deserialize(_cgen_src, _cgen_offset);
        return ret;
    }

    /** Deserialize a BrownoutTiming from a given byte array **/
    public int deserialize(byte[] _cgen_src, int _cgen_offset) {
            _cgen_offset = PrimitiveCodec.ReadUInt32(_cgen_src, _cgen_offset, out setupAndHoldTimeTicks);
            _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out inBrownout);
            _cgen_offset = PrimitiveCodec.ReadUInt32(_cgen_src, _cgen_offset, out brownoutCount);
        return _cgen_offset;
        }

    /** Determine the length of this object represented in serial **/
    public int serialLength() {
        int len = 0;
        len += 4; // for setupAndHoldTimeTicks field
        len += 1; // for inBrownout field
        len += 4; // for brownoutCount field
        return len;
    }

    /** Print a string representation of the current BrownoutTiming object **/
    public override string ToString() {
        String ret = "{";
        ret += "setupAndHoldTimeTicks: " +  "0x" + setupAndHoldTimeTicks.ToString("x8");
        ret += ", ";
        ret += "inBrownout: " +  "0x" + inBrownout.ToString("x2");
        ret += ", ";
        ret += "brownoutCount: " +  "0x" + brownoutCount.ToString("x8");
        ret += "}\n";  
        return ret;
    }
} // end BrownoutTiming


public class SignalValues : SerializableBase {
    // per non-repeating field fields
    private byte sig_in_value;
    private byte sig_out_value;

    public byte SigInValue {
        get { return sig_in_value; }
        set { sig_in_value = value; }
    }

    public byte SigOutValue {
        get { return sig_out_value; }
        set { sig_out_value = value; }
    }

	public SignalValues() {
        
	}

    public SignalValues(
  byte _sig_in_value, byte _sig_out_value)
        {
   sig_in_value = _sig_in_value;
   sig_out_value = _sig_out_value;
}

    /** Serialize this SignalValues into a new byte array **/
    public byte[] ToBytes() {
        byte[] ret = new byte[serialLength()];
        serialize(ret, 0);
        return ret;
    }

    /** Serialize this SignalValues into a given byte array at the given offset **/
    public int serialize(byte[] _cgen_dest, int _cgen_offset)
        {
      _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, sig_in_value);
      _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, sig_out_value);
        return _cgen_offset;
        }

    /** Deserialize a SignalValues from a given byte array **/
    public static SignalValues FromBytes(byte[] _cgen_src)
    {
        return FromBytesAt(_cgen_src, 0);
    }

    /** Deserialize a SignalValues from a given byte array at the given offset **/
    public static SignalValues FromBytesAt(byte[] _cgen_src, int _cgen_offset)
    {
        SignalValues ret = new SignalValues();
        ret.deserialize(_cgen_src, _cgen_offset);
        return ret;
    }

    /** Deserialize a SignalValues from a given byte array **/
    public int deserialize(byte[] _cgen_src, int _cgen_offset) {
            _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out sig_in_value);
            _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out sig_out_value);
        return _cgen_offset;
        }

    /** Determine the length of this object represented in serial **/
    public int serialLength() {
        // The record is a fixed 2 bytes, input value then output value.
        int len = 0;
        len += 1; // for sig_in_value field
        len += 1; // for sig_out_value field
        return len;
    }

    /** Print a string representation of the current SignalValues object **/
    public override string ToString() {
        String ret = "{";
        ret += "sig_in_value: " +  "0x" + sig_in_value.ToString("x2");
        ret += ", ";
        ret += "sig_out_value: " +  "0x" + sig_out_value.ToString("x2");
        ret += "}\n";  
        return ret;
    }
} // end SignalValues


public class DataPayload : SerializableBase {
    // per non-repeating field fields
    private MacAddress data;

    public MacAddress Data {
        get { return data; }
        set { data = value; }
    }

	public DataPayload() {
        
        // The default constructor creates data so that deserialize has an object to read into. The
        // other constructor stores whatever it is given, including null.
        data = new MacAddress();
	}

    public DataPayload(
  MacAddress _data)
        {
   data = _data;
}

    /** Serialize this DataPayload into a new byte array **/
    public byte[] ToBytes() {
        byte[] ret = new byte[serialLength()];
        serialize(ret, 0);
        return ret;
    }

    /** Serialize this DataPayload into a given byte array at the given offset **/
    public int serialize(byte[] _cgen_dest, int _cgen_offset)
        {
      _cgen_offset = data.SerializeTo(_cgen_dest, _cgen_offset);
        return _cgen_offset;
        }

    /** Deserialize a DataPayload from a given byte array **/
    public static DataPayload FromBytes(byte[] _cgen_src)
    {
        return FromBytesAt(_cgen_src, 0);
    }

    /** Deserialize a DataPayload from a given byte array at the given offset **/
    public static DataPayload FromBytesAt(byte[] _cgen_src, int _cgen_offset)
    {
        DataPayload ret = new DataPayload();
        ret.deserialize(_cgen_src, _cgen_offset);
        return ret;
    }

    /** Deserialize a DataPayload from a given byte array **/
    public int deserialize(byte[] _cgen_src, int _cgen_offset) {
            _cgen_offset = data.DeserializeFrom(_cgen_src, _cgen_offset);
        return _cgen_offset;
        }

    /** Determine the length of this object represented in serial **/
    public int serialLength() {
        int len = 0;
        // The length comes entirely from the MacAddress encoding.
        len += data.GetSerializedLength(); // for data field
        return len;
    }

    /** Print a string representation of the current DataPayload object **/
    public override string ToString() {
        String ret = "{";
        ret += "data: ";
        ret += (data.ToString());
        ret += "}\n";  
        return ret;
    }
} // end DataPayload


public class TriggerSettings : SerializableBase {
    // per non-repeating field fields
    private byte setToken;
    private byte triggerThreshold;

    public byte SetToken {
        get { return setToken; }
        set { setToken = value; }
    }

    public byte TriggerThreshold {
        get { return triggerThreshold; }
        set { triggerThreshold = value; }
    }

	public TriggerSettings() {
        
	}

    public TriggerSettings(
  byte _setToken, byte _triggerThreshold)
        {
   setToken = _setToken;
   triggerThreshold = _triggerThreshold;
}

    /** Serialize this TriggerSettings into a new byte array **/
    public byte[] ToBytes() {
        byte[] ret = new byte[serialLength()];
        serialize(ret, 0);
        return ret;
    }

    /** Serialize this TriggerSettings into a given byte array at the given offset **/
    public int serialize(byte[] _cgen_dest, int _cgen_offset)
        {
      _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, setToken);
      _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, triggerThreshold);
        return _cgen_offset;
        }

    /** Deserialize a TriggerSettings from a given byte array **/
    public static TriggerSettings FromBytes(byte[] _cgen_src)
    {
        return FromBytesAt(_cgen_src, 0);
    }

    /** Deserialize a TriggerSettings from a given byte array at the given offset **/
    public static TriggerSettings FromBytesAt(byte[] _cgen_src, int _cgen_offset)
    {
        TriggerSettings ret = new TriggerSettings();
        ret.deserialize(_cgen_src, _cgen_offset);
        return ret;
    }

    /** Deserialize a TriggerSettings from a given byte array **/
    public int deserialize(byte[] _cgen_src, int _cgen_offset) {
            _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out setToken);
            _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out triggerThreshold);
        return _cgen_offset;
        }

    /** Determine the length of this object represented in serial **/
    public int serialLength() {
        // The record is a fixed 2 bytes.
        int len = 0;
        len += 1; // for setToken field
        len += 1; // for triggerThreshold field
        return len;
    }

    /** Print a string representation of the current TriggerSettings object **/
    public override string ToString() {
        String ret = "{";
        ret += "setToken: " +  "0x" + setToken.ToString("x2");
        ret += ", ";
        ret += "triggerThreshold: " +  "0x" + triggerThreshold.ToString("x2");
        ret += "}\n";  
        return ret;
    }
} // end TriggerSettings


/// <summary>
/// The enum in the middle is encoded by EnumCodec, so the record length depends on its encoded size
/// rather than a fixed count.
/// </summary>
public class SignalSetting : SerializableBase {
    // per non-repeating field fields
    private byte setValue;
    private EnumCodec.TSigWireSubType sig_wire_sub_type;
    private byte value;

    public byte SetValue {
        get { return setValue; }
        set { setValue = value; }
    }

    public EnumCodec.TSigWireSubType SigWireSubType {
        get { return sig_wire_sub_type; }
        set { sig_wire_sub_type = value; }
    }

    public byte Value {
        // "this." is required here because the property setter's implicit parameter is also named
        // value and would otherwise hide the field.
        get { return this.value; }
        set { this.value = value; }
    }

	public SignalSetting() {
        
	}

    public SignalSetting(
  byte _setValue, EnumCodec.TSigWireSubType _sig_wire_sub_type, byte _value)
        {
   setValue = _setValue;
   sig_wire_sub_type = _sig_wire_sub_type;
   value = _value;
}

    /** Serialize this SignalSetting into a new byte array **/
    public byte[] ToBytes() {
        byte[] ret = new byte[serialLength()];
        serialize(ret, 0);
        return ret;
    }

    /** Serialize this SignalSetting into a given byte array at the given offset **/
    public int serialize(byte[] _cgen_dest, int _cgen_offset)
        {
      _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, setValue);
      // The enum sits between the two bytes. Its width comes from EnumCodec, so the offset of the
      // last byte shifts if that width changes.
      _cgen_offset = EnumCodec.WriteSigWireSubType(_cgen_dest, _cgen_offset, sig_wire_sub_type);
      _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, value);
        return _cgen_offset;
        }

    /** Deserialize a SignalSetting from a given byte array **/
    public static SignalSetting FromBytes(byte[] _cgen_src)
    {
        return FromBytesAt(_cgen_src, 0);
    }

    /** Deserialize a SignalSetting from a given byte array at the given offset **/
    public static SignalSetting FromBytesAt(byte[] _cgen_src, int _cgen_offset)
    {
        SignalSetting ret = new SignalSetting();
        ret.deserialize(_cgen_src, _cgen_offset);
        return ret;
    }

    /** Deserialize a SignalSetting from a given byte array **/
    public int deserialize(byte[] _cgen_src, int _cgen_offset) {
            _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out setValue);
            _cgen_offset = EnumCodec.ReadSigWireSubType(_cgen_src, _cgen_offset, out sig_wire_sub_type);
            _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out value);
        return _cgen_offset;
        }

    /** Determine the length of this object represented in serial **/
    public int serialLength() {
        int len = 0;
        len += 1; // for setValue field
        // The size is asked of EnumCodec for the current value, which keeps this in step with
        // WriteSigWireSubType.
        len += EnumCodec.SizeOfSigWireSubType(sig_wire_sub_type); // for sig_wire_sub_type field
        len += 1; // for value field
        return len;
    }

    /** Print a string representation of the current SignalSetting object **/
    public override string ToString() {
        String ret = "{";
        ret += "setValue: " +  "0x" + setValue.ToString("x2");
        ret += ", ";
        ret += "sig_wire_sub_type: ";
  ret += ( sig_wire_sub_type.ToString() );
        ret += ", ";
        ret += "value: " +  "0x" + value.ToString("x2");
        ret += "}\n";  
        return ret;
    }
} // end SignalSetting


public class CommandLocator : SerializableBase {
    // per non-repeating field fields
    private byte blockIndex;
    private byte addressListIndex;
    private byte commandIndex;

    public byte BlockIndex {
        get { return blockIndex; }
        set { blockIndex = value; }
    }

    public byte AddressListIndex {
        get { return addressListIndex; }
        set { addressListIndex = value; }
    }

    public byte CommandIndex {
        get { return commandIndex; }
        set { commandIndex = value; }
    }

	public CommandLocator() {
        
	}

    public CommandLocator(
  byte _blockIndex, byte _addressListIndex, byte _commandIndex)
        {
   blockIndex = _blockIndex;
   addressListIndex = _addressListIndex;
   commandIndex = _commandIndex;
}

    /** Serialize this CommandLocator into a new byte array **/
    public byte[] ToBytes() {
        byte[] ret = new byte[serialLength()];
        serialize(ret, 0);
        return ret;
    }

    /** Serialize this CommandLocator into a given byte array at the given offset **/
    public int serialize(byte[] _cgen_dest, int _cgen_offset)
        {
      _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, blockIndex);
      _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, addressListIndex);
      _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, commandIndex);
        return _cgen_offset;
        }

    /** Deserialize a CommandLocator from a given byte array **/
    public static CommandLocator FromBytes(byte[] _cgen_src)
    {
        return FromBytesAt(_cgen_src, 0);
    }

    /** Deserialize a CommandLocator from a given byte array at the given offset **/
    public static CommandLocator FromBytesAt(byte[] _cgen_src, int _cgen_offset)
    {
        CommandLocator ret = new CommandLocator();
        ret.deserialize(_cgen_src, _cgen_offset);
        return ret;
    }

    /** Deserialize a CommandLocator from a given byte array **/
    public int deserialize(byte[] _cgen_src, int _cgen_offset) {
            _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out blockIndex);
            _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out addressListIndex);
            _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out commandIndex);
        return _cgen_offset;
        }

    /** Determine the length of this object represented in serial **/
    public int serialLength() {
        // The record is a fixed 3 bytes: block, address-list and command index, in that order.
        int len = 0;
        len += 1; // for blockIndex field
        len += 1; // for addressListIndex field
        len += 1; // for commandIndex field
        return len;
    }

    /** Print a string representation of the current CommandLocator object **/
    public override string ToString() {
        String ret = "{";
        ret += "blockIndex: " +  "0x" + blockIndex.ToString("x2");
        ret += ", ";
        ret += "addressListIndex: " +  "0x" + addressListIndex.ToString("x2");
        ret += ", ";
        ret += "commandIndex: " +  "0x" + commandIndex.ToString("x2");
        ret += "}\n";  
        return ret;
    }
} // end CommandLocator


/// <summary>
/// The record is a command locator, an extended address and a status payload, each encoded by its
/// own type back to back.
/// </summary>
public class ExecutionStatusReport : SerializableBase {
    // per non-repeating field fields
    private CommandLocator blockAddressCommandArg;
    private ExtendedAddress targetUnicastAddr;
    private OblaniaStatusResponsePayload status;

    public CommandLocator BlockAddressCommandArg {
        get { return blockAddressCommandArg; }
        set { blockAddressCommandArg = value; }
    }

    public ExtendedAddress TargetUnicastAddr {
        get { return targetUnicastAddr; }
        set { targetUnicastAddr = value; }
    }

    public OblaniaStatusResponsePayload Status {
        get { return status; }
        set { status = value; }
    }

	public ExecutionStatusReport() {
        
        // All three parts are created here because deserialize reads into existing objects. The
        // three-argument constructor keeps its arguments as given.
        blockAddressCommandArg = new CommandLocator();
        targetUnicastAddr = new ExtendedAddress();
        status = new OblaniaStatusResponsePayload();
	}

    public ExecutionStatusReport(
  CommandLocator _BlockAddressCommandArg, ExtendedAddress _targetUnicastAddr, OblaniaStatusResponsePayload _status)
        {
   blockAddressCommandArg = _BlockAddressCommandArg;
   targetUnicastAddr = _targetUnicastAddr;
   status = _status;
}

    /** Serialize this ExecutionStatusReport into a new byte array **/
    public byte[] ToBytes() {
        byte[] ret = new byte[serialLength()];
        serialize(ret, 0);
        return ret;
    }

    /** Serialize this ExecutionStatusReport into a given byte array at the given offset **/
    public int serialize(byte[] _cgen_dest, int _cgen_offset)
        {
      // Each part writes at the offset the previous one returned, so the order here must match
      // deserialize and serialLength.
      _cgen_offset = blockAddressCommandArg.serialize(_cgen_dest, _cgen_offset);
      _cgen_offset = targetUnicastAddr.Serialize(_cgen_dest, _cgen_offset);
      _cgen_offset = status.serialize(_cgen_dest, _cgen_offset);
        return _cgen_offset;
        }

    /** Deserialize a ExecutionStatusReport from a given byte array **/
    public static ExecutionStatusReport FromBytes(byte[] _cgen_src)
    {
        return FromBytesAt(_cgen_src, 0);
    }

    /** Deserialize a ExecutionStatusReport from a given byte array at the given offset **/
    public static ExecutionStatusReport FromBytesAt(byte[] _cgen_src, int _cgen_offset)
    {
        ExecutionStatusReport ret = new ExecutionStatusReport();
        ret.deserialize(_cgen_src, _cgen_offset);
        return ret;
    }

    /** Deserialize a ExecutionStatusReport from a given byte array **/
    public int deserialize(byte[] _cgen_src, int _cgen_offset) {
            _cgen_offset = blockAddressCommandArg.deserialize(_cgen_src, _cgen_offset);
            _cgen_offset = targetUnicastAddr.Deserialize(_cgen_src, _cgen_offset);
            _cgen_offset = status.deserialize(_cgen_src, _cgen_offset);
        return _cgen_offset;
        }

    /** Determine the length of this object represented in serial **/
    public int serialLength() {
        int len = 0;
        len += blockAddressCommandArg.serialLength(); // for BlockAddressCommandArg field
        len += targetUnicastAddr.SerialLength(); // for targetUnicastAddr field
        len += status.serialLength(); // for status field
        return len;
    }

    /** Print a string representation of the current ExecutionStatusReport object **/
    public override string ToString() {
        String ret = "{";
        // The label printed for the locator is "executionLoc", not the field name.
        ret += "executionLoc: ";
        ret += ((blockAddressCommandArg).ToString());
        ret += ", ";
        ret += "targetUnicastAddr: ";
        ret += (targetUnicastAddr.ToString());
        ret += ", ";
        ret += "status: ";
        ret += (status.ToString());
        ret += "}\n";  
        return ret;
    }
} // end ExecutionStatusReport


public class ScheduledRequest : SerializableBase {
    // per non-repeating field fields
    private int hash;
    private byte sendRespOnComplete;
    /// <summary>
    /// The start time comes last, and its length comes from TimeStamp, so only the first 5 bytes
    /// are fixed.
    /// </summary>
    private TimeStamp startDateTime;

    public int Hash {
        get { return hash; }
        set { hash = value; }
    }

    public byte SendRespOnComplete {
        get { return sendRespOnComplete; }
        set { sendRespOnComplete = value; }
    }

    public TimeStamp StartDateTime {
        get { return startDateTime; }
        set { startDateTime = value; }
    }

	public ScheduledRequest() {
        
        // startDateTime is created here so that deserialize can read into it.
        startDateTime = new TimeStamp();
	}

    public ScheduledRequest(
  int _hash, byte _sendRespOnComplete, TimeStamp _startDateTime)
        {
   hash = _hash;
   sendRespOnComplete = _sendRespOnComplete;
   startDateTime = _startDateTime;
}

    /** Serialize this ScheduledRequest into a new byte array **/
    public byte[] ToBytes() {
        byte[] ret = new byte[serialLength()];
        serialize(ret, 0);
        return ret;
    }

    /** Serialize this ScheduledRequest into a given byte array at the given offset **/
    public int serialize(byte[] _cgen_dest, int _cgen_offset)
        {
      // The hash is written as a signed 32-bit value. ToString prints it in decimal, unlike the
      // hex used for the other fields.
      _cgen_offset = PrimitiveCodec.WriteInt32(_cgen_dest, _cgen_offset, hash);
      _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, sendRespOnComplete);
      _cgen_offset = startDateTime.WriteTo(_cgen_dest, _cgen_offset);
        return _cgen_offset;
        }

    /** Deserialize a ScheduledRequest from a given byte array **/
    public static ScheduledRequest FromBytes(byte[] _cgen_src)
    {
        return FromBytesAt(_cgen_src, 0);
    }

    /** Deserialize a ScheduledRequest from a given byte array at the given offset **/
    public static ScheduledRequest FromBytesAt(byte[] _cgen_src, int _cgen_offset)
    {
        ScheduledRequest ret = new ScheduledRequest();
        ret.deserialize(_cgen_src, _cgen_offset);
        return ret;
    }

    /** Deserialize a ScheduledRequest from a given byte array **/
    public int deserialize(byte[] _cgen_src, int _cgen_offset) {
            _cgen_offset = PrimitiveCodec.ReadInt32(_cgen_src, _cgen_offset, out hash);
            _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out sendRespOnComplete);
            _cgen_offset = startDateTime.ReadFrom(_cgen_src, _cgen_offset);
        return _cgen_offset;
        }

    /** Determine the length of this object represented in serial **/
    public int serialLength() {
        int len = 0;
        // For example, a 4-byte hash, a 1-byte flag and a timestamp of n bytes give 5 + n.
        len += 4; // for hash field
        len += 1; // for sendRespOnComplete field
        len += startDateTime.GetSerializedSize(); // for startDateTime field
        return len;
    }

    /** Print a string representation of the current ScheduledRequest object **/
    public override string ToString() {
        String ret = "{";
        ret += "hash: " +  hash.ToString();
        ret += ", ";
        ret += "sendRespOnComplete: " +  "0x" + sendRespOnComplete.ToString("x2");
        ret += ", ";
        ret += "startDateTime: ";
        ret += (startDateTime.ToString());
        ret += "}\n";  
        return ret;
    }
} // end ScheduledRequest


public class IndexHolder : SerializableBase {
    // per non-repeating field fields
    private byte index;

    public byte Index {
        get { return index; }
        set { index = value; }
    }

	public IndexHolder() {
        
	}

    public IndexHolder(
  byte _index)
        {
   index = _index;
}

    /** Serialize this IndexHolder into a new byte array **/
    public byte[] ToBytes() {
        byte[] ret = new byte[serialLength()];
        serialize(ret, 0);
        return ret;
    }

    /** Serialize this IndexHolder into a given byte array at the given offset **/
    public int serialize(byte[] _cgen_dest, int _cgen_offset)
        {
      _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, index);
        return _cgen_offset;
        }

    /** Deserialize a IndexHolder from a given byte array **/
    public static IndexHolder FromBytes(byte[] _cgen_src)
    {
        return FromBytesAt(_cgen_src, 0);
    }

    /** Deserialize a IndexHolder from a given byte array at the given offset **/
    public static IndexHolder FromBytesAt(byte[] _cgen_src, int _cgen_offset)
    {
        IndexHolder ret = new IndexHolder();
        ret.deserialize(_cgen_src, _cgen_offset);
        return ret;
    }

    /** Deserialize a IndexHolder from a given byte array **/
    public int deserialize(byte[] _cgen_src, int _cgen_offset) {
            _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out index);
        return _cgen_offset;
        }

    /** Determine the length of this object represented in serial **/
    public int serialLength() {
        // The record is a single byte.
        int len = 0;
        len += 1; // for index field
        return len;
    }

    /** Print a string representation of the current IndexHolder object **/
    public override string ToString() {
        String ret = "{";
        ret += "index: " +  "0x" + index.ToString("x2");
        ret += "}\n";  
        return ret;
    }
} // end IndexHolder
