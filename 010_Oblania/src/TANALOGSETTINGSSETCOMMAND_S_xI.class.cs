/// <summary>
/// Wraps one AnalogSettingsCommand in the same way as AnalogSettingsEnvelope. Every encoding method
/// forwards to Command, so both wrappers produce identical bytes for the same command.
/// </summary>
public class AnalogSettingsMessage : IRecordSerializer {
    private AnalogSettingsCommand command;

    public AnalogSettingsCommand Command {
        get {
            return command;
        }
        set {
            command = value;
        }
    }

    public AnalogSettingsMessage() {
        // Gives FromBytesAt a target to decode into; Command must stay non-null for serialize,
        // deserialize and serialLength.
        command = new AnalogSettingsCommand();
    }

    public AnalogSettingsMessage(AnalogSettingsCommand command) {
        // Kept by reference, so the same command object can be shared with other wrappers.
        this.command = command;
    }

    public byte[] ToBytes() {
        byte[] a = new byte[serialLength()];
        serialize(a, 0);
        return a;
    }

    public int serialize(byte[] _cgen_dest, int _cgen_offset) {
        // No header or tag of its own: the output starts with the command's enum tag.
        _cgen_offset = Command.serialize(_cgen_dest, _cgen_offset);
        return _cgen_offset;
    }

    public static AnalogSettingsMessage FromBytes(byte[] data) {
        return FromBytesAt(data, 0);
    }

    public static AnalogSettingsMessage FromBytesAt(byte[] data, int offset) {
        AnalogSettingsMessage a = new AnalogSettingsMessage();
        a.deserialize(data, offset);
        return a;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset) {
        _cgen_offset = Command.deserialize(_cgen_src, _cgen_offset);
        return _cgen_offset;
    }

    public int serialLength() {
        int a = 0;
        a += Command.serialLength();
        return a;
    }

    public override string ToString() {
        string a = StringLookup.GetString(23614);
        a += StringLookup.GetString(20540);
        a += Command.ToString();
        a += StringLookup.GetString(24020);
        return a;
    }
}
