/// <summary>
/// Builds and parses a command frame made of an I2C address byte, an opcode encoded by EnumCodec,
/// and then at most one payload whose type the opcode picks. The class keeps one field for each
/// possible payload, but serialize, deserialize, serialLength and ToString each switch on Opcode
/// and touch only the matching field, so the other fields never reach the wire. Construction pairs
/// an opcode with one payload. Parsing goes through FromBytesAt, which starts from the default
/// constructor so that every object payload already exists for deserialize to fill in place. Each
/// serialize or deserialize returns the offset just past the frame.
/// </summary>
public class TpcalCommandFrame : SerializableBase {
    private byte i2cAddress;
    /// <summary>
    /// Chooses the single payload field that follows in the frame. An opcode with no case in the
    /// switches carries no payload, so the frame ends right after the opcode bytes.
    /// </summary>
    private EnumCodec.TPCALCommand opcode;
    /// <summary>
    /// The fields from here down are alternative payloads. Each byte field is written raw as one
    /// byte, and each object field hands its encoding to its own serialize and deserialize.
    /// </summary>
    private byte pcalEnabled;
    private LedStringConfig setCurrentAndPwm;
    private OtpAddressLength readOtp;
    private OtpDataBlock writeOtp;
    private MtpDataBlock writeMtp;
    /// <summary>
    /// Payload of ReadMTPPage, a single byte, whereas WriteMTPPage uses the MtpDataBlock object
    /// above.
    /// </summary>
    private byte mtpAddress;
    private byte colorTuneState;
    private XDataRange readXData;
    private XdataBlock writeXData;
    private MoveOffChannelPayload moveOffChannel;
    private StatusPayload pcalStatus;
    public byte I2cAddress {
        get {
            return i2cAddress;
        }
        set {
            i2cAddress = value;
        }
    }
    public EnumCodec.TPCALCommand Opcode {
        get {
            return opcode;
        }
        set {
            opcode = value;
        }
    }
    public byte PcalEnabled {
        get {
            return pcalEnabled;
        }
        set {
            pcalEnabled = value;
        }
    }
    public LedStringConfig SetCurrentAndPwm {
        get {
            return setCurrentAndPwm;
        }
        set {
            setCurrentAndPwm = value;
        }
    }
    public OtpAddressLength ReadOtp {
        get {
            return readOtp;
        }
        set {
            readOtp = value;
        }
    }
    public OtpDataBlock WriteOtp {
        get {
            return writeOtp;
        }
        set {
            writeOtp = value;
        }
    }
    public MtpDataBlock WriteMtp {
        get {
            return writeMtp;
        }
        set {
            writeMtp = value;
        }
    }
    public byte MtpAddress {
        get {
            return mtpAddress;
        }
        set {
            mtpAddress = value;
        }
    }
    public byte ColorTuneState {
        get {
            return colorTuneState;
        }
        set {
            colorTuneState = value;
        }
    }
    public XDataRange ReadXData {
        get {
            return readXData;
        }
        set {
            readXData = value;
        }
    }
    public XdataBlock WriteXData {
        get {
            return writeXData;
        }
        set {
            writeXData = value;
        }
    }
    public MoveOffChannelPayload MoveOffChannel {
        get {
            return moveOffChannel;
        }
        set {
            moveOffChannel = value;
        }
    }
    public StatusPayload PcalStatus {
        get {
            return pcalStatus;
        }
        set {
            pcalStatus = value;
        }
    }
    /// <summary>
    /// Allocates every object payload so that deserialize, which calls into whichever one Opcode
    /// selects, never has to create it. FromBytesAt relies on this. Opcode and the byte fields keep
    /// their default of zero.
    /// </summary>
    public TpcalCommandFrame() {
        setCurrentAndPwm = new LedStringConfig();
        readOtp = new OtpAddressLength();
        writeOtp = new OtpDataBlock();
        writeMtp = new MtpDataBlock();
        readXData = new XDataRange();
        writeXData = new XdataBlock();
        moveOffChannel = new MoveOffChannelPayload();
        pcalStatus = new StatusPayload();
    }
    /// <summary>
    /// Each typed constructor below sets only the address, the opcode and one payload, leaving the
    /// other object payloads null. Every method reads only the payload chosen by Opcode, so the
    /// opcode passed must be the one whose case reads the supplied payload. Here that is
    /// EnableProductionCalMode for the pcalEnabled byte.
    /// </summary>
    public TpcalCommandFrame(byte i2cAddress, EnumCodec.TPCALCommand opcode, byte pcalEnabled) {
        this.i2cAddress = i2cAddress;
        this.opcode = opcode;
        this.pcalEnabled = pcalEnabled;
    }
    public TpcalCommandFrame(byte i2cAddress, EnumCodec.TPCALCommand opcode, LedStringConfig setCurrentAndPwm) {
        this.i2cAddress = i2cAddress;
        this.opcode = opcode;
        this.setCurrentAndPwm = setCurrentAndPwm;
    }
    public TpcalCommandFrame(byte i2cAddress, EnumCodec.TPCALCommand opcode, OtpAddressLength readOtp) {
        this.i2cAddress = i2cAddress;
        this.opcode = opcode;
        this.readOtp = readOtp;
    }
    public TpcalCommandFrame(byte i2cAddress, EnumCodec.TPCALCommand opcode, OtpDataBlock writeOtp) {
        this.i2cAddress = i2cAddress;
        this.opcode = opcode;
        this.writeOtp = writeOtp;
    }
    public TpcalCommandFrame(byte i2cAddress, EnumCodec.TPCALCommand opcode, MtpDataBlock writeMtp) {
        this.i2cAddress = i2cAddress;
        this.opcode = opcode;
        this.writeMtp = writeMtp;
    }
    public TpcalCommandFrame(byte i2cAddress, EnumCodec.TPCALCommand opcode, XDataRange readXData) {
        this.i2cAddress = i2cAddress;
        this.opcode = opcode;
        this.readXData = readXData;
    }
    public TpcalCommandFrame(byte i2cAddress, EnumCodec.TPCALCommand opcode, XdataBlock writeXData) {
        this.i2cAddress = i2cAddress;
        this.opcode = opcode;
        this.writeXData = writeXData;
    }
    /// <summary>
    /// For instance, pairing this constructor with MoveoOffChannel makes serialize write the
    /// address, then the opcode, then the five bytes of the MoveOffChannelPayload.
    /// </summary>
    public TpcalCommandFrame(byte i2cAddress, EnumCodec.TPCALCommand opcode, MoveOffChannelPayload moveOffChannel) {
        this.i2cAddress = i2cAddress;
        this.opcode = opcode;
        this.moveOffChannel = moveOffChannel;
    }
    public TpcalCommandFrame(byte i2cAddress, EnumCodec.TPCALCommand opcode, StatusPayload pcalStatus) {
        this.i2cAddress = i2cAddress;
        this.opcode = opcode;
        this.pcalStatus = pcalStatus;
    }
    /// <summary>
    /// serialLength must run first so the buffer is exactly the size that serialize will fill. The
    /// returned offset is discarded because it equals the buffer length.
    /// </summary>
    public byte[] ToBytes() {
        byte[] buffer = new byte[serialLength()];
        serialize(buffer, 0);
        return buffer;
    }
    /// <summary>
    /// Writes the header (address, then opcode) before the payload, because deserialize reads the
    /// opcode first to learn which payload to expect. The starting offset may be non-zero, so a
    /// frame can be written after other data in a larger buffer.
    /// </summary>
    public int serialize(byte[] _cgen_dest, int _cgen_offset) {
        _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, I2cAddress);
        _cgen_offset = EnumCodec.WritePcalCommand(_cgen_dest, _cgen_offset, Opcode);
        // Only one branch runs. The header writes and this dispatch must appear in the same order
        // in deserialize and serialLength.
        switch(Opcode) {
            case EnumCodec.TPCALCommand.kPCALCommand_EnableProductionCalMode:
                _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, PcalEnabled);
                break;
            case EnumCodec.TPCALCommand.kPCALCommand_SetCurrentAndPWM:
                _cgen_offset = SetCurrentAndPwm.serialize(_cgen_dest, _cgen_offset);
                break;
            case EnumCodec.TPCALCommand.kPCALCommand_ReadOTP:
                _cgen_offset = ReadOtp.serialize(_cgen_dest, _cgen_offset);
                break;
            case EnumCodec.TPCALCommand.kPCALCommand_WriteToOTP:
                _cgen_offset = WriteOtp.serialize(_cgen_dest, _cgen_offset);
                break;
            case EnumCodec.TPCALCommand.kPCALCommand_WriteMTPPage:
                _cgen_offset = WriteMtp.serialize(_cgen_dest, _cgen_offset);
                break;
            case EnumCodec.TPCALCommand.kPCALCommand_ReadMTPPage:
                _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, MtpAddress);
                break;
            case EnumCodec.TPCALCommand.kPCALCommand_ForceColorTuneState:
                _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, ColorTuneState);
                break;
            case EnumCodec.TPCALCommand.kPCALCommand_ReadXData:
                _cgen_offset = ReadXData.serialize(_cgen_dest, _cgen_offset);
                break;
            case EnumCodec.TPCALCommand.kPCALCommand_WriteXData:
                _cgen_offset = WriteXData.serialize(_cgen_dest, _cgen_offset);
                break;
            case EnumCodec.TPCALCommand.kPCALCommand_MoveoOffChannel:
                _cgen_offset = MoveOffChannel.serialize(_cgen_dest, _cgen_offset);
                break;
            case EnumCodec.TPCALCommand.kPCALCommand_PCALStatus:
                _cgen_offset = PcalStatus.serialize(_cgen_dest, _cgen_offset);
                break;
        }
        return _cgen_offset;
    }
    public static TpcalCommandFrame FromBytes(byte[] source) {
        return FromBytesAt(source, 0);
    }
    /// <summary>
    /// Starts from the default constructor rather than a typed one, so every object payload exists
    /// before deserialize writes into it. The end offset from deserialize is dropped here, so a
    /// caller that needs the number of bytes consumed should call deserialize directly.
    /// </summary>
    public static TpcalCommandFrame FromBytesAt(byte[] source, int offset) {
        TpcalCommandFrame result = new TpcalCommandFrame();
        result.deserialize(source, offset);
        return result;
    }
    /// <summary>
    /// Mirrors serialize: it reads the address, then the opcode into its field, and uses that
    /// freshly read Opcode to pick which payload to parse. Object payloads are filled in place
    /// rather than replaced, so the instance must already hold the selected one, which the default
    /// constructor ensures.
    /// </summary>
    public int deserialize(byte[] _cgen_src, int _cgen_offset) {
        _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out i2cAddress);
        _cgen_offset = EnumCodec.ReadPcalCommand(_cgen_src, _cgen_offset, out opcode);
        // Reading the opcode before this switch is what lets the frame describe its own payload.
        // An opcode with no case skips the switch and returns the offset right after the opcode.
        switch(Opcode) {
            case EnumCodec.TPCALCommand.kPCALCommand_EnableProductionCalMode:
                _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out pcalEnabled);
                break;
            case EnumCodec.TPCALCommand.kPCALCommand_SetCurrentAndPWM:
                _cgen_offset = SetCurrentAndPwm.deserialize(_cgen_src, _cgen_offset);
                break;
            case EnumCodec.TPCALCommand.kPCALCommand_ReadOTP:
                _cgen_offset = ReadOtp.deserialize(_cgen_src, _cgen_offset);
                break;
            case EnumCodec.TPCALCommand.kPCALCommand_WriteToOTP:
                _cgen_offset = WriteOtp.deserialize(_cgen_src, _cgen_offset);
                break;
            case EnumCodec.TPCALCommand.kPCALCommand_WriteMTPPage:
                _cgen_offset = WriteMtp.deserialize(_cgen_src, _cgen_offset);
                break;
            case EnumCodec.TPCALCommand.kPCALCommand_ReadMTPPage:
                _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out mtpAddress);
                break;
            case EnumCodec.TPCALCommand.kPCALCommand_ForceColorTuneState:
                _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out colorTuneState);
                break;
            case EnumCodec.TPCALCommand.kPCALCommand_ReadXData:
                _cgen_offset = ReadXData.deserialize(_cgen_src, _cgen_offset);
                break;
            case EnumCodec.TPCALCommand.kPCALCommand_WriteXData:
                _cgen_offset = WriteXData.deserialize(_cgen_src, _cgen_offset);
                break;
            case EnumCodec.TPCALCommand.kPCALCommand_MoveoOffChannel:
                _cgen_offset = MoveOffChannel.deserialize(_cgen_src, _cgen_offset);
                break;
            case EnumCodec.TPCALCommand.kPCALCommand_PCALStatus:
                _cgen_offset = PcalStatus.deserialize(_cgen_src, _cgen_offset);
                break;
        }
        return _cgen_offset;
    }
    /// <summary>
    /// Counts the same parts that serialize writes: one address byte, the opcode size from
    /// EnumCodec, and the selected payload's size. For MoveoOffChannel this is 1 +
    /// SizeOfPcalCommand(Opcode) + 5, and for the three one-byte payloads it is 1 +
    /// SizeOfPcalCommand(Opcode) + 1. Any change to a serialize branch needs the matching change
    /// here, or ToBytes will size its buffer wrongly.
    /// </summary>
    public int serialLength() {
        int size = 0;
        size++;
        size += EnumCodec.SizeOfPcalCommand(Opcode);
        switch(Opcode) {
            case EnumCodec.TPCALCommand.kPCALCommand_EnableProductionCalMode:
                size++;
                break;
            case EnumCodec.TPCALCommand.kPCALCommand_SetCurrentAndPWM:
                size += SetCurrentAndPwm.serialLength();
                break;
            case EnumCodec.TPCALCommand.kPCALCommand_ReadOTP:
                size += ReadOtp.serialLength();
                break;
            case EnumCodec.TPCALCommand.kPCALCommand_WriteToOTP:
                size += WriteOtp.serialLength();
                break;
            case EnumCodec.TPCALCommand.kPCALCommand_WriteMTPPage:
                size += WriteMtp.serialLength();
                break;
            case EnumCodec.TPCALCommand.kPCALCommand_ReadMTPPage:
                size++;
                break;
            case EnumCodec.TPCALCommand.kPCALCommand_ForceColorTuneState:
                size++;
                break;
            case EnumCodec.TPCALCommand.kPCALCommand_ReadXData:
                size += ReadXData.serialLength();
                break;
            case EnumCodec.TPCALCommand.kPCALCommand_WriteXData:
                size += WriteXData.serialLength();
                break;
            case EnumCodec.TPCALCommand.kPCALCommand_MoveoOffChannel:
                size += MoveOffChannel.serialLength();
                break;
            case EnumCodec.TPCALCommand.kPCALCommand_PCALStatus:
                size += PcalStatus.serialLength();
                break;
        }
        return size;
    }
    /// <summary>
    /// Prints the header and then only the selected payload under its own label. Byte payloads
    /// appear as two-digit hex, and object payloads use their own ToString, which ends in a brace
    /// and newline before this method adds its own.
    /// </summary>
    public override string ToString() {
        string text = "{";
        text += "i2c_address: ";
        text = text + "0x" + I2cAddress.ToString("x2");
        text += ", ";
        text += "opcode: ";
        text += Opcode.ToString();
        text += ", ";
        text += "payload: ";
        switch(Opcode) {
            case EnumCodec.TPCALCommand.kPCALCommand_EnableProductionCalMode:
                text += "pcal_enabled: ";
                text = text + "0x" + PcalEnabled.ToString("x2");
                break;
            case EnumCodec.TPCALCommand.kPCALCommand_SetCurrentAndPWM:
                text += "set_current_and_pwm_payload: ";
                text += SetCurrentAndPwm.ToString();
                break;
            case EnumCodec.TPCALCommand.kPCALCommand_ReadOTP:
                text += "read_otp_payload: ";
                text += ReadOtp.ToString();
                break;
            case EnumCodec.TPCALCommand.kPCALCommand_WriteToOTP:
                text += "write_otp_payload: ";
                text += WriteOtp.ToString();
                break;
            case EnumCodec.TPCALCommand.kPCALCommand_WriteMTPPage:
                text += "write_mtp_payload: ";
                text += WriteMtp.ToString();
                break;
            case EnumCodec.TPCALCommand.kPCALCommand_ReadMTPPage:
                text += "mtp_address: ";
                text = text + "0x" + MtpAddress.ToString("x2");
                break;
            case EnumCodec.TPCALCommand.kPCALCommand_ForceColorTuneState:
                text += "color_tune_state: ";
                text = text + "0x" + ColorTuneState.ToString("x2");
                break;
            case EnumCodec.TPCALCommand.kPCALCommand_ReadXData:
                text += "read_xdata_payload: ";
                text += ReadXData.ToString();
                break;
            case EnumCodec.TPCALCommand.kPCALCommand_WriteXData:
                text += "write_xdata_payload: ";
                text += WriteXData.ToString();
                break;
            case EnumCodec.TPCALCommand.kPCALCommand_MoveoOffChannel:
                text += "pcal_move_off_channel_payload: ";
                text += MoveOffChannel.ToString();
                break;
            case EnumCodec.TPCALCommand.kPCALCommand_PCALStatus:
                text += "pcal_status: ";
                text += PcalStatus.ToString();
                break;
        }
        text += "}\n";
        return text;
    }
}
