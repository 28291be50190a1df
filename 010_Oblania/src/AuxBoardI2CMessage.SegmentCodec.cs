/// <summary>
/// Carries one I2C message for the auxiliary board as a tagged union, where the opcode field
/// chooses which one of many payload objects is live. Serialize writes the opcode through
/// AuxBoardProtocol and then the chosen payload. SerialLength adds the opcode size to that
/// payload's length, so Encode can allocate an exact array. Deserialize reads the opcode into the
/// field and then fills the matching payload in place, which is why Decode and DecodeAt start from
/// the default constructor that creates every payload. ToString prints the opcode and the live
/// payload, and the IFrameSerializer methods forward to the same three routines.
/// </summary>
public class AuxBoardI2CMessage : ISegmentCodec, IFrameSerializer
{
    /// <summary>
    /// The discriminator: each switch below reads it, and only the payload whose case it names is
    /// written, measured, read or printed. The other payload fields are ignored and may hold
    /// leftover values from earlier use.
    /// </summary>
    private AuxBoardProtocol.TAuxBoardI2COpcode opcode;
    /// <summary>
    /// One field per payload case. The same payload type backs more than one field
    /// (ReadFlashRequest, ReadXDataResponse, WriteXDataRequest and SensorToken each appear twice),
    /// so the type of a payload does not tell which opcode it belongs to.
    /// </summary>
    private AuxBoardHeartbeat heartbeat;
    private AuxBoardHeartbeatResponse heartbeatResponse;
    private EmptyPacket init;
    private InitResponsePayload initResponse;
    private ReadFlashRequest readXData;
    private ReadXDataResponse readXDataResponse;
    private WriteXDataRequest writeXData;
    private BoardUid uniqueIdResponse;
    /// <summary>
    /// Separate from readXData although it has the same type: setting ReadXData leaves this object
    /// unchanged, and the other way round.
    /// </summary>
    private ReadFlashRequest readFlash;
    private ReadXDataResponse readFlashResponse;
    private WriteXDataRequest writeFlash;
    private AddressPacket eraseFlash;
    private TemperatureReading calibrateTempSensor;
    private SensorToken readTempSensorTokenResponse;
    private SensorToken setTempSensorToken;
    public AuxBoardProtocol.TAuxBoardI2COpcode Opcode
    {
        get
        {
            return opcode;
        }
        set
        {
            opcode = value;
        }
    }
    public AuxBoardHeartbeat Heartbeat
    {
        get
        {
            return heartbeat;
        }
        set
        {
            heartbeat = value;
        }
    }
    public AuxBoardHeartbeatResponse HeartbeatResponse
    {
        get
        {
            return heartbeatResponse;
        }
        set
        {
            heartbeatResponse = value;
        }
    }
    public EmptyPacket Init
    {
        get
        {
            return init;
        }
        set
        {
            init = value;
        }
    }
    public InitResponsePayload InitResponse
    {
        get
        {
            return initResponse;
        }
        set
        {
            initResponse = value;
        }
    }
    public ReadFlashRequest ReadXData
    {
        get
        {
            return readXData;
        }
        set
        {
            readXData = value;
        }
    }
    public ReadXDataResponse ReadXDataResponse
    {
        get
        {
            return readXDataResponse;
        }
        set
        {
            readXDataResponse = value;
        }
    }
    public WriteXDataRequest WriteXData
    {
        get
        {
            return writeXData;
        }
        set
        {
            writeXData = value;
        }
    }
    public BoardUid UniqueIdResponse
    {
        get
        {
            return uniqueIdResponse;
        }
        set
        {
            uniqueIdResponse = value;
        }
    }
    public ReadFlashRequest ReadFlash
    {
        get
        {
            return readFlash;
        }
        set
        {
            readFlash = value;
        }
    }
    public ReadXDataResponse ReadFlashResponse
    {
        get
        {
            return readFlashResponse;
        }
        set
        {
            readFlashResponse = value;
        }
    }
    public WriteXDataRequest WriteFlash
    {
        get
        {
            return writeFlash;
        }
        set
        {
            writeFlash = value;
        }
    }
    public AddressPacket EraseFlash
    {
        get
        {
            return eraseFlash;
        }
        set
        {
            eraseFlash = value;
        }
    }
    public TemperatureReading CalibrateTempSensor
    {
        get
        {
            return calibrateTempSensor;
        }
        set
        {
            calibrateTempSensor = value;
        }
    }
    public SensorToken ReadTempSensorTokenResponse
    {
        get
        {
            return readTempSensorTokenResponse;
        }
        set
        {
            readTempSensorTokenResponse = value;
        }
    }
    public SensorToken SetTempSensorToken
    {
        get
        {
            return setTempSensorToken;
        }
        set
        {
            setTempSensorToken = value;
        }
    }
    /// <summary>
    /// Creates every payload object, so that Deserialize can fill whichever one the decoded opcode
    /// selects without a null check. DecodeAt depends on this constructor for exactly that reason.
    /// </summary>
    public AuxBoardI2CMessage()
    {
        heartbeat = new AuxBoardHeartbeat();
        heartbeatResponse = new AuxBoardHeartbeatResponse();
        init = new EmptyPacket();
        initResponse = new InitResponsePayload();
        readXData = new ReadFlashRequest();
        readXDataResponse = new ReadXDataResponse();
        writeXData = new WriteXDataRequest();
        uniqueIdResponse = new BoardUid();
        readFlash = new ReadFlashRequest();
        readFlashResponse = new ReadXDataResponse();
        writeFlash = new WriteXDataRequest();
        eraseFlash = new AddressPacket();
        calibrateTempSensor = new TemperatureReading();
        readTempSensorTokenResponse = new SensorToken();
        setTempSensorToken = new SensorToken();
    }
    /// <summary>
    /// Each typed constructor sets the opcode and one payload and leaves every other payload null.
    /// The caller must pass an opcode whose case uses that payload, because any other case would
    /// dereference a field this constructor never set.
    /// </summary>
    public AuxBoardI2CMessage(AuxBoardProtocol.TAuxBoardI2COpcode opcode, AuxBoardHeartbeat heartbeat)
    {
        this.opcode = opcode;
        this.heartbeat = heartbeat;
    }
    public AuxBoardI2CMessage(AuxBoardProtocol.TAuxBoardI2COpcode opcode, AuxBoardHeartbeatResponse heartbeatResponse)
    {
        this.opcode = opcode;
        this.heartbeatResponse = heartbeatResponse;
    }
    public AuxBoardI2CMessage(AuxBoardProtocol.TAuxBoardI2COpcode opcode, EmptyPacket init)
    {
        this.opcode = opcode;
        this.init = init;
    }
    public AuxBoardI2CMessage(AuxBoardProtocol.TAuxBoardI2COpcode opcode, InitResponsePayload initResponse)
    {
        this.opcode = opcode;
        this.initResponse = initResponse;
    }
    /// <summary>
    /// Assigns only readXData, so pair it with the readXData opcode. For a readFlash message, set
    /// the ReadFlash property instead, since this overload does not touch that field.
    /// </summary>
    public AuxBoardI2CMessage(AuxBoardProtocol.TAuxBoardI2COpcode opcode, ReadFlashRequest readXData)
    {
        this.opcode = opcode;
        this.readXData = readXData;
    }
    /// <summary>
    /// Fills readXDataResponse only, so it matches the readXDataResponse opcode and not
    /// readFlashResponse.
    /// </summary>
    public AuxBoardI2CMessage(AuxBoardProtocol.TAuxBoardI2COpcode opcode, ReadXDataResponse readXDataResponse)
    {
        this.opcode = opcode;
        this.readXDataResponse = readXDataResponse;
    }
    /// <summary>
    /// Fills writeXData only, so it matches the writeXData opcode. A writeFlash payload has to go
    /// through the WriteFlash property.
    /// </summary>
    public AuxBoardI2CMessage(AuxBoardProtocol.TAuxBoardI2COpcode opcode, WriteXDataRequest writeXData)
    {
        this.opcode = opcode;
        this.writeXData = writeXData;
    }
    public AuxBoardI2CMessage(AuxBoardProtocol.TAuxBoardI2COpcode opcode, BoardUid uniqueIdResponse)
    {
        this.opcode = opcode;
        this.uniqueIdResponse = uniqueIdResponse;
    }
    public AuxBoardI2CMessage(AuxBoardProtocol.TAuxBoardI2COpcode opcode, AddressPacket eraseFlash)
    {
        this.opcode = opcode;
        this.eraseFlash = eraseFlash;
    }
    public AuxBoardI2CMessage(AuxBoardProtocol.TAuxBoardI2COpcode opcode, TemperatureReading calibrateTempSensor)
    {
        this.opcode = opcode;
        this.calibrateTempSensor = calibrateTempSensor;
    }
    /// <summary>
    /// Fills readTempSensorTokenResponse only. A setTempSensorToken payload, which has the same
    /// type, has to be assigned through its property.
    /// </summary>
    public AuxBoardI2CMessage(AuxBoardProtocol.TAuxBoardI2COpcode opcode, SensorToken readTempSensorTokenResponse)
    {
        this.opcode = opcode;
        this.readTempSensorTokenResponse = readTempSensorTokenResponse;
    }
    /// <summary>
    /// Sizes the array with SerialLength and then writes from index 0. The offset returned by
    /// Serialize is dropped, because it equals the array length as long as SerialLength and
    /// Serialize agree case for case. For example, a 1-byte opcode with a 4-byte payload gives a
    /// 5-byte array.
    /// </summary>
    public byte[] Encode()
    {
        byte[] result = new byte[SerialLength()];
        Serialize(result, 0);
        return result;
    }
    /// <summary>
    /// Returns the offset just past the last byte written, so several messages can be written back
    /// to back in one buffer. The buffer needs SerialLength bytes of room from offset. An opcode
    /// with no case below writes only the opcode bytes.
    /// </summary>
    public int Serialize(byte[] buffer, int offset)
    {
        // The opcode has to come first, because Deserialize reads it before anything else to
        // decide how to parse the rest.
        offset = AuxBoardProtocol.WriteI2COpcode(buffer, offset, Opcode);
        // Each case writes only the payload for the current opcode, so the object must be non-null
        // for that opcode, as it is after the default constructor or a matching typed constructor.
        switch (Opcode)
        {
        case AuxBoardProtocol.TAuxBoardI2COpcode.kAuxBoardI2COpcode_AuxBoardHeartbeat:
            offset = Heartbeat.Serialize(buffer, offset);
            break;
        case AuxBoardProtocol.TAuxBoardI2COpcode.kAuxBoardI2COpcode_AuxBoardHeartbeatResponse:
            offset = HeartbeatResponse.Serialize(buffer, offset);
            break;
        case AuxBoardProtocol.TAuxBoardI2COpcode.kAuxBoardI2COpcode_AuxBoardInit:
            offset = Init.Serialize(buffer, offset);
            break;
        case AuxBoardProtocol.TAuxBoardI2COpcode.kAuxBoardI2COpcode_AuxBoardInitResponse:
            offset = InitResponse.Serialize(buffer, offset);
            break;
        // The readXData and readFlash cases use the same payload type but serialize different
        // fields, so the opcode must agree with the property that was filled.
        case AuxBoardProtocol.TAuxBoardI2COpcode.kAuxBoardI2COpcode_readXData:
            offset = ReadXData.Serialize(buffer, offset);
            break;
        case AuxBoardProtocol.TAuxBoardI2COpcode.kAuxBoardI2COpcode_readXDataResponse:
            offset = ReadXDataResponse.Serialize(buffer, offset);
            break;
        case AuxBoardProtocol.TAuxBoardI2COpcode.kAuxBoardI2COpcode_writeXData:
            offset = WriteXData.Serialize(buffer, offset);
            break;
        case AuxBoardProtocol.TAuxBoardI2COpcode.kAuxBoardI2COpcode_getUniqueIDResponse:
            offset = UniqueIdResponse.Serialize(buffer, offset);
            break;
        case AuxBoardProtocol.TAuxBoardI2COpcode.kAuxBoardI2COpcode_readFlash:
            offset = ReadFlash.Serialize(buffer, offset);
            break;
        case AuxBoardProtocol.TAuxBoardI2COpcode.kAuxBoardI2COpcode_readFlashResponse:
            offset = ReadFlashResponse.Serialize(buffer, offset);
            break;
        case AuxBoardProtocol.TAuxBoardI2COpcode.kAuxBoardI2COpcode_writeFlash:
            offset = WriteFlash.Serialize(buffer, offset);
            break;
        case AuxBoardProtocol.TAuxBoardI2COpcode.kAuxBoardI2COpcode_eraseFlash:
            offset = EraseFlash.Serialize(buffer, offset);
            break;
        case AuxBoardProtocol.TAuxBoardI2COpcode.kAuxBoardI2COpcode_calibrateTempSensor:
            offset = CalibrateTempSensor.Serialize(buffer, offset);
            break;
        case AuxBoardProtocol.TAuxBoardI2COpcode.kAuxBoardI2COpcode_readTempSensorTokenResponse:
            offset = ReadTempSensorTokenResponse.Serialize(buffer, offset);
            break;
        case AuxBoardProtocol.TAuxBoardI2COpcode.kAuxBoardI2COpcode_setTempSensorToken:
            offset = SetTempSensorToken.Serialize(buffer, offset);
            break;
        }
        return offset;
    }
    /// <summary>
    /// Decodes one message from the start of the array and discards the end offset.
    /// </summary>
    public static AuxBoardI2CMessage Decode(byte[] data)
    {
        return DecodeAt(data, 0);
    }
    /// <summary>
    /// Builds an instance whose payloads all exist, then fills it in place. The number of bytes
    /// consumed is lost here, so a caller walking a buffer of several messages should call
    /// Deserialize on an instance to get the next offset.
    /// </summary>
    public static AuxBoardI2CMessage DecodeAt(byte[] data, int offset)
    {
        AuxBoardI2CMessage newInstance = new AuxBoardI2CMessage();
        newInstance.Deserialize(data, offset);
        return newInstance;
    }
    /// <summary>
    /// Reads the opcode into the field through the out argument, then switches on the property,
    /// which returns that same field. The matching payload is overwritten in place and not
    /// replaced, so it must already exist, and payloads of other cases keep whatever values they
    /// had. The returned offset points past the payload; an opcode with no case consumes only its
    /// own bytes.
    /// </summary>
    public int Deserialize(byte[] buffer, int offset)
    {
        // Writes the opcode field directly, so after this call the Opcode property already
        // reflects the decoded value.
        offset = AuxBoardProtocol.ReadI2COpcode(buffer, offset, out opcode);
        switch (Opcode)
        {
        case AuxBoardProtocol.TAuxBoardI2COpcode.kAuxBoardI2COpcode_AuxBoardHeartbeat:
            offset = Heartbeat.Deserialize(buffer, offset);
            break;
        case AuxBoardProtocol.TAuxBoardI2COpcode.kAuxBoardI2COpcode_AuxBoardHeartbeatResponse:
            offset = HeartbeatResponse.Deserialize(buffer, offset);
            break;
        case AuxBoardProtocol.TAuxBoardI2COpcode.kAuxBoardI2COpcode_AuxBoardInit:
            offset = Init.Deserialize(buffer, offset);
            break;
        case AuxBoardProtocol.TAuxBoardI2COpcode.kAuxBoardI2COpcode_AuxBoardInitResponse:
            offset = InitResponse.Deserialize(buffer, offset);
            break;
        case AuxBoardProtocol.TAuxBoardI2COpcode.kAuxBoardI2COpcode_readXData:
            offset = ReadXData.Deserialize(buffer, offset);
            break;
        case AuxBoardProtocol.TAuxBoardI2COpcode.kAuxBoardI2COpcode_readXDataResponse:
            offset = ReadXDataResponse.Deserialize(buffer, offset);
            break;
        case AuxBoardProtocol.TAuxBoardI2COpcode.kAuxBoardI2COpcode_writeXData:
            offset = WriteXData.Deserialize(buffer, offset);
            break;
        case AuxBoardProtocol.TAuxBoardI2COpcode.kAuxBoardI2COpcode_getUniqueIDResponse:
            offset = UniqueIdResponse.Deserialize(buffer, offset);
            break;
        case AuxBoardProtocol.TAuxBoardI2COpcode.kAuxBoardI2COpcode_readFlash:
            offset = ReadFlash.Deserialize(buffer, offset);
            break;
        case AuxBoardProtocol.TAuxBoardI2COpcode.kAuxBoardI2COpcode_readFlashResponse:
            offset = ReadFlashResponse.Deserialize(buffer, offset);
            break;
        case AuxBoardProtocol.TAuxBoardI2COpcode.kAuxBoardI2COpcode_writeFlash:
            offset = WriteFlash.Deserialize(buffer, offset);
            break;
        case AuxBoardProtocol.TAuxBoardI2COpcode.kAuxBoardI2COpcode_eraseFlash:
            offset = EraseFlash.Deserialize(buffer, offset);
            break;
        case AuxBoardProtocol.TAuxBoardI2COpcode.kAuxBoardI2COpcode_calibrateTempSensor:
            offset = CalibrateTempSensor.Deserialize(buffer, offset);
            break;
        case AuxBoardProtocol.TAuxBoardI2COpcode.kAuxBoardI2COpcode_readTempSensorTokenResponse:
            offset = ReadTempSensorTokenResponse.Deserialize(buffer, offset);
            break;
        case AuxBoardProtocol.TAuxBoardI2COpcode.kAuxBoardI2COpcode_setTempSensorToken:
            offset = SetTempSensorToken.Deserialize(buffer, offset);
            break;
        }
        return offset;
    }
    /// <summary>
    /// Must mirror Serialize case for case, because Encode trusts this total as the exact array
    /// size. A case added to one switch and not the other gives an array that is too short or too
    /// long.
    /// </summary>
    public int SerialLength()
    {
        int result = 0;
        // The opcode size is asked for with the opcode value itself, so the total is taken from
        // AuxBoardProtocol for this particular opcode rather than from a fixed constant.
        result += AuxBoardProtocol.I2COpcodeSize(Opcode);
        switch (Opcode)
        {
        case AuxBoardProtocol.TAuxBoardI2COpcode.kAuxBoardI2COpcode_AuxBoardHeartbeat:
            result += Heartbeat.SerialLength();
            break;
        case AuxBoardProtocol.TAuxBoardI2COpcode.kAuxBoardI2COpcode_AuxBoardHeartbeatResponse:
            result += HeartbeatResponse.SerialLength();
            break;
        case AuxBoardProtocol.TAuxBoardI2COpcode.kAuxBoardI2COpcode_AuxBoardInit:
            result += Init.SerialLength();
            break;
        case AuxBoardProtocol.TAuxBoardI2COpcode.kAuxBoardI2COpcode_AuxBoardInitResponse:
            result += InitResponse.SerialLength();
            break;
        case AuxBoardProtocol.TAuxBoardI2COpcode.kAuxBoardI2COpcode_readXData:
            result += ReadXData.SerialLength();
            break;
        case AuxBoardProtocol.TAuxBoardI2COpcode.kAuxBoardI2COpcode_readXDataResponse:
            result += ReadXDataResponse.SerialLength();
            break;
        case AuxBoardProtocol.TAuxBoardI2COpcode.kAuxBoardI2COpcode_writeXData:
            result += WriteXData.SerialLength();
            break;
        case AuxBoardProtocol.TAuxBoardI2COpcode.kAuxBoardI2COpcode_getUniqueIDResponse:
            result += UniqueIdResponse.SerialLength();
            break;
        case AuxBoardProtocol.TAuxBoardI2COpcode.kAuxBoardI2COpcode_readFlash:
            result += ReadFlash.SerialLength();
            break;
        case AuxBoardProtocol.TAuxBoardI2COpcode.kAuxBoardI2COpcode_readFlashResponse:
            result += ReadFlashResponse.SerialLength();
            break;
        case AuxBoardProtocol.TAuxBoardI2COpcode.kAuxBoardI2COpcode_writeFlash:
            result += WriteFlash.SerialLength();
            break;
        case AuxBoardProtocol.TAuxBoardI2COpcode.kAuxBoardI2COpcode_eraseFlash:
            result += EraseFlash.SerialLength();
            break;
        case AuxBoardProtocol.TAuxBoardI2COpcode.kAuxBoardI2COpcode_calibrateTempSensor:
            result += CalibrateTempSensor.SerialLength();
            break;
        case AuxBoardProtocol.TAuxBoardI2COpcode.kAuxBoardI2COpcode_readTempSensorTokenResponse:
            result += ReadTempSensorTokenResponse.SerialLength();
            break;
        case AuxBoardProtocol.TAuxBoardI2COpcode.kAuxBoardI2COpcode_setTempSensorToken:
            result += SetTempSensorToken.SerialLength();
            break;
        }
        return result;
    }
    /// <summary>
    /// Produces "{opcode: Name, label: payload}" followed by a newline, with the label and payload
    /// taken from the case for the current opcode. For an opcode with no case, the output ends as
    /// ", }" with the newline.
    /// </summary>
    public override string ToString()
    {
        string result = "{";
        result += "opcode: ";
        result += Opcode.ToString();
        result += ", ";
        switch (Opcode)
        {
        // Some labels differ from the property names. For example, ReadTempSensorTokenResponse is
        // printed as "readTempSensorToken", and ReadXData is printed as "auxBoardReadXData".
        case AuxBoardProtocol.TAuxBoardI2COpcode.kAuxBoardI2COpcode_AuxBoardHeartbeat:
            result += "auxBoardHeartbeat: ";
            result += Heartbeat.ToString();
            break;
        case AuxBoardProtocol.TAuxBoardI2COpcode.kAuxBoardI2COpcode_AuxBoardHeartbeatResponse:
            result += "auxBoardHeartbeatResponse: ";
            result += HeartbeatResponse.ToString();
            break;
        case AuxBoardProtocol.TAuxBoardI2COpcode.kAuxBoardI2COpcode_AuxBoardInit:
            result += "auxBoardInit: ";
            result += Init.ToString();
            break;
        case AuxBoardProtocol.TAuxBoardI2COpcode.kAuxBoardI2COpcode_AuxBoardInitResponse:
            result += "auxBoardInitResponse: ";
            result += InitResponse.ToString();
            break;
        case AuxBoardProtocol.TAuxBoardI2COpcode.kAuxBoardI2COpcode_readXData:
            result += "auxBoardReadXData: ";
            result += ReadXData.ToString();
            break;
        case AuxBoardProtocol.TAuxBoardI2COpcode.kAuxBoardI2COpcode_readXDataResponse:
            result += "auxBoardReadXDataResponse: ";
            result += ReadXDataResponse.ToString();
            break;
        case AuxBoardProtocol.TAuxBoardI2COpcode.kAuxBoardI2COpcode_writeXData:
            result += "auxBoardWriteXData: ";
            result += WriteXData.ToString();
            break;
        case AuxBoardProtocol.TAuxBoardI2COpcode.kAuxBoardI2COpcode_getUniqueIDResponse:
            result += "getUniqueIDResponse: ";
            result += UniqueIdResponse.ToString();
            break;
        case AuxBoardProtocol.TAuxBoardI2COpcode.kAuxBoardI2COpcode_readFlash:
            result += "auxBoardReadFlash: ";
            result += ReadFlash.ToString();
            break;
        case AuxBoardProtocol.TAuxBoardI2COpcode.kAuxBoardI2COpcode_readFlashResponse:
            result += "auxBoardReadFlashResponse: ";
            result += ReadFlashResponse.ToString();
            break;
        case AuxBoardProtocol.TAuxBoardI2COpcode.kAuxBoardI2COpcode_writeFlash:
            result += "auxBoardWriteFlash: ";
            result += WriteFlash.ToString();
            break;
        case AuxBoardProtocol.TAuxBoardI2COpcode.kAuxBoardI2COpcode_eraseFlash:
            result += "auxBoardEraseFlash: ";
            result += EraseFlash.ToString();
            break;
        case AuxBoardProtocol.TAuxBoardI2COpcode.kAuxBoardI2COpcode_calibrateTempSensor:
            result += "calibrateTempSensor: ";
            result += CalibrateTempSensor.ToString();
            break;
        case AuxBoardProtocol.TAuxBoardI2COpcode.kAuxBoardI2COpcode_readTempSensorTokenResponse:
            result += "readTempSensorToken: ";
            result += ReadTempSensorTokenResponse.ToString();
            break;
        case AuxBoardProtocol.TAuxBoardI2COpcode.kAuxBoardI2COpcode_setTempSensorToken:
            result += "setTempSensorToken: ";
            result += SetTempSensorToken.ToString();
            break;
        }
        // The trailing newline is part of the string, so joining several messages puts each one on
        // its own line.
        result += "}\n";
        return result;
    }

    // IFrameSerializer's write, length and read: the same as Serialize, SerialLength and Deserialize.
    public int WriteFrame(byte[] buffer, int offset) { return Serialize(buffer, offset); }
    public int FrameLength() { return SerialLength(); }
    /// <summary>
    /// Because this forwards to Deserialize, it needs the payload object for the incoming opcode to
    /// exist already, as it does after the default constructor.
    /// </summary>
    public int ReadFrame(byte[] buffer, int offset) { return Deserialize(buffer, offset); }
}
