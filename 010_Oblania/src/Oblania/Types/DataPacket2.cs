/*
 * Each type here turns itself into a byte array and rebuilds itself from one, using the same
 * pattern throughout. serialLength adds up the exact byte count. ToBytes allocates that many bytes
 * and calls serialize, which writes the fields in a fixed order from an offset and returns the
 * offset just past them. FromBytes and FromBytesAt make a default instance and call deserialize,
 * which reads the same fields in the same order into objects that are mostly created by the
 * default constructor. Where one field (a message kind, a flag or a count) decides whether another
 * part is present or which type it has, the write, read, size and text methods branch on it in
 * matching order, so a change to one must be matched in the others. CommandSet nests
 * AddressedMessage2 and PublishCommand entries and calls their serialize and deserialize in turn.
 */
using System;

public class DataPacket2 : IRecordSerializer {
    private ushort sequence;
    private EnumCodec.MessageType messageKind;
    /// <summary>
    /// Decides whether sourceAddress is written, read, counted in serialLength and printed; only
    /// kPacket_HasSourceAddress includes it.
    /// </summary>
    private EnumCodec.PacketHasSource sourceFlag;
    private EnumCodec.SuppressResponse responseSuppression;
    private EnumCodec.BcastAck ackMode;
    /// <summary>
    /// Holds one of four concrete column types; deserialize picks which one from messageKind.
    /// </summary>
    private IColumnSerializer header;
    /// <summary>
    /// Filled in place by deserialize, so it must already exist when the source flag is set on
    /// read.
    /// </summary>
    private InterfaceDescriptor sourceAddress;
    /// <summary>
    /// Built by deserialize as SetupMessage for the setup kind and as OpcodePacket for every other
    /// kind.
    /// </summary>
    private IMessageSerializer payload;
    public ushort Sequence {
        get {
            return sequence;
        }
        set {
            sequence = value;
        }
    }
    public EnumCodec.MessageType MessageKind {
        get {
            return messageKind;
        }
        set {
            messageKind = value;
        }
    }
    public EnumCodec.PacketHasSource SourceFlag {
        get {
            return sourceFlag;
        }
        set {
            sourceFlag = value;
        }
    }
    public EnumCodec.SuppressResponse ResponseSuppression {
        get {
            return responseSuppression;
        }
        set {
            responseSuppression = value;
        }
    }
    public EnumCodec.BcastAck AckMode {
        get {
            return ackMode;
        }
        set {
            ackMode = value;
        }
    }
    public IColumnSerializer Header {
        get {
            return header;
        }
        set {
            header = value;
        }
    }
    /// <summary>
    ///  Gets the header as a unicast address; check the message kind first
    ///</summary>
    public InterfaceDescriptor AsUnicastHeader {
        get {
            // The as cast yields null when the header holds a different type, for example after a
            // groupcast packet was read.
            return header as InterfaceDescriptor;
        }
    }
    /// <summary>
    ///  Gets the header as a groupcast address; check the message kind first
    ///</summary>
    public DualWordPayload AsGroupHeader {
        get {
            return header as DualWordPayload;
        }
    }
    /// <summary>
    ///  Gets the header as a broadcast address; check the message kind first
    ///</summary>
    public WordPayload AsBroadcastHeader {
        get {
            return header as WordPayload;
        }
    }
    /// <summary>
    ///  Gets the header as a setup address; check the message kind first
    ///</summary>
    public IntValuePayload2 AsSetupHeader {
        get {
            return header as IntValuePayload2;
        }
    }
    public InterfaceDescriptor SourceAddress {
        get {
            return sourceAddress;
        }
        set {
            sourceAddress = value;
        }
    }
    public IMessageSerializer Payload {
        get {
            return payload;
        }
        set {
            payload = value;
        }
    }
    /// <summary>
    ///  Gets the payload as a setup message; check the message kind first
    ///</summary>
    public SetupMessage AsSetupPayload {
        get {
            return payload as SetupMessage;
        }
    }
    /// <summary>
    ///  Gets the payload as an opcode packet; used for every kind other than setup
    ///</summary>
    public OpcodePacket AsDataPayload {
        get {
            return payload as OpcodePacket;
        }
    }
    /// <summary>
    ///  Create default constructor
    ///</summary>
    public DataPacket2() {
        // Header and payload stay null here because deserialize creates them by kind; only the
        // source address is read into an existing instance, so it is created up front.
        sourceAddress = new InterfaceDescriptor();
    }
    /// <summary>
    ///  Create constructor
    ///</summary>
    public DataPacket2(ushort sequence, IColumnSerializer header, InterfaceDescriptor sourceAddress, IMessageSerializer payload, EnumCodec.MessageType messageKind, EnumCodec.PacketHasSource sourceFlag, EnumCodec.SuppressResponse responseSuppression, EnumCodec.BcastAck ackMode) {
        // References are stored as given. deserialize rebuilds the header as the type its kind
        // calls for, so a header whose type does not fit messageKind is written but reads back as
        // a different type.
        this.sequence = sequence;
        this.header = header;
        this.sourceAddress = sourceAddress;
        this.payload = payload;
        this.messageKind = messageKind;
        this.sourceFlag = sourceFlag;
        this.responseSuppression = responseSuppression;
        this.ackMode = ackMode;
    }
    /// <summary>
    ///  Create serial array from data
    ///</summary>
    public byte[] ToBytes() {
        // serialLength mirrors serialize step for step, so the buffer is exactly full when
        // serialize returns.
        byte[] buffer = new byte[serialLength()];
        serialize(buffer, 0);
        return buffer;
    }
    /// <summary>
    ///  Serialize the type to the byte array
    ///</summary>
    public int serialize(byte[] _cgen_dest, int _cgen_offset) {
        // The sequence takes two big-endian bytes, followed by one packed flag byte.
        _cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, Sequence);
        // The four fields are OR-ed into this byte, so it is zeroed first; otherwise bits left in
        // a reused buffer would mix with the new values.
        System.Array.Clear(_cgen_dest, _cgen_offset, 1);
        uint kindBits = (uint)MessageKind;
        // Kind takes bits 7 and 6, the source flag bit 5, suppression bit 4 and ack bit 3, and
        // bits 2 to 0 stay zero. Example: kind 2, source 1, suppress 0, ack 1 gives 128 + 32 + 8 =
        // 168 (0xA8). Each value is masked first, so a larger kind loses its higher bits.
        _cgen_dest[_cgen_offset] |= (byte)((kindBits & 3u) << 6);
        uint sourceBits = (uint)SourceFlag;
        _cgen_dest[_cgen_offset] |= (byte)((sourceBits & 1u) << 5);
        uint suppressBits = (uint)ResponseSuppression;
        _cgen_dest[_cgen_offset] |= (byte)((suppressBits & 1u) << 4);
        uint ackBits = (uint)AckMode;
        _cgen_dest[_cgen_offset] |= (byte)((ackBits & 1u) << 3);
        _cgen_offset += 1;
        // The header is written with whatever type it holds; unlike deserialize, there is no check
        // against the kind here.
        _cgen_offset = Header.WriteColumn(_cgen_dest, _cgen_offset);
        EnumCodec.PacketHasSource hasSource = SourceFlag;
        switch (hasSource) {
        case EnumCodec.PacketHasSource.kPacket_HasSourceAddress:
            // Skipped entirely when the flag is clear, so no bytes are reserved for an absent
            // source.
            _cgen_offset = SourceAddress.WriteColumn(_cgen_dest, _cgen_offset);
            break;
        default:break;
        }
        // The payload comes last, and its end offset is the packet's end offset.
        _cgen_offset = Payload.WriteMessage(_cgen_dest, _cgen_offset);
        return _cgen_offset;
    }
    /// <summary>
    ///  Create the typess from an array
    ///</summary>
    public static DataPacket2 FromBytes(byte[] source) {
        return FromBytesAt(source, 0);
    }
    /// <summary>
    ///  Create the typess from an array pointer
    ///</summary>
    public static DataPacket2 FromBytesAt(byte[] source, int offset) {
        DataPacket2 result = new DataPacket2();
        result.deserialize(source, offset);
        return result;
    }
    /// <summary>
    ///  Deserialize the type from the byte array
    ///</summary>
    public int deserialize(byte[] _cgen_src, int _cgen_offset) {
        // The sequence is read straight into the field through out, so the setter is bypassed.
        _cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out sequence);
        uint kindBits = 0u;
        // The accumulator starts at zero, so the shift adds nothing and the value is just the
        // extracted bits. For flag byte 0xA8, the kind is (0xA8 >> 6) & 3 = 2.
        kindBits = (kindBits << 2) | ((uint)((_cgen_src[_cgen_offset] >> 6) & 0x03));
        MessageKind = (EnumCodec.MessageType)kindBits;
        uint sourceBits = 0u;
        // For 0xA8: the source bit is (0xA8 >> 5) & 1 = 1, suppression (0xA8 >> 4) & 1 = 0, and
        // ack (0xA8 >> 3) & 1 = 1, so the example in serialize reads back unchanged.
        sourceBits = (sourceBits << 1) | ((uint)((_cgen_src[_cgen_offset] >> 5) & 0x01));
        SourceFlag = (EnumCodec.PacketHasSource)sourceBits;
        uint suppressBits = 0u;
        suppressBits = (suppressBits << 1) | ((uint)((_cgen_src[_cgen_offset] >> 4) & 0x01));
        ResponseSuppression = (EnumCodec.SuppressResponse)suppressBits;
        uint ackBits = 0u;
        ackBits = (ackBits << 1) | ((uint)((_cgen_src[_cgen_offset] >> 3) & 0x01));
        AckMode = (EnumCodec.BcastAck)ackBits;
        // The offset moves past the single flag byte before the header is read.
        _cgen_offset += 1;
        EnumCodec.MessageType headerKind = MessageKind;
        // A new header of the matching type replaces the old one before it reads itself. For a
        // kind outside these four cases, nothing is read and header keeps its previous value.
        switch (headerKind) {
        case EnumCodec.MessageType.kMessageType_Unicast:
            header = new InterfaceDescriptor();
            _cgen_offset = Header.ReadColumn(_cgen_src, _cgen_offset);
            break;
        case EnumCodec.MessageType.kMessageType_Groupcast:
            header = new DualWordPayload();
            _cgen_offset = Header.ReadColumn(_cgen_src, _cgen_offset);
            break;
        case EnumCodec.MessageType.kMessageType_Broadcast:
            header = new WordPayload();
            _cgen_offset = Header.ReadColumn(_cgen_src, _cgen_offset);
            break;
        case EnumCodec.MessageType.kMessageType_Setup:
            header = new IntValuePayload2();
            _cgen_offset = Header.ReadColumn(_cgen_src, _cgen_offset);
            break;
        default:break;
        }
        EnumCodec.PacketHasSource hasSource = SourceFlag;
        // Reads into the existing SourceAddress object rather than a new one, so the default
        // constructor's instance is reused.
        switch (hasSource) {
        case EnumCodec.PacketHasSource.kPacket_HasSourceAddress:
            _cgen_offset = SourceAddress.ReadColumn(_cgen_src, _cgen_offset);
            break;
        default:break;
        }
        EnumCodec.MessageType payloadKind = MessageKind;
        // Only the setup kind gets a SetupMessage; every other kind value, including any without a
        // header case, falls to OpcodePacket.
        switch (payloadKind) {
        case EnumCodec.MessageType.kMessageType_Setup:
            payload = new SetupMessage();
            _cgen_offset = Payload.ReadMessage(_cgen_src, _cgen_offset);
            break;
        default:
            payload = new OpcodePacket();
            _cgen_offset = Payload.ReadMessage(_cgen_src, _cgen_offset);
            break;
        }
        return _cgen_offset;
    }
    /// <summary>
    ///  Calculate the serial length from data
    ///</summary>
    public int serialLength() {
        // The fixed part is 2 sequence bytes plus 1 flag byte. With header length 4, a 6-byte
        // source and a 10-byte payload, the total is 3 + 4 + 6 + 10 = 23, or 17 when the source
        // flag is clear.
        int length = 0;
        length += 2;
        length += 1;
        length += Header.ColumnLength();
        EnumCodec.PacketHasSource hasSource = SourceFlag;
        switch (hasSource) {
        case EnumCodec.PacketHasSource.kPacket_HasSourceAddress:
            length += SourceAddress.ColumnLength();
            break;
        default:break;
        }
        length += Payload.MessageLength();
        return length;
    }
    /// <summary>
    /// Text is built from StringLookup pieces in wire order, with the header and payload through
    /// their own ToString. The source address appears only when the flag is set, matching
    /// serialize.
    /// </summary>
    public override string ToString() {
        string text = "";
        text += StringLookup.GetString(23614);
        text += StringLookup.GetString(20607);
        text += StringLookup.GetString(23326);
        text += Sequence.ToString(StringLookup.GetString(23325));
        text += StringLookup.GetString(23589);
        text += StringLookup.GetString(21829);
        text += MessageKind;
        text += StringLookup.GetString(23589);
        text += StringLookup.GetString(30435);
        text += SourceFlag;
        text += StringLookup.GetString(23589);
        text += StringLookup.GetString(30420);
        text += ResponseSuppression;
        text += StringLookup.GetString(23589);
        text += StringLookup.GetString(30403);
        text += AckMode;
        text += StringLookup.GetString(23589);
        text += StringLookup.GetString(23589);
        text += StringLookup.GetString(21812);
        text += Header.ToString();
        text += StringLookup.GetString(23589);
        EnumCodec.PacketHasSource hasSource = SourceFlag;
        switch (hasSource) {
        case EnumCodec.PacketHasSource.kPacket_HasSourceAddress:
            text += StringLookup.GetString(20588);
            text += SourceAddress.ToString();
            break;
        default:break;
        }
        text += StringLookup.GetString(23589);
        text += StringLookup.GetString(30390);
        text += Payload.ToString();
        text += StringLookup.GetString(24020);
        return text;
    }
}
namespace Oblania.Types {
/// <summary>
/// The wire form is button type, a 4-byte signed press count, a 2-byte duration, a 1-byte data
/// count, and then at most 128 data bytes.
/// </summary>
public class KeypadMessage : IRecordSerializer, SerializableBase {
    /// <summary>
    /// Caps the data bytes written, read and counted; the loops use the literal 128, which has the
    /// same value.
    /// </summary>
    public const uint MaxDataLength = 128;
    private EnumCodec.TKeypadButtonType buttonType;
    private int pressCount;
    private ushort duration;
    /// <summary>
    /// Tells how many bytes of data are in use; the full buffer may be longer.
    /// </summary>
    private byte dataLength;
    private byte[] data;
    public EnumCodec.TKeypadButtonType ButtonType {
        get {
            return buttonType;
        }
        set {
            buttonType = value;
        }
    }
    public int PressCount {
        get {
            return pressCount;
        }
        set {
            pressCount = value;
        }
    }
    public ushort Duration {
        get {
            return duration;
        }
        set {
            duration = value;
        }
    }
    public byte DataLength {
        get {
            return dataLength;
        }
        set {
            dataLength = value;
        }
    }
    public byte[] Data {
        get {
            return data;
        }
        set {
            data = value;
        }
    }
    /// <summary>
    ///  Create default constructor
    ///</summary>
    public KeypadMessage() {
        // The buffer is sized to the cap so deserialize can fill data[i] in place for any count up
        // to 128.
        data = new byte[128];
    }
    /// <summary>
    ///  Create constructor
    ///</summary>
    public KeypadMessage(EnumCodec.TKeypadButtonType buttonType, int pressCount, ushort duration, byte dataLength, byte[] data) {
        // The data array is kept by reference, and for serialize it must hold at least
        // min(dataLength, 128) bytes.
        this.buttonType = buttonType;
        this.pressCount = pressCount;
        this.duration = duration;
        this.dataLength = dataLength;
        this.data = data;
    }
    /// <summary>
    ///  Create serial array from data
    ///</summary>
    public byte[] ToBytes() {
        byte[] buffer = new byte[serialLength()];
        serialize(buffer, 0);
        return buffer;
    }
    /// <summary>
    ///  Serialize the type to the byte array
    ///</summary>
    public int serialize(byte[] _cgen_dest, int _cgen_offset) {
        // The button type's width comes from EnumCodec, and serialLength asks
        // SizeOfKeypadButtonType for the same width.
        _cgen_offset = EnumCodec.WriteKeypadButtonType(_cgen_dest, _cgen_offset, ButtonType);
        _cgen_offset = BigEndianCodec.WriteInt32(_cgen_dest, _cgen_offset, PressCount);
        _cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, Duration);
        _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, DataLength);
        // The loop stops at the smaller of DataLength and 128, so a count of 200 writes 128 data
        // bytes; the count byte itself is written unchanged.
        for (int i = 0; i < DataLength && i < 128; i++) {
            _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, Data[i]);
        }
        return _cgen_offset;
    }
    /// <summary>
    ///  Create the typess from an array
    ///</summary>
    public static KeypadMessage FromBytes(byte[] source) {
        return FromBytesAt(source, 0);
    }
    /// <summary>
    ///  Create the typess from an array pointer
    ///</summary>
    public static KeypadMessage FromBytesAt(byte[] source, int offset) {
        KeypadMessage result = new KeypadMessage();
        result.deserialize(source, offset);
        return result;
    }
    /// <summary>
    ///  Deserialize the type from the byte array
    ///</summary>
    public int deserialize(byte[] _cgen_src, int _cgen_offset) {
        _cgen_offset = EnumCodec.ReadKeypadButtonType(_cgen_src, _cgen_offset, out buttonType);
        _cgen_offset = BigEndianCodec.ReadInt32(_cgen_src, _cgen_offset, out pressCount);
        _cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out duration);
        _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out dataLength);
        // Bytes are written into the existing array, so entries past the count keep whatever they
        // held before.
        for (int i = 0; i < DataLength && i < 128; i++) {
            _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out data[i]);
        }
        return _cgen_offset;
    }
    /// <summary>
    ///  Calculate the serial length from data
    ///</summary>
    public int serialLength() {
        // For a button-type width b and DataLength 5, the length is b + 4 + 2 + 1 + 5 = b + 12.
        // Min applies the same 128 cap as the loops.
        int length = 0;
        length += EnumCodec.SizeOfKeypadButtonType(ButtonType);
        length += 4;
        length += 2;
        length += 1;
        length += System.Math.Min((int)DataLength, (int)MaxDataLength);
        return length;
    }
    public override string ToString() {
        string text = "";
        text += StringLookup.GetString(23614);
        text += StringLookup.GetString(22132);
        text += ButtonType;
        text += StringLookup.GetString(23589);
        text += StringLookup.GetString(19993);
        text += PressCount;
        text += StringLookup.GetString(23589);
        text += StringLookup.GetString(17202);
        text += StringLookup.GetString(23326);
        text += Duration.ToString(StringLookup.GetString(23325));
        text += StringLookup.GetString(23589);
        text += StringLookup.GetString(30370);
        text += StringLookup.GetString(23326);
        text += DataLength.ToString(StringLookup.GetString(23495));
        text += StringLookup.GetString(23589);
        text += StringLookup.GetString(30354);
        // The first byte is preceded by one separator and every later byte by another, since the
        // variable is switched after the first pass.
        string separator = StringLookup.GetString(23497);
        int i;
        // The text form applies the same 128 cap as serialize, so it shows only the bytes that are
        // sent.
        for (i = 0; i < DataLength && i < 128; i++) {
            text += separator;
            text += StringLookup.GetString(23326);
            text += Data[i].ToString(StringLookup.GetString(23495));
            separator = StringLookup.GetString(23589);
        }
        text += StringLookup.GetString(23479);
        text += StringLookup.GetString(24020);
        return text;
    }
}
}
/// <summary>
/// Written as a message kind, then an address whose type depends on that kind, then an interface
/// type. Kinds other than groupcast, local and unicast carry no address bytes.
/// </summary>
public class AddressedMessage2 : IRecordSerializer {
    /// <summary>
    /// Selects which one of group, local or unicast is written, read, sized and printed; the other
    /// two are ignored.
    /// </summary>
    private EnumCodec.MessageType kind;
    private DualWordPayload group;
    private InterfaceRecord local;
    private InterfaceDescriptor unicast;
    private EnumCodec.InterfaceType interfaceType;
    public EnumCodec.MessageType Kind {
        get {
            return kind;
        }
        set {
            kind = value;
        }
    }
    public DualWordPayload Group {
        get {
            return group;
        }
        set {
            group = value;
        }
    }
    public InterfaceRecord Local {
        get {
            return local;
        }
        set {
            local = value;
        }
    }
    public InterfaceDescriptor Unicast {
        get {
            return unicast;
        }
        set {
            unicast = value;
        }
    }
    public EnumCodec.InterfaceType Interface {
        get {
            return interfaceType;
        }
        set {
            interfaceType = value;
        }
    }
    /// <summary>
    ///  Create default constructor
    ///</summary>
    public AddressedMessage2() {
        // All three address objects are created so deserialize can read into whichever one the
        // decoded kind selects.
        group = new DualWordPayload();
        local = new InterfaceRecord();
        unicast = new InterfaceDescriptor();
    }
    /// <summary>
    ///  Create constructor
    ///</summary>
    public AddressedMessage2(EnumCodec.MessageType kind, DualWordPayload group, EnumCodec.InterfaceType interfaceType) {
        // Only group is set, and the other two stay null. serialize, serialLength and ToString
        // reach Group only for the groupcast kind, so that is the kind this instance can write.
        this.kind = kind;
        this.group = group;
        this.interfaceType = interfaceType;
    }
    /// <summary>
    ///  Create constructor
    ///</summary>
    public AddressedMessage2(EnumCodec.MessageType kind, InterfaceRecord local, EnumCodec.InterfaceType interfaceType) {
        // Only local is set, and only the local kind makes the other methods use it.
        this.kind = kind;
        this.local = local;
        this.interfaceType = interfaceType;
    }
    /// <summary>
    ///  Create constructor
    ///</summary>
    public AddressedMessage2(EnumCodec.MessageType kind, InterfaceDescriptor unicast, EnumCodec.InterfaceType interfaceType) {
        // Only unicast is set, and only the unicast kind makes the other methods use it.
        this.kind = kind;
        this.unicast = unicast;
        this.interfaceType = interfaceType;
    }
    /// <summary>
    ///  Create serial array from data
    ///</summary>
    public byte[] ToBytes() {
        byte[] buffer = new byte[serialLength()];
        serialize(buffer, 0);
        return buffer;
    }
    /// <summary>
    ///  Serialize the type to the byte array
    ///</summary>
    public int serialize(byte[] _cgen_dest, int _cgen_offset) {
        _cgen_offset = EnumCodec.WriteMessageType(_cgen_dest, _cgen_offset, Kind);
        EnumCodec.MessageType messageKind = Kind;
        switch (messageKind) {
        case EnumCodec.MessageType.kMessageType_Groupcast:
            _cgen_offset = Group.WriteColumn(_cgen_dest, _cgen_offset);
            break;
        case EnumCodec.MessageType.kMessageType_Local:
            // The local address uses its own WriteTo, ReadFrom and GetSize, while the other two
            // use the column methods.
            _cgen_offset = Local.WriteTo(_cgen_dest, _cgen_offset);
            break;
        case EnumCodec.MessageType.kMessageType_Unicast:
            _cgen_offset = Unicast.WriteColumn(_cgen_dest, _cgen_offset);
            break;
        default:break;
        }
        // The interface type follows the address, or follows the kind directly when no address
        // case matched.
        _cgen_offset = EnumCodec.WriteInterfaceType(_cgen_dest, _cgen_offset, Interface);
        return _cgen_offset;
    }
    /// <summary>
    ///  Create the typess from an array
    ///</summary>
    public static AddressedMessage2 FromBytes(byte[] source) {
        return FromBytesAt(source, 0);
    }
    /// <summary>
    ///  Create the typess from an array pointer
    ///</summary>
    public static AddressedMessage2 FromBytesAt(byte[] source, int offset) {
        AddressedMessage2 result = new AddressedMessage2();
        result.deserialize(source, offset);
        return result;
    }
    /// <summary>
    ///  Deserialize the type from the byte array
    ///</summary>
    public int deserialize(byte[] _cgen_src, int _cgen_offset) {
        // The kind is decoded first because it decides which of the pre-created address objects is
        // filled next.
        _cgen_offset = EnumCodec.ReadMessageType(_cgen_src, _cgen_offset, out kind);
        EnumCodec.MessageType messageKind = Kind;
        switch (messageKind) {
        case EnumCodec.MessageType.kMessageType_Groupcast:
            _cgen_offset = Group.ReadColumn(_cgen_src, _cgen_offset);
            break;
        case EnumCodec.MessageType.kMessageType_Local:
            _cgen_offset = Local.ReadFrom(_cgen_src, _cgen_offset);
            break;
        case EnumCodec.MessageType.kMessageType_Unicast:
            _cgen_offset = Unicast.ReadColumn(_cgen_src, _cgen_offset);
            break;
        default:break;
        }
        _cgen_offset = EnumCodec.ReadInterfaceType(_cgen_src, _cgen_offset, out interfaceType);
        return _cgen_offset;
    }
    /// <summary>
    ///  Calculate the serial length from data
    ///</summary>
    public int serialLength() {
        int length = 0;
        // The sizes mirror serialize: the kind's encoded width, plus the one matching address,
        // plus the interface type's width.
        length += EnumCodec.GetMessageTypeSize(Kind);
        EnumCodec.MessageType messageKind = Kind;
        switch (messageKind) {
        case EnumCodec.MessageType.kMessageType_Groupcast:
            length += Group.ColumnLength();
            break;
        case EnumCodec.MessageType.kMessageType_Local:
            length += Local.GetSize();
            break;
        case EnumCodec.MessageType.kMessageType_Unicast:
            length += Unicast.ColumnLength();
            break;
        default:break;
        }
        length += EnumCodec.GetInterfaceTypeSize(Interface);
        return length;
    }
    /// <summary>
    /// Only the address that matches the kind is printed, each behind its own StringLookup label.
    /// </summary>
    public override string ToString() {
        string text = "";
        text += StringLookup.GetString(23614);
        text += StringLookup.GetString(21829);
        text += Kind;
        text += StringLookup.GetString(23589);
        switch (Kind) {
        case EnumCodec.MessageType.kMessageType_Groupcast:
            text += StringLookup.GetString(30363);
            text += Group.ToString();
            break;
        case EnumCodec.MessageType.kMessageType_Local:
            text += StringLookup.GetString(30344);
            text += Local.ToString();
            break;
        case EnumCodec.MessageType.kMessageType_Unicast:
            text += StringLookup.GetString(30589);
            text += Unicast.ToString();
            break;
        default:break;
        }
        text += StringLookup.GetString(23589);
        text += StringLookup.GetString(30572);
        text += Interface;
        text += StringLookup.GetString(24020);
        return text;
    }
}
/// <summary>
/// Written as an options enum followed by an OpcodePacket.
/// </summary>
public class PublishCommand : IRecordSerializer {
    private EnumCodec.EPublishCmdOptions options;
    private OpcodePacket payload;
    /// <summary>
    /// The published message's record, as 004's MultiPartResponseHandler hands a ping reply's command
    /// to a handler.
    /// </summary>
    public IRecordSerializer emberMessage {
        // Reads through the current payload object, so it reflects whatever payload is set when it
        // is called.
        get {
            return payload.Payload;
        }
    }
    public EnumCodec.EPublishCmdOptions Options {
        get {
            return options;
        }
        set {
            options = value;
        }
    }
    public OpcodePacket Payload {
        get {
            return payload;
        }
        set {
            payload = value;
        }
    }
    /// <summary>
    ///  Create default constructor
    ///</summary>
    public PublishCommand() {
        // The payload is created so deserialize can read into it in place.
        payload = new OpcodePacket();
    }
    /// <summary>
    ///  Create constructor
    ///</summary>
    public PublishCommand(EnumCodec.EPublishCmdOptions options, OpcodePacket payload) {
        this.options = options;
        this.payload = payload;
    }
    /// <summary>
    ///  Create serial array from data
    ///</summary>
    public byte[] ToBytes() {
        byte[] buffer = new byte[serialLength()];
        serialize(buffer, 0);
        return buffer;
    }
    /// <summary>
    ///  Serialize the type to the byte array
    ///</summary>
    public int serialize(byte[] _cgen_dest, int _cgen_offset) {
        _cgen_offset = EnumCodec.WriteEPublishCmdOptions(_cgen_dest, _cgen_offset, Options);
        // The payload writes itself after the options, and its end offset is returned as the
        // command's end.
        _cgen_offset = Payload.WriteMessage(_cgen_dest, _cgen_offset);
        return _cgen_offset;
    }
    /// <summary>
    ///  Create the typess from an array
    ///</summary>
    public static PublishCommand FromBytes(byte[] source) {
        return FromBytesAt(source, 0);
    }
    /// <summary>
    ///  Create the typess from an array pointer
    ///</summary>
    public static PublishCommand FromBytesAt(byte[] source, int offset) {
        PublishCommand result = new PublishCommand();
        result.deserialize(source, offset);
        return result;
    }
    /// <summary>
    ///  Deserialize the type from the byte array
    ///</summary>
    public int deserialize(byte[] _cgen_src, int _cgen_offset) {
        _cgen_offset = EnumCodec.ReadEPublishCmdOptions(_cgen_src, _cgen_offset, out options);
        // Reads into the existing Payload, so a payload set by the caller is overwritten rather
        // than replaced.
        _cgen_offset = Payload.ReadMessage(_cgen_src, _cgen_offset);
        return _cgen_offset;
    }
    /// <summary>
    ///  Calculate the serial length from data
    ///</summary>
    public int serialLength() {
        int length = 0;
        // The options width comes from EnumCodec and the rest from the payload.
        length += EnumCodec.GetEPublishCmdOptionsSize(Options);
        length += Payload.MessageLength();
        return length;
    }
    /// <summary>
    /// Prints the options and then the payload's own text, in wire order.
    /// </summary>
    public override string ToString() {
        string text = "";
        text += StringLookup.GetString(23614);
        text += StringLookup.GetString(22241);
        text += Options;
        text += StringLookup.GetString(23589);
        text += StringLookup.GetString(30555);
        text += Payload.ToString();
        text += StringLookup.GetString(24020);
        return text;
    }
}
/// <summary>
/// Written as a message count byte, the messages, a command count byte, and then the commands. Each
/// entry writes itself and passes the offset on to the next.
/// </summary>
public class CommandSet : IRecordSerializer {
    /// <summary>
    /// Cap on messages written, read and counted; a count byte can reach 255, so counts of 251 to
    /// 255 are cut to 250 entries.
    /// </summary>
    public const uint MaxMessages = 250;
    /// <summary>
    /// Cap on commands; counts of 101 to 255 are cut to 100 entries.
    /// </summary>
    public const uint MaxCommands = 100;
    private byte messageCount;
    private AddressedMessage2[] messages;
    private byte commandCount;
    private PublishCommand[] commands;
    public byte MessageCount {
        get {
            return messageCount;
        }
        set {
            messageCount = value;
        }
    }
    public AddressedMessage2[] Messages {
        get {
            return messages;
        }
        set {
            messages = value;
        }
    }
    public byte CommandCount {
        get {
            return commandCount;
        }
        set {
            commandCount = value;
        }
    }
    public PublishCommand[] Commands {
        get {
            return commands;
        }
        set {
            commands = value;
        }
    }
    /// <summary>
    ///  Create default constructor
    ///</summary>
    public CommandSet() {
        // All 250 messages and 100 commands are created up front, along with their inner objects,
        // so deserialize can fill entries in place for any count.
        messages = new AddressedMessage2[250];
        commands = new PublishCommand[100];
        for (int i = 0; i < Messages.Length; i++) {
            Messages[i] = new AddressedMessage2();
        }
        for (int i = 0; i < Commands.Length; i++) {
            Commands[i] = new PublishCommand();
        }
    }
    /// <summary>
    ///  Create constructor
    ///</summary>
    public CommandSet(byte messageCount, AddressedMessage2[] messages, byte commandCount, PublishCommand[] commands) {
        // The arrays are stored as given and must hold non-null entries up to the smaller of each
        // count and its cap.
        this.messageCount = messageCount;
        this.messages = messages;
        this.commandCount = commandCount;
        this.commands = commands;
    }
    /// <summary>
    ///  Create serial array from data
    ///</summary>
    public byte[] ToBytes() {
        byte[] buffer = new byte[serialLength()];
        serialize(buffer, 0);
        return buffer;
    }
    /// <summary>
    ///  Serialize the type to the byte array
    ///</summary>
    public int serialize(byte[] _cgen_dest, int _cgen_offset) {
        _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, MessageCount);
        // With MessageCount 3, entries 0 to 2 are written; later array entries are never touched.
        for (int i = 0; i < MessageCount && i < 250; i++) {
            _cgen_offset = Messages[i].serialize(_cgen_dest, _cgen_offset);
        }
        _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, CommandCount);
        for (int i = 0; i < CommandCount && i < 100; i++) {
            _cgen_offset = Commands[i].serialize(_cgen_dest, _cgen_offset);
        }
        return _cgen_offset;
    }
    /// <summary>
    ///  Create the typess from an array
    ///</summary>
    public static CommandSet FromBytes(byte[] source) {
        return FromBytesAt(source, 0);
    }
    /// <summary>
    ///  Create the typess from an array pointer
    ///</summary>
    public static CommandSet FromBytesAt(byte[] source, int offset) {
        CommandSet result = new CommandSet();
        result.deserialize(source, offset);
        return result;
    }
    /// <summary>
    ///  Deserialize the type from the byte array
    ///</summary>
    public int deserialize(byte[] _cgen_src, int _cgen_offset) {
        // Each entry reads into the pre-created object at its index, so entries past the decoded
        // count keep their earlier contents.
        _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out messageCount);
        for (int i = 0; i < MessageCount && i < 250; i++) {
            _cgen_offset = Messages[i].deserialize(_cgen_src, _cgen_offset);
        }
        _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out commandCount);
        // The command count is read only after every message has been read, because the messages'
        // lengths vary with their kinds.
        for (int i = 0; i < CommandCount && i < 100; i++) {
            _cgen_offset = Commands[i].deserialize(_cgen_src, _cgen_offset);
        }
        return _cgen_offset;
    }
    /// <summary>
    ///  Calculate the serial length from data
    ///</summary>
    public int serialLength() {
        // With two messages of 5 and 7 bytes and one command of 12 bytes, the length is 1 + 5 + 7
        // + 1 + 12 = 26.
        int length = 0;
        length += 1;
        for (int i = 0; i < MessageCount && i < 250; i++) {
            length += Messages[i].serialLength();
        }
        length += 1;
        for (int i = 0; i < CommandCount && i < 100; i++) {
            length += Commands[i].serialLength();
        }
        return length;
    }
    /// <summary>
    /// The messages and the commands are each printed as a list, with the same switch of separator
    /// after the first element.
    /// </summary>
    public override string ToString() {
        string text = "";
        text += StringLookup.GetString(23614);
        text += StringLookup.GetString(30529);
        text += StringLookup.GetString(23326);
        text += MessageCount.ToString(StringLookup.GetString(23495));
        text += StringLookup.GetString(23589);
        text += StringLookup.GetString(30513);
        string messageSeparator = StringLookup.GetString(23497);
        int i;
        // The text form applies the same 250 and 100 caps as serialize, matching the sizes of the
        // default arrays.
        for (i = 0; i < MessageCount && i < 250; i++) {
            text += messageSeparator;
            text += Messages[i].ToString();
            messageSeparator = StringLookup.GetString(23589);
        }
        text += StringLookup.GetString(23479);
        text += StringLookup.GetString(23589);
        text += StringLookup.GetString(30501);
        text += StringLookup.GetString(23326);
        text += CommandCount.ToString(StringLookup.GetString(23495));
        text += StringLookup.GetString(23589);
        text += StringLookup.GetString(30485);
        string commandSeparator = StringLookup.GetString(23497);
        int j;
        for (j = 0; j < CommandCount && j < 100; j++) {
            text += commandSeparator;
            text += Commands[j].ToString();
            commandSeparator = StringLookup.GetString(23589);
        }
        text += StringLookup.GetString(23479);
        text += StringLookup.GetString(24020);
        return text;
    }
}
