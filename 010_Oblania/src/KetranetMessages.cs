using System;
using System.Runtime.CompilerServices;
public class AddressedMessage : SerializableBase {
    private EnumCodec.MessageType messageType;
    private IRangeCodec address;
    public EnumCodec.MessageType MessageType {
        get { return messageType; }
        set { messageType = value; }
    }
    public IRangeCodec Address {
        get { return address; }
        set { address = value; }
    }
    /// <summary>
    /// These three views return null unless Address holds that exact shape, so at most one of them
    /// is non-null at a time.
    /// </summary>
    public ExtendedAddress UnicastAddress {
        get { return Address as ExtendedAddress; }
    }
    public PanLogicalAddress GroupcastAddress {
        get { return Address as PanLogicalAddress; }
    }
    public PanAddress BroadcastAddress {
        get { return Address as PanAddress; }
    }
    public AddressedMessage() {
    }
    public AddressedMessage(EnumCodec.MessageType _messageType, IRangeCodec _address) {
        this.messageType = _messageType;
        this.address = _address;
    }
    /// <summary>
    /// AddressedMessage.ToBytes(): Serialize the data contained in this object into a byte array.
    /// </summary>
    public byte[] ToBytes() {
        // ToBytes sizes the buffer from serialLength before writing, so serialLength and serialize
        // must count exactly the same fields; if they drift apart the write overruns the array or
        // leaves trailing zero bytes.
        byte[] blob = new byte[serialLength()];
        serialize(blob,0);
        return blob;
    }
    /// <summary>
    /// AddressedMessage.serialize(): Serialize the data contained in this object into a byte array.
    /// </summary>
    public int serialize(byte[] _cgen_dest, int _cgen_offset) {
        {
            _cgen_offset = EnumCodec.WriteMessageType(_cgen_dest, _cgen_offset, MessageType);
        }
        // The address is written straight after the type with no shape tag of its own, so the
        // reader must rebuild its shape from MessageType alone. An Address whose runtime type does
        // not match MessageType will write bytes that read back as a different address shape.
        _cgen_offset = Address.Serialize(_cgen_dest, _cgen_offset);
        return _cgen_offset;
    }
    /// <summary>
    /// AddressedMessage.FromBytes(): Create an instance of AddressedMessage from the data in a sequence.
    /// </summary>
    public static AddressedMessage FromBytes(byte[] _cgen_src) {
        return FromBytesAt(_cgen_src, 0);
    }
    /// <summary>
    /// AddressedMessage.FromBytesAt(): Create an instance of AddressedMessage from the data in a sequence.
    /// </summary>
    public static AddressedMessage FromBytesAt(byte[] _cgen_src, int _cgen_offset) {
        AddressedMessage obj = new AddressedMessage();
        obj.deserialize(_cgen_src, _cgen_offset);
        return obj;
    }
    /// <summary>
    /// AddressedMessage.deserialize(): Read data from a sequence and write it into this AddressedMessage object.
    /// </summary>
    public int deserialize(byte[] _cgen_src, int _cgen_offset) {
        {
            _cgen_offset = EnumCodec.ReadMessageType(_cgen_src, _cgen_offset, out messageType);
        }
        // Only the unicast, groupcast and broadcast types select an address shape. Any other type
        // read from the stream leaves the previous Address in place, reads no address bytes, and
        // returns the offset just past the type, so the caller resumes earlier than a matching
        // writer would expect.
        switch (MessageType) {
            case EnumCodec.MessageType.kMessageType_Unicast:
                // A fresh address object is created before reading, so any address set on this
                // instance earlier is replaced instead of overwritten in place.
                address = new ExtendedAddress();
                _cgen_offset = Address.Deserialize(_cgen_src, _cgen_offset);
                break;
            case EnumCodec.MessageType.kMessageType_Groupcast:
                address = new PanLogicalAddress();
                _cgen_offset = Address.Deserialize(_cgen_src, _cgen_offset);
                break;
            case EnumCodec.MessageType.kMessageType_Broadcast:
                address = new PanAddress();
                _cgen_offset = Address.Deserialize(_cgen_src, _cgen_offset);
                break;
        }
        return _cgen_offset;
    }
    /// <summary>
    /// AddressedMessage.serialLength(): Return the total length (in bytes) of the data in this object.
    /// </summary>
    public int serialLength() {
        int _cgen_byteCount = 0;
        _cgen_byteCount += EnumCodec.MessageTypeLength(MessageType);
        // Address has no default in the parameterless constructor, so sizing, writing or printing
        // a message built that way fails until Address is set.
        _cgen_byteCount += Address.SerialLength();
        return _cgen_byteCount;
    }
    /// <summary>
    /// AddressedMessage.ToString(): Return a text representation of this object.
    /// </summary>
    public override string ToString() {
        // Each ToString ends in a newline, so nested objects put line breaks inside their parent's
        // text.
        string str = "{";
        str += "messageType: ";
        str += MessageType.ToString();
        str += ", ";
        str += "oblania_address: ";
        str += Address.ToString();
        str += "}\n";
        return str;
    }
} /* class AddressedMessage. */
public class MessageWithDestination : SerializableBase {
    private AddressedMessage destination;
    public AddressedMessage Destination {
        get { return destination; }
        set { destination = value; }
    }
    public MessageWithDestination() {
        // Unlike AddressedMessage itself, this creates an empty header so deserialize has an
        // object to fill. The header's Address stays unset until deserialize or a caller assigns
        // it.
        this.destination = new AddressedMessage();
    }
    public MessageWithDestination(AddressedMessage _destination) {
        this.destination = _destination;
    }
    /// <summary>
    /// MessageWithDestination.ToBytes(): Serialize the data contained in this object into a byte array.
    /// </summary>
    public byte[] ToBytes() {
        byte[] blob = new byte[serialLength()];
        serialize(blob,0);
        return blob;
    }
    /// <summary>
    /// MessageWithDestination.serialize(): Serialize the data contained in this object into a byte array.
    /// </summary>
    public int serialize(byte[] _cgen_dest, int _cgen_offset) {
        _cgen_offset = Destination.serialize(_cgen_dest, _cgen_offset);
        return _cgen_offset;
    }
    /// <summary>
    /// MessageWithDestination.FromBytes(): Create an instance of MessageWithDestination from the data in a sequence.
    /// </summary>
    public static MessageWithDestination FromBytes(byte[] _cgen_src) {
        return FromBytesAt(_cgen_src, 0);
    }
    /// <summary>
    /// MessageWithDestination.FromBytesAt(): Create an instance of MessageWithDestination from the data in a sequence.
    /// </summary>
    public static MessageWithDestination FromBytesAt(byte[] _cgen_src, int _cgen_offset) {
        MessageWithDestination obj = new MessageWithDestination();
        obj.deserialize(_cgen_src, _cgen_offset);
        return obj;
    }
    /// <summary>
    /// MessageWithDestination.deserialize(): Read data from a sequence and write it into this MessageWithDestination object.
    /// </summary>
    public int deserialize(byte[] _cgen_src, int _cgen_offset) {
        // All of the wire content lives in the header, so this message's bytes and length are
        // exactly those of Destination.
        _cgen_offset = Destination.deserialize(_cgen_src, _cgen_offset);
        return _cgen_offset;
    }
    /// <summary>
    /// MessageWithDestination.serialLength(): Return the total length (in bytes) of the data in this object.
    /// </summary>
    public int serialLength() {
        int _cgen_byteCount = 0;
        _cgen_byteCount += Destination.serialLength();
        return _cgen_byteCount;
    }
    /// <summary>
    /// MessageWithDestination.ToString(): Return a text representation of this object.
    /// </summary>
    public override string ToString() {
        string str = "{";
        str += "destinationAddress: ";
        str += Destination.ToString();
        str += "}\n";
        return str;
    }
} /* class MessageWithDestination. */
public class ChannelProfileList : SerializableBase {
    /// <summary>
    /// The serialize, deserialize, length and text loops use the literal 4 instead of this
    /// constant, so changing it alone does not change the wire format.
    /// </summary>
    public const uint MaxChannelProfiles = 4;
    private Byte channelCount;
    private AioChannel[] channelProfiles;
    public Byte ChannelCount {
        get { return channelCount; }
        set { channelCount = value; }
    }
    public AioChannel[] ChannelProfiles {
        get { return channelProfiles; }
        set { channelProfiles = value; }
    }
    public ChannelProfileList() {
        // Four profiles are always pre-created so deserialize can fill them in place; this matches
        // MaxChannelProfiles.
        this.channelProfiles = new AioChannel[4];
        for (int i = 0; i < ChannelProfiles.Length; i++) {
            ChannelProfiles[i] = new AioChannel();
        }
    }
    public ChannelProfileList(Byte _channelCount, AioChannel[] _channelProfiles) {
        this.channelCount = _channelCount;
        this.channelProfiles = _channelProfiles;
    }
    /// <summary>
    /// ChannelProfileList.ToBytes(): Serialize the data contained in this object into a byte array.
    /// </summary>
    public byte[] ToBytes() {
        byte[] blob = new byte[serialLength()];
        serialize(blob,0);
        return blob;
    }
    /// <summary>
    /// ChannelProfileList.serialize(): Serialize the data contained in this object into a byte array.
    /// </summary>
    public int serialize(byte[] _cgen_dest, int _cgen_offset) {
        _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, ChannelCount);
        // ChannelCount is written as given, but at most four profiles follow it. A count of 6
        // writes the byte 6 and then four profiles, so the count on the wire can exceed the
        // entries that follow it.
        for (int _cgen_i_0 = 0; _cgen_i_0 < ChannelCount && _cgen_i_0 < (int) 4; _cgen_i_0++) {
            _cgen_offset = ChannelProfiles[_cgen_i_0].serialize(_cgen_dest, _cgen_offset);
        }
        return _cgen_offset;
    }
    /// <summary>
    /// ChannelProfileList.FromBytes(): Create an instance of ChannelProfileList from the data in a sequence.
    /// </summary>
    public static ChannelProfileList FromBytes(byte[] _cgen_src) {
        return FromBytesAt(_cgen_src, 0);
    }
    /// <summary>
    /// ChannelProfileList.FromBytesAt(): Create an instance of ChannelProfileList from the data in a sequence.
    /// </summary>
    public static ChannelProfileList FromBytesAt(byte[] _cgen_src, int _cgen_offset) {
        ChannelProfileList obj = new ChannelProfileList();
        obj.deserialize(_cgen_src, _cgen_offset);
        return obj;
    }
    /// <summary>
    /// ChannelProfileList.deserialize(): Read data from a sequence and write it into this ChannelProfileList object.
    /// </summary>
    public int deserialize(byte[] _cgen_src, int _cgen_offset) {
        _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out channelCount);
        // Reading applies the same cap of four, so a stored count above four is kept as read while
        // only four profiles are consumed. A count of zero consumes only the count byte.
        for (int _cgen_i_0 = 0; _cgen_i_0 < ChannelCount && _cgen_i_0 < (int) 4; _cgen_i_0++) {
            // This reads into the profiles made by the constructor. An instance built with the
            // two-argument constructor needs an array with at least min(ChannelCount, 4) non-null
            // entries, or it fails here and in serialize.
            _cgen_offset = ChannelProfiles[_cgen_i_0].deserialize(_cgen_src, _cgen_offset);
        }
        return _cgen_offset;
    }
    /// <summary>
    /// ChannelProfileList.serialLength(): Return the total length (in bytes) of the data in this object.
    /// </summary>
    public int serialLength() {
        int _cgen_byteCount = 0;
        _cgen_byteCount += 1;// sizeof(byte)
        // The length follows the same capped loop as serialize. For example, with a count of 2, it
        // is 1 plus the sizes of the first two profiles.
        for (int _cgen_i_0 = 0; _cgen_i_0 < ChannelCount && _cgen_i_0 < (int) 4; _cgen_i_0++) {
            _cgen_byteCount += ChannelProfiles[_cgen_i_0].serialLength();
        }
        return _cgen_byteCount;
    }
    /// <summary>
    /// ChannelProfileList.ToString(): Return a text representation of this object.
    /// </summary>
    public override string ToString() {
        string str = "{";
        str += "numChannels: ";
        // The count is printed as written, even when it is above four, while the list after it
        // shows at most four entries.
        str = str + "0x" + ChannelCount.ToString("x2");
        str += ", ";
        str += "channelProfiles: ";
        string _cgen_bt_0 = "[";
        // With a count of zero no entries are added, and the text shows only the closing bracket,
        // with no opening one, because the opening bracket is only emitted inside the loop.
        for (int _cgen_i_0 = 0; _cgen_i_0 < ChannelCount && _cgen_i_0 < (int) 4; _cgen_i_0++) {
            str += _cgen_bt_0;
            str += ChannelProfiles[_cgen_i_0].ToString();
            _cgen_bt_0 = ", ";
        }
        str += "]";
        str += "}\n";
        return str;
    }
} /* class ChannelProfileList. */
public class PortConfigEntry : SerializableBase {
    private Byte portChannel;
    private ResetChannel portConfiguration;
    public Byte PortChannel {
        get { return portChannel; }
        set { portChannel = value; }
    }
    public ResetChannel PortConfiguration {
        get { return portConfiguration; }
        set { portConfiguration = value; }
    }
    public PortConfigEntry() {
        // A default ResetChannel is created because deserialize fills the existing object instead
        // of replacing it.
        this.portConfiguration = new ResetChannel();
    }
    public PortConfigEntry(Byte _portChannel, ResetChannel _portConfiguration) {
        this.portChannel = _portChannel;
        this.portConfiguration = _portConfiguration;
    }
    /// <summary>
    /// PortConfigEntry.ToBytes(): Serialize the data contained in this object into a byte array.
    /// </summary>
    public byte[] ToBytes() {
        byte[] blob = new byte[serialLength()];
        serialize(blob,0);
        return blob;
    }
    /// <summary>
    /// PortConfigEntry.serialize(): Serialize the data contained in this object into a byte array.
    /// </summary>
    public int serialize(byte[] _cgen_dest, int _cgen_offset) {
        _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, PortChannel);
        // The port configuration comes straight after the single channel byte, with no length
        // field in between, so a reader must know the ResetChannel layout to find where the next
        // field begins.
        _cgen_offset = PortConfiguration.serialize(_cgen_dest, _cgen_offset);
        return _cgen_offset;
    }
    /// <summary>
    /// PortConfigEntry.FromBytes(): Create an instance of PortConfigEntry from the data in a sequence.
    /// </summary>
    public static PortConfigEntry FromBytes(byte[] _cgen_src) {
        return FromBytesAt(_cgen_src, 0);
    }
    /// <summary>
    /// PortConfigEntry.FromBytesAt(): Create an instance of PortConfigEntry from the data in a sequence.
    /// </summary>
    public static PortConfigEntry FromBytesAt(byte[] _cgen_src, int _cgen_offset) {
        PortConfigEntry obj = new PortConfigEntry();
        obj.deserialize(_cgen_src, _cgen_offset);
        return obj;
    }
    /// <summary>
    /// PortConfigEntry.deserialize(): Read data from a sequence and write it into this PortConfigEntry object.
    /// </summary>
    public int deserialize(byte[] _cgen_src, int _cgen_offset) {
        _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out portChannel);
        _cgen_offset = PortConfiguration.deserialize(_cgen_src, _cgen_offset);
        return _cgen_offset;
    }
    /// <summary>
    /// PortConfigEntry.serialLength(): Return the total length (in bytes) of the data in this object.
    /// </summary>
    public int serialLength() {
        int _cgen_byteCount = 0;
        _cgen_byteCount += 1;// sizeof(byte)
        _cgen_byteCount += PortConfiguration.serialLength();
        return _cgen_byteCount;
    }
    /// <summary>
    /// PortConfigEntry.ToString(): Return a text representation of this object.
    /// </summary>
    public override string ToString() {
        string str = "{";
        str += "portChannel: ";
        str = str + "0x" + PortChannel.ToString("x2");
        str += ", ";
        str += "portConfiguration: ";
        str += PortConfiguration.ToString();
        str += "}\n";
        return str;
    }
} /* class PortConfigEntry. */
public class AllPortConfigsMessage : SerializableBase {
    private ResetChannelSet portConfigurations;
    public ResetChannelSet PortConfigurations {
        get { return portConfigurations; }
        set { portConfigurations = value; }
    }
    public AllPortConfigsMessage() {
        // A default set is created because deserialize reads into it in place. Replacing it with
        // null through the setter makes every later call fail.
        this.portConfigurations = new ResetChannelSet();
    }
    public AllPortConfigsMessage(ResetChannelSet _portConfigurations) {
        this.portConfigurations = _portConfigurations;
    }
    /// <summary>
    /// AllPortConfigsMessage.ToBytes(): Serialize the data contained in this object into a byte array.
    /// </summary>
    public byte[] ToBytes() {
        byte[] blob = new byte[serialLength()];
        serialize(blob,0);
        return blob;
    }
    /// <summary>
    /// AllPortConfigsMessage.serialize(): Serialize the data contained in this object into a byte array.
    /// </summary>
    public int serialize(byte[] _cgen_dest, int _cgen_offset) {
        _cgen_offset = PortConfigurations.serialize(_cgen_dest, _cgen_offset);
        return _cgen_offset;
    }
    /// <summary>
    /// AllPortConfigsMessage.FromBytes(): Create an instance of AllPortConfigsMessage from the data in a sequence.
    /// </summary>
    public static AllPortConfigsMessage FromBytes(byte[] _cgen_src) {
        return FromBytesAt(_cgen_src, 0);
    }
    /// <summary>
    /// AllPortConfigsMessage.FromBytesAt(): Create an instance of AllPortConfigsMessage from the data in a sequence.
    /// </summary>
    public static AllPortConfigsMessage FromBytesAt(byte[] _cgen_src, int _cgen_offset) {
        AllPortConfigsMessage obj = new AllPortConfigsMessage();
        obj.deserialize(_cgen_src, _cgen_offset);
        return obj;
    }
    /// <summary>
    /// AllPortConfigsMessage.deserialize(): Read data from a sequence and write it into this AllPortConfigsMessage object.
    /// </summary>
    public int deserialize(byte[] _cgen_src, int _cgen_offset) {
        _cgen_offset = PortConfigurations.deserialize(_cgen_src, _cgen_offset);
        return _cgen_offset;
    }
    /// <summary>
    /// AllPortConfigsMessage.serialLength(): Return the total length (in bytes) of the data in this object.
    /// </summary>
    public int serialLength() {
        int _cgen_byteCount = 0;
        _cgen_byteCount += PortConfigurations.serialLength();
        return _cgen_byteCount;
    }
    /// <summary>
    /// AllPortConfigsMessage.ToString(): Return a text representation of this object.
    /// </summary>
    public override string ToString() {
        string str = "{";
        str += "allPortConfigurations: ";
        str += PortConfigurations.ToString();
        str += "}\n";
        return str;
    }
} /* class AllPortConfigsMessage. */
public class OutputValueSet : SerializableBase {
    /// <summary>
    /// The loops below use the literal 4, not this constant, and serialLength returns a fixed 8
    /// bytes; all of these must change together.
    /// </summary>
    public const uint Length = 4;
    private UInt16[] outputValues;
    public UInt16[] OutputValues {
        get { return outputValues; }
        set { outputValues = value; }
    }
    public OutputValueSet() {
        this.outputValues = new UInt16[4];
    }
    public OutputValueSet(UInt16[] _outputValues) {
        this.outputValues = _outputValues;
    }
    /// <summary>
    /// OutputValueSet.ToBytes(): Serialize the data contained in this object into a byte array.
    /// </summary>
    public byte[] ToBytes() {
        byte[] blob = new byte[serialLength()];
        serialize(blob,0);
        return blob;
    }
    /// <summary>
    /// OutputValueSet.serialize(): Serialize the data contained in this object into a byte array.
    /// </summary>
    public int serialize(byte[] _cgen_dest, int _cgen_offset) {
        // Exactly four values are always written, whatever the array length. A shorter array
        // fails, and entries past the fourth are ignored.
        for (int _cgen_i_0 = 0; _cgen_i_0 < (int) 4; _cgen_i_0++) {
            _cgen_offset = PrimitiveCodec.WriteUInt16(_cgen_dest, _cgen_offset, OutputValues[_cgen_i_0]);
        }
        return _cgen_offset;
    }
    /// <summary>
    /// OutputValueSet.FromBytes(): Create an instance of OutputValueSet from the data in a sequence.
    /// </summary>
    public static OutputValueSet FromBytes(byte[] _cgen_src) {
        return FromBytesAt(_cgen_src, 0);
    }
    /// <summary>
    /// OutputValueSet.FromBytesAt(): Create an instance of OutputValueSet from the data in a sequence.
    /// </summary>
    public static OutputValueSet FromBytesAt(byte[] _cgen_src, int _cgen_offset) {
        OutputValueSet obj = new OutputValueSet();
        obj.deserialize(_cgen_src, _cgen_offset);
        return obj;
    }
    /// <summary>
    /// OutputValueSet.deserialize(): Read data from a sequence and write it into this OutputValueSet object.
    /// </summary>
    public int deserialize(byte[] _cgen_src, int _cgen_offset) {
        for (int _cgen_i_0 = 0; _cgen_i_0 < (int) 4; _cgen_i_0++) {
            // This reads into the existing array, so an array supplied to the constructor must
            // hold at least four entries, and its contents are overwritten.
            _cgen_offset = PrimitiveCodec.ReadUInt16(_cgen_src, _cgen_offset, out outputValues[_cgen_i_0]);
        }
        return _cgen_offset;
    }
    /// <summary>
    /// OutputValueSet.serialLength(): Return the total length (in bytes) of the data in this object.
    /// </summary>
    public int serialLength() {
        int _cgen_byteCount = 0;
        // The length is fixed at 8 bytes because four 2-byte values are always written: 4 × 2 = 8.
        _cgen_byteCount += 8;// (sizeof(UInt16) * 4)
        return _cgen_byteCount;
    }
    /// <summary>
    /// OutputValueSet.ToString(): Return a text representation of this object.
    /// </summary>
    public override string ToString() {
        string str = "{";
        str += "outputValues: ";
        string _cgen_bt_0 = "[";
        for (int _cgen_i_0 = 0; _cgen_i_0 < (int) 4; _cgen_i_0++) {
            str += _cgen_bt_0;
            str = str + "0x" + OutputValues[_cgen_i_0].ToString("x4");
            _cgen_bt_0 = ", ";
        }
        str += "]";
        str += "}\n";
        return str;
    }
} /* class OutputValueSet. */
public class PortOutputConfig : SerializableBase {
    private Byte portNumber;
    private EnumCodec.CcOutputNormalState configuration;
    public Byte PortNumber {
        get { return portNumber; }
        set { portNumber = value; }
    }
    public EnumCodec.CcOutputNormalState Configuration {
        get { return configuration; }
        set { configuration = value; }
    }
    public PortOutputConfig() {
    }
    public PortOutputConfig(Byte _portNumber, EnumCodec.CcOutputNormalState _configuration) {
        this.portNumber = _portNumber;
        this.configuration = _configuration;
    }
    /// <summary>
    /// PortOutputConfig.ToBytes(): Serialize the data contained in this object into a byte array.
    /// </summary>
    public byte[] ToBytes() {
        byte[] blob = new byte[serialLength()];
        serialize(blob,0);
        return blob;
    }
    /// <summary>
    /// PortOutputConfig.serialize(): Serialize the data contained in this object into a byte array.
    /// </summary>
    public int serialize(byte[] _cgen_dest, int _cgen_offset) {
        _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, PortNumber);
        {
            _cgen_offset = EnumCodec.WriteCcOutputNormalState(_cgen_dest, _cgen_offset, Configuration);
        }
        return _cgen_offset;
    }
    /// <summary>
    /// PortOutputConfig.FromBytes(): Create an instance of PortOutputConfig from the data in a sequence.
    /// </summary>
    public static PortOutputConfig FromBytes(byte[] _cgen_src) {
        return FromBytesAt(_cgen_src, 0);
    }
    /// <summary>
    /// PortOutputConfig.FromBytesAt(): Create an instance of PortOutputConfig from the data in a sequence.
    /// </summary>
    public static PortOutputConfig FromBytesAt(byte[] _cgen_src, int _cgen_offset) {
        PortOutputConfig obj = new PortOutputConfig();
        obj.deserialize(_cgen_src, _cgen_offset);
        return obj;
    }
    /// <summary>
    /// PortOutputConfig.deserialize(): Read data from a sequence and write it into this PortOutputConfig object.
    /// </summary>
    public int deserialize(byte[] _cgen_src, int _cgen_offset) {
        _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out portNumber);
        {
            _cgen_offset = EnumCodec.ReadCcOutputNormalState(_cgen_src, _cgen_offset, out configuration);
        }
        return _cgen_offset;
    }
    /// <summary>
    /// PortOutputConfig.serialLength(): Return the total length (in bytes) of the data in this object.
    /// </summary>
    public int serialLength() {
        int _cgen_byteCount = 0;
        _cgen_byteCount += 1;// sizeof(byte)
        // The size of the state field is taken from EnumCodec for the current value, so this
        // length depends on Configuration and is not a constant.
        _cgen_byteCount += EnumCodec.CcOutputNormalStateSize(Configuration);
        return _cgen_byteCount;
    }
    /// <summary>
    /// PortOutputConfig.ToString(): Return a text representation of this object.
    /// </summary>
    public override string ToString() {
        string str = "{";
        str += "portNumber: ";
        str = str + "0x" + PortNumber.ToString("x2");
        str += ", ";
        str += "configuration: ";
        str += Configuration.ToString();
        str += "}\n";
        return str;
    }
} /* class PortOutputConfig. */
public class OutputNormalConfig : SerializableBase {
    private EnumCodec.CcOutputNormalState configuration;
    public EnumCodec.CcOutputNormalState Configuration {
        get { return configuration; }
        set { configuration = value; }
    }
    public OutputNormalConfig() {
    }
    public OutputNormalConfig(EnumCodec.CcOutputNormalState _configuration) {
        this.configuration = _configuration;
    }
    /// <summary>
    /// OutputNormalConfig.ToBytes(): Serialize the data contained in this object into a byte array.
    /// </summary>
    public byte[] ToBytes() {
        byte[] blob = new byte[serialLength()];
        serialize(blob,0);
        return blob;
    }
    /// <summary>
    /// OutputNormalConfig.serialize(): Serialize the data contained in this object into a byte array.
    /// </summary>
    public int serialize(byte[] _cgen_dest, int _cgen_offset) {
        {
            _cgen_offset = EnumCodec.WriteCcOutputNormalState(_cgen_dest, _cgen_offset, Configuration);
        }
        return _cgen_offset;
    }
    /// <summary>
    /// OutputNormalConfig.FromBytes(): Create an instance of OutputNormalConfig from the data in a sequence.
    /// </summary>
    public static OutputNormalConfig FromBytes(byte[] _cgen_src) {
        return FromBytesAt(_cgen_src, 0);
    }
    /// <summary>
    /// OutputNormalConfig.FromBytesAt(): Create an instance of OutputNormalConfig from the data in a sequence.
    /// </summary>
    public static OutputNormalConfig FromBytesAt(byte[] _cgen_src, int _cgen_offset) {
        OutputNormalConfig obj = new OutputNormalConfig();
        obj.deserialize(_cgen_src, _cgen_offset);
        return obj;
    }
    /// <summary>
    /// OutputNormalConfig.deserialize(): Read data from a sequence and write it into this OutputNormalConfig object.
    /// </summary>
    public int deserialize(byte[] _cgen_src, int _cgen_offset) {
        {
            _cgen_offset = EnumCodec.ReadCcOutputNormalState(_cgen_src, _cgen_offset, out configuration);
        }
        return _cgen_offset;
    }
    /// <summary>
    /// OutputNormalConfig.serialLength(): Return the total length (in bytes) of the data in this object.
    /// </summary>
    public int serialLength() {
        int _cgen_byteCount = 0;
        _cgen_byteCount += EnumCodec.CcOutputNormalStateSize(Configuration);
        return _cgen_byteCount;
    }
    /// <summary>
    /// OutputNormalConfig.ToString(): Return a text representation of this object.
    /// </summary>
    public override string ToString() {
        string str = "{";
        str += "configuration: ";
        str += Configuration.ToString();
        str += "}\n";
        return str;
    }
} /* class OutputNormalConfig. */
public class PortConfigurationList : SerializableBase {
    /// <summary>
    /// The loops use the literal 4, so this constant and the loops must be kept in step by hand.
    /// </summary>
    public const uint Count = 4;
    private OutputNormalConfig[] portConfigurations;
    public OutputNormalConfig[] PortConfigurations {
        get { return portConfigurations; }
        set { portConfigurations = value; }
    }
    public PortConfigurationList() {
        // The four entries are created up front because deserialize reads into them in place
        // instead of allocating new ones.
        this.portConfigurations = new OutputNormalConfig[4];
        for (int i = 0; i < PortConfigurations.Length; i++) {
            PortConfigurations[i] = new OutputNormalConfig();
        }
    }
    public PortConfigurationList(OutputNormalConfig[] _portConfigurations) {
        this.portConfigurations = _portConfigurations;
    }
    /// <summary>
    /// PortConfigurationList.ToBytes(): Serialize the data contained in this object into a byte array.
    /// </summary>
    public byte[] ToBytes() {
        byte[] blob = new byte[serialLength()];
        serialize(blob,0);
        return blob;
    }
    /// <summary>
    /// PortConfigurationList.serialize(): Serialize the data contained in this object into a byte array.
    /// </summary>
    public int serialize(byte[] _cgen_dest, int _cgen_offset) {
        // All four entries are always written, with no count prefix. A caller-supplied array needs
        // at least four non-null entries, and any entries beyond the fourth are never sent.
        for (int _cgen_i_0 = 0; _cgen_i_0 < (int) 4; _cgen_i_0++) {
            _cgen_offset = PortConfigurations[_cgen_i_0].serialize(_cgen_dest, _cgen_offset);
        }
        return _cgen_offset;
    }
    /// <summary>
    /// PortConfigurationList.FromBytes(): Create an instance of PortConfigurationList from the data in a sequence.
    /// </summary>
    public static PortConfigurationList FromBytes(byte[] _cgen_src) {
        return FromBytesAt(_cgen_src, 0);
    }
    /// <summary>
    /// PortConfigurationList.FromBytesAt(): Create an instance of PortConfigurationList from the data in a sequence.
    /// </summary>
    public static PortConfigurationList FromBytesAt(byte[] _cgen_src, int _cgen_offset) {
        PortConfigurationList obj = new PortConfigurationList();
        obj.deserialize(_cgen_src, _cgen_offset);
        return obj;
    }
    /// <summary>
    /// PortConfigurationList.deserialize(): Read data from a sequence and write it into this PortConfigurationList object.
    /// </summary>
    public int deserialize(byte[] _cgen_src, int _cgen_offset) {
        for (int _cgen_i_0 = 0; _cgen_i_0 < (int) 4; _cgen_i_0++) {
            _cgen_offset = PortConfigurations[_cgen_i_0].deserialize(_cgen_src, _cgen_offset);
        }
        return _cgen_offset;
    }
    /// <summary>
    /// PortConfigurationList.serialLength(): Return the total length (in bytes) of the data in this object.
    /// </summary>
    public int serialLength() {
        int _cgen_byteCount = 0;
        for (int _cgen_i_0 = 0; _cgen_i_0 < (int) 4; _cgen_i_0++) {
            // The total is summed per entry instead of being fixed, because each entry's size
            // comes from EnumCodec for its own state.
            _cgen_byteCount += PortConfigurations[_cgen_i_0].serialLength();
        }
        return _cgen_byteCount;
    }
    /// <summary>
    /// PortConfigurationList.ToString(): Return a text representation of this object.
    /// </summary>
    public override string ToString() {
        string str = "{";
        str += "portConfigurations: ";
        string _cgen_bt_0 = "[";
        for (int _cgen_i_0 = 0; _cgen_i_0 < (int) 4; _cgen_i_0++) {
            str += _cgen_bt_0;
            str += PortConfigurations[_cgen_i_0].ToString();
            _cgen_bt_0 = ", ";
        }
        str += "]";
        str += "}\n";
        return str;
    }
} /* class PortConfigurationList. */
public class ConfigurationsMessage : SerializableBase {
    private PortConfigurationList configurations;
    public PortConfigurationList Configurations {
        get { return configurations; }
        set { configurations = value; }
    }
    public ConfigurationsMessage() {
        // A default list with four entries is created so deserialize can fill it in place.
        this.configurations = new PortConfigurationList();
    }
    public ConfigurationsMessage(PortConfigurationList _configurations) {
        this.configurations = _configurations;
    }
    /// <summary>
    /// ConfigurationsMessage.ToBytes(): Serialize the data contained in this object into a byte array.
    /// </summary>
    public byte[] ToBytes() {
        byte[] blob = new byte[serialLength()];
        serialize(blob,0);
        return blob;
    }
    /// <summary>
    /// ConfigurationsMessage.serialize(): Serialize the data contained in this object into a byte array.
    /// </summary>
    public int serialize(byte[] _cgen_dest, int _cgen_offset) {
        _cgen_offset = Configurations.serialize(_cgen_dest, _cgen_offset);
        return _cgen_offset;
    }
    /// <summary>
    /// ConfigurationsMessage.FromBytes(): Create an instance of ConfigurationsMessage from the data in a sequence.
    /// </summary>
    public static ConfigurationsMessage FromBytes(byte[] _cgen_src) {
        return FromBytesAt(_cgen_src, 0);
    }
    /// <summary>
    /// ConfigurationsMessage.FromBytesAt(): Create an instance of ConfigurationsMessage from the data in a sequence.
    /// </summary>
    public static ConfigurationsMessage FromBytesAt(byte[] _cgen_src, int _cgen_offset) {
        ConfigurationsMessage obj = new ConfigurationsMessage();
        obj.deserialize(_cgen_src, _cgen_offset);
        return obj;
    }
    /// <summary>
    /// ConfigurationsMessage.deserialize(): Read data from a sequence and write it into this ConfigurationsMessage object.
    /// </summary>
    public int deserialize(byte[] _cgen_src, int _cgen_offset) {
        _cgen_offset = Configurations.deserialize(_cgen_src, _cgen_offset);
        return _cgen_offset;
    }
    /// <summary>
    /// ConfigurationsMessage.serialLength(): Return the total length (in bytes) of the data in this object.
    /// </summary>
    public int serialLength() {
        int _cgen_byteCount = 0;
        _cgen_byteCount += Configurations.serialLength();
        return _cgen_byteCount;
    }
    /// <summary>
    /// ConfigurationsMessage.ToString(): Return a text representation of this object.
    /// </summary>
    public override string ToString() {
        string str = "{";
        str += "configurations: ";
        str += Configurations.ToString();
        str += "}\n";
        return str;
    }
} /* class ConfigurationsMessage. */
public class OutputEnableValue : SerializableBase {
    private Byte enable;
    private uint value024V;
    public Byte Enable {
        get { return enable; }
        set { enable = value; }
    }
    public uint Value024V {
        get { return value024V; }
        set { value024V = value; }
    }
    public OutputEnableValue() {
    }
    public OutputEnableValue(Byte _enable, uint _value024V) {
        this.enable = _enable;
        this.value024V = _value024V;
    }
    /// <summary>
    /// OutputEnableValue.ToBytes(): Serialize the data contained in this object into a byte array.
    /// </summary>
    public byte[] ToBytes() {
        byte[] blob = new byte[serialLength()];
        serialize(blob,0);
        return blob;
    }
    /// <summary>
    /// OutputEnableValue.serialize(): Serialize the data contained in this object into a byte array.
    /// </summary>
    public int serialize(byte[] _cgen_dest, int _cgen_offset) {
        _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, Enable);
        // The layout is 1 enable byte followed by a 4-byte value, with no padding, for 5 bytes in
        // all; serialLength below must stay in step with this.
        _cgen_offset = PrimitiveCodec.WriteUInt32(_cgen_dest, _cgen_offset, Value024V);
        return _cgen_offset;
    }
    /// <summary>
    /// OutputEnableValue.FromBytes(): Create an instance of OutputEnableValue from the data in a sequence.
    /// </summary>
    public static OutputEnableValue FromBytes(byte[] _cgen_src) {
        return FromBytesAt(_cgen_src, 0);
    }
    /// <summary>
    /// OutputEnableValue.FromBytesAt(): Create an instance of OutputEnableValue from the data in a sequence.
    /// </summary>
    public static OutputEnableValue FromBytesAt(byte[] _cgen_src, int _cgen_offset) {
        OutputEnableValue obj = new OutputEnableValue();
        obj.deserialize(_cgen_src, _cgen_offset);
        return obj;
    }
    /// <summary>
    /// OutputEnableValue.deserialize(): Read data from a sequence and write it into this OutputEnableValue object.
    /// </summary>
    public int deserialize(byte[] _cgen_src, int _cgen_offset) {
        _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out enable);
        _cgen_offset = PrimitiveCodec.ReadUInt32(_cgen_src, _cgen_offset, out value024V);
        return _cgen_offset;
    }
    /// <summary>
    /// OutputEnableValue.serialLength(): Return the total length (in bytes) of the data in this object.
    /// </summary>
    public int serialLength() {
        int _cgen_byteCount = 0;
        _cgen_byteCount += 1;// sizeof(byte)
        // The total is 1 + 4 = 5 bytes.
        _cgen_byteCount += 4;// sizeof(uint32_t)
        return _cgen_byteCount;
    }
    /// <summary>
    /// OutputEnableValue.ToString(): Return a text representation of this object.
    /// </summary>
    public override string ToString() {
        string str = "{";
        str += "enable: ";
        str = str + "0x" + Enable.ToString("x2");
        str += ", ";
        str += "value024V: ";
        // The value is printed as eight hex digits, zero-padded, whatever its magnitude.
        str = str + "0x" + Value024V.ToString("x8");
        str += "}\n";
        return str;
    }
} /* class OutputEnableValue. */
public class GangDelayConfig : SerializableBase {
    private Byte gangNum;
    private UInt16 delayMs;
    public Byte GangNum {
        get { return gangNum; }
        set { gangNum = value; }
    }
    public UInt16 DelayMs {
        get { return delayMs; }
        set { delayMs = value; }
    }
    public GangDelayConfig() {
    }
    public GangDelayConfig(Byte _gangNum, UInt16 _delayMs) {
        this.gangNum = _gangNum;
        this.delayMs = _delayMs;
    }
    /// <summary>
    /// GangDelayConfig.ToBytes(): Serialize the data contained in this object into a byte array.
    /// </summary>
    public byte[] ToBytes() {
        byte[] blob = new byte[serialLength()];
        serialize(blob,0);
        return blob;
    }
    /// <summary>
    /// GangDelayConfig.serialize(): Serialize the data contained in this object into a byte array.
    /// </summary>
    public int serialize(byte[] _cgen_dest, int _cgen_offset) {
        _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, GangNum);
        // The layout is 1 gang byte followed by a 2-byte delay, 3 bytes in all, matching
        // serialLength.
        _cgen_offset = PrimitiveCodec.WriteUInt16(_cgen_dest, _cgen_offset, DelayMs);
        return _cgen_offset;
    }
    /// <summary>
    /// GangDelayConfig.FromBytes(): Create an instance of GangDelayConfig from the data in a sequence.
    /// </summary>
    public static GangDelayConfig FromBytes(byte[] _cgen_src) {
        return FromBytesAt(_cgen_src, 0);
    }
    /// <summary>
    /// GangDelayConfig.FromBytesAt(): Create an instance of GangDelayConfig from the data in a sequence.
    /// </summary>
    public static GangDelayConfig FromBytesAt(byte[] _cgen_src, int _cgen_offset) {
        GangDelayConfig obj = new GangDelayConfig();
        obj.deserialize(_cgen_src, _cgen_offset);
        return obj;
    }
    /// <summary>
    /// GangDelayConfig.deserialize(): Read data from a sequence and write it into this GangDelayConfig object.
    /// </summary>
    public int deserialize(byte[] _cgen_src, int _cgen_offset) {
        _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out gangNum);
        _cgen_offset = PrimitiveCodec.ReadUInt16(_cgen_src, _cgen_offset, out delayMs);
        return _cgen_offset;
    }
    /// <summary>
    /// GangDelayConfig.serialLength(): Return the total length (in bytes) of the data in this object.
    /// </summary>
    public int serialLength() {
        int _cgen_byteCount = 0;
        _cgen_byteCount += 1;// sizeof(byte)
        _cgen_byteCount += 2;// sizeof(UInt16)
        return _cgen_byteCount;
    }
    /// <summary>
    /// GangDelayConfig.ToString(): Return a text representation of this object.
    /// </summary>
    public override string ToString() {
        string str = "{";
        str += "gangNum: ";
        str = str + "0x" + GangNum.ToString("x2");
        str += ", ";
        str += "delayMs: ";
        // The delay is printed in hex, so a delay of 500 appears as 0x01f4.
        str = str + "0x" + DelayMs.ToString("x4");
        str += "}\n";
        return str;
    }
} /* class GangDelayConfig. */
public class GangNumber : SerializableBase {
    private Byte gangNum;
    public Byte GangNum {
        get { return gangNum; }
        set { gangNum = value; }
    }
    public GangNumber() {
    }
    public GangNumber(Byte _gangNum) {
        this.gangNum = _gangNum;
    }
    /// <summary>
    /// GangNumber.ToBytes(): Serialize the data contained in this object into a byte array.
    /// </summary>
    public byte[] ToBytes() {
        byte[] blob = new byte[serialLength()];
        serialize(blob,0);
        return blob;
    }
    /// <summary>
    /// GangNumber.serialize(): Serialize the data contained in this object into a byte array.
    /// </summary>
    public int serialize(byte[] _cgen_dest, int _cgen_offset) {
        _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, GangNum);
        return _cgen_offset;
    }
    /// <summary>
    /// GangNumber.FromBytes(): Create an instance of GangNumber from the data in a sequence.
    /// </summary>
    public static GangNumber FromBytes(byte[] _cgen_src) {
        return FromBytesAt(_cgen_src, 0);
    }
    /// <summary>
    /// GangNumber.FromBytesAt(): Create an instance of GangNumber from the data in a sequence.
    /// </summary>
    public static GangNumber FromBytesAt(byte[] _cgen_src, int _cgen_offset) {
        GangNumber obj = new GangNumber();
        obj.deserialize(_cgen_src, _cgen_offset);
        return obj;
    }
    /// <summary>
    /// GangNumber.deserialize(): Read data from a sequence and write it into this GangNumber object.
    /// </summary>
    public int deserialize(byte[] _cgen_src, int _cgen_offset) {
        // The gang number is a single byte with no further fields, so this message is always 1
        // byte long.
        _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out gangNum);
        return _cgen_offset;
    }
    /// <summary>
    /// GangNumber.serialLength(): Return the total length (in bytes) of the data in this object.
    /// </summary>
    public int serialLength() {
        int _cgen_byteCount = 0;
        _cgen_byteCount += 1;// sizeof(byte)
        return _cgen_byteCount;
    }
    /// <summary>
    /// GangNumber.ToString(): Return a text representation of this object.
    /// </summary>
    public override string ToString() {
        string str = "{";
        str += "gangNum: ";
        str = str + "0x" + GangNum.ToString("x2");
        str += "}\n";
        return str;
    }
} /* class GangNumber. */
