/// <summary>
/// Models a diagnostic command message made of a status block, a command code and a body whose type
/// depends on that code. WriteTo writes the status, then the code, then switches on the code to
/// append a button mask, a two-byte triac pair, or nothing for any other code. ReadFrom mirrors
/// this and decodes the code first so that the switch picks the matching body. GetSerializedLength
/// follows the same switch, so ToBytes allocates exactly what WriteTo writes.
/// </summary>
public class DiagnosticCommand {

    private Oblania.Generated.OblaniaStatus status;
    
    private EnumCodec.TDCDiagnosticCommandCode commandCode;
    
    private DeviceId buttonMask;
    
    private BytePair3 triacInfo;


    public Oblania.Generated.OblaniaStatus Status {

        get {
            return status;
        }

        set {
            status = value;
        }
    }

    public EnumCodec.TDCDiagnosticCommandCode CommandCode {

        get {
            return commandCode;
        }

        set {
            commandCode = value;
        }
    }

    public DeviceId ButtonMask {

        get {
            return buttonMask;
        }

        set {
            buttonMask = value;
        }
    }

    public BytePair3 TriacInfo {

        get {
            return triacInfo;
        }

        set {
            triacInfo = value;
        }
    }

    /// <summary>
    /// Creates every nested object because ReadFrom fills Status, ButtonMask and TriacInfo in place
    /// and would fail on null ones; FromBytesAt relies on this.
    /// </summary>
    public DiagnosticCommand() {
        this.status = new Oblania.Generated.OblaniaStatus();
        this.buttonMask = new DeviceId();
        this.triacInfo = new BytePair3();
    }

    /// <summary>
    /// Sets only the button-mask body and leaves TriacInfo null, so WriteTo, GetSerializedLength
    /// and ToString throw if CommandCode is GetTriacProductionInfo.
    /// </summary>
    public DiagnosticCommand(Oblania.Generated.OblaniaStatus status, EnumCodec.TDCDiagnosticCommandCode commandCode, DeviceId buttonMask) {
        this.status = status;
        this.commandCode = commandCode;
        this.buttonMask = buttonMask;
    }

    /// <summary>
    /// Sets only the triac body and leaves ButtonMask null, so CommandCode must not be
    /// GetButtonPushedMask when the command is serialized or printed.
    /// </summary>
    public DiagnosticCommand(Oblania.Generated.OblaniaStatus status, EnumCodec.TDCDiagnosticCommandCode commandCode, BytePair3 triacInfo) {
        this.status = status;
        this.commandCode = commandCode;
        this.triacInfo = triacInfo;
    }

    public byte[] ToBytes() {
        byte[] buffer1 = new byte[this.GetSerializedLength()];
        this.WriteTo(buffer1, 0);
        return buffer1;
    }

    public int WriteTo(byte[] buffer, int offset) {
        offset = this.Status.serialize(buffer, offset);

        offset = EnumCodec.WriteTDCDiagnosticCommandCode(buffer, offset, this.CommandCode);

        // Only the two listed codes carry a body; for any other code the message ends after the
        // command code.
        switch (this.CommandCode) {
            case EnumCodec.TDCDiagnosticCommandCode.kDCDiagnosticCommandCode_GetButtonPushedMask:
                offset = this.ButtonMask.WriteTo(buffer, offset);

                break;
            case EnumCodec.TDCDiagnosticCommandCode.kDCDiagnosticCommandCode_GetTriacProductionInfo:
                offset = this.TriacInfo.WriteTo(buffer, offset);

                break;
        }
        
        return offset;
    }

    public static DiagnosticCommand FromBytes(byte[] buffer) {
        return DiagnosticCommand.FromBytesAt(buffer, 0);
    }

    public static DiagnosticCommand FromBytesAt(byte[] buffer, int offset) {
        DiagnosticCommand instance = new DiagnosticCommand();
        instance.ReadFrom(buffer,offset);
        return instance;
    }

    public int ReadFrom(byte[] buffer, int offset) {
        offset = this.Status.deserialize(buffer, offset);

        // The code has to be read before the switch, because it decides which body follows in the
        // buffer.
        offset = EnumCodec.ReadTDCDiagnosticCommandCode(buffer, offset, out this.commandCode);

        switch (this.CommandCode) {
            case EnumCodec.TDCDiagnosticCommandCode.kDCDiagnosticCommandCode_GetButtonPushedMask:
                offset = this.ButtonMask.ReadFrom(buffer, offset);

                break;
            case EnumCodec.TDCDiagnosticCommandCode.kDCDiagnosticCommandCode_GetTriacProductionInfo:
                offset = this.TriacInfo.ReadFrom(buffer, offset);

                break;
        }
        
        return offset;
    }

    /// <summary>
    /// Must take the same branch as WriteTo for the current CommandCode; e.g. a button-mask command
    /// totals the status length, the code size and the mask's length, while a triac command adds
    /// exactly two bytes for the pair.
    /// </summary>
    public int GetSerializedLength() {
        int retval = 0;
        retval += this.Status.serialLength();

        retval += EnumCodec.GetTDCDiagnosticCommandCodeSize(this.CommandCode);

        switch (this.CommandCode) {
            case EnumCodec.TDCDiagnosticCommandCode.kDCDiagnosticCommandCode_GetButtonPushedMask:
                retval += this.ButtonMask.GetSerialLength();

                break;
            case EnumCodec.TDCDiagnosticCommandCode.kDCDiagnosticCommandCode_GetTriacProductionInfo:
                retval += this.TriacInfo.GetSerializedLength();

                break;
        }
        
        return retval;
    }

    public override string ToString() {
        string retval = StringLookup.GetString(23614);
        retval += StringLookup.GetString(22354);
        retval += this.Status.ToString();
        retval += StringLookup.GetString(23589);
        retval += StringLookup.GetString(23612);
        retval += this.CommandCode.ToString();
        retval += StringLookup.GetString(23589);

        switch (this.CommandCode) {
            case EnumCodec.TDCDiagnosticCommandCode.kDCDiagnosticCommandCode_GetButtonPushedMask:
                retval += StringLookup.GetString(28882);
                retval += this.ButtonMask.ToString();
                break;
            case EnumCodec.TDCDiagnosticCommandCode.kDCDiagnosticCommandCode_GetTriacProductionInfo:
                retval += StringLookup.GetString(28871);
                retval += this.TriacInfo.ToString();
                break;
        }
        
        retval += StringLookup.GetString(24020);
        return retval;
    }
}
