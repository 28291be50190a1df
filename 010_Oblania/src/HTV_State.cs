/// <summary>
/// Defines fixed-layout binary records that each write themselves to, and read themselves from, a
/// byte array. In every class, serialLength adds up the field sizes, and ToBytes allocates exactly
/// that many bytes and calls serialize at offset zero. serialize and deserialize visit the fields
/// in the same order, and each step passes the offset returned by PrimitiveCodec, EnumCodec or a
/// nested record on to the next step. FromBytesAt builds an instance with the parameterless
/// constructor and then deserializes into it, so nested records and arrays must already exist. In
/// composite records, a change to a child's size moves every field that follows it.
/// </summary>
public class PingConfig : SerializableBase{
    public const uint AliasLength = 10;
    //
    // Member Variables
    //
    uint pingIntervalSeconds ;
    uint masterIpAddress ;
    /// <summary>
    /// Takes a fixed 10 bytes on the wire. serialize reads indexes 0 to 9 and deserialize writes
    /// into this same array, so it must be non-null and hold at least 10 elements, or the indexing
    /// throws.
    /// </summary>
    byte[] alias ;


    //
    // Member Properties
    //
    public uint PingIntervalSeconds {
        get {
            return pingIntervalSeconds;
        }
        set {
            this.pingIntervalSeconds = value;
        }
    }
    public uint MasterIpAddress {
        get {
            return masterIpAddress;
        }
        set {
            this.masterIpAddress = value;
        }
    }
    public byte[] Alias {
        get {
            return alias;
        }
        set {
            this.alias = value;
        }
    }


    //
    // Constructors
    //
    public PingConfig () {
        // Pre-sizing the array lets deserialize fill alias element by element. FromBytesAt depends
        // on this, because it always starts from this constructor.
        alias = new byte[10];
    }

    public PingConfig (uint pingIntervalSeconds, uint masterIpAddress, byte[] alias) {
        this.pingIntervalSeconds = pingIntervalSeconds;
        this.masterIpAddress = masterIpAddress;
        // Stores the caller's array reference rather than a copy. Later changes by either side,
        // including a deserialize into this instance, are visible to both.
        this.alias = alias;
    }


    //
    // Serialization
    //
    public byte[] ToBytes() {
        // The buffer length comes from serialLength, which is 18 bytes here. serialize must
        // therefore write exactly the fields serialLength counts, or the array is too short or
        // left with unused trailing bytes.
        byte[] _cgen_dest_ = new byte [serialLength()];
        serialize(_cgen_dest_, 0);
        return _cgen_dest_;
    }
    /// <summary>
    /// Writes pingIntervalSeconds, then masterIpAddress, then 10 alias bytes, starting at the given
    /// offset. It returns the offset just past them, so a caller such as PingReport can chain the
    /// next field onto it.
    /// </summary>
    public int serialize(byte[] _cgen_dest, int _cgen_offset) {
        _cgen_offset = PrimitiveCodec.WriteUInt32(_cgen_dest, _cgen_offset, PingIntervalSeconds);
        _cgen_offset = PrimitiveCodec.WriteUInt32(_cgen_dest, _cgen_offset, MasterIpAddress);
        {
            // Exactly 10 bytes are written whatever the array's length. A longer array contributes
            // only its first 10 bytes.
            for (int i=0; i<10; i++) {
                _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, Alias[i]);
            }
        }

        return _cgen_offset;
    }


    //
    // Deserialization
    //
    public static PingConfig FromBytes(byte[] data) {
        return FromBytesAt(data, 0);
    }
    public static PingConfig FromBytesAt(byte[] data, int offset) {
        // The parameterless constructor supplies the 10-byte alias buffer that deserialize writes
        // into.
        var _cgen_out_var_ = new PingConfig();
        _cgen_out_var_.deserialize(data, offset);
        return _cgen_out_var_;
    }
    /// <summary>
    /// Reads fields in the order serialize writes them and overwrites this instance's fields in
    /// place. Starting at offset 0, it returns 18.
    /// </summary>
    public int deserialize(byte[] _cgen_src, int _cgen_offset) {
        _cgen_offset = PrimitiveCodec.ReadUInt32(_cgen_src, _cgen_offset, out pingIntervalSeconds);
        _cgen_offset = PrimitiveCodec.ReadUInt32(_cgen_src, _cgen_offset, out masterIpAddress);
        {
            for (int i=0; i<10; i++) {
                // out alias[i] stores straight into the existing array element, so no new array is
                // created while parsing.
                _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out alias[i]);
            }
        }

        return _cgen_offset;
    }
    /// <summary>
    /// 4 + 4 + 10 = 18 bytes. The size never depends on field values.
    /// </summary>
    public int serialLength() {
        var _cgen_size_ = 0;
        _cgen_size_ += sizeof(uint);
        _cgen_size_ += sizeof(uint);
        _cgen_size_ += 10;
        return _cgen_size_;
    }
    public override string ToString() {
        var _cgen_builder_ = "" + "{";
       _cgen_builder_ += "pingIntervalSeconds: ";
       // x8 pads to eight hex digits, so an interval of 60 prints as 0x0000003c.
       _cgen_builder_ += "0x" + this.PingIntervalSeconds.ToString("x8");
       _cgen_builder_ += ", ";

       // The label uses the spelling masterIPAddress, so text searches for the property name will
       // not match this output.
       _cgen_builder_ += "masterIPAddress: ";
       _cgen_builder_ += "0x" + this.MasterIpAddress.ToString("x8");
       _cgen_builder_ += ", ";

       _cgen_builder_ += "alias: ";
       {   string _cgen_first_ = "[" ;
            // The separator starts as "[" and becomes ", " after the first element, so the ten
            // bytes print as [0x01, 0x02, ...], with the closing bracket added after the loop.
            int _cgen_i_ = 0;
            for (_cgen_i_=0; _cgen_i_<10; _cgen_i_++) {
                _cgen_builder_ += _cgen_first_;
               _cgen_builder_ += "0x" + this.Alias[_cgen_i_].ToString("x2");
                _cgen_first_ = ", ";
            }
        }
       _cgen_builder_ += "]";
       // Every ToString in these records ends with a newline, so nested records print over several
       // lines.
       _cgen_builder_ += "}\n";
        return _cgen_builder_;
    }
}
/// <summary>
/// Nests a PingConfig ahead of a 32-bit counter. The wire form is the 18 configuration bytes
/// followed by 4 count bytes, 22 in all.
/// </summary>
public class PingReport : SerializableBase{
    //
    // Member Variables
    //
    PingConfig configuration ;
    uint pingsSent ;


    //
    // Member Properties
    //
    public PingConfig Configuration {
        get {
            return configuration;
        }
        set {
            this.configuration = value;
        }
    }
    public uint PingsSent {
        get {
            return pingsSent;
        }
        set {
            this.pingsSent = value;
        }
    }


    //
    // Constructors
    //
    public PingReport () {
        // A PingConfig must exist here because deserialize fills Configuration in place instead of
        // creating one.
        configuration = new PingConfig();
    }

    public PingReport (PingConfig configuration, uint pingsSent) {
        // Keeps the given PingConfig by reference, so serializing later reflects any changes made
        // to that object after construction.
        this.configuration = configuration;
        this.pingsSent = pingsSent;
    }


    //
    // Serialization
    //
    public byte[] ToBytes() {
        byte[] _cgen_dest_ = new byte [serialLength()];
        serialize(_cgen_dest_, 0);
        return _cgen_dest_;
    }
    public int serialize(byte[] _cgen_dest, int _cgen_offset) {
        // Configuration goes first, and its returned offset positions PingsSent. Starting at
        // offset 0, PingsSent is written at 18.
        _cgen_offset = Configuration.serialize(_cgen_dest, _cgen_offset);
        _cgen_offset = PrimitiveCodec.WriteUInt32(_cgen_dest, _cgen_offset, PingsSent);

        return _cgen_offset;
    }


    //
    // Deserialization
    //
    public static PingReport FromBytes(byte[] data) {
        return FromBytesAt(data, 0);
    }
    public static PingReport FromBytesAt(byte[] data, int offset) {
        var _cgen_out_var_ = new PingReport();
        _cgen_out_var_.deserialize(data, offset);
        return _cgen_out_var_;
    }
    public int deserialize(byte[] _cgen_src, int _cgen_offset) {
        // Reads into the existing Configuration object, so a PingConfig handed to the two-argument
        // constructor is overwritten by a later deserialize.
        _cgen_offset = Configuration.deserialize(_cgen_src, _cgen_offset);
        _cgen_offset = PrimitiveCodec.ReadUInt32(_cgen_src, _cgen_offset, out pingsSent);
        return _cgen_offset;
    }
    public int serialLength() {
        var _cgen_size_ = 0;
        // Delegates to the nested record, so any change to PingConfig's size carries through to
        // this length and to ToBytes.
        _cgen_size_ += Configuration.serialLength();
        _cgen_size_ += sizeof(uint);
        return _cgen_size_;
    }
    public override string ToString() {
        var _cgen_builder_ = "" + "{";
       _cgen_builder_ += "configuration: ";
       // The nested string ends in a newline, so ", pingsSent" continues on the following line.
       _cgen_builder_ += this.Configuration.ToString();
       _cgen_builder_ += ", ";

       _cgen_builder_ += "pingsSent: ";
       _cgen_builder_ += "0x" + this.PingsSent.ToString("x8");
       _cgen_builder_ += "}\n";
        return _cgen_builder_;
    }
}
/// <summary>
/// A one-byte record whose serialized form is exactly the Enabled byte. Nothing restricts which of
/// the 256 values it may hold.
/// </summary>
public class EnableFlag : SerializableBase{
    //
    // Member Variables
    //
    byte enabled ;


    //
    // Member Properties
    //
    public byte Enabled {
        get {
            return enabled;
        }
        set {
            this.enabled = value;
        }
    }


    //
    // Constructors
    //
    public EnableFlag () {
    }

    public EnableFlag (byte enabled) {
        this.enabled = enabled;
    }


    //
    // Serialization
    //
    public byte[] ToBytes() {
        byte[] _cgen_dest_ = new byte [serialLength()];
        serialize(_cgen_dest_, 0);
        return _cgen_dest_;
    }
    public int serialize(byte[] _cgen_dest, int _cgen_offset) {
        _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, Enabled);

        return _cgen_offset;
    }


    //
    // Deserialization
    //
    public static EnableFlag FromBytes(byte[] data) {
        return FromBytesAt(data, 0);
    }
    public static EnableFlag FromBytesAt(byte[] data, int offset) {
        var _cgen_out_var_ = new EnableFlag();
        _cgen_out_var_.deserialize(data, offset);
        return _cgen_out_var_;
    }
    public int deserialize(byte[] _cgen_src, int _cgen_offset) {
        _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out enabled);
        return _cgen_offset;
    }
    public int serialLength() {
        var _cgen_size_ = 0;
        _cgen_size_ += sizeof(byte);
        return _cgen_size_;
    }
    public override string ToString() {
        var _cgen_builder_ = "" + "{";
       _cgen_builder_ += "enabled: ";
       // Prints, for example, {enabled: 0x01} followed by a newline.
       _cgen_builder_ += "0x" + this.Enabled.ToString("x2");
       _cgen_builder_ += "}\n";
        return _cgen_builder_;
    }
}
/// <summary>
/// Two 32-bit values, high then low, 8 bytes in all. The order here sets the wire order, and
/// nothing checks that high exceeds low.
/// </summary>
public class ThresholdPair : SerializableBase{
    //
    // Member Variables
    //
    uint highThreshold ;
    uint lowThreshold ;


    //
    // Member Properties
    //
    public uint HighThreshold {
        get {
            return highThreshold;
        }
        set {
            this.highThreshold = value;
        }
    }
    public uint LowThreshold {
        get {
            return lowThreshold;
        }
        set {
            this.lowThreshold = value;
        }
    }


    //
    // Constructors
    //
    public ThresholdPair () {
    }

    public ThresholdPair (uint highThreshold, uint lowThreshold) {
        this.highThreshold = highThreshold;
        this.lowThreshold = lowThreshold;
    }


    //
    // Serialization
    //
    public byte[] ToBytes() {
        byte[] _cgen_dest_ = new byte [serialLength()];
        serialize(_cgen_dest_, 0);
        return _cgen_dest_;
    }
    public int serialize(byte[] _cgen_dest, int _cgen_offset) {
        // HighThreshold occupies the first 4 bytes and LowThreshold the next 4. Swapping these two
        // lines would swap their meaning for any reader of the bytes.
        _cgen_offset = PrimitiveCodec.WriteUInt32(_cgen_dest, _cgen_offset, HighThreshold);
        _cgen_offset = PrimitiveCodec.WriteUInt32(_cgen_dest, _cgen_offset, LowThreshold);

        return _cgen_offset;
    }


    //
    // Deserialization
    //
    public static ThresholdPair FromBytes(byte[] data) {
        return FromBytesAt(data, 0);
    }
    public static ThresholdPair FromBytesAt(byte[] data, int offset) {
        var _cgen_out_var_ = new ThresholdPair();
        _cgen_out_var_.deserialize(data, offset);
        return _cgen_out_var_;
    }
    public int deserialize(byte[] _cgen_src, int _cgen_offset) {
        // Must mirror the write order above. Offset 0 reads high from bytes 0 to 3 and low from
        // bytes 4 to 7, then returns 8.
        _cgen_offset = PrimitiveCodec.ReadUInt32(_cgen_src, _cgen_offset, out highThreshold);
        _cgen_offset = PrimitiveCodec.ReadUInt32(_cgen_src, _cgen_offset, out lowThreshold);
        return _cgen_offset;
    }
    public int serialLength() {
        var _cgen_size_ = 0;
        _cgen_size_ += sizeof(uint);
        _cgen_size_ += sizeof(uint);
        return _cgen_size_;
    }
    public override string ToString() {
        var _cgen_builder_ = "" + "{";
       _cgen_builder_ += "highThreshold: ";
       _cgen_builder_ += "0x" + this.HighThreshold.ToString("x8");
       _cgen_builder_ += ", ";

       _cgen_builder_ += "lowThreshold: ";
       _cgen_builder_ += "0x" + this.LowThreshold.ToString("x8");
       _cgen_builder_ += "}\n";
        return _cgen_builder_;
    }
}
/// <summary>
/// A tagged message: an opcode followed by at most one of three bodies, chosen by that opcode. The
/// other two members stay in memory but are neither written nor read.
/// </summary>
public class DcOutSenseMessage : SerializableBase{
    //
    // Member Variables
    //
    EnumCodec.TSetDCOutSenseOpcode opcode ;
    ThresholdPair setThreshold ;
    ThresholdPair getThreshold ;
    OverloadStatus overloadStuff ;


    //
    // Member Properties
    //
    public EnumCodec.TSetDCOutSenseOpcode Opcode {
        get {
            return opcode;
        }
        set {
            this.opcode = value;
        }
    }
    public ThresholdPair SetThreshold {
        get {
            return setThreshold;
        }
        set {
            this.setThreshold = value;
        }
    }
    public ThresholdPair GetThreshold {
        get {
            return getThreshold;
        }
        set {
            this.getThreshold = value;
        }
    }
    public OverloadStatus OverloadStuff {
        get {
            return overloadStuff;
        }
        set {
            this.overloadStuff = value;
        }
    }


    //
    // Constructors
    //
    public DcOutSenseMessage () {
        // All three bodies are created because deserialize cannot know which one it needs until
        // the opcode is read. It then fills the chosen body in place.
        setThreshold = new ThresholdPair();
        getThreshold = new ThresholdPair();
        overloadStuff = new OverloadStatus();
    }

    /// <summary>
    /// Sets only the threshold member that the opcode selects (GetThreshold's, else SetThreshold's)
    /// and leaves the others null.
    /// </summary>
    public DcOutSenseMessage (EnumCodec.TSetDCOutSenseOpcode opcode, ThresholdPair setThreshold) {
        this.opcode = opcode;
        // For example, opcode GetThreshold stores the pair as GetThreshold. Any other opcode,
        // GetOverloadStuff included, stores it as SetThreshold.
        if (opcode == EnumCodec.TSetDCOutSenseOpcode.kSetDCOutSenseOpcode_GetThreshold)
            this.getThreshold = setThreshold;
        else
            this.setThreshold = setThreshold;
    }

    /// <summary>
    /// Only opcode and overloadStuff are assigned here, so both threshold members remain null.
    /// </summary>
    public DcOutSenseMessage (EnumCodec.TSetDCOutSenseOpcode opcode, OverloadStatus overloadStuff) {
        this.opcode = opcode;
        this.overloadStuff = overloadStuff;
    }


    //
    // Serialization
    //
    public byte[] ToBytes() {
        byte[] _cgen_dest_ = new byte [serialLength()];
        serialize(_cgen_dest_, 0);
        return _cgen_dest_;
    }
    public int serialize(byte[] _cgen_dest, int _cgen_offset) {
        // The opcode is written first so a reader can choose the body. An opcode that matches none
        // of the three cases produces only the opcode bytes.
        _cgen_offset = EnumCodec.WriteSetDcOutSenseOpcode(_cgen_dest, _cgen_offset, Opcode);
        // Switches on the same property that was just written, so the body always matches the
        // opcode in the buffer.
        switch (Opcode) {

            case EnumCodec.TSetDCOutSenseOpcode.kSetDCOutSenseOpcode_SetThreshold: {
                _cgen_offset = SetThreshold.serialize(_cgen_dest, _cgen_offset);
                break;
            }


            case EnumCodec.TSetDCOutSenseOpcode.kSetDCOutSenseOpcode_GetThreshold: {
                _cgen_offset = GetThreshold.serialize(_cgen_dest, _cgen_offset);
                break;
            }


            case EnumCodec.TSetDCOutSenseOpcode.kSetDCOutSenseOpcode_GetOverloadStuff: {
                _cgen_offset = OverloadStuff.serialize(_cgen_dest, _cgen_offset);
                break;
            }
        }
        return _cgen_offset;
    }


    //
    // Deserialization
    //
    public static DcOutSenseMessage FromBytes(byte[] data) {
        return FromBytesAt(data, 0);
    }
    public static DcOutSenseMessage FromBytesAt(byte[] data, int offset) {
        var _cgen_out_var_ = new DcOutSenseMessage();
        _cgen_out_var_.deserialize(data, offset);
        return _cgen_out_var_;
    }
    public int deserialize(byte[] _cgen_src, int _cgen_offset) {
        // The opcode must be read before the switch, because the switch tests the field this call
        // has just filled.
        _cgen_offset = EnumCodec.ReadSetDcOutSenseOpcode(_cgen_src, _cgen_offset, out opcode);
        switch (Opcode) {

            case EnumCodec.TSetDCOutSenseOpcode.kSetDCOutSenseOpcode_SetThreshold: {
                _cgen_offset = SetThreshold.deserialize(_cgen_src, _cgen_offset);
                break;
            }


            case EnumCodec.TSetDCOutSenseOpcode.kSetDCOutSenseOpcode_GetThreshold: {
                _cgen_offset = GetThreshold.deserialize(_cgen_src, _cgen_offset);
                break;
            }


            case EnumCodec.TSetDCOutSenseOpcode.kSetDCOutSenseOpcode_GetOverloadStuff: {
                _cgen_offset = OverloadStuff.deserialize(_cgen_src, _cgen_offset);
                break;
            }
        }
        return _cgen_offset;
    }
    public int serialLength() {
        var _cgen_size_ = 0;
        // The opcode's encoded size comes from EnumCodec, which is given the current value.
        _cgen_size_ += EnumCodec.SizeOfSetDcOutSenseOpcode(Opcode);
        // Adds only the selected body. Either threshold opcode adds ThresholdPair's 8 bytes, and
        // an unmatched opcode adds nothing, keeping this total equal to what serialize writes.
        switch (Opcode) {

            case EnumCodec.TSetDCOutSenseOpcode.kSetDCOutSenseOpcode_SetThreshold: {
                _cgen_size_ += SetThreshold.serialLength();
                break;
            }


            case EnumCodec.TSetDCOutSenseOpcode.kSetDCOutSenseOpcode_GetThreshold: {
                _cgen_size_ += GetThreshold.serialLength();
                break;
            }


            case EnumCodec.TSetDCOutSenseOpcode.kSetDCOutSenseOpcode_GetOverloadStuff: {
                _cgen_size_ += OverloadStuff.serialLength();
                break;
            }
            }

        return _cgen_size_;
    }
    public override string ToString() {
        var _cgen_builder_ = "" + "{";
       _cgen_builder_ += "opcode: ";
       _cgen_builder_ += this.Opcode.ToString();
       _cgen_builder_ += ", ";

       // Only the body chosen by the opcode is printed, so values held in the other two members
       // never appear.
       switch (Opcode) {

           case EnumCodec.TSetDCOutSenseOpcode.kSetDCOutSenseOpcode_SetThreshold: {
               _cgen_builder_ += "set_threshold: ";
               _cgen_builder_ += this.SetThreshold.ToString();
               break;
           }


           case EnumCodec.TSetDCOutSenseOpcode.kSetDCOutSenseOpcode_GetThreshold: {
               _cgen_builder_ += "get_threshold: ";
               _cgen_builder_ += this.GetThreshold.ToString();
               break;
           }


           case EnumCodec.TSetDCOutSenseOpcode.kSetDCOutSenseOpcode_GetOverloadStuff: {
               _cgen_builder_ += "overload_stuff: ";
               _cgen_builder_ += this.OverloadStuff.ToString();
               break;
           }
       }
       _cgen_builder_ += "}\n";
        return _cgen_builder_;
    }
}
/// <summary>
/// Wraps one DcOutSenseMessage and adds no bytes of its own, so its encoding is identical to the
/// payload's.
/// </summary>
public class DcOutSenseFrame : SerializableBase{
    //
    // Member Variables
    //
    DcOutSenseMessage payload ;


    //
    // Member Properties
    //
    public DcOutSenseMessage Payload {
        get {
            return payload;
        }
        set {
            this.payload = value;
        }
    }


    //
    // Constructors
    //
    public DcOutSenseFrame () {
        // A fresh message with all three bodies lets deserialize fill whichever one the incoming
        // opcode picks.
        payload = new DcOutSenseMessage();
    }

    public DcOutSenseFrame (DcOutSenseMessage payload) {
        this.payload = payload;
    }


    //
    // Serialization
    //
    public byte[] ToBytes() {
        // Size is taken from the payload at call time, so it follows whichever opcode the payload
        // currently holds.
        byte[] _cgen_dest_ = new byte [serialLength()];
        serialize(_cgen_dest_, 0);
        return _cgen_dest_;
    }
    public int serialize(byte[] _cgen_dest, int _cgen_offset) {
        _cgen_offset = Payload.serialize(_cgen_dest, _cgen_offset);

        return _cgen_offset;
    }


    //
    // Deserialization
    //
    public static DcOutSenseFrame FromBytes(byte[] data) {
        return FromBytesAt(data, 0);
    }
    public static DcOutSenseFrame FromBytesAt(byte[] data, int offset) {
        var _cgen_out_var_ = new DcOutSenseFrame();
        _cgen_out_var_.deserialize(data, offset);
        return _cgen_out_var_;
    }
    public int deserialize(byte[] _cgen_src, int _cgen_offset) {
        _cgen_offset = Payload.deserialize(_cgen_src, _cgen_offset);
        return _cgen_offset;
    }
    public int serialLength() {
        var _cgen_size_ = 0;
        _cgen_size_ += Payload.serialLength();
        return _cgen_size_;
    }
    public override string ToString() {
        var _cgen_builder_ = "" + "{";
       _cgen_builder_ += "payload: ";
       _cgen_builder_ += this.Payload.ToString();
       _cgen_builder_ += "}\n";
        return _cgen_builder_;
    }
}
/// <summary>
/// Same layout and behaviour as DcOutSenseFrame; only the type differs. Both encode a given message
/// to identical bytes, and either can parse the other's output.
/// </summary>
public class DcOutSenseCommand : SerializableBase{
    //
    // Member Variables
    //
    DcOutSenseMessage payload ;


    //
    // Member Properties
    //
    public DcOutSenseMessage Payload {
        get {
            return payload;
        }
        set {
            this.payload = value;
        }
    }


    //
    // Constructors
    //
    public DcOutSenseCommand () {
        // As with the frame, the payload must exist before deserialize, which fills it in place.
        payload = new DcOutSenseMessage();
    }

    public DcOutSenseCommand (DcOutSenseMessage payload) {
        this.payload = payload;
    }


    //
    // Serialization
    //
    public byte[] ToBytes() {
        byte[] _cgen_dest_ = new byte [serialLength()];
        serialize(_cgen_dest_, 0);
        return _cgen_dest_;
    }
    public int serialize(byte[] _cgen_dest, int _cgen_offset) {
        _cgen_offset = Payload.serialize(_cgen_dest, _cgen_offset);

        return _cgen_offset;
    }


    //
    // Deserialization
    //
    public static DcOutSenseCommand FromBytes(byte[] data) {
        return FromBytesAt(data, 0);
    }
    public static DcOutSenseCommand FromBytesAt(byte[] data, int offset) {
        var _cgen_out_var_ = new DcOutSenseCommand();
        _cgen_out_var_.deserialize(data, offset);
        return _cgen_out_var_;
    }
    public int deserialize(byte[] _cgen_src, int _cgen_offset) {
        _cgen_offset = Payload.deserialize(_cgen_src, _cgen_offset);
        return _cgen_offset;
    }
    public int serialLength() {
        var _cgen_size_ = 0;
        _cgen_size_ += Payload.serialLength();
        return _cgen_size_;
    }
    public override string ToString() {
        var _cgen_builder_ = "" + "{";
       _cgen_builder_ += "payload: ";
       _cgen_builder_ += this.Payload.ToString();
       _cgen_builder_ += "}\n";
        return _cgen_builder_;
    }
}
/// <summary>
/// A single 32-bit Enable word of 4 bytes. Nothing checks which values are allowed.
/// </summary>
public class EnableCommand2 : SerializableBase{
    //
    // Member Variables
    //
    uint enable ;


    //
    // Member Properties
    //
    public uint Enable {
        get {
            return enable;
        }
        set {
            this.enable = value;
        }
    }


    //
    // Constructors
    //
    public EnableCommand2 () {
    }

    public EnableCommand2 (uint enable) {
        this.enable = enable;
    }


    //
    // Serialization
    //
    public byte[] ToBytes() {
        byte[] _cgen_dest_ = new byte [serialLength()];
        serialize(_cgen_dest_, 0);
        return _cgen_dest_;
    }
    public int serialize(byte[] _cgen_dest, int _cgen_offset) {
        _cgen_offset = PrimitiveCodec.WriteUInt32(_cgen_dest, _cgen_offset, Enable);

        return _cgen_offset;
    }


    //
    // Deserialization
    //
    public static EnableCommand2 FromBytes(byte[] data) {
        return FromBytesAt(data, 0);
    }
    public static EnableCommand2 FromBytesAt(byte[] data, int offset) {
        var _cgen_out_var_ = new EnableCommand2();
        _cgen_out_var_.deserialize(data, offset);
        return _cgen_out_var_;
    }
    public int deserialize(byte[] _cgen_src, int _cgen_offset) {
        _cgen_offset = PrimitiveCodec.ReadUInt32(_cgen_src, _cgen_offset, out enable);
        return _cgen_offset;
    }
    public int serialLength() {
        var _cgen_size_ = 0;
        _cgen_size_ += sizeof(uint);
        return _cgen_size_;
    }
    public override string ToString() {
        var _cgen_builder_ = "" + "{";
       _cgen_builder_ += "enable: ";
       // Prints, for example, {enable: 0x00000001} for a value of 1.
       _cgen_builder_ += "0x" + this.Enable.ToString("x8");
       _cgen_builder_ += "}\n";
        return _cgen_builder_;
    }
}
/// <summary>
/// Same 4-byte layout as EnableCommand2, so bytes written by either class parse correctly as the
/// other.
/// </summary>
public class EnableReply : SerializableBase{
    //
    // Member Variables
    //
    uint enable ;


    //
    // Member Properties
    //
    public uint Enable {
        get {
            return enable;
        }
        set {
            this.enable = value;
        }
    }


    //
    // Constructors
    //
    public EnableReply () {
    }

    public EnableReply (uint enable) {
        this.enable = enable;
    }


    //
    // Serialization
    //
    public byte[] ToBytes() {
        byte[] _cgen_dest_ = new byte [serialLength()];
        serialize(_cgen_dest_, 0);
        return _cgen_dest_;
    }
    public int serialize(byte[] _cgen_dest, int _cgen_offset) {
        _cgen_offset = PrimitiveCodec.WriteUInt32(_cgen_dest, _cgen_offset, Enable);

        return _cgen_offset;
    }


    //
    // Deserialization
    //
    public static EnableReply FromBytes(byte[] data) {
        return FromBytesAt(data, 0);
    }
    public static EnableReply FromBytesAt(byte[] data, int offset) {
        var _cgen_out_var_ = new EnableReply();
        _cgen_out_var_.deserialize(data, offset);
        return _cgen_out_var_;
    }
    public int deserialize(byte[] _cgen_src, int _cgen_offset) {
        _cgen_offset = PrimitiveCodec.ReadUInt32(_cgen_src, _cgen_offset, out enable);
        return _cgen_offset;
    }
    public int serialLength() {
        var _cgen_size_ = 0;
        _cgen_size_ += sizeof(uint);
        return _cgen_size_;
    }
    public override string ToString() {
        var _cgen_builder_ = "" + "{";
       _cgen_builder_ += "enable: ";
       _cgen_builder_ += "0x" + this.Enable.ToString("x8");
       _cgen_builder_ += "}\n";
        return _cgen_builder_;
    }
}
/// <summary>
/// An enum-coded satellite type followed by a 32-bit hardware revision. The enum's width comes from
/// EnumCodec rather than a fixed sizeof.
/// </summary>
public class SatelliteInfo : SerializableBase, IRecordSerializer{
    //
    // Member Variables
    //
    EnumCodec.TSatelliteType satelliteType ;
    uint hwRev ;


    //
    // Member Properties
    //
    public EnumCodec.TSatelliteType SatelliteType {
        get {
            return satelliteType;
        }
        set {
            this.satelliteType = value;
        }
    }
    public uint HwRev {
        get {
            return hwRev;
        }
        set {
            this.hwRev = value;
        }
    }


    //
    // Constructors
    //
    public SatelliteInfo () {
    }

    public SatelliteInfo (EnumCodec.TSatelliteType satelliteType, uint hwRev) {
        this.satelliteType = satelliteType;
        this.hwRev = hwRev;
    }


    //
    // Serialization
    //
    public byte[] ToBytes() {
        byte[] _cgen_dest_ = new byte [serialLength()];
        serialize(_cgen_dest_, 0);
        return _cgen_dest_;
    }
    public int serialize(byte[] _cgen_dest, int _cgen_offset) {
        // The offset returned after the type decides where hwRev starts, so the enum's encoded
        // width shifts hwRev.
        _cgen_offset = EnumCodec.WriteSatelliteType(_cgen_dest, _cgen_offset, SatelliteType);
        _cgen_offset = PrimitiveCodec.WriteUInt32(_cgen_dest, _cgen_offset, HwRev);

        return _cgen_offset;
    }


    //
    // Deserialization
    //
    public static SatelliteInfo FromBytes(byte[] data) {
        return FromBytesAt(data, 0);
    }
    public static SatelliteInfo FromBytesAt(byte[] data, int offset) {
        var _cgen_out_var_ = new SatelliteInfo();
        _cgen_out_var_.deserialize(data, offset);
        return _cgen_out_var_;
    }
    public int deserialize(byte[] _cgen_src, int _cgen_offset) {
        // The type is read first, mirroring serialize, because hwRev's position depends on how
        // many bytes the type consumed.
        _cgen_offset = EnumCodec.ReadSatelliteType(_cgen_src, _cgen_offset, out satelliteType);
        _cgen_offset = PrimitiveCodec.ReadUInt32(_cgen_src, _cgen_offset, out hwRev);
        return _cgen_offset;
    }
    public int serialLength() {
        var _cgen_size_ = 0;
        // The size function takes the current value, so SatelliteType should be set before ToBytes
        // runs for the buffer to be sized for it.
        _cgen_size_ += EnumCodec.GetSatelliteTypeSize(SatelliteType);
        _cgen_size_ += sizeof(uint);
        return _cgen_size_;
    }
    public override string ToString() {
        var _cgen_builder_ = "" + "{";
       _cgen_builder_ += "satelliteType: ";
       // Enum values print by name, not as hex like the numeric fields.
       _cgen_builder_ += this.SatelliteType.ToString();
       _cgen_builder_ += ", ";

       _cgen_builder_ += "hwRev: ";
       _cgen_builder_ += "0x" + this.HwRev.ToString("x8");
       _cgen_builder_ += "}\n";
        return _cgen_builder_;
    }
}
/// <summary>
/// Two 16-bit values, an enum-coded status and a 32-bit word, in that order. The total is 2 + 2 +
/// the status size + 4 bytes.
/// </summary>
public class LampStatusMessage : SerializableBase{
    //
    // Member Variables
    //
    ushort group ;
    ushort contentId ;
    EnumCodec.ETelnetLampStatus lampStatus ;
    /// <summary>
    /// Despite its name, this field is still written and read, so its 4 bytes end every record and
    /// any value set here round-trips.
    /// </summary>
    uint unused ;


    //
    // Member Properties
    //
    public ushort Group {
        get {
            return group;
        }
        set {
            this.group = value;
        }
    }
    public ushort ContentId {
        get {
            return contentId;
        }
        set {
            this.contentId = value;
        }
    }
    public EnumCodec.ETelnetLampStatus LampStatus {
        get {
            return lampStatus;
        }
        set {
            this.lampStatus = value;
        }
    }
    public uint Unused {
        get {
            return unused;
        }
        set {
            this.unused = value;
        }
    }


    //
    // Constructors
    //
    public LampStatusMessage () {
    }

    public LampStatusMessage (ushort group, ushort contentId, EnumCodec.ETelnetLampStatus lampStatus, uint unused) {
        this.group = group;
        this.contentId = contentId;
        this.lampStatus = lampStatus;
        this.unused = unused;
    }


    //
    // Serialization
    //
    public byte[] ToBytes() {
        byte[] _cgen_dest_ = new byte [serialLength()];
        serialize(_cgen_dest_, 0);
        return _cgen_dest_;
    }
    public int serialize(byte[] _cgen_dest, int _cgen_offset) {
        _cgen_offset = PrimitiveCodec.WriteUInt16(_cgen_dest, _cgen_offset, Group);
        _cgen_offset = PrimitiveCodec.WriteUInt16(_cgen_dest, _cgen_offset, ContentId);
        // The status width comes from EnumCodec, so it fixes the offset at which Unused is
        // written.
        _cgen_offset = EnumCodec.WriteTelnetLampStatus(_cgen_dest, _cgen_offset, LampStatus);
        _cgen_offset = PrimitiveCodec.WriteUInt32(_cgen_dest, _cgen_offset, Unused);

        return _cgen_offset;
    }


    //
    // Deserialization
    //
    public static LampStatusMessage FromBytes(byte[] data) {
        return FromBytesAt(data, 0);
    }
    public static LampStatusMessage FromBytesAt(byte[] data, int offset) {
        var _cgen_out_var_ = new LampStatusMessage();
        _cgen_out_var_.deserialize(data, offset);
        return _cgen_out_var_;
    }
    public int deserialize(byte[] _cgen_src, int _cgen_offset) {
        _cgen_offset = PrimitiveCodec.ReadUInt16(_cgen_src, _cgen_offset, out group);
        _cgen_offset = PrimitiveCodec.ReadUInt16(_cgen_src, _cgen_offset, out contentId);
        // Read between contentId and unused, matching serialize. A different status width on
        // either side would misplace unused.
        _cgen_offset = EnumCodec.ReadTelnetLampStatus(_cgen_src, _cgen_offset, out lampStatus);
        _cgen_offset = PrimitiveCodec.ReadUInt32(_cgen_src, _cgen_offset, out unused);
        return _cgen_offset;
    }
    public int serialLength() {
        var _cgen_size_ = 0;
        _cgen_size_ += sizeof(ushort);
        _cgen_size_ += sizeof(ushort);
        // Passing the current status keeps this length consistent with what WriteTelnetLampStatus
        // produces for that value.
        _cgen_size_ += EnumCodec.SizeOfTelnetLampStatus(LampStatus);
        _cgen_size_ += sizeof(uint);
        return _cgen_size_;
    }
    public override string ToString() {
        var _cgen_builder_ = "" + "{";
       _cgen_builder_ += "group: ";
       // x4 pads the 16-bit values to four hex digits, so a group of 5 prints as 0x0005.
       _cgen_builder_ += "0x" + this.Group.ToString("x4");
       _cgen_builder_ += ", ";

       _cgen_builder_ += "contentId: ";
       _cgen_builder_ += "0x" + this.ContentId.ToString("x4");
       _cgen_builder_ += ", ";

       _cgen_builder_ += "lampStatus: ";
       _cgen_builder_ += this.LampStatus.ToString();
       _cgen_builder_ += ", ";

       _cgen_builder_ += "unused: ";
       _cgen_builder_ += "0x" + this.Unused.ToString("x8");
       _cgen_builder_ += "}\n";
        return _cgen_builder_;
    }
}
