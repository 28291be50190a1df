/// <summary>
/// Wraps one AnalogCommandMessage and forwards serialize, deserialize and serialLength to it, so
/// its encoded form is exactly that of the wrapped message with nothing added. ToString surrounds
/// the inner text with StringLookup fragments.
/// </summary>
public class PortSettingsMessage : IRecordSerializer {
    private AnalogCommandMessage settings;

    public AnalogCommandMessage Settings {
        get {
            return settings;
        }
        set {
            settings = value;
        }
    }

    public PortSettingsMessage() {
        // Allocated so FromBytesAt can decode into it; Settings must be non-null for any encode,
        // decode or length call.
        settings = new AnalogCommandMessage();
    }

    public PortSettingsMessage(AnalogCommandMessage settings) {
        // Stored by reference, so changes made to the given object after construction are what
        // gets serialized.
        this.settings = settings;
    }

    public byte[] ToBytes() {
        byte[] a = new byte[serialLength()];
        serialize(a, 0);
        return a;
    }

    public int serialize(byte[] _cgen_dest, int _cgen_offset) {
        _cgen_offset = Settings.serialize(_cgen_dest, _cgen_offset);
        return _cgen_offset;
    }

    public static PortSettingsMessage FromBytes(byte[] data) {
        return FromBytesAt(data, 0);
    }

    public static PortSettingsMessage FromBytesAt(byte[] data, int offset) {
        PortSettingsMessage a = new PortSettingsMessage();
        a.deserialize(data, offset);
        return a;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset) {
        _cgen_offset = Settings.deserialize(_cgen_src, _cgen_offset);
        return _cgen_offset;
    }

    public int serialLength() {
        int a = 0;
        a += Settings.serialLength();
        return a;
    }

    public override string ToString() {
        string a = StringLookup.GetString(23614);
        a += StringLookup.GetString(20540);
        a += Settings.ToString();
        a += StringLookup.GetString(24020);
        return a;
    }
}
