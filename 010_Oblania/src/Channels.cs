#pragma warning disable 109

using System;


using System.Linq;


/// <summary>
/// An analog I/O channel record. It holds two one-byte identifiers and three enum codes, then a
/// payload chosen by the fixture type and attributes chosen by the interface type. Both unions are
/// written with no tag of their own, so the enum codes double as their discriminators.
/// </summary>
public class AioChannel : SerializableBase {
    private byte channelNum/*< holds value of channelNum */;

    private byte fixtureId/*< holds value of fixtureID */;

    private EnumCodec.TAIOChannelInterface interfaceType/*< holds value of interfaceType */;

    private EnumCodec.TAIOChannelDirection direction/*< holds value of direction */;

    private EnumCodec.TAIOChannelFixture fixtureType/*< holds value of fixtureType */;

    private SerializableBase actionMessagePayload/*< holds value of action_message_payload */;

    private IBlockCodec interfaceAttributes/*< holds value of interfaceAttributes */;

    /// Gets or sets the value of the #channelNum field
    public byte ChannelNum {
        get {
            return this.channelNum;
        }

        set {
            this.channelNum = value;
        }
    }

    /// Gets or sets the value of the #fixtureID field
    public byte FixtureId {
        get {
            return this.fixtureId;
        }

        set {
            this.fixtureId = value;
        }
    }

    /// Gets or sets the value of the #interfaceType field
    public EnumCodec.TAIOChannelInterface InterfaceType {
        get {
            return this.interfaceType;
        }

        set {
            this.interfaceType = value;
        }
    }

    /// Gets or sets the value of the #direction field
    public EnumCodec.TAIOChannelDirection Direction {
        get {
            return this.direction;
        }

        set {
            this.direction = value;
        }
    }

    /// Gets or sets the value of the #fixtureType field
    public EnumCodec.TAIOChannelFixture FixtureType {
        get {
            return this.fixtureType;
        }

        set {
            this.fixtureType = value;
        }
    }

    /// Gets or sets the value of the #action_message_payload field
    public SerializableBase ActionMessagePayload {
        get {
            return this.actionMessagePayload;
        }

        set {
            this.actionMessagePayload = value;
        }
    }

    /// Returns the #action_message_payload field as the kAIOChannelFixture_none branch type,
    /// or null if it is of another type.
    public EmptyBlock AsBasicFixtureOne {
        get {
            return this.actionMessagePayload as EmptyBlock;
        }
    }

    /// Returns the #action_message_payload field as the kAIOChannelFixture_i branch type,
    /// or null if it is of another type.
    public EmptyBlock AsBasicFixtureTwo {
        get {
            return this.actionMessagePayload as EmptyBlock;
        }
    }

    /// Returns the #action_message_payload field as the kAIOChannelFixture_r branch type,
    /// or null if it is of another type.
    public EmptyBlock AsBasicFixtureThree {
        get {
            return this.actionMessagePayload as EmptyBlock;
        }
    }

    /// Returns the #action_message_payload field as the kAIOChannelFixture_g branch type,
    /// or null if it is of another type.
    public EmptyBlock AsBasicFixtureFour {
        get {
            return this.actionMessagePayload as EmptyBlock;
        }
    }

    /// Returns the #action_message_payload field as the kAIOChannelFixture_b branch type,
    /// or null if it is of another type.
    public EmptyBlock AsBasicFixtureFive {
        get {
            return this.actionMessagePayload as EmptyBlock;
        }
    }

    /// Returns the #action_message_payload field as the kAIOChannelFixture_w branch type,
    /// or null if it is of another type.
    public EmptyBlock AsBasicFixtureSix {
        get {
            return this.actionMessagePayload as EmptyBlock;
        }
    }

    /// Returns the #action_message_payload field as the kAIOChannelFixture_cct branch type,
    /// or null if it is of another type.
    public EmptyBlock AsBasicFixtureSeven {
        get {
            return this.actionMessagePayload as EmptyBlock;
        }
    }

    /// Returns the #action_message_payload field as the kAIOChannelFixture_duv branch type,
    /// or null if it is of another type.
    public EmptyBlock AsBasicFixtureEight {
        get {
            return this.actionMessagePayload as EmptyBlock;
        }
    }

    /// Returns the #action_message_payload field as the kAIOChannelFixture_resetTimer branch type,
    /// or null if it is of another type.
    public ResetTiming AsResetTimerFixture {
        get {
            return this.actionMessagePayload as ResetTiming;
        }
    }

    /// Returns the #action_message_payload field as the kAIOChannelFixture_binaryDigit branch type,
    /// or null if it is of another type.
    public GangDigitPair AsBinaryDigitFixture {
        get {
            return this.actionMessagePayload as GangDigitPair;
        }
    }

    /// Returns the #action_message_payload field as the kAIOChannelFixture_scaledValue branch type,
    /// or null if it is of another type.
    public StableTimeMessage AsScaledValueFixture {
        get {
            return this.actionMessagePayload as StableTimeMessage;
        }
    }

    /// Returns the #action_message_payload field as the kAIOChannelFixture_masterIntensity branch type,
    /// or null if it is of another type.
    public EmptyBlock AsMasterIntensityFixture {
        get {
            return this.actionMessagePayload as EmptyBlock;
        }
    }

    /// Gets or sets the value of the #interfaceAttributes field
    public IBlockCodec InterfaceAttributes {
        get {
            return this.interfaceAttributes;
        }

        set {
            this.interfaceAttributes = value;
        }
    }

    /// Returns the #interfaceAttributes field as the kAIOChannelInterface_010VBallastMode branch type,
    /// or null if it is of another type.
    public SpareBlock AsBallastModeInterface {
        get {
            return this.interfaceAttributes as SpareBlock;
        }
    }

    /// Returns the #interfaceAttributes field as the kAIOChannelInterface_010VConsoleMode branch type,
    /// or null if it is of another type.
    public SpareBlock AsConsoleModeInterface {
        get {
            return this.interfaceAttributes as SpareBlock;
        }
    }

    /// Returns the #interfaceAttributes field as the kAIOChannelInterface_024V branch type,
    /// or null if it is of another type.
    public SpareBlock AsAnalogVoltageInterface {
        get {
            return this.interfaceAttributes as SpareBlock;
        }
    }

    /// Returns the #interfaceAttributes field as the kAIOChannelInterface_contactClosure branch type,
    /// or null if it is of another type.
    public ThresholdSettings AsContactClosureInterface {
        get {
            return this.interfaceAttributes as ThresholdSettings;
        }
    }

    /// Returns the #interfaceAttributes field as the kAIOChannelInterface_contactClosure020V branch type,
    /// or null if it is of another type.
    public ThresholdSettings AsContactClosure020VInterface {
        get {
            return this.interfaceAttributes as ThresholdSettings;
        }
    }

    /// Returns the #interfaceAttributes field as the kAIOChannelInterface_momentaryOutput branch type,
    /// or null if it is of another type.
    public MomentaryOutput AsMomentaryOutputInterface {
        get {
            return this.interfaceAttributes as MomentaryOutput;
        }
    }

    /// Constructs an AioChannel with no fields initialized.
    public AioChannel() {
    }

    /// Constructs an AioChannel with all its fields initialized.
    public AioChannel(byte channelNum, byte fixtureId, EnumCodec.TAIOChannelInterface interfaceType, EnumCodec.TAIOChannelDirection direction, EnumCodec.TAIOChannelFixture fixtureType, SerializableBase actionMessagePayload, IBlockCodec interfaceAttributes) {
        this.channelNum = channelNum;
        this.fixtureId = fixtureId;
        this.interfaceType = interfaceType;
        this.direction = direction;
        this.fixtureType = fixtureType;
        this.actionMessagePayload = actionMessagePayload;
        this.interfaceAttributes = interfaceAttributes;
    }

    /// Serialize the object to a newly allocated buffer,
    /// returning the buffer.
    public byte[] ToBytes() {
        // The buffer is sized from the current field values, so the enum sizes and the union
        // branches must not change between sizing and writing.
        byte[] buffer = new byte[serialLength()];
        this.serialize(buffer, 0);
        return buffer;
    }

    /// Serialize the given object to the given byte array,
    /// starting at the given offset.
    /// The return value is the offset following the object, which
    /// may be used as an offset to serialize another object
    /// immediately following this one in the buffer.
    public int serialize(byte[] _cgen_dest, int _cgen_offset) {
        _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, this.ChannelNum);
        _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, this.FixtureId);
        _cgen_offset = EnumCodec.WriteAioChannelInterface(_cgen_dest, _cgen_offset, this.InterfaceType);
        _cgen_offset = EnumCodec.WriteAioChannelDirection(_cgen_dest, _cgen_offset, this.Direction);
        _cgen_offset = EnumCodec.WriteAioChannelFixture(_cgen_dest, _cgen_offset, this.FixtureType);
        // Serialization writes whatever payload object is set, with no check that it matches
        // FixtureType. A mismatch produces bytes that deserialize decodes as a different branch. A
        // null payload throws here.
        _cgen_offset = this.ActionMessagePayload.serialize(_cgen_dest, _cgen_offset);
        // The attributes are written last, after the variable-length payload, so their position
        // depends on the payload's size. A null value throws here, just as it does in
        // serialLength.
        _cgen_offset = this.InterfaceAttributes.Serialize(_cgen_dest, _cgen_offset);
        return _cgen_offset;
    }

    /// Allocates and deserializes an object of this type from the supplied buffer.
    public static AioChannel FromBytes(byte[] buffer) {
        return FromBytesAt(buffer, 0);
    }

    /// Allocates and deserializes an object of this type from the
    /// supplied buffer, starting at the supplied offset.
    public static AioChannel FromBytesAt(byte[] buffer, int offset) {
        AioChannel result = new AioChannel();
        result.deserialize(buffer, offset);
        return result;
    }

    /// Deserialize an object of this type from the given byte buffer,
    /// starting at the given offset.
    /// The return value is the offset of the buffer immediately following
    /// this object.  This allows objects to be blit-deserialized out of
    /// a buffer by repeatedly calling this function with the return
    /// value from the previous call.
    public int deserialize(byte[] _cgen_src, int _cgen_offset) {
        _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out this.channelNum);
        _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out this.fixtureId);
        _cgen_offset = EnumCodec.ReadAioChannelInterface(_cgen_src, _cgen_offset, out this.interfaceType);
        _cgen_offset = EnumCodec.ReadAioChannelDirection(_cgen_src, _cgen_offset, out this.direction);
        _cgen_offset = EnumCodec.ReadAioChannelFixture(_cgen_src, _cgen_offset, out this.fixtureType);
        // The fixture type already read above decides which payload class is created. It must be
        // read before the payload, and the writer has to emit the same fixture type that matches
        // the payload object it serializes. A fixture value with no case here leaves the payload
        // unset, and the payload bytes are not consumed.
        switch (this.FixtureType) {
            case EnumCodec.TAIOChannelFixture.kAIOChannelFixture_none:
                // create the new union branch object.
                this.actionMessagePayload = new EmptyBlock();
                // call the branch's deserialize function.
                _cgen_offset = this.ActionMessagePayload.deserialize(_cgen_src, _cgen_offset);
                break;

            case EnumCodec.TAIOChannelFixture.kAIOChannelFixture_i:
                // create the new union branch object.
                this.actionMessagePayload = new EmptyBlock();
                // call the branch's deserialize function.
                _cgen_offset = this.ActionMessagePayload.deserialize(_cgen_src, _cgen_offset);
                break;

            case EnumCodec.TAIOChannelFixture.kAIOChannelFixture_r:
                // create the new union branch object.
                this.actionMessagePayload = new EmptyBlock();
                // call the branch's deserialize function.
                _cgen_offset = this.ActionMessagePayload.deserialize(_cgen_src, _cgen_offset);
                break;

            case EnumCodec.TAIOChannelFixture.kAIOChannelFixture_g:
                // create the new union branch object.
                this.actionMessagePayload = new EmptyBlock();
                // call the branch's deserialize function.
                _cgen_offset = this.ActionMessagePayload.deserialize(_cgen_src, _cgen_offset);
                break;

            case EnumCodec.TAIOChannelFixture.kAIOChannelFixture_b:
                // create the new union branch object.
                this.actionMessagePayload = new EmptyBlock();
                // call the branch's deserialize function.
                _cgen_offset = this.ActionMessagePayload.deserialize(_cgen_src, _cgen_offset);
                break;

            case EnumCodec.TAIOChannelFixture.kAIOChannelFixture_w:
                // create the new union branch object.
                this.actionMessagePayload = new EmptyBlock();
                // call the branch's deserialize function.
                _cgen_offset = this.ActionMessagePayload.deserialize(_cgen_src, _cgen_offset);
                break;

            case EnumCodec.TAIOChannelFixture.kAIOChannelFixture_cct:
                // create the new union branch object.
                this.actionMessagePayload = new EmptyBlock();
                // call the branch's deserialize function.
                _cgen_offset = this.ActionMessagePayload.deserialize(_cgen_src, _cgen_offset);
                break;

            case EnumCodec.TAIOChannelFixture.kAIOChannelFixture_duv:
                // create the new union branch object.
                this.actionMessagePayload = new EmptyBlock();
                // call the branch's deserialize function.
                _cgen_offset = this.ActionMessagePayload.deserialize(_cgen_src, _cgen_offset);
                break;

            case EnumCodec.TAIOChannelFixture.kAIOChannelFixture_resetTimer:
                // create the new union branch object.
                this.actionMessagePayload = new ResetTiming();
                // call the branch's deserialize function.
                _cgen_offset = this.ActionMessagePayload.deserialize(_cgen_src, _cgen_offset);
                break;

            case EnumCodec.TAIOChannelFixture.kAIOChannelFixture_binaryDigit:
                // create the new union branch object.
                this.actionMessagePayload = new GangDigitPair();
                // call the branch's deserialize function.
                _cgen_offset = this.ActionMessagePayload.deserialize(_cgen_src, _cgen_offset);
                break;

            case EnumCodec.TAIOChannelFixture.kAIOChannelFixture_scaledValue:
                // create the new union branch object.
                this.actionMessagePayload = new StableTimeMessage();
                // call the branch's deserialize function.
                _cgen_offset = this.ActionMessagePayload.deserialize(_cgen_src, _cgen_offset);
                break;

            case EnumCodec.TAIOChannelFixture.kAIOChannelFixture_masterIntensity:
                // create the new union branch object.
                this.actionMessagePayload = new EmptyBlock();
                // call the branch's deserialize function.
                _cgen_offset = this.ActionMessagePayload.deserialize(_cgen_src, _cgen_offset);
                break;

        }

        // The interface type read earlier selects the attribute class. The attributes follow the
        // payload on the wire, so the fixture switch must finish first to give the right starting
        // offset. An interface value with no case leaves the attributes unset and skips no bytes.
        switch (this.InterfaceType) {
            case EnumCodec.TAIOChannelInterface.kAIOChannelInterface_010VBallastMode:
                // create the new union branch object.
                this.interfaceAttributes = new SpareBlock();
                // call the branch's deserialize function.
                _cgen_offset = this.InterfaceAttributes.Deserialize(_cgen_src, _cgen_offset);
                break;

            case EnumCodec.TAIOChannelInterface.kAIOChannelInterface_010VConsoleMode:
                // create the new union branch object.
                this.interfaceAttributes = new SpareBlock();
                // call the branch's deserialize function.
                _cgen_offset = this.InterfaceAttributes.Deserialize(_cgen_src, _cgen_offset);
                break;

            case EnumCodec.TAIOChannelInterface.kAIOChannelInterface_024V:
                // create the new union branch object.
                this.interfaceAttributes = new SpareBlock();
                // call the branch's deserialize function.
                _cgen_offset = this.InterfaceAttributes.Deserialize(_cgen_src, _cgen_offset);
                break;

            case EnumCodec.TAIOChannelInterface.kAIOChannelInterface_contactClosure:
                // create the new union branch object.
                this.interfaceAttributes = new ThresholdSettings();
                // call the branch's deserialize function.
                _cgen_offset = this.InterfaceAttributes.Deserialize(_cgen_src, _cgen_offset);
                break;

            case EnumCodec.TAIOChannelInterface.kAIOChannelInterface_contactClosure020V:
                // create the new union branch object.
                this.interfaceAttributes = new ThresholdSettings();
                // call the branch's deserialize function.
                _cgen_offset = this.InterfaceAttributes.Deserialize(_cgen_src, _cgen_offset);
                break;

            case EnumCodec.TAIOChannelInterface.kAIOChannelInterface_momentaryOutput:
                // create the new union branch object.
                this.interfaceAttributes = new MomentaryOutput();
                // call the branch's deserialize function.
                _cgen_offset = this.InterfaceAttributes.Deserialize(_cgen_src, _cgen_offset);
                break;

        }
        return _cgen_offset;
    }

    /// Returns the size of the serialized object.
    public int serialLength() {
        int length = 0;
        length += 1;
        length += 1;
        // The enum sizes come from EnumCodec per value and are not taken to be fixed. The union
        // sizes are summed from the live objects, so the total depends on which branches are
        // present.
        length += EnumCodec.GetAioChannelInterfaceSize(this.InterfaceType);
        length += EnumCodec.GetAioChannelDirectionSize(this.Direction);
        length += EnumCodec.GetAioChannelFixtureSize(this.FixtureType);
        length += this.ActionMessagePayload.serialLength();
        length += this.InterfaceAttributes.SerialLength();
        return length;
    }

    /// Returns a human-readable representation of this object.
    public override string ToString() {
        string result = "{";
        result += "channelNum: ";
        // The one-byte fields are shown as two-digit hex. Note that the labels use the wire names
        // (fixtureID, action_message_payload) rather than the property names.
        result += "0x" + this.ChannelNum.ToString("x2");
        result += ", ";
        result += "fixtureID: ";
        result += "0x" + this.FixtureId.ToString("x2");
        result += ", ";
        result += "interfaceType: ";
        result += this.InterfaceType.ToString();
        result += ", ";
        result += "direction: ";
        result += this.Direction.ToString();
        result += ", ";
        result += "fixtureType: ";
        result += this.FixtureType.ToString();
        result += ", ";
        result += "action_message_payload: ";
        result += this.ActionMessagePayload.ToString();
        result += ", ";
        result += "interfaceAttributes: ";
        result += this.InterfaceAttributes.ToString();
        result += "}\n";
        return result;
    }

}


/// <summary>
/// A used byte followed by an encoded fixture type. Its size varies with the size EnumCodec reports
/// for that fixture value.
/// </summary>
public class ChannelFixtureUsage : SerializableBase {
    private byte used/*< holds value of used */;

    private EnumCodec.TAIOChannelFixture channelFixture/*< holds value of channelFixture */;

    /// Gets or sets the value of the #used field
    public byte Used {
        get {
            return this.used;
        }

        set {
            this.used = value;
        }
    }

    /// Gets or sets the value of the #channelFixture field
    public EnumCodec.TAIOChannelFixture ChannelFixture {
        get {
            return this.channelFixture;
        }

        set {
            this.channelFixture = value;
        }
    }

    /// Constructs a ChannelFixtureUsage with no fields initialized.
    public ChannelFixtureUsage() {
    }

    /// Constructs a ChannelFixtureUsage with all its fields initialized.
    public ChannelFixtureUsage(byte used, EnumCodec.TAIOChannelFixture channelFixture) {
        this.used = used;
        this.channelFixture = channelFixture;
    }

    /// Serialize the object to a newly allocated buffer,
    /// returning the buffer.
    public byte[] ToBytes() {
        byte[] buffer = new byte[serialLength()];
        this.serialize(buffer, 0);
        return buffer;
    }

    /// Serialize the given object to the given byte array,
    /// starting at the given offset.
    /// The return value is the offset following the object, which
    /// may be used as an offset to serialize another object
    /// immediately following this one in the buffer.
    public int serialize(byte[] _cgen_dest, int _cgen_offset) {
        _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, this.Used);
        _cgen_offset = EnumCodec.WriteAioChannelFixture(_cgen_dest, _cgen_offset, this.ChannelFixture);
        return _cgen_offset;
    }

    /// Allocates and deserializes an object of this type from the supplied buffer.
    public static ChannelFixtureUsage FromBytes(byte[] buffer) {
        return FromBytesAt(buffer, 0);
    }

    /// Allocates and deserializes an object of this type from the
    /// supplied buffer, starting at the supplied offset.
    public static ChannelFixtureUsage FromBytesAt(byte[] buffer, int offset) {
        ChannelFixtureUsage result = new ChannelFixtureUsage();
        result.deserialize(buffer, offset);
        return result;
    }

    /// Deserialize an object of this type from the given byte buffer,
    /// starting at the given offset.
    /// The return value is the offset of the buffer immediately following
    /// this object.  This allows objects to be blit-deserialized out of
    /// a buffer by repeatedly calling this function with the return
    /// value from the previous call.
    public int deserialize(byte[] _cgen_src, int _cgen_offset) {
        _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out this.used);
        _cgen_offset = EnumCodec.ReadAioChannelFixture(_cgen_src, _cgen_offset, out this.channelFixture);
        return _cgen_offset;
    }

    /// Returns the size of the serialized object.
    public int serialLength() {
        int length = 0;
        length += 1;
        length += EnumCodec.GetAioChannelFixtureSize(this.ChannelFixture);
        return length;
    }

    /// Returns a human-readable representation of this object.
    public override string ToString() {
        string result = "{";
        result += "used: ";
        result += "0x" + this.Used.ToString("x2");
        result += ", ";
        result += "channelFixture: ";
        result += this.ChannelFixture.ToString();
        result += "}\n";
        return result;
    }

}


/// <summary>
/// A fixed cache of the last executed numbers. It always encodes exactly ExecutedNumberCount 32-bit
/// values, and the array length is not carried on the wire.
/// </summary>
public class ExecutedNumbers : SerializableBase {
    /// <summary>
    /// Changing this count changes the wire size. serialLength hardcodes 16 (4 × 4 bytes) and must
    /// be updated along with it.
    /// </summary>
    public const uint ExecutedNumberCount/*< holds value of static constant kLastExecutedCacheSize */ = 4;

    private uint[] lastExecutedNumbers/*< holds value of lastExecutedNumbers */;

    /// Gets or sets the value of the #lastExecutedNumbers field
    public uint[] LastExecutedNumbers {
        get {
            return this.lastExecutedNumbers;
        }

        set {
            this.lastExecutedNumbers = value;
        }
    }

    /// Constructs an ExecutedNumbers with an empty number cache.
    public ExecutedNumbers() {
        // The array is allocated at full size because deserialize writes into it by index and does
        // not allocate.
        this.lastExecutedNumbers = new uint[ExecutedNumbers.ExecutedNumberCount];
    }

    /// Constructs an ExecutedNumbers with all its fields initialized.
    public ExecutedNumbers(uint[] lastExecutedNumbers) {
        // The supplied array is stored as given. serialize and ToString index it up to
        // ExecutedNumberCount, so a shorter array throws IndexOutOfRangeException and extra
        // elements are ignored.
        this.lastExecutedNumbers = lastExecutedNumbers;
    }

    /// Serialize the object to a newly allocated buffer,
    /// returning the buffer.
    public byte[] ToBytes() {
        byte[] buffer = new byte[serialLength()];
        this.serialize(buffer, 0);
        return buffer;
    }

    /// Serialize the given object to the given byte array,
    /// starting at the given offset.
    /// The return value is the offset following the object, which
    /// may be used as an offset to serialize another object
    /// immediately following this one in the buffer.
    public int serialize(byte[] _cgen_dest, int _cgen_offset) {
        // The loop is bounded by the constant, not by the array length, so the encoded size stays
        // 16 bytes whatever array is held.
        for (int i = 0; i < ExecutedNumbers.ExecutedNumberCount; i++) {
            _cgen_offset = PrimitiveCodec.WriteUInt32(_cgen_dest, _cgen_offset, this.LastExecutedNumbers[i]);
        }
        return _cgen_offset;
    }

    /// Allocates and deserializes an object of this type from the supplied buffer.
    public static ExecutedNumbers FromBytes(byte[] buffer) {
        return FromBytesAt(buffer, 0);
    }

    /// Allocates and deserializes an object of this type from the
    /// supplied buffer, starting at the supplied offset.
    public static ExecutedNumbers FromBytesAt(byte[] buffer, int offset) {
        ExecutedNumbers result = new ExecutedNumbers();
        result.deserialize(buffer, offset);
        return result;
    }

    /// Deserialize an object of this type from the given byte buffer,
    /// starting at the given offset.
    /// The return value is the offset of the buffer immediately following
    /// this object.  This allows objects to be blit-deserialized out of
    /// a buffer by repeatedly calling this function with the return
    /// value from the previous call.
    public int deserialize(byte[] _cgen_src, int _cgen_offset) {
        for (int i = 0; i < ExecutedNumbers.ExecutedNumberCount; i++) {
            // Each value is read into the existing array in place, so a shorter array set through
            // the property fails partway, after earlier elements have been overwritten.
            _cgen_offset = PrimitiveCodec.ReadUInt32(_cgen_src, _cgen_offset, out this.lastExecutedNumbers[i]);
        }
        return _cgen_offset;
    }

    /// Returns the size of the serialized object.
    public int serialLength() {
        int length = 0;
        // This equals ExecutedNumberCount (4) × 4 bytes per uint.
        length += 16;
        return length;
    }

    /// Returns a human-readable representation of this object.
    public override string ToString() {
        string result = "{";
        result += "lastExecutedNumbers: ";
        string separator = "[";
        for (int i = 0; i < ExecutedNumbers.ExecutedNumberCount; i++) {
            result += separator;
            result += "0x" + this.LastExecutedNumbers[i].ToString("x8");
            separator = ", ";
        }
        result += "]";
        result += "}\n";
        return result;
    }

}


/// <summary>
/// This wraps a single settings object with nothing added, so its encoding is identical to the
/// settings alone.
/// </summary>
public class ScaledIntensityMessage : SerializableBase {
    private StableTimeMessage scaledIntensitySettings/*< holds value of scaledIntensitySettings */;

    /// Gets or sets the value of the #scaledIntensitySettings field
    public StableTimeMessage ScaledIntensitySettings {
        get {
            return this.scaledIntensitySettings;
        }

        set {
            this.scaledIntensitySettings = value;
        }
    }

    /// Constructs a ScaledIntensityMessage with default settings.
    public ScaledIntensityMessage() {
        // The default settings object exists so that FromBytesAt can deserialize into it in place.
        this.scaledIntensitySettings = new StableTimeMessage();
    }

    /// Constructs a ScaledIntensityMessage with all its fields initialized.
    public ScaledIntensityMessage(StableTimeMessage scaledIntensitySettings) {
        this.scaledIntensitySettings = scaledIntensitySettings;
    }

    /// Serialize the object to a newly allocated buffer,
    /// returning the buffer.
    public byte[] ToBytes() {
        byte[] buffer = new byte[serialLength()];
        this.serialize(buffer, 0);
        return buffer;
    }

    /// Serialize the given object to the given byte array,
    /// starting at the given offset.
    /// The return value is the offset following the object, which
    /// may be used as an offset to serialize another object
    /// immediately following this one in the buffer.
    public int serialize(byte[] _cgen_dest, int _cgen_offset) {
        _cgen_offset = this.ScaledIntensitySettings.serialize(_cgen_dest, _cgen_offset);
        return _cgen_offset;
    }

    /// Allocates and deserializes an object of this type from the supplied buffer.
    public static ScaledIntensityMessage FromBytes(byte[] buffer) {
        return FromBytesAt(buffer, 0);
    }

    /// Allocates and deserializes an object of this type from the
    /// supplied buffer, starting at the supplied offset.
    public static ScaledIntensityMessage FromBytesAt(byte[] buffer, int offset) {
        ScaledIntensityMessage result = new ScaledIntensityMessage();
        result.deserialize(buffer, offset);
        return result;
    }

    /// Deserialize an object of this type from the given byte buffer,
    /// starting at the given offset.
    /// The return value is the offset of the buffer immediately following
    /// this object.  This allows objects to be blit-deserialized out of
    /// a buffer by repeatedly calling this function with the return
    /// value from the previous call.
    public int deserialize(byte[] _cgen_src, int _cgen_offset) {
        _cgen_offset = this.ScaledIntensitySettings.deserialize(_cgen_src, _cgen_offset);
        return _cgen_offset;
    }

    /// Returns the size of the serialized object.
    public int serialLength() {
        int length = 0;
        length += this.ScaledIntensitySettings.serialLength();
        return length;
    }

    /// Returns a human-readable representation of this object.
    public override string ToString() {
        string result = "{";
        result += "scaledIntensitySettings: ";
        result += this.ScaledIntensitySettings.ToString();
        result += "}\n";
        return result;
    }

}


/// <summary>
/// Layout: the reset timing settings, then a 32-bit last executed number. The settings come first,
/// so where the number sits depends on their serial length.
/// </summary>
public class ResetTimerMessage : SerializableBase {
    private ResetTiming resetTimerSettings/*< holds value of resetTimerSettings */;

    private uint lastExecutedNumber/*< holds value of lastExecutedNumber */;

    /// Gets or sets the value of the #resetTimerSettings field
    public ResetTiming ResetTimerSettings {
        get {
            return this.resetTimerSettings;
        }

        set {
            this.resetTimerSettings = value;
        }
    }

    /// Gets or sets the value of the #lastExecutedNumber field
    public uint LastExecutedNumber {
        get {
            return this.lastExecutedNumber;
        }

        set {
            this.lastExecutedNumber = value;
        }
    }

    /// Constructs a ResetTimerMessage with default settings.
    public ResetTimerMessage() {
        // The settings are created here because deserialize fills the existing object instead of
        // replacing it.
        this.resetTimerSettings = new ResetTiming();
    }

    /// Constructs a ResetTimerMessage with all its fields initialized.
    public ResetTimerMessage(ResetTiming resetTimerSettings, uint lastExecutedNumber) {
        this.resetTimerSettings = resetTimerSettings;
        this.lastExecutedNumber = lastExecutedNumber;
    }

    /// Serialize the object to a newly allocated buffer,
    /// returning the buffer.
    public byte[] ToBytes() {
        byte[] buffer = new byte[serialLength()];
        this.serialize(buffer, 0);
        return buffer;
    }

    /// Serialize the given object to the given byte array,
    /// starting at the given offset.
    /// The return value is the offset following the object, which
    /// may be used as an offset to serialize another object
    /// immediately following this one in the buffer.
    public int serialize(byte[] _cgen_dest, int _cgen_offset) {
        _cgen_offset = this.ResetTimerSettings.serialize(_cgen_dest, _cgen_offset);
        _cgen_offset = PrimitiveCodec.WriteUInt32(_cgen_dest, _cgen_offset, this.LastExecutedNumber);
        return _cgen_offset;
    }

    /// Allocates and deserializes an object of this type from the supplied buffer.
    public static ResetTimerMessage FromBytes(byte[] buffer) {
        return FromBytesAt(buffer, 0);
    }

    /// Allocates and deserializes an object of this type from the
    /// supplied buffer, starting at the supplied offset.
    public static ResetTimerMessage FromBytesAt(byte[] buffer, int offset) {
        ResetTimerMessage result = new ResetTimerMessage();
        result.deserialize(buffer, offset);
        return result;
    }

    /// Deserialize an object of this type from the given byte buffer,
    /// starting at the given offset.
    /// The return value is the offset of the buffer immediately following
    /// this object.  This allows objects to be blit-deserialized out of
    /// a buffer by repeatedly calling this function with the return
    /// value from the previous call.
    public int deserialize(byte[] _cgen_src, int _cgen_offset) {
        _cgen_offset = this.ResetTimerSettings.deserialize(_cgen_src, _cgen_offset);
        _cgen_offset = PrimitiveCodec.ReadUInt32(_cgen_src, _cgen_offset, out this.lastExecutedNumber);
        return _cgen_offset;
    }

    /// Returns the size of the serialized object.
    public int serialLength() {
        int length = 0;
        length += this.ResetTimerSettings.serialLength();
        // Four bytes for the 32-bit lastExecutedNumber that follows the settings.
        length += 4;
        return length;
    }

    /// Returns a human-readable representation of this object.
    public override string ToString() {
        string result = "{";
        result += "resetTimerSettings: ";
        result += this.ResetTimerSettings.ToString();
        result += ", ";
        result += "lastExecutedNumber: ";
        result += "0x" + this.LastExecutedNumber.ToString("x8");
        result += "}\n";
        return result;
    }

}


/// <summary>
/// This has the same layout as ResetTimerMessage, except that the leading settings are a
/// GangDigitPair.
/// </summary>
public class BinaryDigitMessage : SerializableBase {
    private GangDigitPair binaryDigitSettings/*< holds value of binaryDigitSettings */;

    private uint lastExecutedNumber/*< holds value of lastExecutedNumber */;

    /// Gets or sets the value of the #binaryDigitSettings field
    public GangDigitPair BinaryDigitSettings {
        get {
            return this.binaryDigitSettings;
        }

        set {
            this.binaryDigitSettings = value;
        }
    }

    /// Gets or sets the value of the #lastExecutedNumber field
    public uint LastExecutedNumber {
        get {
            return this.lastExecutedNumber;
        }

        set {
            this.lastExecutedNumber = value;
        }
    }

    /// Constructs a BinaryDigitMessage with default settings.
    public BinaryDigitMessage() {
        // This instance must exist before deserialize, which reads into it in place.
        this.binaryDigitSettings = new GangDigitPair();
    }

    /// Constructs a BinaryDigitMessage with all its fields initialized.
    public BinaryDigitMessage(GangDigitPair binaryDigitSettings, uint lastExecutedNumber) {
        this.binaryDigitSettings = binaryDigitSettings;
        this.lastExecutedNumber = lastExecutedNumber;
    }

    /// Serialize the object to a newly allocated buffer,
    /// returning the buffer.
    public byte[] ToBytes() {
        byte[] buffer = new byte[serialLength()];
        this.serialize(buffer, 0);
        return buffer;
    }

    /// Serialize the given object to the given byte array,
    /// starting at the given offset.
    /// The return value is the offset following the object, which
    /// may be used as an offset to serialize another object
    /// immediately following this one in the buffer.
    public int serialize(byte[] _cgen_dest, int _cgen_offset) {
        _cgen_offset = this.BinaryDigitSettings.serialize(_cgen_dest, _cgen_offset);
        _cgen_offset = PrimitiveCodec.WriteUInt32(_cgen_dest, _cgen_offset, this.LastExecutedNumber);
        return _cgen_offset;
    }

    /// Allocates and deserializes an object of this type from the supplied buffer.
    public static BinaryDigitMessage FromBytes(byte[] buffer) {
        return FromBytesAt(buffer, 0);
    }

    /// Allocates and deserializes an object of this type from the
    /// supplied buffer, starting at the supplied offset.
    public static BinaryDigitMessage FromBytesAt(byte[] buffer, int offset) {
        BinaryDigitMessage result = new BinaryDigitMessage();
        result.deserialize(buffer, offset);
        return result;
    }

    /// Deserialize an object of this type from the given byte buffer,
    /// starting at the given offset.
    /// The return value is the offset of the buffer immediately following
    /// this object.  This allows objects to be blit-deserialized out of
    /// a buffer by repeatedly calling this function with the return
    /// value from the previous call.
    public int deserialize(byte[] _cgen_src, int _cgen_offset) {
        _cgen_offset = this.BinaryDigitSettings.deserialize(_cgen_src, _cgen_offset);
        _cgen_offset = PrimitiveCodec.ReadUInt32(_cgen_src, _cgen_offset, out this.lastExecutedNumber);
        return _cgen_offset;
    }

    /// Returns the size of the serialized object.
    public int serialLength() {
        int length = 0;
        length += this.BinaryDigitSettings.serialLength();
        // Four bytes for the trailing 32-bit lastExecutedNumber.
        length += 4;
        return length;
    }

    /// Returns a human-readable representation of this object.
    public override string ToString() {
        string result = "{";
        result += "binaryDigitSettings: ";
        result += this.BinaryDigitSettings.ToString();
        result += ", ";
        result += "lastExecutedNumber: ";
        result += "0x" + this.LastExecutedNumber.ToString("x8");
        result += "}\n";
        return result;
    }

}


/// <summary>
/// Wire layout: the two channel maps in order, then a 16-bit scaled intensity factor, then one byte
/// with the ADR scale factor in bits 1..7 and the master-brightness-disabled flag in bit 0.
/// </summary>
public class ChannelInfo : IPacketCodec {
    private DmxChannelMap dmxFixtureInfo/*< holds value of dmxFixtureInfo */;

    private DmxChannelMap analogInputFixtureInfo/*< holds value of analogInputFixtureInfo */;

    private ushort scaledIntensityFactor/*< holds value of scaledIntensityFactor */;

    private uint adrScaleFactor/*< holds value of ADRScaleFactor */;

    private uint masterBrightnessDisabled/*< holds value of masterBrightnessDisabled */;

    /// Gets or sets the value of the #dmxFixtureInfo field
    public DmxChannelMap DmxFixtureInfo {
        get {
            return this.dmxFixtureInfo;
        }

        set {
            this.dmxFixtureInfo = value;
        }
    }

    /// Gets or sets the value of the #analogInputFixtureInfo field
    public DmxChannelMap AnalogInputFixtureInfo {
        get {
            return this.analogInputFixtureInfo;
        }

        set {
            this.analogInputFixtureInfo = value;
        }
    }

    /// Gets or sets the value of the #scaledIntensityFactor field
    public ushort ScaledIntensityFactor {
        get {
            return this.scaledIntensityFactor;
        }

        set {
            this.scaledIntensityFactor = value;
        }
    }

    /// Gets or sets the value of the #ADRScaleFactor field
    public uint AdrScaleFactor {
        get {
            return this.adrScaleFactor;
        }

        set {
            this.adrScaleFactor = value;
        }
    }

    /// Gets or sets the value of the #masterBrightnessDisabled field
    public uint MasterBrightnessDisabled {
        get {
            return this.masterBrightnessDisabled;
        }

        set {
            this.masterBrightnessDisabled = value;
        }
    }

    /// Constructs a ChannelInfo with empty fixture maps.
    public ChannelInfo() {
        // Both maps are created here because Deserialize reads into the existing instances rather
        // than replacing them. FromBytesAt relies on this constructor, so removing these lines
        // makes decoding fail on null.
        this.dmxFixtureInfo = new DmxChannelMap();
        this.analogInputFixtureInfo = new DmxChannelMap();
    }

    /// Constructs a ChannelInfo with all its fields initialized.
    public ChannelInfo(DmxChannelMap dmxFixtureInfo, DmxChannelMap analogInputFixtureInfo, ushort scaledIntensityFactor, uint adrScaleFactor, uint masterBrightnessDisabled) {
        this.dmxFixtureInfo = dmxFixtureInfo;
        this.analogInputFixtureInfo = analogInputFixtureInfo;
        this.scaledIntensityFactor = scaledIntensityFactor;
        this.adrScaleFactor = adrScaleFactor;
        this.masterBrightnessDisabled = masterBrightnessDisabled;
    }

    /// Serialize the object to a newly allocated buffer,
    /// returning the buffer.
    public byte[] ToBytes() {
        // The size is taken from the maps' current GetSize values, so the maps must not change
        // before Serialize runs.
        byte[] buffer = new byte[this.SerialLength()];
        this.Serialize(buffer, 0);
        return buffer;
    }

    /// Serialize the given object to the given byte array,
    /// starting at the given offset.
    /// The return value is the offset following the object, which
    /// may be used as an offset to serialize another object
    /// immediately following this one in the buffer.
    public int Serialize(byte[] dest, int offset) {
        offset = this.DmxFixtureInfo.WriteTo(dest, offset);
        offset = this.AnalogInputFixtureInfo.WriteTo(dest, offset);
        offset = PrimitiveCodec.WriteUInt16(dest, offset, this.ScaledIntensityFactor);
        // The flags byte is zeroed first because both fields are OR-ed into it. Without the clear,
        // stale bits already in the destination buffer would leak into the encoded value.
        System.Array.Clear(dest, offset, 1);
        {
            var value = this.AdrScaleFactor;
            // AdrScaleFactor keeps only its low 7 bits and goes into bits 1..7 of the shared byte.
            // For example, 0x85 is masked to 0x05 and written as 0x0A. Higher bits are silently
            // dropped, so a round trip returns value & 127.
            dest[offset] |= (byte)((ushort)((ushort)(value & 127) << 1));
        }
        {
            var value = this.MasterBrightnessDisabled;
            // MasterBrightnessDisabled takes bit 0 of the same byte, and only its lowest bit
            // survives. A value of 2 is written and read back as 0. With AdrScaleFactor 5 and this
            // field 1, the byte becomes 0x0B.
            dest[offset] |= (byte)((ushort)(value & 1));
        }

        // Both bit fields share a single byte, so the offset advances by one only after both have
        // been packed into it.
        offset++;
        return offset;
    }

    /// Allocates and deserializes an object of this type from the supplied buffer.
    public static ChannelInfo FromBytes(byte[] buffer) {
        return FromBytesAt(buffer, 0);
    }

    /// Allocates and deserializes an object of this type from the
    /// supplied buffer, starting at the supplied offset.
    public static ChannelInfo FromBytesAt(byte[] buffer, int offset) {
        ChannelInfo result = new ChannelInfo();
        result.Deserialize(buffer, offset);
        return result;
    }

    /// Deserialize an object of this type from the given byte buffer,
    /// starting at the given offset.
    /// The return value is the offset of the buffer immediately following
    /// this object.  This allows objects to be blit-deserialized out of
    /// a buffer by repeatedly calling this function with the return
    /// value from the previous call.
    public int Deserialize(byte[] src, int offset) {
        offset = this.DmxFixtureInfo.ReadFrom(src, offset);
        offset = this.AnalogInputFixtureInfo.ReadFrom(src, offset);
        offset = PrimitiveCodec.ReadUInt16(src, offset, out this.scaledIntensityFactor);
        // The reset and the shift by 7 leave the field holding just the 7-bit value taken from
        // bits 1..7. The shift of a zero field has no effect, so the result equals (src[offset] >>
        // 1) & 127.
        this.adrScaleFactor = 0;
        this.adrScaleFactor <<= 7;
        this.adrScaleFactor |= (uint)((byte)((byte)(src[offset] >> 1) & 127));
        // Bit 0 of the same byte holds this flag. The offset is not advanced between the two
        // reads, so both fields decode from one byte.
        this.masterBrightnessDisabled = 0;
        this.masterBrightnessDisabled <<= 1;
        this.masterBrightnessDisabled |= (uint)((byte)(src[offset] & 1));
        // The byte is consumed only once, after both packed fields have been extracted, which
        // mirrors the single increment in Serialize.
        offset++;
        return offset;
    }

    /// Compute the serial size of the object.
    public int SerialLength() {
        int length = 0;
        length += this.DmxFixtureInfo.GetSize();
        length += this.AnalogInputFixtureInfo.GetSize();
        // This counts the two bytes written for ScaledIntensityFactor.
        length += 2;
        // This one byte carries both AdrScaleFactor (7 bits) and MasterBrightnessDisabled (1 bit),
        // so their uint types do not add 8 bytes.
        length += 1;
        return length;
    }

    /// Returns a human-readable representation of this object.
    public override string ToString() {
        string result = "{";
        result += "dmxFixtureInfo: ";
        result += this.DmxFixtureInfo.ToString();
        result += ", ";
        result += "analogInputFixtureInfo: ";
        result += this.AnalogInputFixtureInfo.ToString();
        result += ", ";
        result += "scaledIntensityFactor: ";
        result += "0x" + this.ScaledIntensityFactor.ToString("x4");
        result += ", ";
        result += "ADRScaleFactor: ";
        result += "0x" + this.AdrScaleFactor.ToString("x8");
        result += ", ";
        result += "masterBrightnessDisabled: ";
        // Although this field can only round-trip 0 or 1, it prints as 8 hex digits because it is
        // stored as a uint.
        result += "0x" + this.MasterBrightnessDisabled.ToString("x8");
        result += "}\n";
        return result;
    }

}


/// <summary>
/// A zero-length record. Serialize and Deserialize return the offset unchanged, and the Reserved
/// field is never written or read.
/// </summary>
public class ReservedInfo : IPacketCodec {
    private int reserved/*< holds value of __check_nothing */;

    /// Gets or sets the value of the #__check_nothing field
    public int Reserved {
        get {
            return this.reserved;
        }

        set {
            this.reserved = value;
        }
    }

    /// Constructs a ReservedInfo with no fields initialized.
    public ReservedInfo() {
    }

    /// Serialize the object to a newly allocated buffer,
    /// returning the buffer.
    public byte[] ToBytes() {
        byte[] buffer = new byte[this.SerialLength()];
        this.Serialize(buffer, 0);
        return buffer;
    }

    /// Serialize the given object to the given byte array,
    /// starting at the given offset.
    /// The return value is the offset following the object, which
    /// may be used as an offset to serialize another object
    /// immediately following this one in the buffer.
    public int Serialize(byte[] dest, int offset) {
        // Nothing is written, and dest is not touched, so any buffer, including an empty one, is
        // accepted at any offset.
        return offset;
    }

    /// Allocates and deserializes an object of this type from the supplied buffer.
    public static ReservedInfo FromBytes(byte[] buffer) {
        return FromBytesAt(buffer, 0);
    }

    /// Allocates and deserializes an object of this type from the
    /// supplied buffer, starting at the supplied offset.
    public static ReservedInfo FromBytesAt(byte[] buffer, int offset) {
        ReservedInfo result = new ReservedInfo();
        result.Deserialize(buffer, offset);
        return result;
    }

    /// Deserialize an object of this type from the given byte buffer,
    /// starting at the given offset.
    /// The return value is the offset of the buffer immediately following
    /// this object.  This allows objects to be blit-deserialized out of
    /// a buffer by repeatedly calling this function with the return
    /// value from the previous call.
    public int Deserialize(byte[] src, int offset) {
        // No bytes are consumed, so the next object starts at the same offset.
        return offset;
    }

    /// Compute the serial size of the object.
    public int SerialLength() {
        int length = 0;
        return length;
    }

    /// Returns a human-readable representation of this object.
    public override string ToString() {
        string result = "{";
        result += "}\n";
        return result;
    }

}
