/// <summary>
/// Encodes one analog-settings command as a tagged record. The Command value is written first
/// through EnumCodec, then exactly one payload chosen by it: a 16-bit step size, a 32-bit sample
/// period or input scaling, or a nested GangedPortSettings record. serialize, deserialize,
/// serialLength and ToString switch on the same eight cases, so a new command must be added to all
/// four in matching form. Each command has its own backing field, so decoding fills only the field
/// that matches the tag and leaves the others untouched. A tag outside the eight cases encodes as
/// the tag alone.
/// </summary>
public class AnalogSettingsCommand : IRecordSerializer {
    /// <summary>
    /// Selects which single payload field below is written, read and counted.
    /// </summary>
    private EnumCodec.TAnalogSettingsCommand command;
    /// <summary>
    /// Set and get variants are kept apart: a getStepSize command carries GetStepSize, never
    /// SetStepSize, so callers must fill the field that matches the tag.
    /// </summary>
    private ushort setStepSize;
    private ushort getStepSize;
    private uint setSamplePeriod;
    private uint getSamplePeriod;
    /// <summary>
    /// Both nested records are used in place by deserialize, so they must be non-null when their
    /// tag is decoded.
    /// </summary>
    private GangedPortSettings setGangedPortSettings;
    private GangedPortSettings getGangedPortSettings;
    private uint setAnalogInputScaling;
    private uint getAnalogInputScaling;

    public EnumCodec.TAnalogSettingsCommand Command {
        get {
            return command;
        }
        set {
            command = value;
        }
    }

    public ushort SetStepSize {
        get {
            return setStepSize;
        }
        set {
            setStepSize = value;
        }
    }

    public ushort GetStepSize {
        get {
            return getStepSize;
        }
        set {
            getStepSize = value;
        }
    }

    public uint SetSamplePeriod {
        get {
            return setSamplePeriod;
        }
        set {
            setSamplePeriod = value;
        }
    }

    public uint GetSamplePeriod {
        get {
            return getSamplePeriod;
        }
        set {
            getSamplePeriod = value;
        }
    }

    public GangedPortSettings SetGangedPortSettings {
        get {
            return setGangedPortSettings;
        }
        set {
            setGangedPortSettings = value;
        }
    }

    public GangedPortSettings GetGangedPortSettings {
        get {
            return getGangedPortSettings;
        }
        set {
            getGangedPortSettings = value;
        }
    }

    public uint SetAnalogInputScaling {
        get {
            return setAnalogInputScaling;
        }
        set {
            setAnalogInputScaling = value;
        }
    }

    public uint GetAnalogInputScaling {
        get {
            return getAnalogInputScaling;
        }
        set {
            getAnalogInputScaling = value;
        }
    }

    public AnalogSettingsCommand() {
        // Allocating both nested records lets FromBytesAt call deserialize straight into them for
        // either ganged-port tag.
        setGangedPortSettings = new GangedPortSettings();
        getGangedPortSettings = new GangedPortSettings();
    }

    /// <summary>
    /// Whatever command is passed, the value goes into SetStepSize, and serialize emits it only
    /// when the tag is setStepSize. This overload and the next two leave the nested records null
    /// unless one is passed in, so a ganged-port tag needs them assigned before use.
    /// </summary>
    public AnalogSettingsCommand(EnumCodec.TAnalogSettingsCommand command, ushort stepSize) {
        this.command = command;
        setStepSize = stepSize;
    }

    /// <summary>
    /// A ushort argument binds to the step-size overload and a uint argument to this one; the value
    /// always goes into SetSamplePeriod.
    /// </summary>
    public AnalogSettingsCommand(EnumCodec.TAnalogSettingsCommand command, uint samplePeriod) {
        this.command = command;
        setSamplePeriod = samplePeriod;
    }

    /// <summary>
    /// The given record becomes SetGangedPortSettings by reference; GetGangedPortSettings stays
    /// null.
    /// </summary>
    public AnalogSettingsCommand(EnumCodec.TAnalogSettingsCommand command, GangedPortSettings gangedPortSettings) {
        this.command = command;
        setGangedPortSettings = gangedPortSettings;
    }

    public byte[] ToBytes() {
        // serialLength must be computed from the same Command and nested contents that serialize
        // then writes, or the buffer size and the writes disagree.
        byte[] a = new byte[serialLength()];
        serialize(a, 0);
        return a;
    }

    public int serialize(byte[] _cgen_dest, int _cgen_offset) {
        // The tag goes first because deserialize must read it before it knows which payload
        // follows.
        _cgen_offset = EnumCodec.WriteAnalogSettingsCommand(_cgen_dest, _cgen_offset, Command);
        switch (Command) {
        case EnumCodec.TAnalogSettingsCommand.kAnalogSettingsCommand_setStepSize:
            _cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, SetStepSize);
            break;
        case EnumCodec.TAnalogSettingsCommand.kAnalogSettingsCommand_getStepSize:
            _cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, GetStepSize);
            break;
        case EnumCodec.TAnalogSettingsCommand.kAnalogSettingsCommand_setSamplePeriod:
            _cgen_offset = BigEndianCodec.WriteUInt32(_cgen_dest, _cgen_offset, SetSamplePeriod);
            break;
        case EnumCodec.TAnalogSettingsCommand.kAnalogSettingsCommand_getSamplePeriod:
            _cgen_offset = BigEndianCodec.WriteUInt32(_cgen_dest, _cgen_offset, GetSamplePeriod);
            break;
        case EnumCodec.TAnalogSettingsCommand.kAnalogSettingsCommand_setGangedPortSettings:
            // The nested record writes its own fields in place and returns the offset past them.
            _cgen_offset = SetGangedPortSettings.serialize(_cgen_dest, _cgen_offset);
            break;
        case EnumCodec.TAnalogSettingsCommand.kAnalogSettingsCommand_getGangedPortSettings:
            _cgen_offset = GetGangedPortSettings.serialize(_cgen_dest, _cgen_offset);
            break;
        case EnumCodec.TAnalogSettingsCommand.kAnalogSettingsCommand_setAnalogInputScaling:
            _cgen_offset = BigEndianCodec.WriteUInt32(_cgen_dest, _cgen_offset, SetAnalogInputScaling);
            break;
        case EnumCodec.TAnalogSettingsCommand.kAnalogSettingsCommand_getAnalogInputScaling:
            _cgen_offset = BigEndianCodec.WriteUInt32(_cgen_dest, _cgen_offset, GetAnalogInputScaling);
            break;
        }
        return _cgen_offset;
    }

    public static AnalogSettingsCommand FromBytes(byte[] data) {
        // Decodes from the start of data; use FromBytesAt for a record that sits at another
        // offset.
        return FromBytesAt(data, 0);
    }

    public static AnalogSettingsCommand FromBytesAt(byte[] data, int offset) {
        AnalogSettingsCommand a = new AnalogSettingsCommand();
        a.deserialize(data, offset);
        return a;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset) {
        // The returned offset comes from the last read, so a caller can go on decoding the next
        // record straight after this one.
        _cgen_offset = EnumCodec.ReadAnalogSettingsCommand(_cgen_src, _cgen_offset, out command);
        switch (Command) {
        case EnumCodec.TAnalogSettingsCommand.kAnalogSettingsCommand_setStepSize:
            _cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out setStepSize);
            break;
        case EnumCodec.TAnalogSettingsCommand.kAnalogSettingsCommand_getStepSize:
            _cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out getStepSize);
            break;
        case EnumCodec.TAnalogSettingsCommand.kAnalogSettingsCommand_setSamplePeriod:
            _cgen_offset = BigEndianCodec.ReadUInt32(_cgen_src, _cgen_offset, out setSamplePeriod);
            break;
        case EnumCodec.TAnalogSettingsCommand.kAnalogSettingsCommand_getSamplePeriod:
            _cgen_offset = BigEndianCodec.ReadUInt32(_cgen_src, _cgen_offset, out getSamplePeriod);
            break;
        case EnumCodec.TAnalogSettingsCommand.kAnalogSettingsCommand_setGangedPortSettings:
            _cgen_offset = SetGangedPortSettings.deserialize(_cgen_src, _cgen_offset);
            break;
        case EnumCodec.TAnalogSettingsCommand.kAnalogSettingsCommand_getGangedPortSettings:
            _cgen_offset = GetGangedPortSettings.deserialize(_cgen_src, _cgen_offset);
            break;
        case EnumCodec.TAnalogSettingsCommand.kAnalogSettingsCommand_setAnalogInputScaling:
            _cgen_offset = BigEndianCodec.ReadUInt32(_cgen_src, _cgen_offset, out setAnalogInputScaling);
            break;
        case EnumCodec.TAnalogSettingsCommand.kAnalogSettingsCommand_getAnalogInputScaling:
            _cgen_offset = BigEndianCodec.ReadUInt32(_cgen_src, _cgen_offset, out getAnalogInputScaling);
            break;
        }
        return _cgen_offset;
    }

    public int serialLength() {
        int a = 0;
        // The tag's width comes from EnumCodec rather than a constant. Example: for
        // setSamplePeriod the length is that width plus 4; for a ganged-port tag it is that width
        // plus the nested record's own serialLength.
        a += EnumCodec.GetAnalogSettingsCommandSize(Command);
        switch (Command) {
        case EnumCodec.TAnalogSettingsCommand.kAnalogSettingsCommand_setStepSize:
            a += 2;
            break;
        case EnumCodec.TAnalogSettingsCommand.kAnalogSettingsCommand_getStepSize:
            a += 2;
            break;
        case EnumCodec.TAnalogSettingsCommand.kAnalogSettingsCommand_setSamplePeriod:
            a += 4;
            break;
        case EnumCodec.TAnalogSettingsCommand.kAnalogSettingsCommand_getSamplePeriod:
            a += 4;
            break;
        case EnumCodec.TAnalogSettingsCommand.kAnalogSettingsCommand_setGangedPortSettings:
            a += SetGangedPortSettings.serialLength();
            break;
        case EnumCodec.TAnalogSettingsCommand.kAnalogSettingsCommand_getGangedPortSettings:
            a += GetGangedPortSettings.serialLength();
            break;
        case EnumCodec.TAnalogSettingsCommand.kAnalogSettingsCommand_setAnalogInputScaling:
            a += 4;
            break;
        case EnumCodec.TAnalogSettingsCommand.kAnalogSettingsCommand_getAnalogInputScaling:
            a += 4;
            break;
        }
        return a;
    }

    public override string ToString() {
        // Builds text from StringLookup fragments: a prefix, the command name, then for the
        // matching tag a label and the value formatted with a format string from the lookup,
        // closed by a suffix.
        string a = StringLookup.GetString(23614);
        a += StringLookup.GetString(23612);
        a += Command.ToString();
        a += StringLookup.GetString(23589);
        a += StringLookup.GetString(20540);
        // Uses the same eight cases as serialize, so it shows only the field that would be
        // encoded.
        switch (Command) {
        case EnumCodec.TAnalogSettingsCommand.kAnalogSettingsCommand_setStepSize:
            a += StringLookup.GetString(17768);
            a = a + StringLookup.GetString(23326) + SetStepSize.ToString(StringLookup.GetString(23325));
            break;
        case EnumCodec.TAnalogSettingsCommand.kAnalogSettingsCommand_getStepSize:
            a += StringLookup.GetString(17752);
            a = a + StringLookup.GetString(23326) + GetStepSize.ToString(StringLookup.GetString(23325));
            break;
        case EnumCodec.TAnalogSettingsCommand.kAnalogSettingsCommand_setSamplePeriod:
            a += StringLookup.GetString(17736);
            // The 32-bit fields use a different format lookup than the 16-bit step-size fields.
            a = a + StringLookup.GetString(23326) + SetSamplePeriod.ToString(StringLookup.GetString(23549));
            break;
        case EnumCodec.TAnalogSettingsCommand.kAnalogSettingsCommand_getSamplePeriod:
            a += StringLookup.GetString(17699);
            a = a + StringLookup.GetString(23326) + GetSamplePeriod.ToString(StringLookup.GetString(23549));
            break;
        case EnumCodec.TAnalogSettingsCommand.kAnalogSettingsCommand_setGangedPortSettings:
            a += StringLookup.GetString(17690);
            a += SetGangedPortSettings.ToString();
            break;
        case EnumCodec.TAnalogSettingsCommand.kAnalogSettingsCommand_getGangedPortSettings:
            a += StringLookup.GetString(17895);
            a += GetGangedPortSettings.ToString();
            break;
        case EnumCodec.TAnalogSettingsCommand.kAnalogSettingsCommand_setAnalogInputScaling:
            a += StringLookup.GetString(17856);
            a = a + StringLookup.GetString(23326) + SetAnalogInputScaling.ToString(StringLookup.GetString(23549));
            break;
        case EnumCodec.TAnalogSettingsCommand.kAnalogSettingsCommand_getAnalogInputScaling:
            a += StringLookup.GetString(17853);
            a = a + StringLookup.GetString(23326) + GetAnalogInputScaling.ToString(StringLookup.GetString(23549));
            break;
        }
        a += StringLookup.GetString(24020);
        return a;
    }
}
