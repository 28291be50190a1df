using System;
using System.Linq;
using System.Text;

/// <summary>
/// An envelope laid out as Header, then Address, then Opcode, then Body. The concrete type of Body
/// is chosen by Opcode when reading.
/// </summary>
public class OpcodeMessage : IRecordSerializer
{

    /// <summary>
    /// Data field of OpcodeMessage
    /// </summary>
    private InterfaceRecord header;

    /// <summary>
    /// Public accessor for data field of OpcodeMessage
    /// </summary>
    public InterfaceRecord Header
    {
        get { return this.header;}
        set { this.header = value;}
    }

    /// <summary>
    /// Data field of OpcodeMessage
    /// </summary>
    private Message4 address;

    /// <summary>
    /// Public accessor for data field of OpcodeMessage
    /// </summary>
    public Message4 Address
    {
        get { return this.address;}
        set { this.address = value;}
    }

    /// <summary>
    /// Data field of OpcodeMessage
    /// </summary>
    private EnumCodec.OpcodeType opcode;

    /// <summary>
    /// Public accessor for data field of OpcodeMessage
    /// </summary>
    public EnumCodec.OpcodeType Opcode
    {
        get { return this.opcode;}
        set { this.opcode = value;}
    }

    /// <summary>
    /// Data field of OpcodeMessage
    /// </summary>
    private IRecordSerializer body;

    /// <summary>
    /// Public accessor for data field of OpcodeMessage
    /// </summary>
    public IRecordSerializer Body
    {
        get { return this.body;}
        set { this.body = value;}
    }

    /// <summary>
    /// Conditional accessor for data field of LampStateRequest in OpcodeMessage
    /// </summary>
    public LampStateRequest AsLampStateControl
    {
        // Each As accessor returns null when Body is of some other type, and it never throws on a
        // mismatch.
        get { return this.body as LampStateRequest;}
    }
    /// <summary>
    /// Conditional accessor for data field of SetLampStateRequest in OpcodeMessage
    /// </summary>
    public SetLampStateRequest AsLampFadeMessage
    {
        get { return this.body as SetLampStateRequest;}
    }
    /// <summary>
    /// Conditional accessor for data field of PayloadContainer in OpcodeMessage
    /// </summary>
    public PayloadContainer AsAllLampStateControl
    {
        get { return this.body as PayloadContainer;}
    }
    /// <summary>
    /// Conditional accessor for data field of NestedStatePayload in OpcodeMessage
    /// </summary>
    public NestedStatePayload AsMasterBrightnessControl
    {
        get { return this.body as NestedStatePayload;}
    }
    /// <summary>
    /// Conditional accessor for data field of ContentWrapper in OpcodeMessage
    /// </summary>
    public ContentWrapper AsPlayContentMessage
    {
        get { return this.body as ContentWrapper;}
    }
    /// <summary>
    /// Conditional accessor for data field of KeypadCommandMessage in OpcodeMessage
    /// </summary>
    public KeypadCommandMessage AsKeypadCommandMessage
    {
        get { return this.body as KeypadCommandMessage;}
    }
    /// <summary>
    /// Conditional accessor for data field of TimeTriggerGroupsMessage in OpcodeMessage
    /// </summary>
    public TimeTriggerGroupsMessage AsTimeTriggerGroupsMessage
    {
        get { return this.body as TimeTriggerGroupsMessage;}
    }
    /// <summary>
    /// Conditional accessor for data field of TaggedRecord in OpcodeMessage
    /// </summary>
    public TaggedRecord AsAllLampDimControl
    {
        get { return this.body as TaggedRecord;}
    }
    /// <summary>
    /// Conditional accessor for data field of EmergencyStateRecord in OpcodeMessage
    /// </summary>
    public EmergencyStateRecord AsEmergencyModeMessage
    {
        get { return this.body as EmergencyStateRecord;}
    }
    /// <summary>
    /// Conditional accessor for data field of CloudButtonMessage in OpcodeMessage
    /// </summary>
    public CloudButtonMessage AsCloudButtonMessage
    {
        get { return this.body as CloudButtonMessage;}
    }
    /// <summary>
    /// Conditional accessor for data field of BytePair in OpcodeMessage
    /// </summary>
    public BytePair AsAdrEndDeviceStateMessage
    {
        get { return this.body as BytePair;}
    }

    /// <summary>
    /// Default constructor
    /// </summary>
    public OpcodeMessage()
    {
        // No body is created here, so Body stays null until deserialize recognises the opcode or a
        // caller assigns one.
        this.header = new InterfaceRecord();
        this.address = new Message4();
    }

    /// <summary>
    /// Constructor with base members
    /// </summary>
    public OpcodeMessage(InterfaceRecord header, Message4 address, EnumCodec.OpcodeType opcode, IRecordSerializer body)
    {
        this.header = header;
        this.address = address;
        // Opcode and Body are stored independently, so the caller has to keep them consistent.
        // Serialization writes both without checking that they match.
        this.opcode = opcode;
        this.body = body;
    }

    /// <summary>
    /// Serialize this object into byte array using C-style serialization
    /// </summary>
    public byte[] ToBytes()
    {
        byte[] _cgen_buffer = new byte[this.serialLength()];
        this.serialize(_cgen_buffer, 0);
        return (_cgen_buffer);
    }

    /// <summary>
    /// Serialize OpcodeMessage into byte array at offset
    /// </summary>
    public int  serialize(byte[] _cgen_dest, int _cgen_offset)
    {

        /// Serialize Header
        _cgen_offset = this.Header.WriteTo(_cgen_dest, _cgen_offset);

        /// Serialize Address
        _cgen_offset = this.Address.WriteTo(_cgen_dest, _cgen_offset);

        /// Serialize Opcode
        _cgen_offset = EnumCodec.WriteOpcode(_cgen_dest, _cgen_offset, this.Opcode);

        /// Serialize Body (none without one)
        if (this.Body != null)
            _cgen_offset = this.Body.serialize(_cgen_dest, _cgen_offset);

        return (_cgen_offset);
    }

    /// <summary>
    /// Create and initialize OpcodeMessage from byte array
    /// </summary>
    public static OpcodeMessage FromBytes(byte[] data)
    {
        return (global::OpcodeMessage.FromBytesAt(data, 0));
    }

    /// <summary>
    /// Create and initialize OpcodeMessage from byte array at offset
    /// </summary>
    public static OpcodeMessage FromBytesAt(byte[] data, int offset)
    {
        global::OpcodeMessage result = new global::OpcodeMessage();
        result.deserialize(data, offset);
        return result;
    }

    /// <summary>
    /// Deserialize OpcodeMessage from byte array at _cgen_offset
    /// </summary>
    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {

        /// Deserialize Header
        _cgen_offset = this.Header.ReadFrom(_cgen_src, _cgen_offset);


        /// Deserialize Address
        _cgen_offset = this.Address.ReadFrom(_cgen_src, _cgen_offset);


        /// Deserialize Opcode
        _cgen_offset = EnumCodec.ReadOpcode(_cgen_src, _cgen_offset, out this.opcode);


        // When an opcode has no case here, the message has no body: Body is cleared and the
        // returned offset stops right after the opcode.
        switch (this.Opcode)
        {
                case EnumCodec.OpcodeType.kOpcodeType_ControlSetLampState:
                this.body = new LampStateRequest();
                // Each case creates a new body and reads it starting immediately after the opcode
                // bytes.
                _cgen_offset = this.Body.deserialize(_cgen_src, _cgen_offset);
                break;
                case EnumCodec.OpcodeType.kOpcodeType_ControlSetLampStateKeepAlive:
                this.body = new LampStateKeepAliveRecord();
                _cgen_offset = this.Body.deserialize(_cgen_src, _cgen_offset);
                break;
                case EnumCodec.OpcodeType.kOpcodeType_FadeLampState:
                this.body = new SetLampStateRequest();
                _cgen_offset = this.Body.deserialize(_cgen_src, _cgen_offset);
                break;
                case EnumCodec.OpcodeType.kOpcodeType_ControlSetAllLampState:
                this.body = new PayloadContainer();
                _cgen_offset = this.Body.deserialize(_cgen_src, _cgen_offset);
                break;
                case EnumCodec.OpcodeType.kOpcodeType_ControlSetMasterBrightness:
                this.body = new NestedStatePayload();
                _cgen_offset = this.Body.deserialize(_cgen_src, _cgen_offset);
                break;
                case EnumCodec.OpcodeType.kOpcodeType_PlayContent:
                this.body = new ContentWrapper();
                _cgen_offset = this.Body.deserialize(_cgen_src, _cgen_offset);
                break;
                case EnumCodec.OpcodeType.kOpcodeType_KeypadCommand:
                this.body = new KeypadCommandMessage();
                _cgen_offset = this.Body.deserialize(_cgen_src, _cgen_offset);
                break;
                case EnumCodec.OpcodeType.kOpcodeType_SetActiveTimeTriggerGroups:
                this.body = new TimeTriggerGroupsMessage();
                _cgen_offset = this.Body.deserialize(_cgen_src, _cgen_offset);
                break;
                case EnumCodec.OpcodeType.kOpcodeType_ControlSetAllLampStateDim:
                this.body = new TaggedRecord();
                _cgen_offset = this.Body.deserialize(_cgen_src, _cgen_offset);
                break;
                case EnumCodec.OpcodeType.kOpcodeType_EmergencyMode:
                this.body = new EmergencyStateRecord();
                _cgen_offset = this.Body.deserialize(_cgen_src, _cgen_offset);
                break;
                case EnumCodec.OpcodeType.kOpcodeType_CloudButtonCommand:
                this.body = new CloudButtonMessage();
                _cgen_offset = this.Body.deserialize(_cgen_src, _cgen_offset);
                break;
                case EnumCodec.OpcodeType.kOpcodeType_SetADREndDeviceState:
                this.body = new BytePair();
                _cgen_offset = this.Body.deserialize(_cgen_src, _cgen_offset);
                break;
                default:
                this.body = null;
                break;
        }


        return (_cgen_offset);
    }

    /// <summary>
    /// Retrieve serialized length of OpcodeMessage
    /// </summary>
    public int serialLength()
    {
        int _cgen_size_ = 0;
        /// serialize Header
        _cgen_size_ = _cgen_size_ + this.Header.GetSize();

        /// serialize Address
        _cgen_size_ = _cgen_size_ + this.Address.GetSize();

        /// serialize Opcode
        _cgen_size_ = _cgen_size_ + EnumCodec.GetOpcodeLength(this.Opcode);

        /// serialize Body (none without one)
        if (this.Body != null)
            _cgen_size_ = _cgen_size_ + this.Body.serialLength();

        return _cgen_size_;
    }

    /// <summary>
    /// Convert OpcodeMessage to string format
    /// </summary>
    public override string ToString()
    {

        string str = StringLookup.GetString(23614);
        /// Generate Header
        str += StringLookup.GetString(31796);
        str += this.Header.ToString();
        str += StringLookup.GetString(23589);


        /// Generate Address
        str += StringLookup.GetString(23481);
        str += this.Address.ToString();
        str += StringLookup.GetString(23589);


        /// Generate Opcode
        str += StringLookup.GetString(31780);
        // The enum's name is printed here, not its numeric wire value.
        str += this.Opcode.ToString();
        str += StringLookup.GetString(23589);

        /// Generate Body
        str += StringLookup.GetString(22183);
        str += this.Body != null ? this.Body.ToString() : "null";
        str += StringLookup.GetString(24020);
        return str;
    }
}
