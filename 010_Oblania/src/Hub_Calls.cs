using System;


/// <summary>
/// Message carrying a lamp state followed by one flag byte whose top bit holds NoGroupReset. Wire
/// size is the lamp state length plus one.
/// </summary>
public class JoinInfoMessage : IGroupCodec {
    private LampStateCommand _joinInfo;
    // backingProp
    public LampStateCommand JoinInfo {
        get { return this._joinInfo; }
        set {
            this._joinInfo = value;
        }
    }
    private uint _noGroupReset;
    // backingProp
    public uint NoGroupReset {
        get { return this._noGroupReset; }
        set {
            this._noGroupReset = value;
        }
    }
    
    // normal ctor
    public JoinInfoMessage() {
        this._joinInfo = new LampStateCommand();
    }
    
    // full parameter ctor
    public JoinInfoMessage(LampStateCommand joinInfo, uint noGroupReset) {
        
        // The supplied lamp state is stored by reference, so later changes to that object show up
        // in this message's bytes.
        this._joinInfo = joinInfo;
        this._noGroupReset = noGroupReset;
    }
    
    // byte[] serialize with a new allocation each time
    public byte[] ToBytes() {
        // The buffer is sized from SerialLength before writing, so SerialLength and Serialize must
        // stay in step or the write runs past the end or leaves trailing zero bytes.
        byte[] returnData = new byte[this.SerialLength()];
        this.Serialize(returnData, 0);
        return returnData;
    }
    
    // byte[] deserialize with a new allocation each time
    public static JoinInfoMessage FromBytes(byte[] data) {
        return JoinInfoMessage.FromBytesAt(data, 0);
    }
    
    // byte[] deserialize with a new allocation each time
    public static JoinInfoMessage FromBytesAt(byte[] data, int offset) {
        // The default constructor creates the nested object that Deserialize fills in place, so
        // FromBytesAt depends on it never leaving that field null.
        JoinInfoMessage returnInstance = new JoinInfoMessage();
        returnInstance.Deserialize(data, offset);
        return returnInstance;
    }
    
    // byte[] serialize with data and an offset
    public int Serialize(byte[] data, int offset) {
        offset = this.JoinInfo.Serialize(data, offset);
        // The flag byte is zeroed before OR-ing so stale buffer contents cannot leak into the
        // seven unused low bits; without the clear a reused buffer would carry old bits through.
        Array.Clear(data, offset, 1);
        uint bits = this.NoGroupReset;
        // Only bit 0 of NoGroupReset goes on the wire, placed in the top bit of the byte. A value
        // of 1 writes 0x80, while 2 writes 0x00, so any value above 1 does not survive a round
        // trip.
        data[offset] |= (byte)((bits & 1u) << 7);
        offset++;
        return offset;
    }
    
    // byte[] deserialize with a data and an offset
    public int Deserialize(byte[] data, int offset) {
    // The nested lamp state is read first because Serialize writes it first; the flag byte sits
    // right after it at whatever offset the nested codec returns.
    offset = this.JoinInfo.Deserialize(data, offset);
        uint bits = 0u;
        // Reads back only the top bit of the flag byte; the low seven bits are ignored, so 0xFF
        // and 0x80 both yield NoGroupReset = 1.
        bits = (bits << 1) | (uint)((data[offset] >> 7) & 1);
        this.NoGroupReset = bits;
        offset++;
        return offset;
    }
    
    // number of bytes to serialize this packet
    public int SerialLength() {
        int accumulator = 0;
        accumulator += this.JoinInfo.SerialLength();
        // One byte for the single-bit flag, regardless of the NoGroupReset value.
        accumulator += 1;
        return accumulator;
    }
    
    // ToString for pretty print debugs
    public override string ToString() {
        string returnString = "{";
        returnString += "joinInfo: ";
        returnString += this.JoinInfo.ToString();
        returnString += ", ";
        returnString += "noGroupReset: ";
        // Prints the full 32-bit value in eight hex digits even though only bit 0 is serialized.
        returnString += ("0x" + this.NoGroupReset.ToString("x8"));
        returnString += ", ";
        // Each debug string ends in a newline, so nested messages printed inside a parent break
        // the line where they end.
        returnString += "}\n";
        return returnString;
    }
}

/// <summary>
/// Two-byte logical address message; the byte order is whatever PrimitiveCodec.WriteUInt16 uses.
/// </summary>
public class LogicalAddressMessage : IGroupCodec {
    private ushort _logicalAddress;
    // backingProp
    public ushort LogicalAddress {
        get { return this._logicalAddress; }
        set {
            this._logicalAddress = value;
        }
    }
    
    // normal ctor
    public LogicalAddressMessage() {
        
    }
    
    // full parameter ctor
    public LogicalAddressMessage(ushort logicalAddress) {
        
        this._logicalAddress = logicalAddress;
    }
    
    // byte[] serialize with a new allocation each time
    public byte[] ToBytes() {
        byte[] returnData = new byte[this.SerialLength()];
        this.Serialize(returnData, 0);
        return returnData;
    }
    
    // byte[] deserialize with a new allocation each time
    public static LogicalAddressMessage FromBytes(byte[] data) {
        return LogicalAddressMessage.FromBytesAt(data, 0);
    }
    
    // byte[] deserialize with a new allocation each time
    public static LogicalAddressMessage FromBytesAt(byte[] data, int offset) {
        LogicalAddressMessage returnInstance = new LogicalAddressMessage();
        returnInstance.Deserialize(data, offset);
        return returnInstance;
    }
    
    // byte[] serialize with data and an offset
    public int Serialize(byte[] data, int offset) {
        offset = PrimitiveCodec.WriteUInt16(data, offset, this.LogicalAddress);
        return offset;
    }
    
    // byte[] deserialize with a data and an offset
    public int Deserialize(byte[] data, int offset) {
    // Reads straight into the backing field through an out argument, bypassing the property
    // setter.
    offset = PrimitiveCodec.ReadUInt16(data, offset, out this._logicalAddress);
        return offset;
    }
    
    // number of bytes to serialize this packet
    public int SerialLength() {
        int accumulator = 0;
        accumulator += 2;
        return accumulator;
    }
    
    // ToString for pretty print debugs
    public override string ToString() {
        string returnString = "{";
        returnString += "logicalAddress: ";
        returnString += ("0x" + this.LogicalAddress.ToString("x4"));
        returnString += "}\n";
        return returnString;
    }
}

/// <summary>
/// Request to set a lamp state with a timeout. Field order on the wire is timeout (2 bytes), reset
/// flag (1), lamp state, options, stage flag (1); Serialize, Deserialize and SerialLength must list
/// them in the same order.
/// </summary>
public class LampSetRequest : IGroupCodec {
    private ushort _timeoutSec;
    // backingProp
    public ushort TimeoutSec {
        get { return this._timeoutSec; }
        set {
            this._timeoutSec = value;
        }
    }
    private byte _resetToFactoryDefaults;
    // backingProp
    public byte ResetToFactoryDefaults {
        get { return this._resetToFactoryDefaults; }
        set {
            this._resetToFactoryDefaults = value;
        }
    }
    private LightSettings _lampState;
    // backingProp
    public LightSettings LampState {
        get { return this._lampState; }
        set {
            this._lampState = value;
        }
    }
    private EnumCodec.SetLampStateOptions _lampStateOptions;
    // backingProp
    public EnumCodec.SetLampStateOptions LampStateOptions {
        get { return this._lampStateOptions; }
        set {
            this._lampStateOptions = value;
        }
    }
    private byte _shouldStage;
    // backingProp
    public byte ShouldStage {
        get { return this._shouldStage; }
        set {
            this._shouldStage = value;
        }
    }
    
    // normal ctor
    public LampSetRequest() {
        // The other fields start at zero; only the nested lamp state needs an object so
        // Deserialize has something to fill.
        this._lampState = new LightSettings();
    }
    
    // full parameter ctor
    public LampSetRequest(ushort timeoutSec, byte resetToFactoryDefaults, LightSettings lampState, EnumCodec.SetLampStateOptions lampStateOptions, byte shouldStage) {
        
        this._timeoutSec = timeoutSec;
        this._resetToFactoryDefaults = resetToFactoryDefaults;
        // A null lampState here makes Serialize, SerialLength and ToString throw, since each
        // dereferences it.
        this._lampState = lampState;
        this._lampStateOptions = lampStateOptions;
        this._shouldStage = shouldStage;
    }
    
    // byte[] serialize with a new allocation each time
    public byte[] ToBytes() {
        byte[] returnData = new byte[this.SerialLength()];
        this.Serialize(returnData, 0);
        return returnData;
    }
    
    // byte[] deserialize with a new allocation each time
    public static LampSetRequest FromBytes(byte[] data) {
        return LampSetRequest.FromBytesAt(data, 0);
    }
    
    // byte[] deserialize with a new allocation each time
    public static LampSetRequest FromBytesAt(byte[] data, int offset) {
        LampSetRequest returnInstance = new LampSetRequest();
        returnInstance.Deserialize(data, offset);
        return returnInstance;
    }
    
    // byte[] serialize with data and an offset
    public int Serialize(byte[] data, int offset) {
        offset = PrimitiveCodec.WriteUInt16(data, offset, this.TimeoutSec);
        offset = PrimitiveCodec.WriteByte(data, offset, this.ResetToFactoryDefaults);
        offset = this.LampState.Serialize(data, offset);
        // The options field's size comes from EnumCodec and may depend on the value, so
        // SerialLength asks for it per value rather than using a constant.
        offset = EnumCodec.WriteSetLampStateOptions(data, offset, this.LampStateOptions);
        offset = PrimitiveCodec.WriteByte(data, offset, this.ShouldStage);
        return offset;
    }
    
    // byte[] deserialize with a data and an offset
    public int Deserialize(byte[] data, int offset) {
    offset = PrimitiveCodec.ReadUInt16(data, offset, out this._timeoutSec);
    offset = PrimitiveCodec.ReadByte(data, offset, out this._resetToFactoryDefaults);
    // The lamp state is decoded into the existing object, so its length decides where the options
    // field starts; any change to its layout shifts every later field.
    offset = this.LampState.Deserialize(data, offset);
    offset = EnumCodec.ReadSetLampStateOptions(data, offset, out this._lampStateOptions);
    offset = PrimitiveCodec.ReadByte(data, offset, out this._shouldStage);
        return offset;
    }
    
    // number of bytes to serialize this packet
    public int SerialLength() {
        int accumulator = 0;
        accumulator += 2;
        accumulator += 1;
        accumulator += this.LampState.SerialLength();
        // Length depends on the current option value, so compute it after the options are set and
        // before allocating a buffer.
        accumulator += EnumCodec.SizeOfSetLampStateOptions(this.LampStateOptions);
        accumulator += 1;
        return accumulator;
    }
    
    // ToString for pretty print debugs
    public override string ToString() {
        string returnString = "{";
        returnString += "timeoutSec: ";
        returnString += ("0x" + this.TimeoutSec.ToString("x4"));
        returnString += ", ";
        returnString += "resetToFactoryDefaults: ";
        returnString += ("0x" + this.ResetToFactoryDefaults.ToString("x2"));
        returnString += ", ";
        returnString += "lampState: ";
        returnString += this.LampState.ToString();
        returnString += ", ";
        returnString += "lampStateOptions: ";
        returnString += this.LampStateOptions.ToString();
        returnString += ", ";
        returnString += "shouldStage: ";
        returnString += ("0x" + this.ShouldStage.ToString("x2"));
        returnString += "}\n";
        return returnString;
    }
}

/// <summary>
/// Message with no payload: it writes and reads zero bytes and leaves the offset unchanged. Value
/// is never put on the wire, so it is lost across a round trip.
/// </summary>
public class EmptyMessage2 : IGroupCodec {
    private int _value;
    // backingProp
    public int Value {
        get { return this._value; }
        set {
            this._value = value;
        }
    }
    
    // normal ctor
    public EmptyMessage2() {
        
    }
    
    // byte[] serialize with a new allocation each time
    public byte[] ToBytes() {
        byte[] returnData = new byte[this.SerialLength()];
        this.Serialize(returnData, 0);
        return returnData;
    }
    
    // byte[] deserialize with a new allocation each time
    public static EmptyMessage2 FromBytes(byte[] data) {
        return EmptyMessage2.FromBytesAt(data, 0);
    }
    
    // byte[] deserialize with a new allocation each time
    public static EmptyMessage2 FromBytesAt(byte[] data, int offset) {
        EmptyMessage2 returnInstance = new EmptyMessage2();
        returnInstance.Deserialize(data, offset);
        return returnInstance;
    }
    
    // byte[] serialize with data and an offset
    public int Serialize(byte[] data, int offset) {
        // Zero-length payload; the offset passes through unchanged so callers chaining codecs
        // continue at the same position.
        return offset;
    }
    
    // byte[] deserialize with a data and an offset
    public int Deserialize(byte[] data, int offset) {
        return offset;
    }
    
    // number of bytes to serialize this packet
    public int SerialLength() {
        int accumulator = 0;
        return accumulator;
    }
    
    // ToString for pretty print debugs
    public override string ToString() {
        string returnString = "{";
        returnString += "}\n";
        return returnString;
    }
}

/// <summary>
/// Wraps network parameters; the whole wire format is delegated to NetworkParameters.
/// </summary>
public class NetworkParamsMessage : IGroupCodec {
    private NetworkParameters _networkParams;
    // backingProp
    public NetworkParameters NetworkParams {
        get { return this._networkParams; }
        set {
            this._networkParams = value;
        }
    }
    
    // normal ctor
    public NetworkParamsMessage() {
        // Created here so FromBytesAt has an object for DeserializeFrom to fill.
        this._networkParams = new NetworkParameters();
    }
    
    // full parameter ctor
    public NetworkParamsMessage(NetworkParameters networkParams) {
        
        this._networkParams = networkParams;
    }
    
    // byte[] serialize with a new allocation each time
    public byte[] ToBytes() {
        byte[] returnData = new byte[this.SerialLength()];
        this.Serialize(returnData, 0);
        return returnData;
    }
    
    // byte[] deserialize with a new allocation each time
    public static NetworkParamsMessage FromBytes(byte[] data) {
        return NetworkParamsMessage.FromBytesAt(data, 0);
    }
    
    // byte[] deserialize with a new allocation each time
    public static NetworkParamsMessage FromBytesAt(byte[] data, int offset) {
        NetworkParamsMessage returnInstance = new NetworkParamsMessage();
        returnInstance.Deserialize(data, offset);
        return returnInstance;
    }
    
    // byte[] serialize with data and an offset
    public int Serialize(byte[] data, int offset) {
        offset = this.NetworkParams.SerializeTo(data, offset);
        return offset;
    }
    
    // byte[] deserialize with a data and an offset
    public int Deserialize(byte[] data, int offset) {
    offset = this.NetworkParams.DeserializeFrom(data, offset);
        return offset;
    }
    
    // number of bytes to serialize this packet
    public int SerialLength() {
        int accumulator = 0;
        accumulator += this.NetworkParams.GetSerializedLength();
        return accumulator;
    }
    
    // ToString for pretty print debugs
    public override string ToString() {
        string returnString = "{";
        returnString += "networkParams: ";
        returnString += this.NetworkParams.ToString();
        returnString += "}\n";
        return returnString;
    }
}

/// <summary>
/// Wraps a generated status object and delegates all encoding to it; the layout matches
/// OblaniaStatusReply.
/// </summary>
public class OblaniaStatusMessage : IGroupCodec {
    private Oblania.Generated.OblaniaStatus _status;
    // backingProp
    public Oblania.Generated.OblaniaStatus Status {
        get { return this._status; }
        set {
            this._status = value;
        }
    }
    
    // normal ctor
    public OblaniaStatusMessage() {
        this._status = new Oblania.Generated.OblaniaStatus();
    }
    
    // full parameter ctor
    public OblaniaStatusMessage(Oblania.Generated.OblaniaStatus status) {
        
        this._status = status;
    }
    
    // byte[] serialize with a new allocation each time
    public byte[] ToBytes() {
        byte[] returnData = new byte[this.SerialLength()];
        this.Serialize(returnData, 0);
        return returnData;
    }
    
    // byte[] deserialize with a new allocation each time
    public static OblaniaStatusMessage FromBytes(byte[] data) {
        return OblaniaStatusMessage.FromBytesAt(data, 0);
    }
    
    // byte[] deserialize with a new allocation each time
    public static OblaniaStatusMessage FromBytesAt(byte[] data, int offset) {
        OblaniaStatusMessage returnInstance = new OblaniaStatusMessage();
        returnInstance.Deserialize(data, offset);
        return returnInstance;
    }
    
    // byte[] serialize with data and an offset
    public int Serialize(byte[] data, int offset) {
        offset = this.Status.serialize(data, offset);
        return offset;
    }
    
    // byte[] deserialize with a data and an offset
    public int Deserialize(byte[] data, int offset) {
    offset = this.Status.deserialize(data, offset);
        return offset;
    }
    
    // number of bytes to serialize this packet
    public int SerialLength() {
        int accumulator = 0;
        accumulator += this.Status.serialLength();
        return accumulator;
    }
    
    // ToString for pretty print debugs
    public override string ToString() {
        string returnString = "{";
        returnString += "status: ";
        returnString += this.Status.ToString();
        returnString += "}\n";
        return returnString;
    }
}

/// <summary>
/// Network identity: channel (1 byte), PAN id (2 bytes), then the extended PAN id, whose length
/// comes from Key8.GetSize.
/// </summary>
public class NetworkIdentityMessage : IGroupCodec {
    private byte _channel;
    // backingProp
    public byte Channel {
        get { return this._channel; }
        set {
            this._channel = value;
        }
    }
    private ushort _panId;
    // backingProp
    public ushort PanId {
        get { return this._panId; }
        set {
            this._panId = value;
        }
    }
    private Key8 _extendedPanId;
    // backingProp
    public Key8 ExtendedPanId {
        get { return this._extendedPanId; }
        set {
            this._extendedPanId = value;
        }
    }
    
    // normal ctor
    public NetworkIdentityMessage() {
        // Channel and PAN id default to zero; the key object is created so ReadFrom can fill it in
        // place.
        this._extendedPanId = new Key8();
    }
    
    // full parameter ctor
    public NetworkIdentityMessage(byte channel, ushort panId, Key8 extendedPanId) {
        
        this._channel = channel;
        this._panId = panId;
        this._extendedPanId = extendedPanId;
    }
    
    // byte[] serialize with a new allocation each time
    public byte[] ToBytes() {
        byte[] returnData = new byte[this.SerialLength()];
        this.Serialize(returnData, 0);
        return returnData;
    }
    
    // byte[] deserialize with a new allocation each time
    public static NetworkIdentityMessage FromBytes(byte[] data) {
        return NetworkIdentityMessage.FromBytesAt(data, 0);
    }
    
    // byte[] deserialize with a new allocation each time
    public static NetworkIdentityMessage FromBytesAt(byte[] data, int offset) {
        NetworkIdentityMessage returnInstance = new NetworkIdentityMessage();
        returnInstance.Deserialize(data, offset);
        return returnInstance;
    }
    
    // byte[] serialize with data and an offset
    public int Serialize(byte[] data, int offset) {
        offset = PrimitiveCodec.WriteByte(data, offset, this.Channel);
        offset = PrimitiveCodec.WriteUInt16(data, offset, this.PanId);
        // The extended PAN id is written last, so its variable size does not shift the offsets of
        // channel and PAN id.
        offset = this.ExtendedPanId.WriteTo(data, offset);
        return offset;
    }
    
    // byte[] deserialize with a data and an offset
    public int Deserialize(byte[] data, int offset) {
    offset = PrimitiveCodec.ReadByte(data, offset, out this._channel);
    offset = PrimitiveCodec.ReadUInt16(data, offset, out this._panId);
    // Reads into the existing Key8 instance; the constructor leaves it non-null, but one passed in
    // through the full constructor or setter must not be null.
    offset = this.ExtendedPanId.ReadFrom(data, offset);
        return offset;
    }
    
    // number of bytes to serialize this packet
    public int SerialLength() {
        int accumulator = 0;
        accumulator += 1;
        accumulator += 2;
        accumulator += this.ExtendedPanId.GetSize();
        return accumulator;
    }
    
    // ToString for pretty print debugs
    public override string ToString() {
        string returnString = "{";
        returnString += "channel: ";
        returnString += ("0x" + this.Channel.ToString("x2"));
        returnString += ", ";
        returnString += "panId: ";
        returnString += ("0x" + this.PanId.ToString("x4"));
        returnString += ", ";
        returnString += "extendedPanId: ";
        returnString += this.ExtendedPanId.ToString();
        returnString += "}\n";
        return returnString;
    }
}

/// <summary>
/// Lamp state with a timeout and options, the same layout as LampSetRequest without the reset and
/// stage bytes: timeout (2), lamp state, options.
/// </summary>
public class LampStateTimeoutMessage : IGroupCodec {
    private ushort _timeoutSec;
    // backingProp
    public ushort TimeoutSec {
        get { return this._timeoutSec; }
        set {
            this._timeoutSec = value;
        }
    }
    private LightSettings _lampState;
    // backingProp
    public LightSettings LampState {
        get { return this._lampState; }
        set {
            this._lampState = value;
        }
    }
    private EnumCodec.SetLampStateOptions _lampStateOptions;
    // backingProp
    public EnumCodec.SetLampStateOptions LampStateOptions {
        get { return this._lampStateOptions; }
        set {
            this._lampStateOptions = value;
        }
    }
    
    // normal ctor
    public LampStateTimeoutMessage() {
        this._lampState = new LightSettings();
    }
    
    // full parameter ctor
    public LampStateTimeoutMessage(ushort timeoutSec, LightSettings lampState, EnumCodec.SetLampStateOptions lampStateOptions) {
        
        this._timeoutSec = timeoutSec;
        this._lampState = lampState;
        this._lampStateOptions = lampStateOptions;
    }
    
    // byte[] serialize with a new allocation each time
    public byte[] ToBytes() {
        byte[] returnData = new byte[this.SerialLength()];
        this.Serialize(returnData, 0);
        return returnData;
    }
    
    // byte[] deserialize with a new allocation each time
    public static LampStateTimeoutMessage FromBytes(byte[] data) {
        return LampStateTimeoutMessage.FromBytesAt(data, 0);
    }
    
    // byte[] deserialize with a new allocation each time
    public static LampStateTimeoutMessage FromBytesAt(byte[] data, int offset) {
        LampStateTimeoutMessage returnInstance = new LampStateTimeoutMessage();
        returnInstance.Deserialize(data, offset);
        return returnInstance;
    }
    
    // byte[] serialize with data and an offset
    public int Serialize(byte[] data, int offset) {
        offset = PrimitiveCodec.WriteUInt16(data, offset, this.TimeoutSec);
        // Written after the two-byte timeout, so the lamp state begins at offset + 2.
        offset = this.LampState.Serialize(data, offset);
        offset = EnumCodec.WriteSetLampStateOptions(data, offset, this.LampStateOptions);
        return offset;
    }
    
    // byte[] deserialize with a data and an offset
    public int Deserialize(byte[] data, int offset) {
    offset = PrimitiveCodec.ReadUInt16(data, offset, out this._timeoutSec);
    offset = this.LampState.Deserialize(data, offset);
    offset = EnumCodec.ReadSetLampStateOptions(data, offset, out this._lampStateOptions);
        return offset;
    }
    
    // number of bytes to serialize this packet
    public int SerialLength() {
        int accumulator = 0;
        accumulator += 2;
        accumulator += this.LampState.SerialLength();
        // Sized per value like the write call, so the buffer matches what WriteSetLampStateOptions
        // emits.
        accumulator += EnumCodec.SizeOfSetLampStateOptions(this.LampStateOptions);
        return accumulator;
    }
    
    // ToString for pretty print debugs
    public override string ToString() {
        string returnString = "{";
        returnString += "timeoutSec: ";
        returnString += ("0x" + this.TimeoutSec.ToString("x4"));
        returnString += ", ";
        returnString += "lampState: ";
        returnString += this.LampState.ToString();
        returnString += ", ";
        returnString += "lampStateOptions: ";
        returnString += this.LampStateOptions.ToString();
        returnString += "}\n";
        return returnString;
    }
}

/// <summary>
/// Wraps device version info; size and layout come from DeviceInfo3.
/// </summary>
public class VersionMessage3 : IGroupCodec {
    private DeviceInfo3 _version;
    // backingProp
    public DeviceInfo3 Version {
        get { return this._version; }
        set {
            this._version = value;
        }
    }
    
    // normal ctor
    public VersionMessage3() {
        // Created so Deserialize can fill it; without it FromBytes would fail on a null object.
        this._version = new DeviceInfo3();
    }
    
    // full parameter ctor
    public VersionMessage3(DeviceInfo3 version) {
        
        this._version = version;
    }
    
    // byte[] serialize with a new allocation each time
    public byte[] ToBytes() {
        byte[] returnData = new byte[this.SerialLength()];
        this.Serialize(returnData, 0);
        return returnData;
    }
    
    // byte[] deserialize with a new allocation each time
    public static VersionMessage3 FromBytes(byte[] data) {
        return VersionMessage3.FromBytesAt(data, 0);
    }
    
    // byte[] deserialize with a new allocation each time
    public static VersionMessage3 FromBytesAt(byte[] data, int offset) {
        VersionMessage3 returnInstance = new VersionMessage3();
        returnInstance.Deserialize(data, offset);
        return returnInstance;
    }
    
    // byte[] serialize with data and an offset
    public int Serialize(byte[] data, int offset) {
        offset = this.Version.WriteTo(data, offset);
        return offset;
    }
    
    // byte[] deserialize with a data and an offset
    public int Deserialize(byte[] data, int offset) {
    offset = this.Version.ReadFrom(data, offset);
        return offset;
    }
    
    // number of bytes to serialize this packet
    public int SerialLength() {
        int accumulator = 0;
        accumulator += this.Version.GetSerializedSize();
        return accumulator;
    }
    
    // ToString for pretty print debugs
    public override string ToString() {
        string returnString = "{";
        returnString += "version: ";
        returnString += this.Version.ToString();
        returnString += "}\n";
        return returnString;
    }
}

/// <summary>
/// Single enum field whose encoded size is reported by EnumCodec for the current value.
/// </summary>
public class PeripheralStatusMessage : IGroupCodec {
    private EnumCodec.OblaniaPeripheralState _status;
    // backingProp
    public EnumCodec.OblaniaPeripheralState Status {
        get { return this._status; }
        set {
            this._status = value;
        }
    }
    
    // normal ctor
    public PeripheralStatusMessage() {
        
    }
    
    // full parameter ctor
    public PeripheralStatusMessage(EnumCodec.OblaniaPeripheralState status) {
        
        this._status = status;
    }
    
    // byte[] serialize with a new allocation each time
    public byte[] ToBytes() {
        byte[] returnData = new byte[this.SerialLength()];
        this.Serialize(returnData, 0);
        return returnData;
    }
    
    // byte[] deserialize with a new allocation each time
    public static PeripheralStatusMessage FromBytes(byte[] data) {
        return PeripheralStatusMessage.FromBytesAt(data, 0);
    }
    
    // byte[] deserialize with a new allocation each time
    public static PeripheralStatusMessage FromBytesAt(byte[] data, int offset) {
        PeripheralStatusMessage returnInstance = new PeripheralStatusMessage();
        returnInstance.Deserialize(data, offset);
        return returnInstance;
    }
    
    // byte[] serialize with data and an offset
    public int Serialize(byte[] data, int offset) {
        offset = EnumCodec.WritePeripheralState(data, offset, this.Status);
        return offset;
    }
    
    // byte[] deserialize with a data and an offset
    public int Deserialize(byte[] data, int offset) {
    offset = EnumCodec.ReadPeripheralState(data, offset, out this._status);
        return offset;
    }
    
    // number of bytes to serialize this packet
    public int SerialLength() {
        int accumulator = 0;
        // Size is taken from the current status value, so set Status before calling ToBytes.
        accumulator += EnumCodec.GetPeripheralStateSize(this.Status);
        return accumulator;
    }
    
    // ToString for pretty print debugs
    public override string ToString() {
        string returnString = "{";
        returnString += "status: ";
        returnString += this.Status.ToString();
        returnString += "}\n";
        return returnString;
    }
}

/// <summary>
/// Same layout as OblaniaStatusMessage; kept as its own type so replies and requests stay separate
/// classes.
/// </summary>
public class OblaniaStatusReply : IGroupCodec {
    private Oblania.Generated.OblaniaStatus _status;
    // backingProp
    public Oblania.Generated.OblaniaStatus Status {
        get { return this._status; }
        set {
            this._status = value;
        }
    }
    
    // normal ctor
    public OblaniaStatusReply() {
        this._status = new Oblania.Generated.OblaniaStatus();
    }
    
    // full parameter ctor
    public OblaniaStatusReply(Oblania.Generated.OblaniaStatus status) {
        
        this._status = status;
    }
    
    // byte[] serialize with a new allocation each time
    public byte[] ToBytes() {
        byte[] returnData = new byte[this.SerialLength()];
        this.Serialize(returnData, 0);
        return returnData;
    }
    
    // byte[] deserialize with a new allocation each time
    public static OblaniaStatusReply FromBytes(byte[] data) {
        return OblaniaStatusReply.FromBytesAt(data, 0);
    }
    
    // byte[] deserialize with a new allocation each time
    public static OblaniaStatusReply FromBytesAt(byte[] data, int offset) {
        OblaniaStatusReply returnInstance = new OblaniaStatusReply();
        returnInstance.Deserialize(data, offset);
        return returnInstance;
    }
    
    // byte[] serialize with data and an offset
    public int Serialize(byte[] data, int offset) {
        offset = this.Status.serialize(data, offset);
        return offset;
    }
    
    // byte[] deserialize with a data and an offset
    public int Deserialize(byte[] data, int offset) {
    offset = this.Status.deserialize(data, offset);
        return offset;
    }
    
    // number of bytes to serialize this packet
    public int SerialLength() {
        int accumulator = 0;
        accumulator += this.Status.serialLength();
        return accumulator;
    }
    
    // ToString for pretty print debugs
    public override string ToString() {
        string returnString = "{";
        returnString += "status: ";
        returnString += this.Status.ToString();
        returnString += "}\n";
        return returnString;
    }
}

/// <summary>
/// One-byte channel message; the same layout as ChannelSetMessage.
/// </summary>
public class ChannelMessage : IGroupCodec {
    private byte _channel;
    // backingProp
    public byte Channel {
        get { return this._channel; }
        set {
            this._channel = value;
        }
    }
    
    // normal ctor
    public ChannelMessage() {
        
    }
    
    // full parameter ctor
    public ChannelMessage(byte channel) {
        
        this._channel = channel;
    }
    
    // byte[] serialize with a new allocation each time
    public byte[] ToBytes() {
        byte[] returnData = new byte[this.SerialLength()];
        this.Serialize(returnData, 0);
        return returnData;
    }
    
    // byte[] deserialize with a new allocation each time
    public static ChannelMessage FromBytes(byte[] data) {
        return ChannelMessage.FromBytesAt(data, 0);
    }
    
    // byte[] deserialize with a new allocation each time
    public static ChannelMessage FromBytesAt(byte[] data, int offset) {
        ChannelMessage returnInstance = new ChannelMessage();
        returnInstance.Deserialize(data, offset);
        return returnInstance;
    }
    
    // byte[] serialize with data and an offset
    public int Serialize(byte[] data, int offset) {
        offset = PrimitiveCodec.WriteByte(data, offset, this.Channel);
        return offset;
    }
    
    // byte[] deserialize with a data and an offset
    public int Deserialize(byte[] data, int offset) {
    offset = PrimitiveCodec.ReadByte(data, offset, out this._channel);
        return offset;
    }
    
    // number of bytes to serialize this packet
    public int SerialLength() {
        int accumulator = 0;
        accumulator += 1;
        return accumulator;
    }
    
    // ToString for pretty print debugs
    public override string ToString() {
        string returnString = "{";
        returnString += "channel: ";
        returnString += ("0x" + this.Channel.ToString("x2"));
        returnString += "}\n";
        return returnString;
    }
}

/// <summary>
/// Fixed 16-byte dimming settings backup copied byte for byte with no interpretation.
/// </summary>
public class DimSettingsBackup : IGroupCodec {
    /// <summary>
    /// Declared length of the backup; the loops below use a literal 16 that must match it.
    /// </summary>
    public const uint BackupLength = 16;
    
    private byte[] _backup;
    // backingProp
    public byte[] Backup {
        get { return this._backup; }
        set {
            this._backup = value;
        }
    }
    
    // normal ctor
    public DimSettingsBackup() {
        // The default constructor allocates exactly BackupLength bytes so Deserialize can write
        // all 16 entries.
        this._backup = new byte[BackupLength];
    }
    
    // full parameter ctor
    public DimSettingsBackup(byte[] backup) {
        
        // The array is kept by reference, not copied. It must hold at least 16 bytes or Serialize
        // and ToString throw IndexOutOfRangeException; bytes past 16 are never written.
        this._backup = backup;
    }
    
    // byte[] serialize with a new allocation each time
    public byte[] ToBytes() {
        byte[] returnData = new byte[this.SerialLength()];
        this.Serialize(returnData, 0);
        return returnData;
    }
    
    // byte[] deserialize with a new allocation each time
    public static DimSettingsBackup FromBytes(byte[] data) {
        return DimSettingsBackup.FromBytesAt(data, 0);
    }
    
    // byte[] deserialize with a new allocation each time
    public static DimSettingsBackup FromBytesAt(byte[] data, int offset) {
        DimSettingsBackup returnInstance = new DimSettingsBackup();
        returnInstance.Deserialize(data, offset);
        return returnInstance;
    }
    
    // byte[] serialize with data and an offset
    public int Serialize(byte[] data, int offset) {
        // Always writes exactly 16 bytes, independent of the array's actual length.
        for(int i0 = 0; i0 < 16; ++i0) {
            offset = PrimitiveCodec.WriteByte(data, offset, this.Backup[i0]);
        }
        return offset;
    }
    
    // byte[] deserialize with a data and an offset
    public int Deserialize(byte[] data, int offset) {
        for(int i0 = 0; i0 < 16; ++i0) {
            // Writes straight into the existing array, so an array set through the constructor or
            // property is overwritten in place and must hold at least 16 entries.
            offset = PrimitiveCodec.ReadByte(data, offset, out this._backup[i0]);
        }
        return offset;
    }
    
    // number of bytes to serialize this packet
    public int SerialLength() {
        int accumulator = 0;
        // Fixed size, so it equals BackupLength whatever the array holds.
        accumulator += 16;
        return accumulator;
    }
    
    // ToString for pretty print debugs
    public override string ToString() {
        string returnString = "{";
        returnString += "dim_settings_backup: ";
        // Opens with "[" and switches to ", " after the first element, so the list prints as
        // [0x.., 0x..] without a trailing separator.
        string i1Sep = "[";
        for(int i0 = 0; i0 < 16; ++i0) {
            returnString += i1Sep;
            returnString += ("0x" + this.Backup[i0].ToString("x2"));
            i1Sep = ", ";
        }
        returnString += "]";
        returnString += "}\n";
        return returnString;
    }
}

/// <summary>
/// Two-byte count message; a value above 65535 cannot be carried.
/// </summary>
public class CountMessage : IGroupCodec {
    private ushort _count;
    // backingProp
    public ushort Count {
        get { return this._count; }
        set {
            this._count = value;
        }
    }
    
    // normal ctor
    public CountMessage() {
        
    }
    
    // full parameter ctor
    public CountMessage(ushort count) {
        
        this._count = count;
    }
    
    // byte[] serialize with a new allocation each time
    public byte[] ToBytes() {
        byte[] returnData = new byte[this.SerialLength()];
        this.Serialize(returnData, 0);
        return returnData;
    }
    
    // byte[] deserialize with a new allocation each time
    public static CountMessage FromBytes(byte[] data) {
        return CountMessage.FromBytesAt(data, 0);
    }
    
    // byte[] deserialize with a new allocation each time
    public static CountMessage FromBytesAt(byte[] data, int offset) {
        CountMessage returnInstance = new CountMessage();
        returnInstance.Deserialize(data, offset);
        return returnInstance;
    }
    
    // byte[] serialize with data and an offset
    public int Serialize(byte[] data, int offset) {
        offset = PrimitiveCodec.WriteUInt16(data, offset, this.Count);
        return offset;
    }
    
    // byte[] deserialize with a data and an offset
    public int Deserialize(byte[] data, int offset) {
    offset = PrimitiveCodec.ReadUInt16(data, offset, out this._count);
        return offset;
    }
    
    // number of bytes to serialize this packet
    public int SerialLength() {
        int accumulator = 0;
        accumulator += 2;
        return accumulator;
    }
    
    // ToString for pretty print debugs
    public override string ToString() {
        string returnString = "{";
        returnString += "count: ";
        returnString += ("0x" + this.Count.ToString("x4"));
        returnString += "}\n";
        return returnString;
    }
}

/// <summary>
/// Same layout as NetworkParamsMessage, applied to the staging network parameters.
/// </summary>
public class StagingNetworkMessage : IGroupCodec {
    private NetworkParameters _stagingNetwork;
    // backingProp
    public NetworkParameters StagingNetwork {
        get { return this._stagingNetwork; }
        set {
            this._stagingNetwork = value;
        }
    }
    
    // normal ctor
    public StagingNetworkMessage() {
        // Created up front so DeserializeFrom fills an existing object.
        this._stagingNetwork = new NetworkParameters();
    }
    
    // full parameter ctor
    public StagingNetworkMessage(NetworkParameters stagingNetwork) {
        
        this._stagingNetwork = stagingNetwork;
    }
    
    // byte[] serialize with a new allocation each time
    public byte[] ToBytes() {
        byte[] returnData = new byte[this.SerialLength()];
        this.Serialize(returnData, 0);
        return returnData;
    }
    
    // byte[] deserialize with a new allocation each time
    public static StagingNetworkMessage FromBytes(byte[] data) {
        return StagingNetworkMessage.FromBytesAt(data, 0);
    }
    
    // byte[] deserialize with a new allocation each time
    public static StagingNetworkMessage FromBytesAt(byte[] data, int offset) {
        StagingNetworkMessage returnInstance = new StagingNetworkMessage();
        returnInstance.Deserialize(data, offset);
        return returnInstance;
    }
    
    // byte[] serialize with data and an offset
    public int Serialize(byte[] data, int offset) {
        offset = this.StagingNetwork.SerializeTo(data, offset);
        return offset;
    }
    
    // byte[] deserialize with a data and an offset
    public int Deserialize(byte[] data, int offset) {
    offset = this.StagingNetwork.DeserializeFrom(data, offset);
        return offset;
    }
    
    // number of bytes to serialize this packet
    public int SerialLength() {
        int accumulator = 0;
        accumulator += this.StagingNetwork.GetSerializedLength();
        return accumulator;
    }
    
    // ToString for pretty print debugs
    public override string ToString() {
        string returnString = "{";
        returnString += "stagingNetwork: ";
        returnString += this.StagingNetwork.ToString();
        returnString += "}\n";
        return returnString;
    }
}

/// <summary>
/// One-byte channel set message; the same layout as ChannelMessage.
/// </summary>
public class ChannelSetMessage : IGroupCodec {
    private byte _channel;
    // backingProp
    public byte Channel {
        get { return this._channel; }
        set {
            this._channel = value;
        }
    }
    
    // normal ctor
    public ChannelSetMessage() {
        
    }
    
    // full parameter ctor
    public ChannelSetMessage(byte channel) {
        
        this._channel = channel;
    }
    
    // byte[] serialize with a new allocation each time
    public byte[] ToBytes() {
        byte[] returnData = new byte[this.SerialLength()];
        this.Serialize(returnData, 0);
        return returnData;
    }
    
    // byte[] deserialize with a new allocation each time
    public static ChannelSetMessage FromBytes(byte[] data) {
        return ChannelSetMessage.FromBytesAt(data, 0);
    }
    
    // byte[] deserialize with a new allocation each time
    public static ChannelSetMessage FromBytesAt(byte[] data, int offset) {
        ChannelSetMessage returnInstance = new ChannelSetMessage();
        returnInstance.Deserialize(data, offset);
        return returnInstance;
    }
    
    // byte[] serialize with data and an offset
    public int Serialize(byte[] data, int offset) {
        offset = PrimitiveCodec.WriteByte(data, offset, this.Channel);
        return offset;
    }
    
    // byte[] deserialize with a data and an offset
    public int Deserialize(byte[] data, int offset) {
    offset = PrimitiveCodec.ReadByte(data, offset, out this._channel);
        return offset;
    }
    
    // number of bytes to serialize this packet
    public int SerialLength() {
        int accumulator = 0;
        accumulator += 1;
        return accumulator;
    }
    
    // ToString for pretty print debugs
    public override string ToString() {
        string returnString = "{";
        returnString += "channel: ";
        returnString += ("0x" + this.Channel.ToString("x2"));
        returnString += "}\n";
        return returnString;
    }
}
