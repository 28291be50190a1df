/// <summary>
/// Encodes a command made of an opcode and an opcode-selected payload, and wraps it unchanged as a
/// request or a response. SetDCOutSenseCommand writes the opcode through EnumCodec and then one of
/// three payloads: a WordPair for either threshold opcode, an OverloadStatus for GetOverloadStuff,
/// or nothing for any other opcode. serialLength, deserialize and ToString branch on the opcode the
/// same way. Smaller records carry one or two words, or two codes, a lamp-status enum and a
/// duration, in a fixed order. Each serializer returns the offset past its bytes so records can be
/// chained in one buffer.
/// </summary>
public class SetDCOutSenseCommand : IRecordSerializer
{
	/// <summary>
	/// Selects which payload is live; the other two are kept on the object but never written to or
	/// read from the wire.
	/// </summary>
	private EnumCodec.TSetDCOutSenseOpcode opcode;

	private WordPair setThresholdPayload;
	private WordPair getThresholdPayload;
	private OverloadStatus overloadOutputOn;

	public EnumCodec.TSetDCOutSenseOpcode Opcode 
	{
		get { return opcode; }
		set { opcode = value;  }
	}

	public WordPair SetThresholdPayload 
	{
		get { return setThresholdPayload; }
		set { setThresholdPayload = value;  }
	}

	public WordPair GetThresholdPayload 
	{
		get { return getThresholdPayload; }
		set { getThresholdPayload = value;  }
	}

	public OverloadStatus OverloadOutputOn 
	{
		get { return overloadOutputOn; }
		set { overloadOutputOn = value;  }
	}

	/// <summary>
	/// Allocates all three payloads so deserialize can fill whichever one the decoded opcode names;
	/// FromBytes relies on this.
	/// </summary>
	public SetDCOutSenseCommand() 
	{ 
		setThresholdPayload = new WordPair();
		getThresholdPayload = new WordPair();
		overloadOutputOn = new OverloadStatus();
	}

	/// <summary>
	/// Stores the WordPair as the get-threshold payload when the opcode is GetThreshold, and as the
	/// set-threshold payload for any other opcode. The other payload fields are left null, so the
	/// opcode given must be one whose branch in serialize reads the field that was set.
	/// </summary>
	public SetDCOutSenseCommand (EnumCodec.TSetDCOutSenseOpcode _opcode, WordPair _setthresholdpayload) 
	{
		opcode = _opcode;
		if (_opcode == EnumCodec.TSetDCOutSenseOpcode.kSetDCOutSenseOpcode_GetThreshold)
			getThresholdPayload = _setthresholdpayload;
		else
			setThresholdPayload = _setthresholdpayload;
	}

	/// <summary>
	/// Only overloadOutputOn is set and both WordPair fields stay null, so this form fits
	/// GetOverloadStuff, the only branch that reads that field.
	/// </summary>
	public SetDCOutSenseCommand (EnumCodec.TSetDCOutSenseOpcode _opcode, OverloadStatus _overloadoutputon) 
	{
		opcode = _opcode;
		overloadOutputOn = _overloadoutputon;
	}

	public byte[] ToBytes()
	{
		byte[] data = new byte[serialLength()];
		serialize(data, 0);
		return data;
	}

	/// <summary>
	/// The opcode goes first because deserialize reads it first to decide which payload follows; an
	/// opcode outside the three cases yields the opcode bytes alone.
	/// </summary>
	public int serialize(byte[] dest, int offset)
	{
		offset = EnumCodec.WriteSetDcOutSenseOpcode(dest, offset, Opcode);
		switch(Opcode)
		{
			case EnumCodec.TSetDCOutSenseOpcode.kSetDCOutSenseOpcode_SetThreshold:
				offset = SetThresholdPayload.serialize(dest, offset);
				break;
			case EnumCodec.TSetDCOutSenseOpcode.kSetDCOutSenseOpcode_GetThreshold:
				offset = GetThresholdPayload.serialize(dest, offset);
				break;
			case EnumCodec.TSetDCOutSenseOpcode.kSetDCOutSenseOpcode_GetOverloadStuff:
				offset = OverloadOutputOn.serialize(dest, offset);
				break;
		}
		return offset;
	}

    public static SetDCOutSenseCommand FromBytes(byte[] src)
    {
        return FromBytes(src, 0);
    }

	public static SetDCOutSenseCommand FromBytes(byte[] src, int offset)
	{
		SetDCOutSenseCommand obj  = new SetDCOutSenseCommand();
		obj.deserialize(src, offset);
		return obj;
	}

	/// <summary>
	/// The opcode is read into its field before the switch, which reads it back through Opcode to
	/// pick the payload to decode in place. Example: a decoded GetThreshold reads two more words
	/// into GetThresholdPayload and leaves the other payloads as they were.
	/// </summary>
	public int deserialize(byte[] src, int offset)
	{
		offset = EnumCodec.ReadSetDcOutSenseOpcode(src, offset, out opcode);
		switch(Opcode)
		{
			case EnumCodec.TSetDCOutSenseOpcode.kSetDCOutSenseOpcode_SetThreshold:
				offset = SetThresholdPayload.deserialize(src, offset);
				break;
			case EnumCodec.TSetDCOutSenseOpcode.kSetDCOutSenseOpcode_GetThreshold:
				offset = GetThresholdPayload.deserialize(src, offset);
				break;
			case EnumCodec.TSetDCOutSenseOpcode.kSetDCOutSenseOpcode_GetOverloadStuff:
				offset = OverloadOutputOn.deserialize(src, offset);
				break;
		}
		return offset;
	}

	/// <summary>
	/// Opcode size plus the selected payload: 8 more bytes for either threshold opcode, 24 more for
	/// GetOverloadStuff, none for any other. The result must equal what serialize writes, since
	/// ToBytes allocates exactly this many bytes.
	/// </summary>
	public int serialLength()
	{	
		int length = 0;
		length += EnumCodec.GetSetDcOutSenseOpcodeSize(Opcode);
		switch(Opcode)
		{
			case EnumCodec.TSetDCOutSenseOpcode.kSetDCOutSenseOpcode_SetThreshold:
				length += SetThresholdPayload.serialLength();
				break;
			case EnumCodec.TSetDCOutSenseOpcode.kSetDCOutSenseOpcode_GetThreshold:
				length += GetThresholdPayload.serialLength();
				break;
			case EnumCodec.TSetDCOutSenseOpcode.kSetDCOutSenseOpcode_GetOverloadStuff:
				length += OverloadOutputOn.serialLength();
				break;
		}
		return length;
	}

    /// <summary>
    /// Prints the opcode by its enum name, then the live payload under a key chosen by the same
    /// switch; for other opcodes only the opcode appears.
    /// </summary>
    public override string ToString()
    {
		string result = "{";
		result += "\"Opcode\":";
		result += Opcode;
		result += ", ";
		switch(Opcode)
		{
			case EnumCodec.TSetDCOutSenseOpcode.kSetDCOutSenseOpcode_SetThreshold:
				result += "\"SenseThreshold\":";
				result += SetThresholdPayload.ToString();
				break;
			case EnumCodec.TSetDCOutSenseOpcode.kSetDCOutSenseOpcode_GetThreshold:
				result += "\"SenseDAC\":";
				result += GetThresholdPayload.ToString();
				break;
			case EnumCodec.TSetDCOutSenseOpcode.kSetDCOutSenseOpcode_GetOverloadStuff:
				result += "\"OverloadOutputOn\":";
				result += OverloadOutputOn.ToString();
				break;
		}
        result += "}";
        return result;
    }
}

/// <summary>
/// Adds no header or bytes of its own: encoding, length and decoding are exactly those of its
/// Command.
/// </summary>
public class SetDCOutSenseRequest : IRecordSerializer
{
    private SetDCOutSenseCommand command;

    public SetDCOutSenseCommand Command
    {
        get { return command; }
        set { command = value; }
    }

    /// <summary>
    /// Creates an empty command so FromBytes can decode into it; the other constructor keeps the
    /// caller's instance by reference, so later changes to that instance show in the request.
    /// </summary>
    public SetDCOutSenseRequest()
    {
        command = new SetDCOutSenseCommand();
    }

	public SetDCOutSenseRequest (SetDCOutSenseCommand _command)
	{
		command = _command;
	}

	public byte[] ToBytes()
	{
		byte[] data = new byte[serialLength()];
		serialize(data, 0);
		return data;
	}

	public int serialize(byte[] dest, int offset)
	{
		offset = Command.serialize(dest, offset);
		return offset;
	}

	public static SetDCOutSenseRequest FromBytes(byte[] src)
    {
        return FromBytes(src, 0);
    }

	public static SetDCOutSenseRequest FromBytes(byte[] src, int offset)
	{
		SetDCOutSenseRequest obj  = new SetDCOutSenseRequest();
		obj.deserialize(src, offset);
		return obj;
	}

	public int deserialize(byte[] src, int offset)
	{
		offset = Command.deserialize(src, offset);
		return offset;
	}

	public int serialLength()
	{	
		int length = 0;
		length += Command.serialLength();
		return length;
	}

    public override string ToString()
    {
		string result = "{";
        result += "\"setDCOutSenseCommand\": ";
		result += Command.ToString();
        result += "}";
        return result;
    }
}

/// <summary>
/// Byte-for-byte the same layout as SetDCOutSenseRequest; only the type differs, so the two are
/// told apart by context, not by any bytes.
/// </summary>
public class SetDCOutSenseResponse : IRecordSerializer
{
    private SetDCOutSenseCommand command;

    public SetDCOutSenseCommand Command
    {
        get { return command; }
        set { command = value; }
    }

    public SetDCOutSenseResponse()
    {
        command = new SetDCOutSenseCommand();
    }

	public SetDCOutSenseResponse (SetDCOutSenseCommand _command)
	{
		command = _command;
	}

	public byte[] ToBytes()
	{
		byte[] data = new byte[serialLength()];
		serialize(data, 0);
		return data;
	}

	public int serialize(byte[] dest, int offset)
	{
		offset = Command.serialize(dest, offset);
		return offset;
	}

	public static SetDCOutSenseResponse FromBytes(byte[] src)
    {
        return FromBytes(src, 0);
    }

	public static SetDCOutSenseResponse FromBytes(byte[] src, int offset)
	{
		SetDCOutSenseResponse obj  = new SetDCOutSenseResponse();
		obj.deserialize(src, offset);
		return obj;
	}

	public int deserialize(byte[] src, int offset)
	{
		offset = Command.deserialize(src, offset);
		return offset;
	}

	public int serialLength()
	{	
		int length = 0;
		length += Command.serialLength();
		return length;
	}

    public override string ToString()
    {
		string result = "{";
        result += "\"setDCOutSenseCommand\": ";
		result += Command.ToString();
        result += "}";
        return result;
    }
}

/// <summary>
/// One 32-bit word, 4 bytes on the wire, printed under the key Threshold in uppercase hex.
/// </summary>
public class ValueWord : IRecordSerializer
{
	private uint value;

	public uint Value 
	{
		get { return this.value; }
		set { this.value = value;  }
	}

	public ValueWord() { }

	public ValueWord (uint _value)
	{
		value = _value;
	}

	public byte[] ToBytes()
	{
		byte[] data = new byte[serialLength()];
		serialize(data, 0);
		return data;
	}

	public int serialize(byte[] dest, int offset)
	{
		offset = BigEndianCodec.WriteUInt32(dest, offset, Value);
		return offset;
	}

    public static ValueWord FromBytes(byte[] src)
    {
        return FromBytes(src, 0);
    }

	public static ValueWord FromBytes(byte[] src, int offset)
	{
		ValueWord obj  = new ValueWord();
		obj.deserialize(src, offset);
		return obj;
	}

	public int deserialize(byte[] src, int offset)
	{
		// The out argument here is the field, since deserialize has no parameter named value.
		offset = BigEndianCodec.ReadUInt32(src, offset, out value);
		return offset;
	}

	public int serialLength()
	{	
		int length = 0;
		length += 4;	//value
		return length;
	}

    public override string ToString()
    {
		string result = "{";
        result += "\"Threshold\": ";
		result += Value.ToString("X");
        result += "}";
        return result;
    }
}

/// <summary>
/// Also one 4-byte word; its ToString uses the key Threshold as ValueWord does, so the two print
/// alike and only the type tells them apart.
/// </summary>
public class StatusWord : IRecordSerializer
{
	private uint status;

	public uint Status 
	{
		get { return status; }
		set { status = value;  }
	}

	public StatusWord() { }

	public StatusWord (uint _status)
	{
		status = _status;
	}

	public byte[] ToBytes()
	{
		byte[] data = new byte[serialLength()];
		serialize(data, 0);
		return data;
	}

	public int serialize(byte[] dest, int offset)
	{
		offset = BigEndianCodec.WriteUInt32(dest, offset, Status);
		return offset;
	}

    public static StatusWord FromBytes(byte[] src)
    {
        return FromBytes(src, 0);
    }

	public static StatusWord FromBytes(byte[] src, int offset)
	{
		StatusWord obj  = new StatusWord();
		obj.deserialize(src, offset);
		return obj;
	}

	public int deserialize(byte[] src, int offset)
	{
		offset = BigEndianCodec.ReadUInt32(src, offset, out status);
		return offset;
	}

	public int serialLength()
	{	
		int length = 0;
		length += 4;	//status
		return length;
	}

    public override string ToString()
    {
		string result = "{";
        result += "\"Threshold\": ";
		result += Status.ToString("X");
        result += "}";
        return result;
    }
}

/// <summary>
/// Two 16-bit codes, the lamp status and a 32-bit duration, written in that order with no
/// separators.
/// </summary>
public class TelnetLampState : IRecordSerializer
{
    private ushort firstCode;
    private ushort secondCode;
    private EnumCodec.ETelnetLampStatus lampStatus;
    private uint duration;

    public ushort FirstCode
    {
        get { return firstCode; }
        set { firstCode = value; }
    }

    public ushort SecondCode
    {
        get { return secondCode; }
        set { secondCode = value; }
    }

    public EnumCodec.ETelnetLampStatus LampStatus
    {
        get { return lampStatus; }
        set { lampStatus = value; }
    }

    public uint Duration
    {
        get { return duration; }
        set { duration = value; }
    }

	public TelnetLampState() { }

	public TelnetLampState (ushort _firstcode, ushort _secondcode, EnumCodec.ETelnetLampStatus _lampstatus, uint _duration)
	{
		firstCode = _firstcode;
		secondCode = _secondcode;
		lampStatus = _lampstatus;
		duration = _duration;
	}

	public byte[] ToBytes()
	{
		byte[] data = new byte[serialLength()];
		serialize(data, 0);
		return data;
	}

	public int serialize(byte[] dest, int offset)
	{
		offset = BigEndianCodec.WriteUInt16(dest, offset, FirstCode);
		offset = BigEndianCodec.WriteUInt16(dest, offset, SecondCode);
		offset = EnumCodec.WriteETelnetLampStatus(dest, offset, LampStatus);
		offset = BigEndianCodec.WriteUInt32(dest, offset, Duration);
		return offset;
	}

	public static TelnetLampState FromBytes(byte[] src)
    {
        return FromBytes(src, 0);
    }

	public static TelnetLampState FromBytes(byte[] src, int offset)
	{
		TelnetLampState obj  = new TelnetLampState();
		obj.deserialize(src, offset);
		return obj;
	}

	public int deserialize(byte[] src, int offset)
	{
		offset = BigEndianCodec.ReadUInt16(src, offset, out firstCode);
		offset = BigEndianCodec.ReadUInt16(src, offset, out secondCode);
		offset = EnumCodec.ReadETelnetLampStatus(src, offset, out lampStatus);
		offset = BigEndianCodec.ReadUInt32(src, offset, out duration);
		return offset;
	}

	/// <summary>
	/// 2 + 2 + the enum size + 4. The enum part comes from EnumCodec and is computed from the
	/// current status value, so this is not written as a constant.
	/// </summary>
	public int serialLength()
	{	
		int length = 0;
		length += 2;	//firstCode
		length += 2;	//secondCode
		length += EnumCodec.GetETelnetLampStatusSize(LampStatus);
		length += 4;	//duration
		return length;
	}

    /// <summary>
    /// Keys differ from the property names: FirstCode prints as sourceAddress, SecondCode as
    /// targetAddress, LampStatus as command by its enum name, and Duration as sequenceNumber; the
    /// numbers are in uppercase hex.
    /// </summary>
    public override string ToString()
    {
		string result = "{";
        result += "\"sourceAddress\": ";
		result += FirstCode.ToString("X");
		result += ", ";
        result += "\"targetAddress\": ";
		result += SecondCode.ToString("X");
		result += ", ";
        result += "\"command\": ";
		result += LampStatus;
		result += ", ";
        result += "\"sequenceNumber\": ";
		result += Duration.ToString("X");
        result += "}";
        return result;
    }
}
