/*
 * Encodes and decodes a calibration command message: one message-id byte, then the command written
 * through EnumCodec, then a payload whose layout depends on the command. The methods serialize,
 * deserialize, serialLength and ToString each switch on Command and touch only the payload field
 * that case selects, so the other payload fields are ignored and may be null. serialLength must
 * mirror serialize exactly, because ToBytes sizes its buffer from it. FromBytes builds an instance
 * with the default constructor, which allocates every nested payload object, and then deserialize
 * fills in the one chosen by the command it reads.
 */
using System;
using System.Text;

public class TpcalCommandMessage : IRecordSerializer {
	private byte messageId;
	/// <summary>
	/// Drives every switch in this class; deserialize reads it from the buffer before the payload,
	/// so its decoded value decides how the bytes after it are interpreted.
	/// </summary>
	private EnumCodec.TPCALCommand command;
	private byte productionMode;
	/// <summary>
	/// Only the payload field matching command is meaningful at a time; the three plain byte fields
	/// serve EnableProductionCalMode, ReadMTPPage and ForceColorTuneState respectively.
	/// </summary>
	private TledStringRecord currentAndPwm;
	private KeyTagPair otpRead;
	private VariableByteBlock otpWrite;
	private FixedByteBlock2 mtpPageWrite;
	private byte mtpPageRead;
	private byte colorTuneState;
	private IdentifierVersionPair xDataRead;
	private CountedBlockWithId xDataWrite;
	private MoveOffChannelPayload offChannelMove;
	private StatusPayload statusRequest;
	public byte MessageId {
	    get { return messageId; } 
	    set { messageId = value; } 
	}
		
	public EnumCodec.TPCALCommand Command {
	    get { return command; } 
	    set { command = value; } 
	}
		
	/// <summary>Byte 1 of packet: 0 = Not in production mode, 1 = Production mode</summary>
	public byte ProductionMode {
	    get { return productionMode; } 
	    set { productionMode = value; } 
	}
		
	/// <summary>Bytes 1-n of packet: PWM and DC value</summary>
	public TledStringRecord CurrentAndPwm {
	    get { return currentAndPwm; } 
	    set { currentAndPwm = value; } 
	}
		
	/// <summary>Bytes 1-n of packet: OTP Address</summary>
	public KeyTagPair OtpRead {
	    get { return otpRead; } 
	    set { otpRead = value; } 
	}
		
	/// <summary>Bytes 1-n of packet: OTP Data</summary>
	public VariableByteBlock OtpWrite {
	    get { return otpWrite; } 
	    set { otpWrite = value; } 
	}
		
	/// <summary>Bytes 1-n of packet: MTP Address</summary>
	public FixedByteBlock2 MtpPageWrite {
	    get { return mtpPageWrite; } 
	    set { mtpPageWrite = value; } 
	}
		
	/// <summary>Bytes 1-n of packet: MTP Address</summary>
	public byte MtpPageRead {
	    get { return mtpPageRead; } 
	    set { mtpPageRead = value; } 
	}
		
	/// <summary>Bytes 1-n of packet: Forced color tune state</summary>
	public byte ColorTuneState {
	    get { return colorTuneState; } 
	    set { colorTuneState = value; } 
	}
		
	/// <summary>Bytes 1-n of packet: XDATA Address</summary>
	public IdentifierVersionPair XDataRead {
	    get { return xDataRead; } 
	    set { xDataRead = value; } 
	}
		
	/// <summary>Bytes 1-n of packet: XDATA Address</summary>
	public CountedBlockWithId XDataWrite {
	    get { return xDataWrite; } 
	    set { xDataWrite = value; } 
	}
		
	/// <summary>Bytes 1-n of packet: Request struct</summary>
	public MoveOffChannelPayload OffChannelMove {
	    get { return offChannelMove; } 
	    set { offChannelMove = value; } 
	}
		
	/// <summary>Bytes 1-n of packet: PCAL Status</summary>
	public StatusPayload StatusRequest {
	    get { return statusRequest; } 
	    set { statusRequest = value; } 
	}

	
	/// <summary>
	/// Allocates every nested payload object so that deserialize can call into whichever one the
	/// decoded command selects; the single-byte payload fields start at zero.
	/// </summary>
	public TpcalCommandMessage ()
	{
		currentAndPwm = new TledStringRecord();
		otpRead = new KeyTagPair();
		otpWrite = new VariableByteBlock();
		mtpPageWrite = new FixedByteBlock2();
		xDataRead = new IdentifierVersionPair();
		xDataWrite = new CountedBlockWithId();
		offChannelMove = new MoveOffChannelPayload();
		statusRequest = new StatusPayload();	}
	/// <summary>
	/// Leaves all nested payload objects null, so it suits only commands whose payload is a single
	/// byte. For ReadMTPPage or ForceColorTuneState the mode argument is still stored in
	/// productionMode, and the byte actually sent (mtpPageRead or colorTuneState) stays zero unless
	/// its property is set.
	/// </summary>
	public TpcalCommandMessage (byte id, EnumCodec.TPCALCommand cmd, byte mode)
	{
		messageId = id;
		command = cmd;
		productionMode = mode;
	}
	/// <summary>
	/// Each typed constructor sets just the given payload and leaves the others null, so cmd must
	/// be the command whose case uses that payload; for example, pairing a KeyTagPair with
	/// kPCALCommand_SetCurrentAndPWM makes serialize and serialLength dereference the null
	/// currentAndPwm and throw NullReferenceException.
	/// </summary>
	public TpcalCommandMessage (byte id, EnumCodec.TPCALCommand cmd, TledStringRecord payload)
	{
		messageId = id;
		command = cmd;
		currentAndPwm = payload;
	}
	public TpcalCommandMessage (byte id, EnumCodec.TPCALCommand cmd, KeyTagPair payload)
	{
		messageId = id;
		command = cmd;
		otpRead = payload;
	}
	public TpcalCommandMessage (byte id, EnumCodec.TPCALCommand cmd, VariableByteBlock payload)
	{
		messageId = id;
		command = cmd;
		otpWrite = payload;
	}
	public TpcalCommandMessage (byte id, EnumCodec.TPCALCommand cmd, FixedByteBlock2 payload)
	{
		messageId = id;
		command = cmd;
		mtpPageWrite = payload;
	}
	public TpcalCommandMessage (byte id, EnumCodec.TPCALCommand cmd, IdentifierVersionPair payload)
	{
		messageId = id;
		command = cmd;
		xDataRead = payload;
	}
	public TpcalCommandMessage (byte id, EnumCodec.TPCALCommand cmd, CountedBlockWithId payload)
	{
		messageId = id;
		command = cmd;
		xDataWrite = payload;
	}
	public TpcalCommandMessage (byte id, EnumCodec.TPCALCommand cmd, MoveOffChannelPayload payload)
	{
		messageId = id;
		command = cmd;
		offChannelMove = payload;
	}
	public TpcalCommandMessage (byte id, EnumCodec.TPCALCommand cmd, StatusPayload payload)
	{
		messageId = id;
		command = cmd;
		statusRequest = payload;
	}
	
	/// <summary>
	/// Serialize the current object into a sparse byte array and then return the array.
	/// </summary>
	public byte [] ToBytes () {
		// The buffer is exactly serialLength bytes, so any change to a case in serialize needs the
		// matching change in serialLength, or the written bytes no longer fit the buffer or leave
		// unused trailing zero bytes.
		byte [] data_value = new byte [serialLength()];
		serialize(data_value, 0);
		return data_value;
	}

	/// <summary>
	/// Serialize the instance of this object into a byte array.
	///
	/// Byte order is big endian (network byte order).
	/// </summary>
	public int serialize (byte [] _cgen_dest, int _cgen_offset) {
		// The id byte comes first, then the command encoding, whose byte count
		// EnumCodec.GetPcalCommandLength reports to serialLength.
		_cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, MessageId); 
		_cgen_offset = EnumCodec.WritePcalCommand(_cgen_dest, _cgen_offset, Command);
		
		// One payload at most is written, chosen by Command; a command with no case here writes
		// nothing after the command bytes. For example, kPCALCommand_MoveoOffChannel appends the
		// 5-byte MoveOffChannelPayload (a channel byte plus a 32-bit timeout).
		switch (Command) {
			case EnumCodec.TPCALCommand.kPCALCommand_EnableProductionCalMode: 
				_cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, ProductionMode); 
				break;
			
			case EnumCodec.TPCALCommand.kPCALCommand_SetCurrentAndPWM: 
				_cgen_offset = CurrentAndPwm.serialize(_cgen_dest, _cgen_offset); 
				break;
			
			case EnumCodec.TPCALCommand.kPCALCommand_ReadOTP: 
				_cgen_offset = OtpRead.serialize(_cgen_dest, _cgen_offset); 
				break;
			
			case EnumCodec.TPCALCommand.kPCALCommand_WriteToOTP: 
				_cgen_offset = OtpWrite.serialize(_cgen_dest, _cgen_offset); 
				break;
			
			case EnumCodec.TPCALCommand.kPCALCommand_WriteMTPPage: 
				_cgen_offset = MtpPageWrite.serialize(_cgen_dest, _cgen_offset); 
				break;
			
			case EnumCodec.TPCALCommand.kPCALCommand_ReadMTPPage: 
				_cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, MtpPageRead); 
				break;
			
			case EnumCodec.TPCALCommand.kPCALCommand_ForceColorTuneState: 
				_cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, ColorTuneState); 
				break;
			
			case EnumCodec.TPCALCommand.kPCALCommand_ReadXData: 
				_cgen_offset = XDataRead.serialize(_cgen_dest, _cgen_offset); 
				break;
			
			case EnumCodec.TPCALCommand.kPCALCommand_WriteXData: 
				_cgen_offset = XDataWrite.serialize(_cgen_dest, _cgen_offset); 
				break;
			
			case EnumCodec.TPCALCommand.kPCALCommand_MoveoOffChannel: 
				_cgen_offset = OffChannelMove.serialize(_cgen_dest, _cgen_offset); 
				break;
			
			case EnumCodec.TPCALCommand.kPCALCommand_PCALStatus: 
				_cgen_offset = StatusRequest.serialize(_cgen_dest, _cgen_offset); 
				break;
			
		} // end of switch statement.
		
		// Returns the offset just past the last byte written, so a caller can append further data
		// at that position.
		return _cgen_offset;
	}

	/// <summary>
	/// Create and deserialize a new instance of this object from a byte array.
	/// </summary>
	public static TpcalCommandMessage FromBytes (byte [] bytes) {
		return FromBytes(bytes, 0);
	}

	/// <summary>
	/// Create and deserialize a new instance of this object from a byte array at a given offset.
	/// </summary>
	public static TpcalCommandMessage FromBytes (byte [] bytes, int offset) 
	{
		// The default constructor is needed here because it pre-allocates the nested payload
		// objects whose deserialize methods the switch below calls.
		TpcalCommandMessage the_value = new TpcalCommandMessage();
		the_value.deserialize(bytes, offset);
		return the_value;
	}
	
	/// <summary>
	/// Deserialize an instance of this object from a byte array.
	/// Byte order is big endian (network byte order).
	/// </summary>
	public int deserialize (byte [] _cgen_src, int _cgen_offset) 
	{
		_cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out messageId);			
		// The command must be decoded before the switch, since its value picks which payload
		// reader consumes the remaining bytes.
		_cgen_offset = EnumCodec.ReadPcalCommand(_cgen_src, _cgen_offset, out command);			
		
		// A command with no case reads no payload, leaving the offset right after the command
		// bytes and the payload fields at their defaults.
		switch (Command) {
			case EnumCodec.TPCALCommand.kPCALCommand_EnableProductionCalMode: 
				_cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out productionMode);			
				break;
			
			case EnumCodec.TPCALCommand.kPCALCommand_SetCurrentAndPWM: 
				_cgen_offset = CurrentAndPwm.deserialize(_cgen_src, _cgen_offset); 
				break;
			
			case EnumCodec.TPCALCommand.kPCALCommand_ReadOTP: 
				_cgen_offset = OtpRead.deserialize(_cgen_src, _cgen_offset); 
				break;
			
			case EnumCodec.TPCALCommand.kPCALCommand_WriteToOTP: 
				_cgen_offset = OtpWrite.deserialize(_cgen_src, _cgen_offset); 
				break;
			
			case EnumCodec.TPCALCommand.kPCALCommand_WriteMTPPage: 
				_cgen_offset = MtpPageWrite.deserialize(_cgen_src, _cgen_offset); 
				break;
			
			case EnumCodec.TPCALCommand.kPCALCommand_ReadMTPPage: 
				_cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out mtpPageRead);			
				break;
			
			case EnumCodec.TPCALCommand.kPCALCommand_ForceColorTuneState: 
				_cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out colorTuneState);			
				break;
			
			case EnumCodec.TPCALCommand.kPCALCommand_ReadXData: 
				_cgen_offset = XDataRead.deserialize(_cgen_src, _cgen_offset); 
				break;
			
			case EnumCodec.TPCALCommand.kPCALCommand_WriteXData: 
				_cgen_offset = XDataWrite.deserialize(_cgen_src, _cgen_offset); 
				break;
			
			case EnumCodec.TPCALCommand.kPCALCommand_MoveoOffChannel: 
				_cgen_offset = OffChannelMove.deserialize(_cgen_src, _cgen_offset); 
				break;
			
			case EnumCodec.TPCALCommand.kPCALCommand_PCALStatus: 
				_cgen_offset = StatusRequest.deserialize(_cgen_src, _cgen_offset); 
				break;
			
		} // End of command switch statement 
		
		// Offset past the last byte consumed, letting a caller continue parsing a larger buffer
		// from there.
		return _cgen_offset;
	} // End of deserialize method.


	/// <summary>
	/// Get the total serialized length of this object.
	/// </summary>
	public int serialLength () {
		int serial_length = 0;
		// One byte for messageId, matching the first write in serialize.
		serial_length++;
		serial_length += EnumCodec.GetPcalCommandLength(Command);
		// Mirrors the switch in serialize case for case. Worked example: with a command encoding
		// of c bytes, EnableProductionCalMode gives 1 + c + 1 and MoveoOffChannel gives 1 + c + 5.
		switch (Command) {
			case EnumCodec.TPCALCommand.kPCALCommand_EnableProductionCalMode: 
				serial_length++;
				break;
			
			case EnumCodec.TPCALCommand.kPCALCommand_SetCurrentAndPWM: 
				serial_length += CurrentAndPwm.serialLength(); 
				break;
			
			case EnumCodec.TPCALCommand.kPCALCommand_ReadOTP: 
				serial_length += OtpRead.serialLength(); 
				break;
			
			case EnumCodec.TPCALCommand.kPCALCommand_WriteToOTP: 
				serial_length += OtpWrite.serialLength(); 
				break;
			
			case EnumCodec.TPCALCommand.kPCALCommand_WriteMTPPage: 
				serial_length += MtpPageWrite.serialLength(); 
				break;
			
			case EnumCodec.TPCALCommand.kPCALCommand_ReadMTPPage: 
				serial_length++;
				break;
			
			case EnumCodec.TPCALCommand.kPCALCommand_ForceColorTuneState: 
				serial_length++;
				break;
			
			case EnumCodec.TPCALCommand.kPCALCommand_ReadXData: 
				serial_length += XDataRead.serialLength(); 
				break;
			
			case EnumCodec.TPCALCommand.kPCALCommand_WriteXData: 
				serial_length += XDataWrite.serialLength(); 
				break;
			
			case EnumCodec.TPCALCommand.kPCALCommand_MoveoOffChannel: 
				serial_length += OffChannelMove.serialLength(); 
				break;
			
			case EnumCodec.TPCALCommand.kPCALCommand_PCALStatus: 
				serial_length += StatusRequest.serialLength(); 
				break;
			
		} // end of switch statement.
		
		return serial_length;
	} // End of serialLength method.


	/// <summary>
	/// Output a string representation of this object.
	/// </summary>
	public override string ToString () 
	{
		// Builds the text from StringLookup entries placed around the field values; the numeric
		// format strings passed to ToString also come from StringLookup.
		string str = StringLookup.GetString(23614);
	
	    str += StringLookup.GetString(21445);
	    
	    str += StringLookup.GetString(23326) +  (MessageId.ToString(StringLookup.GetString(23495)));
	    str += StringLookup.GetString(23589);
		str += StringLookup.GetString(23612);
		// Boxing and then calling ToString yields the enum member's name, or its number if the
		// value has no named member.
		str += ((object)Command).ToString();
		str += StringLookup.GetString(23589);
		str += StringLookup.GetString(20540);
	    
	    // Only the payload selected by Command is appended, using the nested object's own ToString
	    // for record payloads; commands without a case add no payload text.
	    switch (Command) {
			case EnumCodec.TPCALCommand.kPCALCommand_EnableProductionCalMode: 
				str += StringLookup.GetString(19812);
				str += StringLookup.GetString(23326);
				str += ProductionMode.ToString(StringLookup.GetString(23495));
				break;
			
			case EnumCodec.TPCALCommand.kPCALCommand_SetCurrentAndPWM: 
				str += StringLookup.GetString(19799);
				str += CurrentAndPwm.ToString(); 
				break;
			
			case EnumCodec.TPCALCommand.kPCALCommand_ReadOTP: 
				str += StringLookup.GetString(19785);
				str += OtpRead.ToString(); 
				break;
			
			case EnumCodec.TPCALCommand.kPCALCommand_WriteToOTP: 
				str += StringLookup.GetString(19748);
				str += OtpWrite.ToString(); 
				break;
			
			case EnumCodec.TPCALCommand.kPCALCommand_WriteMTPPage: 
				str += StringLookup.GetString(19728);
				str += MtpPageWrite.ToString(); 
				break;
			
			case EnumCodec.TPCALCommand.kPCALCommand_ReadMTPPage: 
				str += StringLookup.GetString(21391);
			    
			    str += StringLookup.GetString(23326) +  (MtpPageRead.ToString(StringLookup.GetString(23495)));
				break;
			
			case EnumCodec.TPCALCommand.kPCALCommand_ForceColorTuneState: 
				str += StringLookup.GetString(19724);
			    
			    str += StringLookup.GetString(23326) +  (ColorTuneState.ToString(StringLookup.GetString(23495)));
				break;
			
			case EnumCodec.TPCALCommand.kPCALCommand_ReadXData: 
				str += StringLookup.GetString(19963);
				str += XDataRead.ToString(); 
				break;
			
			case EnumCodec.TPCALCommand.kPCALCommand_WriteXData: 
				str += StringLookup.GetString(19924);
				str += XDataWrite.ToString(); 
				break;
			
			case EnumCodec.TPCALCommand.kPCALCommand_MoveoOffChannel: 
				str += StringLookup.GetString(19918);
				str += OffChannelMove.ToString(); 
				break;
			
			case EnumCodec.TPCALCommand.kPCALCommand_PCALStatus: 
				str += StringLookup.GetString(19886);
				str += StatusRequest.ToString(); 
				break;
			
		} // end of switch statement. 		   		
		// The closing lookup string is appended after the switch whichever case ran.
		str += StringLookup.GetString(24020);

		return str;
	}
	
}
