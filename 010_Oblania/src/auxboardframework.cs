/*
 * Encodes and decodes binary records for firmware update results and status, factory test mode,
 * two one-byte heartbeat values, a command message whose payload depends on its command type, and
 * an envelope around a TesterPacket. Each class follows one pattern. serialLength adds up the size
 * of each field, and ToBytes allocates exactly that many bytes and calls serialize at offset 0.
 * serialize and deserialize visit the fields in the same order, and each codec call returns the
 * offset just past the bytes it handled. FromBytes and FromBytesAt build a default instance and
 * fill it through deserialize, so a default constructor must create any nested object that
 * deserialize reads into.
 */
using System;

/// <summary>
/// Wire layout is the token packet first, then the status enum, then one trailing byte.
/// </summary>
public class FwUpdateResponse : IRecordSerializer
{
	private VersionInfo	fmMidplaneBoardToken;
	private EnumCodec.TAuxBoardFWUpdateStatus	fAuxBoardUpdateStatus;
	private Byte	fsBoardType;

	public	VersionInfo	Token{
		get{ return fmMidplaneBoardToken; }
		set{ fmMidplaneBoardToken = value; }
	}

	public	EnumCodec.TAuxBoardFWUpdateStatus	Status{
		get{ return fAuxBoardUpdateStatus; }
		set{ fAuxBoardUpdateStatus = value; }
	}

	/// <summary>
	/// Progress reads and writes fsBoardType, the field that serialize emits as the final single
	/// byte.
	/// </summary>
	public	Byte	Progress{
		get{ return fsBoardType; }
		set{ fsBoardType = value; }
	}

	/// <summary>
	/// Creates the token so that deserialize can call ReadPacket on it; FromBytesAt relies on this
	/// because it starts from this constructor.
	/// </summary>
	public FwUpdateResponse()
	{
		fmMidplaneBoardToken = new VersionInfo();
	}

	/// <summary>
	/// Stores the token as given; serialize, serialLength and ToString all call into it, so it must
	/// be set before any of them run.
	/// </summary>
	public FwUpdateResponse(VersionInfo pMidplaneBoardToken, EnumCodec.TAuxBoardFWUpdateStatus pAuxBoardUpdateStatus, Byte pBoardType)
	{
		fmMidplaneBoardToken = pMidplaneBoardToken;
		fAuxBoardUpdateStatus = pAuxBoardUpdateStatus;
		fsBoardType = pBoardType;
	}

	/// <summary>
	/// The buffer size comes from serialLength, so that sum must count exactly the bytes serialize
	/// writes; if the two disagreed, the array would be too short or would end with unused bytes.
	/// </summary>
	public Byte[] ToBytes()
	{
		Byte[] buffer = new Byte[this.serialLength()];
		this.serialize( buffer, 0 );
		return buffer;
	}

	/// <summary>
	/// Writes starting at the given offset and returns the offset just past the last byte, so
	/// records can be packed back to back in a larger buffer; the caller must leave serialLength()
	/// bytes of room from that offset.
	/// </summary>
	public int serialize(Byte[] _cgen_dest, int _cgen_offset)
	{
		_cgen_offset = fmMidplaneBoardToken.WritePacket( _cgen_dest, _cgen_offset);
		_cgen_offset = EnumCodec.WriteAuxBoardFwUpdateStatus(_cgen_dest, _cgen_offset, fAuxBoardUpdateStatus);
		_cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, fsBoardType);

		return _cgen_offset;
	}

	public static FwUpdateResponse FromBytes(Byte[] _cgen_src)
	{
		return FromBytesAt(_cgen_src, 0);
	}

	/// <summary>
	/// The end offset returned by deserialize is dropped here; a caller that needs to know how many
	/// bytes were consumed must call deserialize on an instance instead.
	/// </summary>
	public static FwUpdateResponse FromBytesAt(Byte[] _cgen_src, int _cgen_offset)
	{
		FwUpdateResponse _cgen_retVal = new FwUpdateResponse();
		_cgen_retVal.deserialize(_cgen_src, _cgen_offset);
		return _cgen_retVal;
	}	

	/// <summary>
	/// Reads in the same order serialize writes (token, status, byte); changing one order without
	/// the other shifts every later field.
	/// </summary>
	public int deserialize(Byte[] _cgen_src, int _cgen_offset)
	{
		_cgen_offset = fmMidplaneBoardToken.ReadPacket(_cgen_src, _cgen_offset);
		_cgen_offset = EnumCodec.ReadAuxBoardFwUpdateStatus(_cgen_src, _cgen_offset, out fAuxBoardUpdateStatus);
		_cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out fsBoardType);

		return _cgen_offset;
	}

	/// <summary>
	/// With a token PacketLength of T and a status size of S, the record is T + S + 1 bytes, where
	/// the 1 is the byte written by WriteByte; S is requested from EnumCodec for the current status
	/// value, not assumed.
	/// </summary>
	public int serialLength()
	{
		int _cgen_serial_len = 0;
		_cgen_serial_len += fmMidplaneBoardToken.PacketLength();
		_cgen_serial_len += EnumCodec.GetAuxBoardFwUpdateStatusSize(fAuxBoardUpdateStatus);
		_cgen_serial_len += 1;

		return _cgen_serial_len;
	}

	/// <summary>
	/// Builds JSON-like text keyed by field names, with values written as they format; the "F0"
	/// format gives plain integer digits, so a byte of 7 prints as 7.
	/// </summary>
	public override String ToString()
	{
		String _cgen_ret_string = "";
		_cgen_ret_string += "{";
		_cgen_ret_string += "\"mMidplaneBoardToken\" : "; 
		_cgen_ret_string += fmMidplaneBoardToken.ToString();
		_cgen_ret_string += ", ";
		_cgen_ret_string += "\"AuxBoardUpdateStatus\" : "; 
		_cgen_ret_string += fAuxBoardUpdateStatus.ToString();
		_cgen_ret_string += ", ";
		_cgen_ret_string += "\"sBoardType\" : "; 
		_cgen_ret_string += fsBoardType.ToString("F0");
		_cgen_ret_string += "}";

		return _cgen_ret_string;
	}
}

/// <summary>
/// Wire layout is the status enum followed by a 16-bit value; there are no nested objects, so the
/// default constructor has nothing to allocate.
/// </summary>
public class FwUpdateStatusMessage : IRecordSerializer
{
	private EnumCodec.TAuxBoardFWUpdateStatus	fAuxBoardUpdateStatus;
	private UInt16	fsPiUpdateToken;

	public	EnumCodec.TAuxBoardFWUpdateStatus	Status{
		get{ return fAuxBoardUpdateStatus; }
		set{ fAuxBoardUpdateStatus = value; }
	}

	/// <summary>
	/// Checksum reads and writes fsPiUpdateToken, the two-byte field written by WriteUInt16.
	/// </summary>
	public	UInt16	Checksum{
		get{ return fsPiUpdateToken; }
		set{ fsPiUpdateToken = value; }
	}

	public FwUpdateStatusMessage()
	{
	}

	public FwUpdateStatusMessage(EnumCodec.TAuxBoardFWUpdateStatus pAuxBoardUpdateStatus, UInt16 psPiUpdateToken)
	{
		fAuxBoardUpdateStatus = pAuxBoardUpdateStatus;
		fsPiUpdateToken = psPiUpdateToken;
	}

	public Byte[] ToBytes()
	{
		Byte[] buffer = new Byte[this.serialLength()];
		this.serialize( buffer, 0 );
		return buffer;
	}

	public int serialize(Byte[] _cgen_dest, int _cgen_offset)
	{
		_cgen_offset = EnumCodec.WriteAuxBoardFwUpdateStatus(_cgen_dest, _cgen_offset, fAuxBoardUpdateStatus);
		_cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, fsPiUpdateToken);

		return _cgen_offset;
	}

	public static FwUpdateStatusMessage FromBytes(Byte[] _cgen_src)
	{
		return FromBytesAt(_cgen_src, 0);
	}

	public static FwUpdateStatusMessage FromBytesAt(Byte[] _cgen_src, int _cgen_offset)
	{
		FwUpdateStatusMessage _cgen_retVal = new FwUpdateStatusMessage();
		_cgen_retVal.deserialize(_cgen_src, _cgen_offset);
		return _cgen_retVal;
	}	

	public int deserialize(Byte[] _cgen_src, int _cgen_offset)
	{
		_cgen_offset = EnumCodec.ReadAuxBoardFwUpdateStatus(_cgen_src, _cgen_offset, out fAuxBoardUpdateStatus);
		_cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out fsPiUpdateToken);

		return _cgen_offset;
	}

	/// <summary>
	/// For a status size of S, the record is S + 2 bytes; the 2 must stay in step with the
	/// WriteUInt16 and ReadUInt16 calls.
	/// </summary>
	public int serialLength()
	{
		int _cgen_serial_len = 0;
		_cgen_serial_len += EnumCodec.GetAuxBoardFwUpdateStatusSize(fAuxBoardUpdateStatus);
		_cgen_serial_len += 2;

		return _cgen_serial_len;
	}

	public override String ToString()
	{
		String _cgen_ret_string = "";
		_cgen_ret_string += "{";
		_cgen_ret_string += "\"AuxBoardUpdateStatus\" : "; 
		_cgen_ret_string += fAuxBoardUpdateStatus.ToString();
		_cgen_ret_string += ", ";
		_cgen_ret_string += "\"sPiUpdateToken\" : "; 
		_cgen_ret_string += fsPiUpdateToken.ToString("F0");
		_cgen_ret_string += "}";

		return _cgen_ret_string;
	}
}

/// <summary>
/// Holds one enum field, so the whole record length is whatever EnumCodec reports as the size of
/// that status value.
/// </summary>
public class FactoryTestModeMessage : IRecordSerializer
{
	private EnumCodec.TFactoryTestModeStatus	eFactoryModeStatus;

	public	EnumCodec.TFactoryTestModeStatus	TestMode{
		get{ return eFactoryModeStatus; }
		set{ eFactoryModeStatus = value; }
	}

	public FactoryTestModeMessage()
	{
	}

	public FactoryTestModeMessage(EnumCodec.TFactoryTestModeStatus peFactoryModeStatus)
	{
		eFactoryModeStatus = peFactoryModeStatus;
	}

	public Byte[] ToBytes()
	{
		Byte[] buffer = new Byte[this.serialLength()];
		this.serialize( buffer, 0 );
		return buffer;
	}

	public int serialize(Byte[] _cgen_dest, int _cgen_offset)
	{
		_cgen_offset = EnumCodec.WriteFactoryTestModeStatus(_cgen_dest, _cgen_offset, eFactoryModeStatus);

		return _cgen_offset;
	}

	public static FactoryTestModeMessage FromBytes(Byte[] _cgen_src)
	{
		return FromBytesAt(_cgen_src, 0);
	}

	public static FactoryTestModeMessage FromBytesAt(Byte[] _cgen_src, int _cgen_offset)
	{
		FactoryTestModeMessage _cgen_retVal = new FactoryTestModeMessage();
		_cgen_retVal.deserialize(_cgen_src, _cgen_offset);
		return _cgen_retVal;
	}	

	public int deserialize(Byte[] _cgen_src, int _cgen_offset)
	{
		_cgen_offset = EnumCodec.ReadFactoryTestModeStatus(_cgen_src, _cgen_offset, out eFactoryModeStatus);

		return _cgen_offset;
	}

	public int serialLength()
	{
		int _cgen_serial_len = 0;
		_cgen_serial_len += EnumCodec.GetFactoryTestModeStatusSize(eFactoryModeStatus);

		return _cgen_serial_len;
	}

	public override String ToString()
	{
		String _cgen_ret_string = "";
		_cgen_ret_string += "{";
		_cgen_ret_string += "\"eFactoryModeStatus\" : "; 
		_cgen_ret_string += eFactoryModeStatus.ToString();
		_cgen_ret_string += "}";

		return _cgen_ret_string;
	}
}

/// <summary>
/// Carries a single byte; its length is the constant 1, matching the single WriteByte call.
/// </summary>
public class HeartbeatDisable : IRecordSerializer
{
	private Byte	bHeartbeatState;

	public	Byte	Value{
		get{ return bHeartbeatState; }
		set{ bHeartbeatState = value; }
	}

	public HeartbeatDisable()
	{
	}

	public HeartbeatDisable(Byte pbHeartbeatState)
	{
		bHeartbeatState = pbHeartbeatState;
	}

	public Byte[] ToBytes()
	{
		Byte[] buffer = new Byte[this.serialLength()];
		this.serialize( buffer, 0 );
		return buffer;
	}

	public int serialize(Byte[] _cgen_dest, int _cgen_offset)
	{
		_cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, bHeartbeatState);

		return _cgen_offset;
	}

	public static HeartbeatDisable FromBytes(Byte[] _cgen_src)
	{
		return FromBytesAt(_cgen_src, 0);
	}

	public static HeartbeatDisable FromBytesAt(Byte[] _cgen_src, int _cgen_offset)
	{
		HeartbeatDisable _cgen_retVal = new HeartbeatDisable();
		_cgen_retVal.deserialize(_cgen_src, _cgen_offset);
		return _cgen_retVal;
	}	

	public int deserialize(Byte[] _cgen_src, int _cgen_offset)
	{
		_cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out bHeartbeatState);

		return _cgen_offset;
	}

	public int serialLength()
	{
		int _cgen_serial_len = 0;
		_cgen_serial_len += 1;

		return _cgen_serial_len;
	}

	public override String ToString()
	{
		String _cgen_ret_string = "";
		_cgen_ret_string += "{";
		_cgen_ret_string += "\"bHeartbeatState\" : "; 
		_cgen_ret_string += bHeartbeatState.ToString("F0");
		_cgen_ret_string += "}";

		return _cgen_ret_string;
	}
}

/// <summary>
/// Uses exactly the same one-byte layout as HeartbeatDisable, so the bytes alone cannot tell the
/// two records apart; which FromBytes the caller picks decides the type.
/// </summary>
public class HeartbeatState : IRecordSerializer
{
	private Byte	bHeartbeatState;

	public	Byte	Counter{
		get{ return bHeartbeatState; }
		set{ bHeartbeatState = value; }
	}

	public HeartbeatState()
	{
	}

	public HeartbeatState(Byte pbHeartbeatState)
	{
		bHeartbeatState = pbHeartbeatState;
	}

	public Byte[] ToBytes()
	{
		Byte[] buffer = new Byte[this.serialLength()];
		this.serialize( buffer, 0 );
		return buffer;
	}

	public int serialize(Byte[] _cgen_dest, int _cgen_offset)
	{
		_cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, bHeartbeatState);

		return _cgen_offset;
	}

	public static HeartbeatState FromBytes(Byte[] _cgen_src)
	{
		return FromBytesAt(_cgen_src, 0);
	}

	public static HeartbeatState FromBytesAt(Byte[] _cgen_src, int _cgen_offset)
	{
		HeartbeatState _cgen_retVal = new HeartbeatState();
		_cgen_retVal.deserialize(_cgen_src, _cgen_offset);
		return _cgen_retVal;
	}	

	public int deserialize(Byte[] _cgen_src, int _cgen_offset)
	{
		_cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out bHeartbeatState);

		return _cgen_offset;
	}

	public int serialLength()
	{
		int _cgen_serial_len = 0;
		_cgen_serial_len += 1;

		return _cgen_serial_len;
	}

	public override String ToString()
	{
		String _cgen_ret_string = "";
		_cgen_ret_string += "{";
		_cgen_ret_string += "\"bHeartbeatState\" : "; 
		_cgen_ret_string += bHeartbeatState.ToString("F0");
		_cgen_ret_string += "}";

		return _cgen_ret_string;
	}
}

/// <summary>
/// Tagged record: a status enum and a type enum, then a payload chosen by the type, either the I2C
/// message or the command.
/// </summary>
public class AuxBoardMessage : IRecordSerializer
{
	private EnumCodec.TAuxBoardCommandStatus	eAuxBoardCommandStatus;
	private EnumCodec.TAuxBoardCommandType	eAuxBoardCommandType;
	private AuxBoardI2CMessage	tAuxBoardI2CData;
	private AuxBoardCommand	tAuxBoardData;

	public	EnumCodec.TAuxBoardCommandStatus	CommandStatus{
		get{ return eAuxBoardCommandStatus; }
		set{ eAuxBoardCommandStatus = value; }
	}

	public	EnumCodec.TAuxBoardCommandType	CommandType{
		get{ return eAuxBoardCommandType; }
		set{ eAuxBoardCommandType = value; }
	}

	public	AuxBoardI2CMessage	I2cMessage{
		get{ return tAuxBoardI2CData; }
		set{ tAuxBoardI2CData = value; }
	}

	public	AuxBoardCommand	Command{
		get{ return tAuxBoardData; }
		set{ tAuxBoardData = value; }
	}

	/// <summary>
	/// Allocates both payload objects because deserialize picks one of them only after reading the
	/// type from the bytes.
	/// </summary>
	public AuxBoardMessage()
	{
		tAuxBoardI2CData = new AuxBoardI2CMessage();
		tAuxBoardData = new AuxBoardCommand();
	}

	/// <summary>
	/// Sets only the I2C payload and leaves tAuxBoardData unassigned, so this overload pairs with a
	/// CommandType of kAuxBoardCommandType_i2cMessage, where serialize and serialLength touch only
	/// the I2C payload.
	/// </summary>
	public AuxBoardMessage(EnumCodec.TAuxBoardCommandStatus peAuxBoardCommandStatus, EnumCodec.TAuxBoardCommandType peAuxBoardCommandType, AuxBoardI2CMessage ptAuxBoardI2CData)
	{
		eAuxBoardCommandStatus = peAuxBoardCommandStatus;
		eAuxBoardCommandType = peAuxBoardCommandType;
		tAuxBoardI2CData = ptAuxBoardI2CData;
	}

	/// <summary>
	/// Sets only the command payload and leaves tAuxBoardI2CData unassigned, so this overload pairs
	/// with kAuxBoardCommandType_n2Message.
	/// </summary>
	public AuxBoardMessage(EnumCodec.TAuxBoardCommandStatus peAuxBoardCommandStatus, EnumCodec.TAuxBoardCommandType peAuxBoardCommandType, AuxBoardCommand ptAuxBoardData)
	{
		eAuxBoardCommandStatus = peAuxBoardCommandStatus;
		eAuxBoardCommandType = peAuxBoardCommandType;
		tAuxBoardData = ptAuxBoardData;
	}

	public Byte[] ToBytes()
	{
		Byte[] buffer = new Byte[this.serialLength()];
		this.serialize( buffer, 0 );
		return buffer;
	}

	/// <summary>
	/// Status and type go first so a reader learns the type before reaching the payload; the switch
	/// then writes only the payload that matches the type, and any other type value ends the record
	/// after the two enums.
	/// </summary>
	public int serialize(Byte[] _cgen_dest, int _cgen_offset)
	{
		_cgen_offset = EnumCodec.WriteTAuxBoardCommandStatus(_cgen_dest, _cgen_offset, eAuxBoardCommandStatus);
		_cgen_offset = EnumCodec.WriteTAuxBoardCommandType(_cgen_dest, _cgen_offset, eAuxBoardCommandType);

		switch(eAuxBoardCommandType)
		{
			case EnumCodec.TAuxBoardCommandType.kAuxBoardCommandType_i2cMessage:
				_cgen_offset = tAuxBoardI2CData.WriteFrame( _cgen_dest, _cgen_offset);
				break;
				
			case EnumCodec.TAuxBoardCommandType.kAuxBoardCommandType_n2Message:
				_cgen_offset = tAuxBoardData.serialize( _cgen_dest, _cgen_offset);
				break;

		}
		return _cgen_offset;
	}

	public static AuxBoardMessage FromBytes(Byte[] _cgen_src)
	{
		return FromBytesAt(_cgen_src, 0);
	}

	public static AuxBoardMessage FromBytesAt(Byte[] _cgen_src, int _cgen_offset)
	{
		AuxBoardMessage _cgen_retVal = new AuxBoardMessage();
		_cgen_retVal.deserialize(_cgen_src, _cgen_offset);
		return _cgen_retVal;
	}	

	/// <summary>
	/// The type is read before the switch, so the branch is chosen from the bytes just decoded;
	/// only the matching payload object is overwritten, and the other one keeps whatever it held.
	/// </summary>
	public int deserialize(Byte[] _cgen_src, int _cgen_offset)
	{
		_cgen_offset = EnumCodec.ReadTAuxBoardCommandStatus(_cgen_src, _cgen_offset, out eAuxBoardCommandStatus);
		_cgen_offset = EnumCodec.ReadTAuxBoardCommandType(_cgen_src, _cgen_offset, out eAuxBoardCommandType);

		switch(eAuxBoardCommandType)
		{
			case EnumCodec.TAuxBoardCommandType.kAuxBoardCommandType_i2cMessage:
				_cgen_offset = tAuxBoardI2CData.ReadFrame(_cgen_src, _cgen_offset);
				break;
				
			case EnumCodec.TAuxBoardCommandType.kAuxBoardCommandType_n2Message:
				_cgen_offset = tAuxBoardData.deserialize(_cgen_src, _cgen_offset);
				break;

		}
		return _cgen_offset;
	}

	/// <summary>
	/// Repeats the switch from serialize so the length covers the same fields. For example, with
	/// n2Message the length is status size + type size + tAuxBoardData.serialLength(), and the I2C
	/// payload adds nothing.
	/// </summary>
	public int serialLength()
	{
		int _cgen_serial_len = 0;
		_cgen_serial_len += EnumCodec.GetTAuxBoardCommandStatusSize(eAuxBoardCommandStatus);
		_cgen_serial_len += EnumCodec.GetTAuxBoardCommandTypeSize(eAuxBoardCommandType);

		switch(eAuxBoardCommandType)
		{
			case EnumCodec.TAuxBoardCommandType.kAuxBoardCommandType_i2cMessage:
				_cgen_serial_len += tAuxBoardI2CData.FrameLength();
				break;
				
			case EnumCodec.TAuxBoardCommandType.kAuxBoardCommandType_n2Message:
				_cgen_serial_len += tAuxBoardData.serialLength();
				break;

		}
		return _cgen_serial_len;
	}

	/// <summary>
	/// Lists both enums and then only the payload selected by the current type, under that
	/// payload's field name.
	/// </summary>
	public override String ToString()
	{
		String _cgen_ret_string = "";
		_cgen_ret_string += "{";
		_cgen_ret_string += "\"eAuxBoardCommandStatus\" : "; 
		_cgen_ret_string += eAuxBoardCommandStatus.ToString();
		_cgen_ret_string += ", ";
		_cgen_ret_string += "\"eAuxBoardCommandType\" : "; 
		_cgen_ret_string += eAuxBoardCommandType.ToString();
		_cgen_ret_string += ", ";

		switch (eAuxBoardCommandType)
		{
			case EnumCodec.TAuxBoardCommandType.kAuxBoardCommandType_i2cMessage:
				_cgen_ret_string += "\"tAuxBoardI2CData\" : ";
				_cgen_ret_string += tAuxBoardI2CData.ToString();
				break;
			case EnumCodec.TAuxBoardCommandType.kAuxBoardCommandType_n2Message:
				_cgen_ret_string += "\"tAuxBoardData\" : ";
				_cgen_ret_string += tAuxBoardData.ToString();
				break;

		}
		_cgen_ret_string += "}";

		return _cgen_ret_string;
	}
}

/// <summary>
/// Wraps one TesterPacket and hands its whole layout to WriteField, ReadField and FieldLength, so
/// the record length equals the packet's FieldLength.
/// </summary>
public class AuxBoardEnvelope : IRecordSerializer
{
	private TesterPacket lpApuCmdOrStatus;

	public	TesterPacket	Payload{
		get{ return lpApuCmdOrStatus; }
		set{ lpApuCmdOrStatus = value; }
	}

	/// <summary>
	/// Creates the packet so that deserialize can call ReadField on it when the envelope is built
	/// through FromBytesAt.
	/// </summary>
	public AuxBoardEnvelope()
	{
		lpApuCmdOrStatus = new TesterPacket();
	}

	/// <summary>
	/// Stores the packet as given; every other member calls into it, so it must be set before
	/// serialize, serialLength or ToString runs.
	/// </summary>
	public AuxBoardEnvelope(TesterPacket plpApuCmdOrStatus)
	{
		lpApuCmdOrStatus = plpApuCmdOrStatus;
	}

	public Byte[] ToBytes()
	{
		Byte[] buffer = new Byte[this.serialLength()];
		this.serialize( buffer, 0 );
		return buffer;
	}

	public int serialize(Byte[] _cgen_dest, int _cgen_offset)
	{
		_cgen_offset = lpApuCmdOrStatus.WriteField( _cgen_dest, _cgen_offset);

		return _cgen_offset;
	}

	public static AuxBoardEnvelope FromBytes(Byte[] _cgen_src)
	{
		return FromBytesAt(_cgen_src, 0);
	}

	public static AuxBoardEnvelope FromBytesAt(Byte[] _cgen_src, int _cgen_offset)
	{
		AuxBoardEnvelope _cgen_retVal = new AuxBoardEnvelope();
		_cgen_retVal.deserialize(_cgen_src, _cgen_offset);
		return _cgen_retVal;
	}	

	public int deserialize(Byte[] _cgen_src, int _cgen_offset)
	{
		_cgen_offset = lpApuCmdOrStatus.ReadField(_cgen_src, _cgen_offset);

		return _cgen_offset;
	}

	public int serialLength()
	{
		int _cgen_serial_len = 0;
		_cgen_serial_len += lpApuCmdOrStatus.FieldLength();

		return _cgen_serial_len;
	}

	public override String ToString()
	{
		String _cgen_ret_string = "";
		_cgen_ret_string += "{";
		_cgen_ret_string += "\"lpApuCmdOrStatus\" : "; 
		_cgen_ret_string += lpApuCmdOrStatus.ToString();
		_cgen_ret_string += "}";

		return _cgen_ret_string;
	}
}
