/*
 * Defines fixed binary layouts for tester messages and encodes and decodes them as big-endian byte
 * rows. StatusReport and the two payload classes are flat records. TcpMessage writes an opcode,
 * then a 16-byte token, then a body, and on read picks the body class from the opcode it has just
 * decoded. N2Protocol supplies one-byte read, write, size and display-name helpers for its enums.
 * Every writer and reader takes a buffer and a start offset and returns the offset just past what
 * it handled, so calls chain field by field and record by record.
 */
using System;
using System.Linq;
using System.Text;
/// <summary>
/// A fixed-order record: an 8-byte key, flags, a status code, a sequence number, a channel byte and
/// a timestamp. RowLength, WriteRow and ReadRow all walk the fields in that same order.
/// </summary>
public  class StatusReport : IRowSerializer {
public  const uint KeyLength = 8;
/// <summary>
/// The parameterless constructor allocates the 8-byte key so ReadRow has an array to fill in place.
/// Any array assigned through Key replaces it and must hold at least 8 bytes.
/// </summary>
byte [] key;public   byte [] Key {get {return key ;} set { key = value;}}ushort flags;public   ushort Flags {get {return flags ;} set { flags = value;}}WireFormat.N4StatusCode status;public   WireFormat.N4StatusCode Status {get {return status ;} set { status = value;}}uint sequence;public   uint Sequence {get {return sequence ;} set { sequence = value;}}byte channel;public   byte Channel {get {return channel ;} set { channel = value;}}uint timestamp;public   uint Timestamp {get {return timestamp ;} set { timestamp = value;}}public StatusReport() {key = (new byte[8]);}
/// <summary>
/// Stores the given key array by reference, so later changes to that array show up in this report.
/// Serialization indexes key[0] through key[7], so a shorter array fails there.
/// </summary>
public StatusReport ( byte[] key, ushort flags, WireFormat.N4StatusCode status, uint sequence, byte channel, uint timestamp){
this.key = key;
this.flags = flags;
this.status = status;
this.sequence = sequence;
this.channel = channel;
this.timestamp = timestamp;
}
/// <summary>
/// Sizes the buffer with RowLength before writing, so the returned array holds exactly one row.
/// </summary>
public byte[] Serialize() {byte [] bytes=new byte[RowLength()];WriteRow(bytes, 0);return bytes;}
/// <summary>
/// The layout is 8 key bytes, a 2-byte flags field, the status code at whatever width WireFormat
/// writes it, a 4-byte sequence, 1 channel byte and a 4-byte timestamp. The return value is the
/// offset of the first byte after the row.
/// </summary>
public int WriteRow(byte[] buffer, int offset) {for (uint i = 0; i < 8; i++) {offset = BigEndianCodec.WriteByte(buffer, offset, Key[i]);}offset = BigEndianCodec.WriteUInt16(buffer, offset, Flags);offset = WireFormat.WriteStatusCode(buffer, offset, Status);offset = BigEndianCodec.WriteUInt32(buffer, offset, Sequence);offset = BigEndianCodec.WriteByte(buffer, offset, Channel);offset = BigEndianCodec.WriteUInt32(buffer, offset, Timestamp);return offset;}
public static StatusReport Deserialize (byte[] buffer){return DeserializeAt(buffer, 0);}
/// <summary>
/// Reading starts from a default-constructed report, so the key array already exists when ReadRow
/// writes into its elements.
/// </summary>
public static StatusReport DeserializeAt (byte[] buffer, int offset){var result = new StatusReport();result.ReadRow(buffer, offset);return result;}
/// <summary>
/// Fills the existing key array element by element instead of replacing it, then reads the
/// remaining fields in the same order WriteRow wrote them. The buffer must hold a whole row from
/// the offset onward, because no length is checked here.
/// </summary>
public int ReadRow(byte[] buffer, int offset) {for (uint i = 0; i < 8; i++) {offset = BigEndianCodec.ReadByte(buffer, offset, out key[i]);}offset = BigEndianCodec.ReadUInt16(buffer, offset, out flags);offset = WireFormat.ReadStatusCode(buffer, offset, out status);offset = BigEndianCodec.ReadUInt32(buffer, offset, out sequence);offset = BigEndianCodec.ReadByte(buffer, offset, out channel);offset = BigEndianCodec.ReadUInt32(buffer, offset, out timestamp);return offset;}
/// <summary>
/// The total is 19 fixed bytes (8+2+4+1+4) plus the size of the current status code. If
/// GetStatusCodeSize returned 2, a row would be 21 bytes. The count depends on Status, so it has to
/// be computed after Status is set.
/// </summary>
public int RowLength() {int length = 0;length += 8;length += 2;length += WireFormat.GetStatusCodeSize(Status);length += 4;length++;length += 4;return length;}
/// <summary>
/// Builds a readable dump from lookup strings: each field is written with its own label, numbers
/// are formatted with the format strings looked up here, and fields are separated by the same
/// separator string.
/// </summary>
public override string ToString() {StringBuilder builder=new StringBuilder(StringLookup.GetString(23614));
builder.Append(StringLookup.GetString(85846));
string separator = StringLookup.GetString (23497);
// The separator starts as one lookup string and becomes the field separator after the first byte.
// This puts a different prefix before key[0] than before key[1] through key[7].
for (uint i = 0; i < 8; i++) {
builder.Append(separator);builder.Append(StringLookup.GetString(23326) +Key[i].ToString(StringLookup.GetString(23495)));
separator = StringLookup.GetString (23589);}
builder.Append(StringLookup.GetString(23479));
builder.Append(StringLookup.GetString(23589));
builder.Append(StringLookup.GetString(85966));
builder.Append(StringLookup.GetString(23326) +Flags.ToString(StringLookup.GetString(23325)));
builder.Append(StringLookup.GetString(23589));
builder.Append(StringLookup.GetString(85939));
builder.Append(Status.ToString());
builder.Append(StringLookup.GetString(23589));
builder.Append(StringLookup.GetString(85772));
builder.Append(StringLookup.GetString(23326) +Sequence.ToString(StringLookup.GetString(23549)));
builder.Append(StringLookup.GetString(23589));
builder.Append(StringLookup.GetString(86014));
builder.Append(StringLookup.GetString(23326) +Channel.ToString(StringLookup.GetString(23495)));
builder.Append(StringLookup.GetString(23589));
builder.Append(StringLookup.GetString(85995));
builder.Append(StringLookup.GetString(23326) +Timestamp.ToString(StringLookup.GetString(23549)));
builder.Append(StringLookup.GetString(24020));
return builder.ToString();}
}
/// <summary>
/// Frames a message as an opcode, a 16-byte token and a body whose concrete class depends on the
/// opcode.
/// </summary>
public class TcpMessage {
public  const uint TokenLength = 16;
/// <summary>
/// Each As accessor casts Body with "as", so it returns null when the body is another class.
/// AsInterpan and AsCommitMessage share one type, and so do AsMultiDevice and AsMultiKetranet, so
/// only Opcode tells those pairs apart. The parameterless constructor allocates the 16-byte token
/// and leaves the body null.
/// </summary>
EnumCodec.TcpOpcode opcode;public   EnumCodec.TcpOpcode Opcode {get {return opcode ;} set { opcode = value;}}byte [] token;public   byte [] Token {get {return token ;} set { token = value;}}IRowSerializer body;public   IRowSerializer Body {get {return body ;} set { body = value;}}public   LinkEnvelope AsRemoteUsb {get {return body as LinkEnvelope;}}public   WrappedLinkMessage AsInterpan {get {return body as WrappedLinkMessage;}}public   VerifiedLinkMessage AsVerifiedInterpan {get {return body as VerifiedLinkMessage;}}public   WrappedLinkMessage AsCommitMessage {get {return body as WrappedLinkMessage;}}public   LinkEnvelopeAlt AsKetranet {get {return body as LinkEnvelopeAlt;}}public   ApiCall AsApiRequest {get {return body as ApiCall;}}public   StatusReport AsApiResponse {get {return body as StatusReport;}}public   ValueRange AsMultiDevice {get {return body as ValueRange;}}public   ValueRange AsMultiKetranet {get {return body as ValueRange;}}public TcpMessage() {token = (new byte[16]);}
/// <summary>
/// The body is stored as given. WriteTo and GetSize call into it, so it must be set before either
/// runs.
/// </summary>
public TcpMessage ( EnumCodec.TcpOpcode opcode, byte[] token, IRowSerializer body){
this.opcode = opcode;
this.token = token;
this.body = body;
}
/// <summary>
/// Sizes the buffer with GetSize first, which already counts the body's own RowLength.
/// </summary>
public byte[] ToBytes() {byte [] bytes=new byte[GetSize()];WriteTo(bytes, 0);return bytes;}
/// <summary>
/// The opcode goes first, then the 16 token bytes, then the body. Because the body writes itself at
/// the advanced offset, the body type decides how many bytes follow the token.
/// </summary>
public int WriteTo(byte[] buffer, int offset) {offset = EnumCodec.WriteTcpOpcode(buffer, offset, Opcode);for (uint i = 0; i < 16; i++) {offset = BigEndianCodec.WriteByte(buffer, offset, Token[i]);}offset = Body.WriteRow(buffer, offset);return offset;}
public static TcpMessage FromBytes (byte[] buffer){return FromBytesAt(buffer, 0);}
public static TcpMessage FromBytesAt (byte[] buffer, int offset){var result = new TcpMessage();result.ReadFrom(buffer, offset);return result;}
/// <summary>
/// After the opcode and token, the switch creates a fresh body of the class for that opcode and
/// reads it from the current offset. Opcodes that share a class decode identically. An opcode with
/// no case leaves body unchanged, which is null for a message made by FromBytesAt, and the returned
/// offset then stops just after the token.
/// </summary>
public int ReadFrom(byte[] buffer, int offset) {offset = EnumCodec.ReadTcpOpcode(buffer, offset, out opcode);for (uint i = 0; i < 16; i++) {offset = BigEndianCodec.ReadByte(buffer, offset, out token[i]);}switch (Opcode) {case EnumCodec.TcpOpcode.kTcpOpcode_RemoteUsb:
body = new LinkEnvelope();offset = Body.ReadRow(buffer, offset);break;case EnumCodec.TcpOpcode.kTcpOpcode_Interpan:
body = new WrappedLinkMessage();offset = Body.ReadRow(buffer, offset);break;case EnumCodec.TcpOpcode.kTcpOpcode_VerifiedInterpan:
body = new VerifiedLinkMessage();offset = Body.ReadRow(buffer, offset);break;case EnumCodec.TcpOpcode.kTcpOpcode_CommitMessage:
body = new WrappedLinkMessage();offset = Body.ReadRow(buffer, offset);break;case EnumCodec.TcpOpcode.kTcpOpcode_Ketranet:
body = new LinkEnvelopeAlt();offset = Body.ReadRow(buffer, offset);break;case EnumCodec.TcpOpcode.kTcpOpcode_APIRequest:
body = new ApiCall();offset = Body.ReadRow(buffer, offset);break;case EnumCodec.TcpOpcode.kTcpOpcode_APIResponse:
body = new StatusReport();offset = Body.ReadRow(buffer, offset);break;case EnumCodec.TcpOpcode.kTcpOpcode_MultiRemoteUsb:
body = new ValueRange();offset = Body.ReadRow(buffer, offset);break;case EnumCodec.TcpOpcode.kTcpOpcode_MultiKetranet:
body = new ValueRange();offset = Body.ReadRow(buffer, offset);break;}return offset;}
/// <summary>
/// For example, with a one-byte opcode and a 20-byte StatusReport body, the size is 1 + 16 + 20 =
/// 37.
/// </summary>
public int GetSize() {int size = 0;size += EnumCodec.GetTcpOpcodeSize(Opcode);size += 16;size += Body.RowLength();return size;}
/// <summary>
/// Output has the opcode name, then the 16 token bytes in the same separator pattern as the key
/// dump above, then the body's own ToString.
/// </summary>
public override string ToString() {StringBuilder builder=new StringBuilder(StringLookup.GetString(23614));
builder.Append(StringLookup.GetString(23612));
builder.Append(Opcode.ToString());
builder.Append(StringLookup.GetString(23589));
builder.Append(StringLookup.GetString(85924));
string separator = StringLookup.GetString (23497);
for (uint i = 0; i < 16; i++) {
builder.Append(separator);builder.Append(StringLookup.GetString(23326) +Token[i].ToString(StringLookup.GetString(23495)));
separator = StringLookup.GetString (23589);}
builder.Append(StringLookup.GetString(23479));
builder.Append(StringLookup.GetString(23589));
builder.Append(StringLookup.GetString(85910));
builder.Append(Body.ToString());
builder.Append(StringLookup.GetString(24020));
return builder.ToString();}
}
/// <summary>
/// Groups the enums of the device and tester exchanges with one-byte codec and naming helpers for
/// each enum.
/// </summary>
public class N2Protocol {
/// <summary>
/// Codes are set explicitly: 0 through 5, with error at 0xFF.
/// </summary>
public  enum TN2DUTOpcode {
kN2DUTOpcode_test = 00,
kN2DUTOpcode_testResponse = 01,
kN2DUTOpcode_clearToken = 02,
kN2DUTOpcode_clearTokenResponse = 03,
kN2DUTOpcode_buttonAndSwitchTest = 04,
kN2DUTOpcode_buttonAndSwitchTestResponse = 05,
kN2DUTOpcode_error = 0xFF,
}
/// <summary>
/// Values count up implicitly from statusResponse = 0, so buttonAndSwitchTestQueryResponse is 11.
/// Inserting a member in the middle would shift every later wire value.
/// </summary>
public  enum TN2TesterPacketOpcode {
kN2TesterPacketOpcode_statusResponse = 0,
kN2TesterPacketOpcode_powerDUT,
kN2TesterPacketOpcode_startTest,
kN2TesterPacketOpcode_testStatusQuery,
kN2TesterPacketOpcode_testStatusQueryResponse,
kN2TesterPacketOpcode_clearToken,
kN2TesterPacketOpcode_clearTokenStatusQuery,
kN2TesterPacketOpcode_read24VDC,
kN2TesterPacketOpcode_read24VDCResponse,
kN2TesterPacketOpcode_beginButtonAndSwitchTest,
kN2TesterPacketOpcode_buttonAndSwitchTestQuery,
kN2TesterPacketOpcode_buttonAndSwitchTestQueryResponse,
}
/// <summary>
/// The implicit numbering runs from success = 0 to error = 7.
/// </summary>
public  enum TN2TesterPacketResponseStatus {
kN2TesterPacketResponseStatus_success = 0,
kN2TesterPacketResponseStatus_txBusy,
kN2TesterPacketResponseStatus_rxBusy,
kN2TesterPacketResponseStatus_dutCRCError,
kN2TesterPacketResponseStatus_rxCRCError,
kN2TesterPacketResponseStatus_rxLenError,
kN2TesterPacketResponseStatus_rxOpcodeError,
kN2TesterPacketResponseStatus_error,
}
/// <summary>
/// Slot0 through Slot5 carry the wire values 0 through 5.
/// </summary>
public  enum ReportKind {
Slot0 = 0,
Slot1,
Slot2,
Slot3,
Slot4,
Slot5,
}
public   const int DefaultTimeout = 60;
/// <summary>
/// With value starting at 0, the shift does nothing and the result is just buffer[offset]. The cast
/// does not check range, so a byte such as 40 produces an enum value with no named member.
/// </summary>
public static int ReadTesterOpcode(byte[] buffer, int offset, out TN2TesterPacketOpcode opcode) {uint value = 0;value = value<<(8) | buffer[offset];opcode = (TN2TesterPacketOpcode) (value);return offset+1;}
public static int WriteTesterOpcode(byte[] buffer, int offset, TN2TesterPacketOpcode opcode) {uint value = (uint) (opcode);buffer[offset] = (byte) (value&(255));return offset+1;}
public static int TesterOpcodeSize(TN2TesterPacketOpcode opcode) {return 1;}
/// <summary>
/// Each named opcode maps to its own lookup string. Any value outside the switch, for example one
/// decoded from an unexpected byte, falls through to a shared fallback string.
/// </summary>
public static string TesterOpcodeName (TN2TesterPacketOpcode opcode) {TN2TesterPacketOpcode value = opcode;
switch (value) {
case TN2TesterPacketOpcode.kN2TesterPacketOpcode_statusResponse :return StringLookup.GetString(85913);
case TN2TesterPacketOpcode.kN2TesterPacketOpcode_powerDUT :return StringLookup.GetString(84066);
case TN2TesterPacketOpcode.kN2TesterPacketOpcode_startTest :return StringLookup.GetString(84037);
case TN2TesterPacketOpcode.kN2TesterPacketOpcode_testStatusQuery :return StringLookup.GetString(84005);
case TN2TesterPacketOpcode.kN2TesterPacketOpcode_testStatusQueryResponse :return StringLookup.GetString(83983);
case TN2TesterPacketOpcode.kN2TesterPacketOpcode_clearToken :return StringLookup.GetString(84177);
case TN2TesterPacketOpcode.kN2TesterPacketOpcode_clearTokenStatusQuery :return StringLookup.GetString(84158);
case TN2TesterPacketOpcode.kN2TesterPacketOpcode_read24VDC :return StringLookup.GetString(84098);
case TN2TesterPacketOpcode.kN2TesterPacketOpcode_read24VDCResponse :return StringLookup.GetString(84322);
case TN2TesterPacketOpcode.kN2TesterPacketOpcode_beginButtonAndSwitchTest :return StringLookup.GetString(84298);
case TN2TesterPacketOpcode.kN2TesterPacketOpcode_buttonAndSwitchTestQuery :return StringLookup.GetString(84253);
case TN2TesterPacketOpcode.kN2TesterPacketOpcode_buttonAndSwitchTestQueryResponse :return StringLookup.GetString(84460);
}
return StringLookup.GetString (23269);}
/// <summary>
/// Decodes one byte in the same way as the opcode reader, including the lack of a range check.
/// </summary>
public static int ReadResponseStatus(byte[] buffer, int offset, out TN2TesterPacketResponseStatus status) {uint value = 0;value = value<<(8) | buffer[offset];status = (TN2TesterPacketResponseStatus) (value);return offset+1;}
public static int WriteResponseStatus(byte[] buffer, int offset, TN2TesterPacketResponseStatus status) {uint value = (uint) (status);buffer[offset] = (byte) (value&(255));return offset+1;}
public static int ResponseStatusSize(TN2TesterPacketResponseStatus status) {return 1;}
/// <summary>
/// Values 0 through 7 each get their own string, and anything else gets the shared fallback.
/// </summary>
public static string ResponseStatusName (TN2TesterPacketResponseStatus status) {TN2TesterPacketResponseStatus value = status;
switch (value) {
case TN2TesterPacketResponseStatus.kN2TesterPacketResponseStatus_success :return StringLookup.GetString(84391);
case TN2TesterPacketResponseStatus.kN2TesterPacketResponseStatus_txBusy :return StringLookup.GetString(84353);
case TN2TesterPacketResponseStatus.kN2TesterPacketResponseStatus_rxBusy :return StringLookup.GetString(84586);
case TN2TesterPacketResponseStatus.kN2TesterPacketResponseStatus_dutCRCError :return StringLookup.GetString(84535);
case TN2TesterPacketResponseStatus.kN2TesterPacketResponseStatus_rxCRCError :return StringLookup.GetString(84509);
case TN2TesterPacketResponseStatus.kN2TesterPacketResponseStatus_rxLenError :return StringLookup.GetString(84706);
case TN2TesterPacketResponseStatus.kN2TesterPacketResponseStatus_rxOpcodeError :return StringLookup.GetString(84683);
case TN2TesterPacketResponseStatus.kN2TesterPacketResponseStatus_error :return StringLookup.GetString(84639);
}
return StringLookup.GetString (23269);}
/// <summary>
/// For example, the byte 0xFF decodes to kN2DUTOpcode_error, and 0x03 decodes to
/// clearTokenResponse.
/// </summary>
public static int ReadDutOpcode(byte[] buffer, int offset, out TN2DUTOpcode opcode) {uint value = 0;value = value<<(8) | buffer[offset];opcode = (TN2DUTOpcode) (value);return offset+1;}
public static int WriteDutOpcode(byte[] buffer, int offset, TN2DUTOpcode opcode) {uint value = (uint) (opcode);buffer[offset] = (byte) (value&(255));return offset+1;}
public static int DutOpcodeSize(TN2DUTOpcode opcode) {return 1;}
public static string DutOpcodeName (TN2DUTOpcode opcode) {TN2DUTOpcode value = opcode;
switch (value) {
case TN2DUTOpcode.kN2DUTOpcode_test :return StringLookup.GetString(84859);
case TN2DUTOpcode.kN2DUTOpcode_testResponse :return StringLookup.GetString(84841);
case TN2DUTOpcode.kN2DUTOpcode_clearToken :return StringLookup.GetString(84815);
case TN2DUTOpcode.kN2DUTOpcode_clearTokenResponse :return StringLookup.GetString(84775);
case TN2DUTOpcode.kN2DUTOpcode_buttonAndSwitchTest :return StringLookup.GetString(84743);
case TN2DUTOpcode.kN2DUTOpcode_buttonAndSwitchTestResponse :return StringLookup.GetString(84964);
case TN2DUTOpcode.kN2DUTOpcode_error :return StringLookup.GetString(84941);
}
return StringLookup.GetString (23269);}
/// <summary>
/// Slot values above 5 still decode, and ReportKindName then gives them the fallback text.
/// </summary>
public static int ReadReportKind(byte[] buffer, int offset, out ReportKind kind) {uint value = 0;value = value<<(8) | buffer[offset];kind = (ReportKind) (value);return offset+1;}
public static int WriteReportKind(byte[] buffer, int offset, ReportKind kind) {uint value = (uint) (kind);buffer[offset] = (byte) (value&(255));return offset+1;}
public static int ReportKindSize(ReportKind kind) {return 1;}
public static string ReportKindName (ReportKind kind) {ReportKind value = kind;
switch (value) {
case ReportKind.Slot0 :return StringLookup.GetString(84920);
case ReportKind.Slot1 :return StringLookup.GetString(84871);
case ReportKind.Slot2 :return StringLookup.GetString(83040);
case ReportKind.Slot3 :return StringLookup.GetString(83023);
case ReportKind.Slot4 :return StringLookup.GetString(82960);
case ReportKind.Slot5 :return StringLookup.GetString(83173);
}
return StringLookup.GetString (23269);}
/// <summary>
/// The device opcode travels as one byte (error is 0xFF), like the other one-byte enums.
/// </summary>
public static int WriteOpcode(byte[] buffer, int offset, TN2DUTOpcode value) {
buffer[offset] = (byte)((uint)value & 0xFF);
return offset + 1;
}
/// <summary>
/// Casts the byte straight to the enum. For any input this gives the same result as ReadDutOpcode,
/// and WriteOpcode is its counterpart for writing.
/// </summary>
public static int ReadOpcode(byte[] buffer, int offset, out TN2DUTOpcode value) {
value = (TN2DUTOpcode)buffer[offset];
return offset + 1;
}
public static int OpcodeSize(TN2DUTOpcode value) {
return 1;
}
}
/// <summary>
/// A length byte followed by up to 10 data bytes. The stored Length may exceed 10, but at most 10
/// data bytes are ever written, read or counted.
/// </summary>
public class Payload10 : ICellSerializer {
public  const uint MaxDataLength = 10;
/// <summary>
/// The default constructor allocates the full 10-byte data array, so ReadCell can fill any entry up
/// to the cap.
/// </summary>
byte length;public   byte Length {get {return length ;} set { length = value;}}byte [] data;public   byte [] Data {get {return data ;} set { data = value;}}public Payload10() {data = (new byte[10]);}
/// <summary>
/// Stores the caller's array by reference. WriteCell reads data[0] up to data[min(Length,10)-1], so
/// the array needs at least that many entries.
/// </summary>
public Payload10 ( byte length, byte[] data){
this.length = length;
this.data = data;
}
public byte[] ToBytes() {byte [] bytes=new byte[CellLength()];WriteCell(bytes, 0);return bytes;}
/// <summary>
/// Writes the Length byte as it is, even above 10, then min(Length, 10) data bytes. For Length 0,
/// only the length byte is written.
/// </summary>
public int WriteCell(byte[] buffer, int offset) {offset = BigEndianCodec.WriteByte(buffer, offset, Length);for (int i = 0; i < Length && i < 10; i++) {offset = BigEndianCodec.WriteByte(buffer, offset, Data[i]);}return offset;}
public static Payload10 FromBytes (byte[] buffer){return FromBytesAt(buffer, 0);}
public static Payload10 FromBytesAt (byte[] buffer, int offset){var result = new Payload10();result.ReadCell(buffer, offset);return result;}
/// <summary>
/// Reads the length byte, then applies the same cap as WriteCell, so the offset ends where the
/// writer stopped. Data entries beyond Length keep their earlier contents.
/// </summary>
public int ReadCell(byte[] buffer, int offset) {offset = BigEndianCodec.ReadByte(buffer, offset, out length);for (int i = 0; i < Length && i < 10; i++) {offset = BigEndianCodec.ReadByte(buffer, offset, out data[i]);}return offset;}
/// <summary>
/// The size is 1 + min(Length, 10). For example, Length 3 gives 4 bytes, and Length 200 gives 11
/// bytes.
/// </summary>
public int CellLength() {int size = 0;size++;size += (int)Math.Min((uint)Length, MaxDataLength);return size;}
/// <summary>
/// Shows the raw Length and then only the bytes the writer would emit.
/// </summary>
public override string ToString() {StringBuilder builder=new StringBuilder(StringLookup.GetString(23614));
builder.Append(StringLookup.GetString(83139));
builder.Append(StringLookup.GetString(23326) +Length.ToString(StringLookup.GetString(23495)));
builder.Append(StringLookup.GetString(23589));
builder.Append(StringLookup.GetString(83132));
string separator = StringLookup.GetString (23497);
// Uses the same loop bound as WriteCell, so the dump lists exactly the serialized bytes.
int i;for (i = 0; i < Length && i < 10; i++) {
builder.Append(separator);builder.Append(StringLookup.GetString(23326) +Data[i].ToString(StringLookup.GetString(23495)));
separator = StringLookup.GetString (23589);}
builder.Append(StringLookup.GetString(23479));
builder.Append(StringLookup.GetString(24020));
return builder.ToString();}
}
/// <summary>
/// Has the same layout and capping rules as the 10-byte payload, with the limit at 8 data bytes.
/// </summary>
public class Payload8 : ICellSerializer {
public  const uint MaxDataLength = 8;
byte length;public   byte Length {get {return length ;} set { length = value;}}byte [] data;public   byte [] Data {get {return data ;} set { data = value;}}public Payload8() {data = (new byte[8]);}
public Payload8 ( byte length, byte[] data){
this.length = length;
this.data = data;
}
public byte[] ToBytes() {byte [] bytes=new byte[CellLength()];WriteCell(bytes, 0);return bytes;}
/// <summary>
/// Writes one length byte and at most 8 data bytes, for a total of 1 + min(Length, 8).
/// </summary>
public int WriteCell(byte[] buffer, int offset) {offset = BigEndianCodec.WriteByte(buffer, offset, Length);for (int i = 0; i < Length && i < 8; i++) {offset = BigEndianCodec.WriteByte(buffer, offset, Data[i]);}return offset;}
public static Payload8 FromBytes (byte[] buffer){return FromBytesAt(buffer, 0);}
public static Payload8 FromBytesAt (byte[] buffer, int offset){var result = new Payload8();result.ReadCell(buffer, offset);return result;}
/// <summary>
/// Stops at the same limit of 8 as the writer, keeping the offset in step. The default
/// constructor's 8-byte array covers every index this loop can reach.
/// </summary>
public int ReadCell(byte[] buffer, int offset) {offset = BigEndianCodec.ReadByte(buffer, offset, out length);for (int i = 0; i < Length && i < 8; i++) {offset = BigEndianCodec.ReadByte(buffer, offset, out data[i]);}return offset;}
/// <summary>
/// For example, Length 5 gives 6 bytes, and Length 12 gives 9 bytes.
/// </summary>
public int CellLength() {int size = 0;size++;size += Math.Min((int)Length, 8);return size;}
public override string ToString() {StringBuilder builder=new StringBuilder(StringLookup.GetString(23614));
builder.Append(StringLookup.GetString(83119));
builder.Append(StringLookup.GetString(23326) +Length.ToString(StringLookup.GetString(23495)));
builder.Append(StringLookup.GetString(23589));
builder.Append(StringLookup.GetString(18250));
string separator = StringLookup.GetString (23497);
// Lists data only up to min(Length, 8), matching what WriteCell emits.
int i;for (i = 0; i < Length && i < 8; i++) {
builder.Append(separator);builder.Append(StringLookup.GetString(23326) +Data[i].ToString(StringLookup.GetString(23495)));
separator = StringLookup.GetString (23589);}
builder.Append(StringLookup.GetString(23479));
builder.Append(StringLookup.GetString(24020));
return builder.ToString();}
}
