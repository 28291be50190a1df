/// <summary>
/// Frames auxiliary-board I2C messages as an opcode followed by one payload that the opcode
/// selects, and parses such frames back. The class keeps one field for each payload kind, but only
/// the field that matches Opcode takes part in any operation. WriteFrame, ReadFrame, FrameLength
/// and ToString all switch on Opcode in the same way. ToBytes sizes a buffer with FrameLength and
/// then fills it with WriteFrame, so those two must agree for every opcode. FromBytes starts from
/// the default constructor, which allocates every payload, so ReadFrame can fill whichever one the
/// incoming opcode names.
/// </summary>
public class AuxBoardI2CMessage : IFrameSerializer {
/// <summary>
/// Decides which payload field each switch uses. ReadFrame overwrites it through its out argument
/// before it chooses a payload.
/// </summary>
private AuxBoardProtocol . TAuxBoardI2COpcode opcode ;
private HeartbeatMessage heartbeat ;
private HeartbeatResponse heartbeatResponse ;
private EmptyIntValue init ;
private WrappedRecord initResponse ;
/// <summary>
/// This WordByteRecord is shared in type with readFlash. The typed constructor that takes
/// WordByteRecord sets only this field.
/// </summary>
private WordByteRecord readXData ;
/// <summary>
/// This ByteArrayRecord is shared in type with readFlashResponse. The typed constructor that takes
/// ByteArrayRecord sets only this field.
/// </summary>
private ByteArrayRecord readXDataResponse ;
/// <summary>
/// This WordByteArrayRecord is shared in type with writeFlash. The typed constructor that takes
/// WordByteArrayRecord sets only this field.
/// </summary>
private WordByteArrayRecord writeXData ;
private UIntCode uniqueIdResponse ;
/// <summary>
/// No constructor assigns this field except the default one, so a frame with the readFlash opcode
/// needs it set through ReadFlash.
/// </summary>
private WordByteRecord readFlash ;
/// <summary>
/// Only the default constructor assigns this field, so it must be set through ReadFlashResponse
/// when it is used with a typed constructor.
/// </summary>
private ByteArrayRecord readFlashResponse ;

/// <summary>
/// Only the default constructor assigns this field, so it must be set through WriteFlash when it is
/// used with a typed constructor.
/// </summary>
private WordByteArrayRecord writeFlash ;
private UShortValue eraseFlash ;
private ValueRecord calibrateTempSensor ;
/// <summary>
/// This CounterRecord is shared in type with setTempSensorToken. The typed constructor that takes
/// CounterRecord sets only this field.
/// </summary>
private CounterRecord tempSensorTokenResponse ;
/// <summary>
/// Only the default constructor assigns this field, so a frame with the setTempSensorToken opcode
/// needs it set through SetTempSensorToken.
/// </summary>
private CounterRecord setTempSensorToken ;
/// <summary>
/// Changing Opcode after construction switches which payload every later call uses. The newly
/// selected payload field must already hold an object, because every switch calls into it.
/// </summary>
public AuxBoardProtocol . TAuxBoardI2COpcode Opcode { get { return opcode; } set { opcode = value; } }
public HeartbeatMessage Heartbeat { get { return heartbeat; } set { heartbeat = value; } }

public HeartbeatResponse HeartbeatResponse { get { return heartbeatResponse; } set { heartbeatResponse = value; } }
public EmptyIntValue Init { get { return init; } set { init = value; } }
public WrappedRecord InitResponse { get { return initResponse; } set { initResponse = value; } }
public WordByteRecord ReadXData { get { return readXData; } set { readXData = value; } }
public ByteArrayRecord ReadXDataResponse { get { return readXDataResponse; } set { readXDataResponse = value; } }
public WordByteArrayRecord WriteXData { get { return writeXData; } set { writeXData = value; } }
public UIntCode UniqueIdResponse { get { return uniqueIdResponse; } set { uniqueIdResponse = value; } }

public WordByteRecord ReadFlash { get { return readFlash; } set { readFlash = value; } }
public ByteArrayRecord ReadFlashResponse { get { return readFlashResponse; } set { readFlashResponse = value; } }
public WordByteArrayRecord WriteFlash { get { return writeFlash; } set { writeFlash = value; } }

public UShortValue EraseFlash { get { return eraseFlash; } set { eraseFlash = value; } }
public ValueRecord CalibrateTempSensor { get { return calibrateTempSensor; } set { calibrateTempSensor = value; } }
public CounterRecord TempSensorTokenResponse { get { return tempSensorTokenResponse; } set { tempSensorTokenResponse = value; } }
public CounterRecord SetTempSensorToken { get { return setTempSensorToken; } set { setTempSensorToken = value; } }

/// <summary>
/// Allocates every payload, so any opcode that ReadFrame meets later finds an object to fill.
/// Opcode keeps the enum's default value until it is set.
/// </summary>
public AuxBoardI2CMessage() {
heartbeat = new HeartbeatMessage ( ) ;
heartbeatResponse = new HeartbeatResponse ( ) ;
init = new EmptyIntValue ( ) ;
initResponse = new WrappedRecord ( ) ;
readXData = new WordByteRecord ( ) ;
readXDataResponse = new ByteArrayRecord ( ) ;
writeXData = new WordByteArrayRecord ( ) ;
uniqueIdResponse = new UIntCode ( ) ;
readFlash = new WordByteRecord ( ) ;
readFlashResponse = new ByteArrayRecord ( ) ;

writeFlash = new WordByteArrayRecord ( ) ;
eraseFlash = new UShortValue ( ) ;
calibrateTempSensor = new ValueRecord ( ) ;
tempSensorTokenResponse = new CounterRecord ( ) ;
setTempSensorToken = new CounterRecord ( ) ;
}

/// <summary>
/// Each typed constructor stores the opcode and one payload and leaves every other payload null.
/// The opcode passed must be one whose switch case uses the field that the constructor sets.
/// Otherwise WriteFrame, FrameLength and ToString reach a null payload.
/// </summary>
public AuxBoardI2CMessage(AuxBoardProtocol . TAuxBoardI2COpcode messageOpcode,HeartbeatMessage value) {
opcode = messageOpcode;
heartbeat = value;
}

public AuxBoardI2CMessage(AuxBoardProtocol . TAuxBoardI2COpcode messageOpcode,HeartbeatResponse value) {
opcode = messageOpcode;
heartbeatResponse = value;
}

public AuxBoardI2CMessage(AuxBoardProtocol . TAuxBoardI2COpcode messageOpcode,EmptyIntValue value) {
opcode = messageOpcode;
init = value;
}

public AuxBoardI2CMessage(AuxBoardProtocol . TAuxBoardI2COpcode messageOpcode,WrappedRecord value) {
opcode = messageOpcode;
initResponse = value;
}

/// <summary>
/// Fills readXData only. If this is paired with the readFlash opcode, the switches use ReadFlash,
/// which stays null here.
/// </summary>
public AuxBoardI2CMessage(AuxBoardProtocol . TAuxBoardI2COpcode messageOpcode,WordByteRecord value) {
opcode = messageOpcode;
readXData = value;
}

/// <summary>
/// Fills readXDataResponse only. If this is paired with the readFlashResponse opcode, the switches
/// use ReadFlashResponse, which stays null here.
/// </summary>
public AuxBoardI2CMessage(AuxBoardProtocol . TAuxBoardI2COpcode messageOpcode,ByteArrayRecord value) {
opcode = messageOpcode;
readXDataResponse = value;
}

/// <summary>
/// Fills writeXData only. If this is paired with the writeFlash opcode, the switches use
/// WriteFlash, which stays null here.
/// </summary>
public AuxBoardI2CMessage(AuxBoardProtocol . TAuxBoardI2COpcode messageOpcode,WordByteArrayRecord value) {
opcode = messageOpcode;
writeXData = value;
}

public AuxBoardI2CMessage(AuxBoardProtocol . TAuxBoardI2COpcode messageOpcode,UIntCode value) {
opcode = messageOpcode;
uniqueIdResponse = value;
}

public AuxBoardI2CMessage(AuxBoardProtocol . TAuxBoardI2COpcode messageOpcode,UShortValue value) {
opcode = messageOpcode;
eraseFlash = value;
}

public AuxBoardI2CMessage(AuxBoardProtocol . TAuxBoardI2COpcode messageOpcode,ValueRecord value) {
opcode = messageOpcode;
calibrateTempSensor = value;
}

/// <summary>
/// Fills tempSensorTokenResponse only. If this is paired with the setTempSensorToken opcode, the
/// switches use SetTempSensorToken, which stays null here.
/// </summary>
public AuxBoardI2CMessage(AuxBoardProtocol . TAuxBoardI2COpcode messageOpcode,CounterRecord value) {
opcode = messageOpcode;
tempSensorTokenResponse = value;
}

/// <summary>
/// The length is computed first so that the array fits the frame exactly. For example, if the
/// opcode took 1 byte and the payload 4 bytes, the array would hold 5 bytes.
/// </summary>
public byte[] ToBytes() {
byte[] buffer = new byte [ FrameLength ( ) ] ;
WriteFrame ( buffer , 0 ) ;
return buffer ;
}

/// <summary>
/// Writes the opcode and then the payload it selects, starting at offset. It returns the offset
/// just past the last byte written, so a caller can chain further writes after it. The buffer needs
/// at least FrameLength() bytes free from offset.
/// </summary>
public int WriteFrame(byte[] buffer,int offset) {
offset = AuxBoardProtocol . WriteI2COpcode ( buffer , offset , Opcode ) ;
// An opcode with no case here leaves the frame as the opcode bytes alone.
switch ( Opcode ) {
case AuxBoardProtocol . TAuxBoardI2COpcode . kAuxBoardI2COpcode_AuxBoardHeartbeat : offset = Heartbeat . WritePacket ( buffer , offset ) ;
break ;
case AuxBoardProtocol . TAuxBoardI2COpcode . kAuxBoardI2COpcode_AuxBoardHeartbeatResponse : offset = HeartbeatResponse . WritePacket ( buffer , offset ) ;
break ;
case AuxBoardProtocol . TAuxBoardI2COpcode . kAuxBoardI2COpcode_AuxBoardInit : offset = Init . WritePacket ( buffer , offset ) ;
break ;
case AuxBoardProtocol . TAuxBoardI2COpcode . kAuxBoardI2COpcode_AuxBoardInitResponse : offset = InitResponse . WritePacket ( buffer , offset ) ;
break ;
case AuxBoardProtocol . TAuxBoardI2COpcode . kAuxBoardI2COpcode_readXData : offset = ReadXData . WritePacket ( buffer , offset ) ;
break ;
case AuxBoardProtocol . TAuxBoardI2COpcode . kAuxBoardI2COpcode_readXDataResponse : offset = ReadXDataResponse . WritePacket ( buffer , offset ) ;
break ;
case AuxBoardProtocol . TAuxBoardI2COpcode . kAuxBoardI2COpcode_writeXData : offset = WriteXData . WritePacket ( buffer , offset ) ;
break ;
case AuxBoardProtocol . TAuxBoardI2COpcode . kAuxBoardI2COpcode_getUniqueIDResponse : offset = UniqueIdResponse . WritePacket ( buffer , offset ) ;
break ;
case AuxBoardProtocol . TAuxBoardI2COpcode . kAuxBoardI2COpcode_readFlash : offset = ReadFlash . WritePacket ( buffer , offset ) ;
break ;
case AuxBoardProtocol . TAuxBoardI2COpcode . kAuxBoardI2COpcode_readFlashResponse : offset = ReadFlashResponse . WritePacket ( buffer , offset ) ;
break ;
case AuxBoardProtocol . TAuxBoardI2COpcode . kAuxBoardI2COpcode_writeFlash : offset = WriteFlash . WritePacket ( buffer , offset ) ;
break ;
case AuxBoardProtocol . TAuxBoardI2COpcode . kAuxBoardI2COpcode_eraseFlash : offset = EraseFlash . WritePacket ( buffer , offset ) ;
break ;
case AuxBoardProtocol . TAuxBoardI2COpcode . kAuxBoardI2COpcode_calibrateTempSensor : offset = CalibrateTempSensor . WritePacket ( buffer , offset ) ;
break ;
case AuxBoardProtocol . TAuxBoardI2COpcode . kAuxBoardI2COpcode_readTempSensorTokenResponse : offset = TempSensorTokenResponse . WritePacket ( buffer , offset ) ;
break ;
case AuxBoardProtocol . TAuxBoardI2COpcode . kAuxBoardI2COpcode_setTempSensorToken : offset = SetTempSensorToken . WritePacket ( buffer , offset ) ;
break ;
}
return offset ;
}

/// <summary>
/// Parses from the first byte of the buffer.
/// </summary>
public static AuxBoardI2CMessage FromBytes(byte[] buffer) {
return FromBytes ( buffer , 0 ) ;
}

/// <summary>
/// Starts from a default instance so that every payload exists before ReadFrame picks one. The end
/// offset that ReadFrame returns is dropped here, so a caller that needs it must call ReadFrame
/// directly.
/// </summary>
public static AuxBoardI2CMessage FromBytes(byte[] buffer, int offset) {
AuxBoardI2CMessage message = new AuxBoardI2CMessage ( ) ;
message . ReadFrame ( buffer , offset ) ;
return message ;
}

/// <summary>
/// Mirrors WriteFrame: the opcode has to be read first because its value decides which payload
/// parses the remaining bytes. The selected payload object is filled in place rather than replaced.
/// On an instance built by a typed constructor, that field may therefore be null. It returns the
/// offset just past the payload.
/// </summary>
public int ReadFrame(byte[] buffer,int offset) {
// The out argument writes straight into the opcode field and replaces the previous value.
offset = AuxBoardProtocol . ReadI2COpcode ( buffer , offset , out opcode ) ;
switch ( Opcode ) {
// An opcode with no case consumes only the opcode bytes, and the returned offset points right
// after them.
case AuxBoardProtocol . TAuxBoardI2COpcode . kAuxBoardI2COpcode_AuxBoardHeartbeat : offset = Heartbeat . ReadPacket ( buffer , offset ) ;
break ;
case AuxBoardProtocol . TAuxBoardI2COpcode . kAuxBoardI2COpcode_AuxBoardHeartbeatResponse : offset = HeartbeatResponse . ReadPacket ( buffer , offset ) ;
break ;
case AuxBoardProtocol . TAuxBoardI2COpcode . kAuxBoardI2COpcode_AuxBoardInit : offset = Init . ReadPacket ( buffer , offset ) ;
break ;
case AuxBoardProtocol . TAuxBoardI2COpcode . kAuxBoardI2COpcode_AuxBoardInitResponse : offset = InitResponse . ReadPacket ( buffer , offset ) ;
break ;
case AuxBoardProtocol . TAuxBoardI2COpcode . kAuxBoardI2COpcode_readXData : offset = ReadXData . ReadPacket ( buffer , offset ) ;
break ;
case AuxBoardProtocol . TAuxBoardI2COpcode . kAuxBoardI2COpcode_readXDataResponse : offset = ReadXDataResponse . ReadPacket ( buffer , offset ) ;
break ;
case AuxBoardProtocol . TAuxBoardI2COpcode . kAuxBoardI2COpcode_writeXData : offset = WriteXData . ReadPacket ( buffer , offset ) ;
break ;
case AuxBoardProtocol . TAuxBoardI2COpcode . kAuxBoardI2COpcode_getUniqueIDResponse : offset = UniqueIdResponse . ReadPacket ( buffer , offset ) ;
break ;
case AuxBoardProtocol . TAuxBoardI2COpcode . kAuxBoardI2COpcode_readFlash : offset = ReadFlash . ReadPacket ( buffer , offset ) ;
break ;
case AuxBoardProtocol . TAuxBoardI2COpcode . kAuxBoardI2COpcode_readFlashResponse : offset = ReadFlashResponse . ReadPacket ( buffer , offset ) ;
break ;
case AuxBoardProtocol . TAuxBoardI2COpcode . kAuxBoardI2COpcode_writeFlash : offset = WriteFlash . ReadPacket ( buffer , offset ) ;
break ;
case AuxBoardProtocol . TAuxBoardI2COpcode . kAuxBoardI2COpcode_eraseFlash : offset = EraseFlash . ReadPacket ( buffer , offset ) ;
break ;
case AuxBoardProtocol . TAuxBoardI2COpcode . kAuxBoardI2COpcode_calibrateTempSensor : offset = CalibrateTempSensor . ReadPacket ( buffer , offset ) ;
break ;
case AuxBoardProtocol . TAuxBoardI2COpcode . kAuxBoardI2COpcode_readTempSensorTokenResponse : offset = TempSensorTokenResponse . ReadPacket ( buffer , offset ) ;
break ;
case AuxBoardProtocol . TAuxBoardI2COpcode . kAuxBoardI2COpcode_setTempSensorToken : offset = SetTempSensorToken . ReadPacket ( buffer , offset ) ;
break ;
}
return offset ;
}

/// <summary>
/// Adds the opcode's size, which GetI2COpcodeSize works out from the opcode value, to the
/// PacketLength of the selected payload. ToBytes allocates from this result, so it must equal what
/// WriteFrame actually writes.
/// </summary>
public int FrameLength() {
int length = 0 ;
length += AuxBoardProtocol . GetI2COpcodeSize ( Opcode ) ;
switch ( Opcode ) {
case AuxBoardProtocol . TAuxBoardI2COpcode . kAuxBoardI2COpcode_AuxBoardHeartbeat : length += Heartbeat . PacketLength ( ) ;
break ;
case AuxBoardProtocol . TAuxBoardI2COpcode . kAuxBoardI2COpcode_AuxBoardHeartbeatResponse : length += HeartbeatResponse . PacketLength ( ) ;
break ;
case AuxBoardProtocol . TAuxBoardI2COpcode . kAuxBoardI2COpcode_AuxBoardInit : length += Init . PacketLength ( ) ;
break ;
case AuxBoardProtocol . TAuxBoardI2COpcode . kAuxBoardI2COpcode_AuxBoardInitResponse : length += InitResponse . PacketLength ( ) ;
break ;
case AuxBoardProtocol . TAuxBoardI2COpcode . kAuxBoardI2COpcode_readXData : length += ReadXData . PacketLength ( ) ;
break ;
case AuxBoardProtocol . TAuxBoardI2COpcode . kAuxBoardI2COpcode_readXDataResponse : length += ReadXDataResponse . PacketLength ( ) ;
break ;
case AuxBoardProtocol . TAuxBoardI2COpcode . kAuxBoardI2COpcode_writeXData : length += WriteXData . PacketLength ( ) ;
break ;
case AuxBoardProtocol . TAuxBoardI2COpcode . kAuxBoardI2COpcode_getUniqueIDResponse : length += UniqueIdResponse . PacketLength ( ) ;
break ;
case AuxBoardProtocol . TAuxBoardI2COpcode . kAuxBoardI2COpcode_readFlash : length += ReadFlash . PacketLength ( ) ;
break ;
case AuxBoardProtocol . TAuxBoardI2COpcode . kAuxBoardI2COpcode_readFlashResponse : length += ReadFlashResponse . PacketLength ( ) ;
break ;
case AuxBoardProtocol . TAuxBoardI2COpcode . kAuxBoardI2COpcode_writeFlash : length += WriteFlash . PacketLength ( ) ;
break ;
case AuxBoardProtocol . TAuxBoardI2COpcode . kAuxBoardI2COpcode_eraseFlash : length += EraseFlash . PacketLength ( ) ;
break ;
case AuxBoardProtocol . TAuxBoardI2COpcode . kAuxBoardI2COpcode_calibrateTempSensor : length += CalibrateTempSensor . PacketLength ( ) ;
break ;
case AuxBoardProtocol . TAuxBoardI2COpcode . kAuxBoardI2COpcode_readTempSensorTokenResponse : length += TempSensorTokenResponse . PacketLength ( ) ;
break ;
case AuxBoardProtocol . TAuxBoardI2COpcode . kAuxBoardI2COpcode_setTempSensorToken : length += SetTempSensorToken . PacketLength ( ) ;
break ;
}
return length ;
}
/// <summary>
/// Builds a readable dump from lookup strings: a header, the opcode, a separator, then a per-opcode
/// label and the selected payload's own text.
/// </summary>
public override string ToString() {
string text = StringLookup . GetString (23614 ) ;
text += StringLookup . GetString (23612 ) + Opcode ;
text += StringLookup . GetString (23589 ) ;
switch ( Opcode ) {
case AuxBoardProtocol . TAuxBoardI2COpcode . kAuxBoardI2COpcode_AuxBoardHeartbeat : text += StringLookup . GetString (23584 ) ;
text += Heartbeat . ToString ( ) ;
break ;
case AuxBoardProtocol . TAuxBoardI2COpcode . kAuxBoardI2COpcode_AuxBoardHeartbeatResponse : text += StringLookup . GetString (23580 ) ;
text += HeartbeatResponse . ToString ( ) ;
break ;
case AuxBoardProtocol . TAuxBoardI2COpcode . kAuxBoardI2COpcode_AuxBoardInit : text += StringLookup . GetString (23792 ) ;
text += Init . ToString ( ) ;
break ;
case AuxBoardProtocol . TAuxBoardI2COpcode . kAuxBoardI2COpcode_AuxBoardInitResponse : text += StringLookup . GetString (23779 ) ;
text += InitResponse . ToString ( ) ;
break ;
case AuxBoardProtocol . TAuxBoardI2COpcode . kAuxBoardI2COpcode_readXData : text += StringLookup . GetString (23770 ) ;
text += ReadXData . ToString ( ) ;
break ;
case AuxBoardProtocol . TAuxBoardI2COpcode . kAuxBoardI2COpcode_readXDataResponse : text += StringLookup . GetString (23734 ) ;
text += ReadXDataResponse . ToString ( ) ;
break ;
case AuxBoardProtocol . TAuxBoardI2COpcode . kAuxBoardI2COpcode_writeXData : text += StringLookup . GetString (23722 ) ;
text += WriteXData . ToString ( ) ;
break ;
case AuxBoardProtocol . TAuxBoardI2COpcode . kAuxBoardI2COpcode_getUniqueIDResponse : text += StringLookup . GetString (23687 ) ;
text += UniqueIdResponse . ToString ( ) ;
break ;
case AuxBoardProtocol . TAuxBoardI2COpcode . kAuxBoardI2COpcode_readFlash : text += StringLookup . GetString (23921 ) ;
text += ReadFlash . ToString ( ) ;
break ;
case AuxBoardProtocol . TAuxBoardI2COpcode . kAuxBoardI2COpcode_readFlashResponse : text += StringLookup . GetString (23917 ) ;
text += ReadFlashResponse . ToString ( ) ;
break ;
case AuxBoardProtocol . TAuxBoardI2COpcode . kAuxBoardI2COpcode_writeFlash : text += StringLookup . GetString (23873 ) ;
text += WriteFlash . ToString ( ) ;
break ;
case AuxBoardProtocol . TAuxBoardI2COpcode . kAuxBoardI2COpcode_eraseFlash : text += StringLookup . GetString (23866 ) ;
text += EraseFlash . ToString ( ) ;
break ;
case AuxBoardProtocol . TAuxBoardI2COpcode . kAuxBoardI2COpcode_calibrateTempSensor : text += StringLookup . GetString (23831 ) ;
text += CalibrateTempSensor . ToString ( ) ;
break ;
case AuxBoardProtocol . TAuxBoardI2COpcode . kAuxBoardI2COpcode_readTempSensorTokenResponse : text += StringLookup . GetString (23809 ) ;
text += TempSensorTokenResponse . ToString ( ) ;
break ;
case AuxBoardProtocol . TAuxBoardI2COpcode . kAuxBoardI2COpcode_setTempSensorToken : text += StringLookup . GetString (24059 ) ;
text += SetTempSensorToken . ToString ( ) ;
break ;
}
// The closing text is appended for every opcode, including one with no case.
text += StringLookup . GetString (24020 ) ;
return text ;
}
}
