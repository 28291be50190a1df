/*
 * Serializes nested messages to byte arrays and parses them back. A cloud event message holds a
 * type tag and a value payload, which may be a WebSocket notification. That notification wraps a
 * WebSocket message, which holds an opcode and one of four byte-blob payloads. Every write and
 * read method takes an offset and returns the offset just past the bytes it handled, so nested
 * calls chain left to right; parsing first reads a tag and then builds the payload class that tag
 * selects. ToBytes sizes its buffer from the length method and then writes at offset 0, so the two
 * must agree for the current field values.
 */
using System;
using System.Text;

/// <summary>
/// Fixed 16-byte blob with no length prefix: the bytes go to the wire one at a time through
/// BigEndianCodec.WriteByte. Data must hold at least 16 bytes, or indexing past its end throws
/// during a write or read.
/// </summary>
public class ObjectChangePayload : IPropertySerializer {
    /// <summary>
    /// The methods below use the literal 16 rather than this constant, so a change in size must be
    /// made in every loop and in PropertyLength as well.
    /// </summary>
    public const uint BlobSize = 16;
    private byte[] data;
    public byte[] Data {
        get { return data; }
        set { data = value; }
    }
    public ObjectChangePayload() {
        data = new byte[16];
    }
    /// <summary>
    /// Keeps the caller's array reference, so a later ReadProperty fills that same array in place.
    /// </summary>
    public ObjectChangePayload(byte[] data) {
        this.data = data;
    }
    public byte[] ToBytes() {
        byte[] bytes = new byte[PropertyLength()];
        WriteProperty(bytes, 0);
        return bytes;
    }
    /// <summary>
    /// The buffer needs 16 free bytes from offset; the result is offset + 16, e.g. offset 3 returns
    /// 19.
    /// </summary>
    public int WriteProperty(byte[] buffer, int offset) {
        for (int index = 0; index < 16; index++)
            offset = BigEndianCodec.WriteByte(buffer, offset, Data[index]);
        return offset;
    }
    public static ObjectChangePayload FromBytes(byte[] buffer) { return FromBytesAt(buffer, 0); }

    /// <summary>
    /// The default constructor supplies the 16-byte array that ReadProperty fills. The end offset
    /// returned by ReadProperty is discarded here, so callers that need the position after the blob
    /// should call ReadProperty themselves.
    /// </summary>
    public static ObjectChangePayload FromBytesAt(byte[] buffer, int offset) {
        ObjectChangePayload result = new ObjectChangePayload();
        result.ReadProperty(buffer, offset);
        return result;
    }
    /// <summary>
    /// Overwrites the existing data array element by element instead of allocating a new one.
    /// </summary>
    public int ReadProperty(byte[] buffer, int offset) {
        for (int index = 0; index < 16; index++)
            offset = BigEndianCodec.ReadByte(buffer, offset, out data[index]);
        return offset;
    }
    public int PropertyLength() {
        int length = 0;
        length += 16;
        return length;
    }
    public override string ToString() {
        string result = StringLookup.GetString(23614);
        result += StringLookup.GetString(97974);
        string separator = StringLookup.GetString(23497);
        // The separator is swapped after the first element, so the first byte gets a different
        // prefix from the rest; each byte is formatted with a looked-up format string.
        for (int i = 0; i < (int)(16); ++i) {
            result += (separator + StringLookup.GetString(23326) + Data[i].ToString(StringLookup.GetString(23495)));
            separator = StringLookup.GetString(23589);
        }
        result += StringLookup.GetString(23479);
        result += StringLookup.GetString(24020);
        return result;
    }
}
/// <summary>
/// Layout is a 2-byte Count followed by min(Count, 2048) data bytes. Count is written unchanged
/// even above the cap, so Count 3000 writes a header of 3000 but only 2048 bytes. The reader
/// applies the same cap, so both sides consume the same number of bytes.
/// </summary>
public class ButtonChangePayload : IPropertySerializer {
    public const uint MaxDataLength = 2048;
    private ushort count;
    private byte[] data;
    public ushort Count {
        get { return count; }
        set { count = value; }
    }
    public byte[] Data {
        get { return data; }
        set { data = value; }
    }
    /// <summary>
    /// A 2048-byte array lets ReadProperty accept any count up to the cap without reallocating.
    /// </summary>
    public ButtonChangePayload() {
        data = new byte[2048];
    }
    /// <summary>
    /// Data must contain at least min(count, 2048) bytes for WriteProperty to succeed.
    /// </summary>
    public ButtonChangePayload(ushort count, byte[] data) {
        this.count = count;
        this.data = data;
    }
    public byte[] ToBytes() {
        byte[] bytes = new byte[PropertyLength()];
        WriteProperty(bytes, 0);
        return bytes;
    }
    public int WriteProperty(byte[] buffer, int offset) {
        offset = BigEndianCodec.WriteUInt16(buffer, offset, Count);
        // The cap is applied per call instead of being stored, so Count itself may exceed 2048.
        for (int index = 0; index < (int)(Count < 2048 ? Count : 2048); index++)
            offset = BigEndianCodec.WriteByte(buffer, offset, Data[index]);
        return offset;
    }
    public static ButtonChangePayload FromBytes(byte[] buffer) { return FromBytesAt(buffer, 0); }

    public static ButtonChangePayload FromBytesAt(byte[] buffer, int offset) {
        ButtonChangePayload result = new ButtonChangePayload();
        result.ReadProperty(buffer, offset);
        return result;
    }
    public int ReadProperty(byte[] buffer, int offset) {
        // Count is read into the field first because the loop bound below depends on it.
        offset = BigEndianCodec.ReadUInt16(buffer, offset, out count);
        for (int index = 0; index < (int)(Count < 2048 ? Count : 2048); index++)
            offset = BigEndianCodec.ReadByte(buffer, offset, out data[index]);
        return offset;
    }
    /// <summary>
    /// Two header bytes plus the capped data length: Count 5 gives 7, and Count 3000 gives 2050.
    /// </summary>
    public int PropertyLength() {
        int length = 0;
        length += 2;
        length += (int)Math.Min((int)(Count), 2048);
        return length;
    }
    public override string ToString() {
        string result = StringLookup.GetString(23614);
        result += StringLookup.GetString(22143);
        // The count is formatted with its own looked-up format string before the byte list.
        result += (StringLookup.GetString(23326) + Count.ToString(StringLookup.GetString(23325)));
        result += StringLookup.GetString(23589);
        result += StringLookup.GetString(97981);
        string separator = StringLookup.GetString(23497);
        // Only the capped bytes are printed, matching what WriteProperty would emit.
        for (int i = 0; i < (int)(Count < 2048 ? Count : 2048); ++i) {
            result += (separator + StringLookup.GetString(23326) + Data[i].ToString(StringLookup.GetString(23495)));
            separator = StringLookup.GetString(23589);
        }
        result += StringLookup.GetString(23479);
        result += StringLookup.GetString(24020);
        return result;
    }
}
/// <summary>
/// Byte layout and cap are the same as ButtonChangePayload; it is a separate class so
/// WebSocketMessage can pick it from the opcode and callers can tell the two apart through the As
/// properties.
/// </summary>
public class ObserverV2NotificationPayload : IPropertySerializer {
    public const uint MaxDataLength = 2048;
    private ushort count;
    private byte[] data;
    public ushort Count {
        get { return count; }
        set { count = value; }
    }
    public byte[] Data {
        get { return data; }
        set { data = value; }
    }
    public ObserverV2NotificationPayload() {
        data = new byte[2048];
    }
    public ObserverV2NotificationPayload(ushort count, byte[] data) {
        this.count = count;
        this.data = data;
    }
    public byte[] ToBytes() {
        byte[] bytes = new byte[PropertyLength()];
        WriteProperty(bytes, 0);
        return bytes;
    }
    public int WriteProperty(byte[] buffer, int offset) {
        offset = BigEndianCodec.WriteUInt16(buffer, offset, Count);
        for (int index = 0; index < (int)(Count < 2048 ? Count : 2048); index++)
            offset = BigEndianCodec.WriteByte(buffer, offset, Data[index]);
        return offset;
    }
    public static ObserverV2NotificationPayload FromBytes(byte[] buffer) { return FromBytesAt(buffer, 0); }

    public static ObserverV2NotificationPayload FromBytesAt(byte[] buffer, int offset) {
        ObserverV2NotificationPayload result = new ObserverV2NotificationPayload();
        result.ReadProperty(buffer, offset);
        return result;
    }
    public int ReadProperty(byte[] buffer, int offset) {
        offset = BigEndianCodec.ReadUInt16(buffer, offset, out count);
        for (int index = 0; index < (int)(Count < 2048 ? Count : 2048); index++)
            offset = BigEndianCodec.ReadByte(buffer, offset, out data[index]);
        return offset;
    }
    public int PropertyLength() {
        int length = 0;
        length += 2;
        length += (int)Math.Min((int)(Count), 2048);
        return length;
    }
    public override string ToString() {
        string result = StringLookup.GetString(23614);
        result += StringLookup.GetString(22143);
        result += (StringLookup.GetString(23326) + Count.ToString(StringLookup.GetString(23325)));
        result += StringLookup.GetString(23589);
        result += StringLookup.GetString(97981);
        string separator = StringLookup.GetString(23497);
        for (int i = 0; i < (int)(Count < 2048 ? Count : 2048); ++i) {
            result += (separator + StringLookup.GetString(23326) + Data[i].ToString(StringLookup.GetString(23495)));
            separator = StringLookup.GetString(23589);
        }
        result += StringLookup.GetString(23479);
        result += StringLookup.GetString(24020);
        return result;
    }
}
/// <summary>
/// Layout is the registration type as encoded by EnumCodec, then a 2-byte Count, then min(Count,
/// 1024) data bytes. The cap here is 1024, half that of the notification payloads.
/// </summary>
public class RegisterObserverV2Payload : IPropertySerializer {
    public const uint MaxDataLength = 1024;
    private EnumCodec.WebSocketObserverV2RegType registrationType;
    private ushort count;
    private byte[] data;
    public EnumCodec.WebSocketObserverV2RegType RegistrationType {
        get { return registrationType; }
        set { registrationType = value; }
    }
    public ushort Count {
        get { return count; }
        set { count = value; }
    }
    public byte[] Data {
        get { return data; }
        set { data = value; }
    }
    public RegisterObserverV2Payload() {
        data = new byte[1024];
    }

    /// <summary>
    /// Data must contain at least min(count, 1024) bytes before this payload is written.
    /// </summary>
    public RegisterObserverV2Payload(EnumCodec.WebSocketObserverV2RegType registrationType, ushort count, byte[] data) {
        this.registrationType = registrationType;
        this.count = count;
        this.data = data;
    }
    public byte[] ToBytes() {
        byte[] bytes = new byte[PropertyLength()];
        WriteProperty(bytes, 0);
        return bytes;
    }
    /// <summary>
    /// Order matters: the enum comes first, then the count, then the bytes, and ReadProperty
    /// consumes them in the same order.
    /// </summary>
    public int WriteProperty(byte[] buffer, int offset) {
        offset = EnumCodec.WriteWebSocketObserverV2RegType(buffer, offset, RegistrationType);
        offset = BigEndianCodec.WriteUInt16(buffer, offset, Count);
        for (int index = 0; index < (int)(Count < 1024 ? Count : 1024); index++)
            offset = BigEndianCodec.WriteByte(buffer, offset, Data[index]);
        return offset;
    }
    public static RegisterObserverV2Payload FromBytes(byte[] buffer) { return FromBytesAt(buffer, 0); }

    public static RegisterObserverV2Payload FromBytesAt(byte[] buffer, int offset) {
        RegisterObserverV2Payload result = new RegisterObserverV2Payload();
        result.ReadProperty(buffer, offset);
        return result;
    }
    public int ReadProperty(byte[] buffer, int offset) {
        // EnumCodec decides how many bytes the registration type occupies, and the returned offset
        // carries that width to the count read.
        offset = EnumCodec.ReadWebSocketObserverV2RegType(buffer, offset, out registrationType);
        offset = BigEndianCodec.ReadUInt16(buffer, offset, out count);
        for (int index = 0; index < (int)(Count < 1024 ? Count : 1024); index++)
            offset = BigEndianCodec.ReadByte(buffer, offset, out data[index]);
        return offset;
    }
    /// <summary>
    /// The enum width comes from the current RegistrationType, so set it before sizing. With enum
    /// width n and Count 1500, the result is n + 2 + 1024.
    /// </summary>
    public int PropertyLength() {
        int length = 0;
        length += EnumCodec.GetWebSocketObserverV2RegTypeSize(RegistrationType);
        length += 2;
        length += (int)Math.Min((int)(Count), 1024);
        return length;
    }
    public override string ToString() {
        string result = StringLookup.GetString(23614);
        result += StringLookup.GetString(97967);
        // The enum is boxed so its ToString yields the member name rather than relying on the
        // string concatenation overload.
        result += ((object)(RegistrationType)).ToString();
        result += StringLookup.GetString(23589);
        result += StringLookup.GetString(97938);
        result += (StringLookup.GetString(23326) + Count.ToString(StringLookup.GetString(23325)));
        result += StringLookup.GetString(23589);
        result += StringLookup.GetString(97935);
        string separator = StringLookup.GetString(23497);
        // Prints at most 1024 bytes, matching the serialized cap.
        for (int i = 0; i < (int)(Count < 1024 ? Count : 1024); ++i) {
            result += (separator + StringLookup.GetString(23326) + Data[i].ToString(StringLookup.GetString(23495)));
            separator = StringLookup.GetString(23589);
        }
        result += StringLookup.GetString(23479);
        result += StringLookup.GetString(24020);
        return result;
    }
}
/// <summary>
/// Pairs an opcode with a payload. When writing, the opcode is not checked against the payload's
/// class, so callers must set both consistently; when reading, the opcode selects the payload
/// class.
/// </summary>
public class WebSocketMessage {
    private EnumCodec.WebSocketOpcode opcode;
    private IPropertySerializer payload;
    public EnumCodec.WebSocketOpcode Opcode {
        get { return opcode; }
        set { opcode = value; }
    }
    public IPropertySerializer Payload {
        get { return payload; }
        set { payload = value; }
    }
    /// <summary>
    /// Each As accessor uses the as operator, so it returns null when the payload is a different
    /// class or unset.
    /// </summary>
    public ObjectChangePayload AsObjectChange {
        get { return payload as ObjectChangePayload; }
    }
    public ButtonChangePayload AsButtonChange {
        get { return payload as ButtonChangePayload; }
    }
    public RegisterObserverV2Payload AsRegisterObserverV2 {
        get { return payload as RegisterObserverV2Payload; }
    }
    public ObserverV2NotificationPayload AsObserverV2Notification {
        get { return payload as ObserverV2NotificationPayload; }
    }
    public WebSocketMessage() {
    }
    /// <summary>
    /// The payload reference is stored as given; later reads or writes act on the caller's object.
    /// </summary>
    public WebSocketMessage(EnumCodec.WebSocketOpcode opcode, IPropertySerializer payload) {
        this.opcode = opcode;
        this.payload = payload;
    }
    public byte[] ToBytes() {
        byte[] bytes = new byte[GetSerializedSize()];
        WriteTo(bytes, 0);
        return bytes;
    }
    /// <summary>
    /// Writes the opcode and then hands the advanced offset to the payload. Payload must be
    /// non-null or this throws NullReferenceException.
    /// </summary>
    public int WriteTo(byte[] buffer, int offset) {
        offset = EnumCodec.WriteWebSocketOpcode(buffer, offset, Opcode);
        offset = Payload.WriteProperty(buffer, offset);
        return offset;
    }
    public static WebSocketMessage FromBytes(byte[] buffer) { return FromBytesAt(buffer, 0); }

    public static WebSocketMessage FromBytesAt(byte[] buffer, int offset) {
        WebSocketMessage result = new WebSocketMessage();
        result.ReadFrom(buffer, offset);
        return result;
    }
    /// <summary>
    /// The opcode decides which payload class is created before its bytes are read. For any opcode
    /// not matched below, payload is left as it was (null on a new instance) and the returned
    /// offset points just past the opcode.
    /// </summary>
    public int ReadFrom(byte[] buffer, int offset) {
        offset = EnumCodec.ReadWebSocketOpcode(buffer, offset, out opcode);
        switch (Opcode) {
            case EnumCodec.WebSocketOpcode.kWebSocketOpcode_ObjectChangeNotification:
                // A fresh payload is created for each parse, so reusing a message replaces the
                // previous payload instead of reading into it.
                payload = new ObjectChangePayload();
                offset = Payload.ReadProperty(buffer, offset);
                break;
            case EnumCodec.WebSocketOpcode.kWebSocketOpcode_ButtonChangeNotification:
                payload = new ButtonChangePayload();
                offset = Payload.ReadProperty(buffer, offset);
                break;
            case EnumCodec.WebSocketOpcode.kWebSocketOpcode_RegisterObserverV2:
                payload = new RegisterObserverV2Payload();
                offset = Payload.ReadProperty(buffer, offset);
                break;
            case EnumCodec.WebSocketOpcode.kWebSocketOpcode_ObserverV2Notification:
                payload = new ObserverV2NotificationPayload();
                offset = Payload.ReadProperty(buffer, offset);
                break;
        }
        return offset;
    }
    /// <summary>
    /// Sums the opcode width and the payload length. It throws if Payload is null, for example
    /// after parsing an opcode that matched no case.
    /// </summary>
    public int GetSerializedSize() {
        int length = 0;
        length += EnumCodec.GetWebSocketOpcodeSize(Opcode);
        length += Payload.PropertyLength();
        return length;
    }
    public override string ToString() {
        string result = StringLookup.GetString(23614);
        result += StringLookup.GetString(23612);
        result += ((object)(Opcode)).ToString();
        result += StringLookup.GetString(23589);
        result += StringLookup.GetString(98161);
        // Delegates to the payload's own ToString, so nested payload text appears inline.
        result += Payload.ToString();
        result += StringLookup.GetString(24020);
        return result;
    }
}
/// <summary>
/// Wraps a WebSocketMessage as an IValueSerializer so it can be carried as a CloudEventMessage
/// payload. It adds no bytes of its own: its length, write and read all go straight to Message.
/// </summary>
public class WebSocketNotification : IValueSerializer {
    private WebSocketMessage message;
    public WebSocketMessage Message {
        get { return message; }
        set { message = value; }
    }
    /// <summary>
    /// An empty message is created so ReadValue has an instance to parse into.
    /// </summary>
    public WebSocketNotification() {
        message = new WebSocketMessage();
    }
    /// <summary>
    /// Stores the given message reference; a null message makes every method here throw.
    /// </summary>
    public WebSocketNotification(WebSocketMessage message) {
        this.message = message;
    }
    public byte[] ToBytes() {
        byte[] bytes = new byte[ValueLength()];
        WriteValue(bytes, 0);
        return bytes;
    }
    public int WriteValue(byte[] buffer, int offset) {
        offset = Message.WriteTo(buffer, offset);
        return offset;
    }
    public static WebSocketNotification FromBytes(byte[] buffer) { return FromBytesAt(buffer, 0); }

    public static WebSocketNotification FromBytesAt(byte[] buffer, int offset) {
        WebSocketNotification result = new WebSocketNotification();
        result.ReadValue(buffer, offset);
        return result;
    }
    /// <summary>
    /// Parses into the existing Message, which in turn builds its payload from the opcode it reads.
    /// </summary>
    public int ReadValue(byte[] buffer, int offset) {
        offset = Message.ReadFrom(buffer, offset);
        return offset;
    }
    public int ValueLength() {
        int length = 0;
        length += Message.GetSerializedSize();
        return length;
    }
    public override string ToString() {
        string result = StringLookup.GetString(23614);
        result += StringLookup.GetString(98140);
        result += Message.ToString();
        result += StringLookup.GetString(24020);
        return result;
    }
}
/// <summary>
/// Top of the nesting: a cloud event type tag from WireFormat, followed by an IValueSerializer
/// payload chosen by that tag.
/// </summary>
public class CloudEventMessage {
    private WireFormat.TCloudEventMessageType type;
    private IValueSerializer payload;
    public WireFormat.TCloudEventMessageType Type {
        get { return type; }
        set { type = value; }
    }
    public IValueSerializer Payload {
        get { return payload; }
        set { payload = value; }
    }
    /// <summary>
    /// Both As accessors return null when the payload is of another class.
    /// </summary>
    public EventLogEntry AsEventLogEntry {
        get { return payload as EventLogEntry; }
    }
    public WebSocketNotification AsWebSocketNotification {
        get { return payload as WebSocketNotification; }
    }
    public CloudEventMessage() {
    }
    public CloudEventMessage(WireFormat.TCloudEventMessageType type, IValueSerializer payload) {
        this.type = type;
        this.payload = payload;
    }
    public byte[] ToBytes() {
        byte[] bytes = new byte[GetSerializedSize()];
        WriteTo(bytes, 0);
        return bytes;
    }
    /// <summary>
    /// The type tag is written before the payload, and ReadFrom expects that same order.
    /// </summary>
    public int WriteTo(byte[] buffer, int offset) {
        offset = WireFormat.WriteCloudEventMessageType(buffer, offset, Type);
        offset = Payload.WriteValue(buffer, offset);
        return offset;
    }
    public static CloudEventMessage FromBytes(byte[] buffer) { return FromBytesAt(buffer, 0); }

    public static CloudEventMessage FromBytesAt(byte[] buffer, int offset) {
        CloudEventMessage result = new CloudEventMessage();
        result.ReadFrom(buffer, offset);
        return result;
    }
    /// <summary>
    /// Only the two types below build a payload. For any other type, payload is left unchanged and
    /// the offset stops after the tag, so GetSerializedSize and ToString on that object throw when
    /// Payload is still null.
    /// </summary>
    public int ReadFrom(byte[] buffer, int offset) {
        offset = WireFormat.ReadCloudEventMessageType(buffer, offset, out type);
        switch (Type) {
            case WireFormat.TCloudEventMessageType.kCloudEventMessage_EventLogEntry:
                payload = new EventLogEntry();
                offset = Payload.ReadValue(buffer, offset);
                break;
            case WireFormat.TCloudEventMessageType.kCloudEventMessage_WebSocketNotification:
                payload = new WebSocketNotification();
                offset = Payload.ReadValue(buffer, offset);
                break;
        }
        return offset;
    }
    /// <summary>
    /// The tag width comes from WireFormat for the current Type, plus the payload's ValueLength.
    /// For a WebSocket notification, that value recursively includes the opcode and the inner
    /// payload length.
    /// </summary>
    public int GetSerializedSize() {
        int length = 0;
        length += WireFormat.GetCloudEventMessageTypeSize(Type);
        length += Payload.ValueLength();
        return length;
    }
    public override string ToString() {
        string result = StringLookup.GetString(23614);
        result += StringLookup.GetString(23612);
        result += ((object)(Type)).ToString();
        result += StringLookup.GetString(23589);
        result += StringLookup.GetString(98123);
        // Payload text nests inside this message's text, so a WebSocket notification prints
        // through three levels of ToString.
        result += Payload.ToString();
        result += StringLookup.GetString(24020);
        return result;
    }
}
