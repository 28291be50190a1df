using System;

/// <summary>
/// Settings for a port whose output is cut off when the analog value crosses the thresholds. The
/// wire layout is five UInt32 fields and the polarity, in the order serialize writes them.
/// </summary>
public class GangedPortSettings : SerializableBase
{
    private UInt32 _inUse;
    public UInt32 InUse { get { return _inUse; } set { _inUse = value; } }
    /// <summary>
    /// index of the port that's meant to be controller by our port
    /// </summary>
    private UInt32 _otherPortChannel;
    /// <summary>
    /// index of the port that's meant to be controller by our port
    /// </summary>
    public UInt32 OtherPortChannel { get { return _otherPortChannel; } set { _otherPortChannel = value; } }
    /// <summary>
    /// maximum analog value over which, the other port must be shut down
    /// </summary>
    private UInt32 _highTriggerValue;
    /// <summary>
    /// maximum analog value over which, the other port must be shut down
    /// </summary>
    public UInt32 HighTriggerValue { get { return _highTriggerValue; } set { _highTriggerValue = value; } }
    /// <summary>
    /// minimum analog value below which, the other port must be shut down
    /// </summary>
    private UInt32 _lowTriggerValue;
    /// <summary>
    /// minimum analog value below which, the other port must be shut down
    /// </summary>
    public UInt32 LowTriggerValue { get { return _lowTriggerValue; } set { _lowTriggerValue = value; } }
    /// <summary>
    /// whether the other port should be shut down within or outwith
    /// the provided threshold values
    /// </summary>
    private EnumCodec.TGangedPortPolarity _polarity;
    /// <summary>
    /// whether the other port should be shut down within or outwith
    /// the provided threshold values
    /// </summary>
    public EnumCodec.TGangedPortPolarity Polarity { get { return _polarity; } set { _polarity = value; } }
    /// <summary>
    /// The value to set in the "other port" when the other port is
    /// disabled.
    /// </summary>
    private UInt32 _disableValue;
    /// <summary>
    /// The value to set in the "other port" when the other port is
    /// disabled.
    /// </summary>
    public UInt32 DisableValue { get { return _disableValue; } set { _disableValue = value; } }

    /// <summary>
    /// All fields stay zero and Polarity is the enum's default value until set or deserialized.
    /// </summary>
    public GangedPortSettings() { }
    
    // Initializer
    public GangedPortSettings(UInt32 __inUse, UInt32 __otherPortChannel, UInt32 __highTriggerValue, UInt32 __lowTriggerValue, EnumCodec.TGangedPortPolarity __polarity, UInt32 __disableValue)
    {
        _inUse = __inUse;
        _otherPortChannel = __otherPortChannel;
        _highTriggerValue = __highTriggerValue;
        _lowTriggerValue = __lowTriggerValue;
        _polarity = __polarity;
        _disableValue = __disableValue;
    }

    /// <summary>
    /// Serialize this object into a byte array
    /// </summary>
    public byte[] ToBytes() { var _returnValue = new byte[serialLength()]; serialize(_returnValue, 0); return _returnValue; }

    /// <summary>
    /// Serialize this object into a byte array at a specific offset
    /// </summary>
    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        // The write order here is the wire layout. deserialize and serialLength must list the same
        // fields in the same order, or every later field is read at the wrong offset.
        _cgen_offset = PrimitiveCodec.WriteUInt32(_cgen_dest, _cgen_offset, InUse);
        _cgen_offset = PrimitiveCodec.WriteUInt32(_cgen_dest, _cgen_offset, OtherPortChannel);
        _cgen_offset = PrimitiveCodec.WriteUInt32(_cgen_dest, _cgen_offset, HighTriggerValue);
        _cgen_offset = PrimitiveCodec.WriteUInt32(_cgen_dest, _cgen_offset, LowTriggerValue);
        // Polarity goes through EnumCodec, so its width comes from SizeOfGangedPortPolarity and
        // not from a fixed 4.
        _cgen_offset = EnumCodec.WriteGangedPortPolarity(_cgen_dest, _cgen_offset, Polarity);
        // Returns the offset just past DisableValue, so a caller can write the next field straight
        // after it.
        _cgen_offset = PrimitiveCodec.WriteUInt32(_cgen_dest, _cgen_offset, DisableValue);
        return _cgen_offset;
    }

    /// <summary>
    /// Unserialize an object of this type from a byte array
    /// </summary>
    public static GangedPortSettings FromBytes(byte[] _cgen_src) { return FromBytes(_cgen_src, 0); }

    /// <summary>
    /// Unserialize an object of this type from a byte array, at a specific offset
    /// </summary>
    public static GangedPortSettings FromBytes(byte[] _cgen_src, int _cgen_offset) { GangedPortSettings _cgen_instance = new GangedPortSettings(); _cgen_instance.deserialize(_cgen_src, _cgen_offset); return _cgen_instance; }
    /// <summary>
    /// Unserialize a byte array into this object
    /// </summary>
    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        // Reads straight into the backing fields in the same order serialize writes them. Only
        // these six fields change.
        _cgen_offset = PrimitiveCodec.ReadUInt32(_cgen_src, _cgen_offset, out _inUse);
        _cgen_offset = PrimitiveCodec.ReadUInt32(_cgen_src, _cgen_offset, out _otherPortChannel);
        _cgen_offset = PrimitiveCodec.ReadUInt32(_cgen_src, _cgen_offset, out _highTriggerValue);
        _cgen_offset = PrimitiveCodec.ReadUInt32(_cgen_src, _cgen_offset, out _lowTriggerValue);
        _cgen_offset = EnumCodec.ReadGangedPortPolarity(_cgen_src, _cgen_offset, out _polarity);
        _cgen_offset = PrimitiveCodec.ReadUInt32(_cgen_src, _cgen_offset, out _disableValue);
        return _cgen_offset;
    }


    /// <summary>
    /// The length is 16 bytes for the four leading UInt32 fields, plus the polarity size, plus 4
    /// for DisableValue. With a 4-byte polarity that makes 24 bytes. ToBytes allocates exactly this
    /// many bytes, so it must match what serialize writes.
    /// </summary>
    public int serialLength()
    {
        int _cgen_size = 0;
        _cgen_size += 4; // InUse
        _cgen_size += 4; // OtherPortChannel
        _cgen_size += 4; // HighTriggerValue
        _cgen_size += 4; // LowTriggerValue
        _cgen_size += EnumCodec.SizeOfGangedPortPolarity(Polarity); // Polarity
        _cgen_size += 4; // DisableValue

        return _cgen_size;
    }


    /// <summary>
    /// Numbers are shown as fixed-width hex. For example, 100 is shown as 0x00000064. The text ends
    /// with a newline.
    /// </summary>
    public override string ToString()
    {
        string returnString = "{";
        returnString += "inUse: ";
        returnString += "0x" + InUse.ToString("x8");
        returnString += ", ";
        returnString += "otherPortChannel: ";
        returnString += "0x" + OtherPortChannel.ToString("x8");
        returnString += ", ";
        returnString += "highTriggerValue: ";
        returnString += "0x" + HighTriggerValue.ToString("x8");
        returnString += ", ";
        returnString += "lowTriggerValue: ";
        returnString += "0x" + LowTriggerValue.ToString("x8");
        returnString += ", ";
        returnString += "polarity: ";
        returnString += Polarity.ToString();
        returnString += ", ";
        returnString += "disableValue: ";
        returnString += "0x" + DisableValue.ToString("x8");

        returnString += "}\n";
        return returnString;
    }
}


/// <summary>
/// Setting or Getting parameters of the anlog input
/// </summary>
public class AnalogSettingsPayload : SerializableBase
{
    /// <summary>
    /// whether to get or set
    /// </summary>
    private EnumCodec.TAnalogSettingsCommand _opcode;
    /// <summary>
    /// whether to get or set
    /// </summary>
    public EnumCodec.TAnalogSettingsCommand Opcode { get { return _opcode; } set { _opcode = value; } }

    /// <summary>
    /// The get and set variants have separate fields, but only the one that matches Opcode is ever
    /// sent or filled in.
    /// </summary>
    private UInt16 _set_step_size;
    public UInt16 SetStepSize { get { return _set_step_size; } set { _set_step_size = value; } }

    private UInt16 _get_step_size;
    public UInt16 GetStepSize { get { return _get_step_size; } set { _get_step_size = value; } }

    /// <summary>
    /// The _ms suffix shows the sample period is a count of milliseconds.
    /// </summary>
    private UInt32 _set_sample_period_ms;
    public UInt32 SetSamplePeriod { get { return _set_sample_period_ms; } set { _set_sample_period_ms = value; } }

    private UInt32 _get_sample_period_ms;
    public UInt32 GetSamplePeriod { get { return _get_sample_period_ms; } set { _get_sample_period_ms = value; } }

    /// <summary>
    /// analog has an output port that's configured to control another port. use this structure to configure it
    /// </summary>
    private GangedPortSettings _set_ganged_port_disabling_settings;
    /// <summary>
    /// analog has an output port that's configured to control another port. use this structure to configure it
    /// </summary>
    public GangedPortSettings SetGangedPortDisablingSettings { get { return _set_ganged_port_disabling_settings; } set { _set_ganged_port_disabling_settings = value; } }

    /// <summary>
    /// analog has an output port that's configured to control another port. use this structure to configure it
    /// </summary>
    private GangedPortSettings _get_ganged_port_disabling_settings;
    /// <summary>
    /// analog has an output port that's configured to control another port. use this structure to configure it
    /// </summary>
    public GangedPortSettings GetGangedPortDisablingSettings { get { return _get_ganged_port_disabling_settings; } set { _get_ganged_port_disabling_settings = value; } }

    private UInt32 _set_enable_scaling;
    public UInt32 SetEnableScaling { get { return _set_enable_scaling; } set { _set_enable_scaling = value; } }

    private UInt32 _get_enable_scaling;
    public UInt32 GetEnableScaling { get { return _get_enable_scaling; } set { _get_enable_scaling = value; } }

    /// <summary>
    /// Both nested settings objects are created here so that deserialize can fill whichever one
    /// Opcode selects.
    /// </summary>
    public AnalogSettingsPayload() {
        _set_ganged_port_disabling_settings = new GangedPortSettings();
        _get_ganged_port_disabling_settings = new GangedPortSettings();
    }
    
    // Initializer
    public AnalogSettingsPayload(EnumCodec.TAnalogSettingsCommand _opcode, UInt16 set_step_size)
    {
        this._opcode = _opcode;
        this.SetStepSize = set_step_size;
    }

    // Initializer
    public AnalogSettingsPayload(EnumCodec.TAnalogSettingsCommand _opcode, UInt32 set_sample_period_ms)
    {
        this._opcode = _opcode;
        this.SetSamplePeriod = set_sample_period_ms;
    }

    // Initializer
    public AnalogSettingsPayload(EnumCodec.TAnalogSettingsCommand _opcode, GangedPortSettings set_ganged_port_disabling_settings)
    {
        this._opcode = _opcode;
        this.SetGangedPortDisablingSettings = set_ganged_port_disabling_settings;
    }

    /// <summary>
    /// Serialize this object into a byte array
    /// </summary>
    public byte[] ToBytes() { var _returnValue = new byte[serialLength()]; serialize(_returnValue, 0); return _returnValue; }

    /// <summary>
    /// Serialize this object into a byte array at a specific offset
    /// </summary>
    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        // The opcode is written first because the reader needs it to choose which single field
        // follows. Every other field is left off the wire.
        _cgen_offset = EnumCodec.WriteAnalogSettingsCommand(_cgen_dest, _cgen_offset, Opcode);
        // Each opcode adds exactly one value: 2 bytes for step size, 4 for sample period or
        // scaling, and the nested length for ganged settings. An opcode with no case here writes
        // only the opcode.
        switch (Opcode) {
            case EnumCodec.TAnalogSettingsCommand.kAnalogSettingsCommand_setStepSize:
                _cgen_offset = PrimitiveCodec.WriteUInt16(_cgen_dest, _cgen_offset, SetStepSize);
                break;
            case EnumCodec.TAnalogSettingsCommand.kAnalogSettingsCommand_getStepSize:
                _cgen_offset = PrimitiveCodec.WriteUInt16(_cgen_dest, _cgen_offset, GetStepSize);
                break;
            case EnumCodec.TAnalogSettingsCommand.kAnalogSettingsCommand_setSamplePeriod:
                _cgen_offset = PrimitiveCodec.WriteUInt32(_cgen_dest, _cgen_offset, SetSamplePeriod);
                break;
            case EnumCodec.TAnalogSettingsCommand.kAnalogSettingsCommand_getSamplePeriod:
                _cgen_offset = PrimitiveCodec.WriteUInt32(_cgen_dest, _cgen_offset, GetSamplePeriod);
                break;
            case EnumCodec.TAnalogSettingsCommand.kAnalogSettingsCommand_setGangedPortSettings:
                _cgen_offset = SetGangedPortDisablingSettings.serialize(_cgen_dest, _cgen_offset);
                break;
            case EnumCodec.TAnalogSettingsCommand.kAnalogSettingsCommand_getGangedPortSettings:
                _cgen_offset = GetGangedPortDisablingSettings.serialize(_cgen_dest, _cgen_offset);
                break;
            case EnumCodec.TAnalogSettingsCommand.kAnalogSettingsCommand_setAnalogInputScaling:
                _cgen_offset = PrimitiveCodec.WriteUInt32(_cgen_dest, _cgen_offset, SetEnableScaling);
                break;
            case EnumCodec.TAnalogSettingsCommand.kAnalogSettingsCommand_getAnalogInputScaling:
                _cgen_offset = PrimitiveCodec.WriteUInt32(_cgen_dest, _cgen_offset, GetEnableScaling);
                break;
        }
        // The cases here, in deserialize and in serialLength must stay in step. An opcode added to
        // only one of them changes the length without changing the bytes, or the reverse.
        return _cgen_offset;
    }

    /// <summary>
    /// Unserialize an object of this type from a byte array
    /// </summary>
    public static AnalogSettingsPayload FromBytes(byte[] _cgen_src) { return FromBytes(_cgen_src, 0); }

    /// <summary>
    /// Unserialize an object of this type from a byte array, at a specific offset
    /// </summary>
    public static AnalogSettingsPayload FromBytes(byte[] _cgen_src, int _cgen_offset) { AnalogSettingsPayload _cgen_instance = new AnalogSettingsPayload(); _cgen_instance.deserialize(_cgen_src, _cgen_offset); return _cgen_instance; }
    /// <summary>
    /// Unserialize a byte array into this object
    /// </summary>
    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        // The opcode must be read before the switch, because the switch reads it back through the
        // Opcode property.
        _cgen_offset = EnumCodec.ReadAnalogSettingsCommand(_cgen_src, _cgen_offset, out _opcode);
        // Only the field for this opcode is overwritten. The other fields keep whatever the
        // instance held before.
        switch (Opcode) {
            case EnumCodec.TAnalogSettingsCommand.kAnalogSettingsCommand_setStepSize:
                _cgen_offset = PrimitiveCodec.ReadUInt16(_cgen_src, _cgen_offset, out _set_step_size);
                break;
            case EnumCodec.TAnalogSettingsCommand.kAnalogSettingsCommand_getStepSize:
                _cgen_offset = PrimitiveCodec.ReadUInt16(_cgen_src, _cgen_offset, out _get_step_size);
                break;
            case EnumCodec.TAnalogSettingsCommand.kAnalogSettingsCommand_setSamplePeriod:
                _cgen_offset = PrimitiveCodec.ReadUInt32(_cgen_src, _cgen_offset, out _set_sample_period_ms);
                break;
            case EnumCodec.TAnalogSettingsCommand.kAnalogSettingsCommand_getSamplePeriod:
                _cgen_offset = PrimitiveCodec.ReadUInt32(_cgen_src, _cgen_offset, out _get_sample_period_ms);
                break;
            case EnumCodec.TAnalogSettingsCommand.kAnalogSettingsCommand_setGangedPortSettings:
                // The nested object is filled in place. It comes from the parameterless
                // constructor when reached through FromBytes.
                _cgen_offset = SetGangedPortDisablingSettings.deserialize(_cgen_src, _cgen_offset);
                break;
            case EnumCodec.TAnalogSettingsCommand.kAnalogSettingsCommand_getGangedPortSettings:
                _cgen_offset = GetGangedPortDisablingSettings.deserialize(_cgen_src, _cgen_offset);
                break;
            case EnumCodec.TAnalogSettingsCommand.kAnalogSettingsCommand_setAnalogInputScaling:
                _cgen_offset = PrimitiveCodec.ReadUInt32(_cgen_src, _cgen_offset, out _set_enable_scaling);
                break;
            case EnumCodec.TAnalogSettingsCommand.kAnalogSettingsCommand_getAnalogInputScaling:
                _cgen_offset = PrimitiveCodec.ReadUInt32(_cgen_src, _cgen_offset, out _get_enable_scaling);
                break;
        }
        // For an opcode with no case here, only the opcode bytes are consumed.
        return _cgen_offset;
    }


    /// <summary>
    /// Example: setSamplePeriod gives the opcode size plus 4. With a 1-byte opcode that is 5 bytes.
    /// </summary>
    public int serialLength()
    {
        int _cgen_size = 0;
        _cgen_size += EnumCodec.SizeOfAnalogSettingsCommand(Opcode);// Opcode
        switch (Opcode) {
            case EnumCodec.TAnalogSettingsCommand.kAnalogSettingsCommand_setStepSize:
                _cgen_size += 2; // SetStepSize
                break;
            case EnumCodec.TAnalogSettingsCommand.kAnalogSettingsCommand_getStepSize:
                _cgen_size += 2; // GetStepSize
                break;
            case EnumCodec.TAnalogSettingsCommand.kAnalogSettingsCommand_setSamplePeriod:
                _cgen_size += 4; // SetSamplePeriod
                break;
            case EnumCodec.TAnalogSettingsCommand.kAnalogSettingsCommand_getSamplePeriod:
                _cgen_size += 4; // GetSamplePeriod
                break;
            case EnumCodec.TAnalogSettingsCommand.kAnalogSettingsCommand_setGangedPortSettings:
                _cgen_size += SetGangedPortDisablingSettings.serialLength(); // SetGangedPortDisablingSettings
                break;
            case EnumCodec.TAnalogSettingsCommand.kAnalogSettingsCommand_getGangedPortSettings:
                _cgen_size += GetGangedPortDisablingSettings.serialLength(); // GetGangedPortDisablingSettings
                break;
            case EnumCodec.TAnalogSettingsCommand.kAnalogSettingsCommand_setAnalogInputScaling:
                _cgen_size += 4; // SetEnableScaling
                break;
            case EnumCodec.TAnalogSettingsCommand.kAnalogSettingsCommand_getAnalogInputScaling:
                _cgen_size += 4; // GetEnableScaling
                break;
        }
        return _cgen_size;
    }


    /// <summary>
    /// Only the opcode and its one matching value are printed, mirroring what goes on the wire.
    /// </summary>
    public override string ToString()
    {
        string returnString = "{";
        returnString += "opcode: ";
        returnString += Opcode.ToString();
        returnString += ", ";
        returnString += "payload: ";
        switch (Opcode) {
            case EnumCodec.TAnalogSettingsCommand.kAnalogSettingsCommand_setStepSize:
                returnString += "set_step_size: ";
                returnString += "0x" + SetStepSize.ToString("x4");
                break;
            case EnumCodec.TAnalogSettingsCommand.kAnalogSettingsCommand_getStepSize:
                returnString += "get_step_size: ";
                returnString += "0x" + GetStepSize.ToString("x4");
                break;
            case EnumCodec.TAnalogSettingsCommand.kAnalogSettingsCommand_setSamplePeriod:
                returnString += "set_sample_period_ms: ";
                returnString += "0x" + SetSamplePeriod.ToString("x8");
                break;
            case EnumCodec.TAnalogSettingsCommand.kAnalogSettingsCommand_getSamplePeriod:
                returnString += "get_sample_period_ms: ";
                returnString += "0x" + GetSamplePeriod.ToString("x8");
                break;
            case EnumCodec.TAnalogSettingsCommand.kAnalogSettingsCommand_setGangedPortSettings:
                returnString += "set_ganged_port_disabling_settings: ";
                returnString += SetGangedPortDisablingSettings.ToString();
                break;
            case EnumCodec.TAnalogSettingsCommand.kAnalogSettingsCommand_getGangedPortSettings:
                returnString += "get_ganged_port_disabling_settings: ";
                returnString += GetGangedPortDisablingSettings.ToString();
                break;
            case EnumCodec.TAnalogSettingsCommand.kAnalogSettingsCommand_setAnalogInputScaling:
                returnString += "set_enable_scaling: ";
                returnString += "0x" + SetEnableScaling.ToString("x8");
                break;
            case EnumCodec.TAnalogSettingsCommand.kAnalogSettingsCommand_getAnalogInputScaling:
                returnString += "get_enable_scaling: ";
                returnString += "0x" + GetEnableScaling.ToString("x8");
                break;
        }

        returnString += "}\n";
        return returnString;
    }
}


/// <summary>
/// Maps to an AnalogSettingsPayload
/// </summary>
public class AnalogSettingsMessage : SerializableBase, IRecordSerializer
{
    /// <summary>
    /// The message adds no bytes of its own, so its wire form is byte for byte the payload's.
    /// </summary>
    private AnalogSettingsPayload _payload;
    public AnalogSettingsPayload Payload { get { return _payload; } set { _payload = value; } }

    /// <summary>
    /// A fresh payload is created so that FromBytes can deserialize into it.
    /// </summary>
    public AnalogSettingsMessage() {
        _payload = new AnalogSettingsPayload();
    }
    
    // Initializer
    public AnalogSettingsMessage(AnalogSettingsPayload __payload)
    {
        _payload = __payload;
    }

    /// <summary>
    /// Serialize this object into a byte array
    /// </summary>
    public byte[] ToBytes() { var _returnValue = new byte[serialLength()]; serialize(_returnValue, 0); return _returnValue; }

    /// <summary>
    /// Serialize this object into a byte array at a specific offset
    /// </summary>
    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        // There is no header or length prefix. The payload's own opcode is what makes the bytes
        // self-describing.
        _cgen_offset = Payload.serialize(_cgen_dest, _cgen_offset);
        return _cgen_offset;
    }

    /// <summary>
    /// Unserialize an object of this type from a byte array
    /// </summary>
    public static AnalogSettingsMessage FromBytes(byte[] _cgen_src) { return FromBytes(_cgen_src, 0); }

    /// <summary>
    /// Unserialize an object of this type from a byte array, at a specific offset
    /// </summary>
    public static AnalogSettingsMessage FromBytes(byte[] _cgen_src, int _cgen_offset) { AnalogSettingsMessage _cgen_instance = new AnalogSettingsMessage(); _cgen_instance.deserialize(_cgen_src, _cgen_offset); return _cgen_instance; }
    /// <summary>
    /// Unserialize a byte array into this object
    /// </summary>
    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        _cgen_offset = Payload.deserialize(_cgen_src, _cgen_offset);
        return _cgen_offset;
    }


    public int serialLength()
    {
        int _cgen_size = 0;
        _cgen_size += Payload.serialLength(); // Payload

        return _cgen_size;
    }


    public override string ToString()
    {
        string returnString = "{";
        returnString += "payload: ";
        returnString += Payload.ToString();

        returnString += "}\n";
        return returnString;
    }
}


/// <summary>
/// This has the same layout as AnalogSettingsMessage: just the payload, with no framing bytes
/// added.
/// </summary>
public class AnalogSettingsFrame : SerializableBase
{
    private AnalogSettingsPayload _payload;
    public AnalogSettingsPayload Payload { get { return _payload; } set { _payload = value; } }

    /// <summary>
    /// A fresh payload is created so that FromBytes can deserialize into it.
    /// </summary>
    public AnalogSettingsFrame() {
        _payload = new AnalogSettingsPayload();
    }
    
    // Initializer
    public AnalogSettingsFrame(AnalogSettingsPayload __payload)
    {
        _payload = __payload;
    }

    /// <summary>
    /// Serialize this object into a byte array
    /// </summary>
    public byte[] ToBytes() { var _returnValue = new byte[serialLength()]; serialize(_returnValue, 0); return _returnValue; }

    /// <summary>
    /// Serialize this object into a byte array at a specific offset
    /// </summary>
    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        // Only the payload is written, so Frame and Message bytes for the same payload are
        // identical.
        _cgen_offset = Payload.serialize(_cgen_dest, _cgen_offset);
        return _cgen_offset;
    }

    /// <summary>
    /// Unserialize an object of this type from a byte array
    /// </summary>
    public static AnalogSettingsFrame FromBytes(byte[] _cgen_src) { return FromBytes(_cgen_src, 0); }

    /// <summary>
    /// Unserialize an object of this type from a byte array, at a specific offset
    /// </summary>
    public static AnalogSettingsFrame FromBytes(byte[] _cgen_src, int _cgen_offset) { AnalogSettingsFrame _cgen_instance = new AnalogSettingsFrame(); _cgen_instance.deserialize(_cgen_src, _cgen_offset); return _cgen_instance; }
    /// <summary>
    /// Unserialize a byte array into this object
    /// </summary>
    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        _cgen_offset = Payload.deserialize(_cgen_src, _cgen_offset);
        return _cgen_offset;
    }


    public int serialLength()
    {
        int _cgen_size = 0;
        _cgen_size += Payload.serialLength(); // Payload

        return _cgen_size;
    }


    public override string ToString()
    {
        string returnString = "{";
        returnString += "payload: ";
        returnString += Payload.ToString();

        returnString += "}\n";
        return returnString;
    }
}


/// <summary>
/// A count followed by at most MaxValues UInt16 entries.
/// </summary>
public class ShortValueList : SerializableBase
{
    /// <summary>
    /// The array has a fixed capacity. Counts above this are still sent as they are, but only this
    /// many values follow them.
    /// </summary>
    public const UInt32 MaxValues = 4;
    
    private UInt16 _num_values;
    public UInt16 NumValues { get { return _num_values; } set { _num_values = value; } }

    /// <summary>
    /// which values to multiple the input values by, depending on its range
    /// </summary>
    private UInt16[] _values;
    /// <summary>
    /// which values to multiple the input values by, depending on its range
    /// </summary>
    public UInt16[] Values { get { return _values; } set { _values = value; } }

    /// <summary>
    /// The array is always allocated at full capacity, because deserialize writes into it by index.
    /// </summary>
    public ShortValueList() {
        _values = new UInt16[MaxValues];
    }
    
    // Initializer
    public ShortValueList(UInt16 __num_values, UInt16[] __values)
    {
        _num_values = __num_values;
        _values = __values;
    }

    /// <summary>
    /// Serialize this object into a byte array
    /// </summary>
    public byte[] ToBytes() { var _returnValue = new byte[serialLength()]; serialize(_returnValue, 0); return _returnValue; }

    /// <summary>
    /// Serialize this object into a byte array at a specific offset
    /// </summary>
    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        // NumValues is written unclamped, while the loop stops at MaxValues. A reader must apply
        // the same cap to find where the list ends.
        _cgen_offset = PrimitiveCodec.WriteUInt16(_cgen_dest, _cgen_offset, NumValues);
        for(int _cgen_idx_1=0; _cgen_idx_1 < NumValues && _cgen_idx_1 < MaxValues; _cgen_idx_1++) {
            _cgen_offset = PrimitiveCodec.WriteUInt16(_cgen_dest, _cgen_offset, Values[_cgen_idx_1]);
        }
        return _cgen_offset;
    }

    /// <summary>
    /// Unserialize an object of this type from a byte array
    /// </summary>
    public static ShortValueList FromBytes(byte[] _cgen_src) { return FromBytes(_cgen_src, 0); }

    /// <summary>
    /// Unserialize an object of this type from a byte array, at a specific offset
    /// </summary>
    public static ShortValueList FromBytes(byte[] _cgen_src, int _cgen_offset) { ShortValueList _cgen_instance = new ShortValueList(); _cgen_instance.deserialize(_cgen_src, _cgen_offset); return _cgen_instance; }
    /// <summary>
    /// Unserialize a byte array into this object
    /// </summary>
    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        // Values are read into the existing array. Entries at or beyond the new count keep their
        // earlier contents.
        _cgen_offset = PrimitiveCodec.ReadUInt16(_cgen_src, _cgen_offset, out _num_values);
        for(int _cgen_idx_1=0; _cgen_idx_1 < NumValues && _cgen_idx_1 < MaxValues; _cgen_idx_1++) {
            _cgen_offset = PrimitiveCodec.ReadUInt16(_cgen_src, _cgen_offset, out _values[_cgen_idx_1]);
        }
        return _cgen_offset;
    }


    /// <summary>
    /// The size is 2 bytes plus 2 per value, capped at MaxValues. For example, NumValues 3 gives 2
    /// + 3*2 = 8 bytes, and NumValues 9 gives 2 + 4*2 = 10 bytes.
    /// </summary>
    public int serialLength()
    {
        int _cgen_size = 0;
        _cgen_size += 2; // NumValues
        _cgen_size += (int)Math.Min((uint)NumValues, MaxValues) * 2; // Values

        return _cgen_size;
    }


    public override string ToString()
    {
        string returnString = "{";
        returnString += "num_values: ";
        returnString += "0x" + NumValues.ToString("x4");
        returnString += ", ";
        returnString += "values: ";
        string _cgen_string_1 = "[";
        for(int _cgen_idx_1=0; _cgen_idx_1 < NumValues && _cgen_idx_1 < MaxValues; _cgen_idx_1++) {
            returnString += _cgen_string_1;
            returnString += "0x" + Values[_cgen_idx_1].ToString("x4");
            _cgen_string_1 = ", ";
        }
        returnString += "]";

        returnString += "}\n";
        return returnString;
    }
}


/// <summary>
/// One byte for the port and one for the enable flag, always 2 bytes in all.
/// </summary>
public class PortEnable : SerializableBase
{
    private Byte _port;
    public Byte Port { get { return _port; } set { _port = value; } }

    private Byte _enable;
    public Byte Enable { get { return _enable; } set { _enable = value; } }

    public PortEnable() { }
    
    // Initializer
    public PortEnable(Byte __port, Byte __enable)
    {
        _port = __port;
        _enable = __enable;
    }

    /// <summary>
    /// Serialize this object into a byte array
    /// </summary>
    public byte[] ToBytes() { var _returnValue = new byte[serialLength()]; serialize(_returnValue, 0); return _returnValue; }

    /// <summary>
    /// Serialize this object into a byte array at a specific offset
    /// </summary>
    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, Port);
        _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, Enable);
        return _cgen_offset;
    }

    /// <summary>
    /// Unserialize an object of this type from a byte array
    /// </summary>
    public static PortEnable FromBytes(byte[] _cgen_src) { return FromBytes(_cgen_src, 0); }

    /// <summary>
    /// Unserialize an object of this type from a byte array, at a specific offset
    /// </summary>
    public static PortEnable FromBytes(byte[] _cgen_src, int _cgen_offset) { PortEnable _cgen_instance = new PortEnable(); _cgen_instance.deserialize(_cgen_src, _cgen_offset); return _cgen_instance; }
    /// <summary>
    /// Unserialize a byte array into this object
    /// </summary>
    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out _port);
        _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out _enable);
        return _cgen_offset;
    }


    public int serialLength()
    {
        int _cgen_size = 0;
        _cgen_size += 1; // Port
        _cgen_size += 1; // Enable

        return _cgen_size;
    }


    public override string ToString()
    {
        string returnString = "{";
        returnString += "port: ";
        returnString += "0x" + Port.ToString("x2");
        returnString += ", ";
        returnString += "enable: ";
        returnString += "0x" + Enable.ToString("x2");

        returnString += "}\n";
        return returnString;
    }
}


/// <summary>
/// A count followed by at most MaxValues single-byte enable values.
/// </summary>
public class EnableValueList : SerializableBase
{
    public const UInt32 MaxValues = 4;
    
    private UInt16 _num_values;
    public UInt16 NumValues { get { return _num_values; } set { _num_values = value; } }

    private Byte[] _enableValues;
    public Byte[] EnableValues { get { return _enableValues; } set { _enableValues = value; } }

    public EnableValueList() {
        // The array is always allocated at full capacity, because deserialize writes into it by
        // index.
        _enableValues = new Byte[MaxValues];
    }
    
    // Initializer
    public EnableValueList(UInt16 __num_values, Byte[] __enableValues)
    {
        _num_values = __num_values;
        _enableValues = __enableValues;
    }

    /// <summary>
    /// Serialize this object into a byte array
    /// </summary>
    public byte[] ToBytes() { var _returnValue = new byte[serialLength()]; serialize(_returnValue, 0); return _returnValue; }

    /// <summary>
    /// Serialize this object into a byte array at a specific offset
    /// </summary>
    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        // The count is written unclamped, while the loop caps the byte values at MaxValues, the
        // same as in deserialize and serialLength.
        _cgen_offset = PrimitiveCodec.WriteUInt16(_cgen_dest, _cgen_offset, NumValues);
        for(int _cgen_idx_1=0; _cgen_idx_1 < NumValues && _cgen_idx_1 < MaxValues; _cgen_idx_1++) {
            _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, EnableValues[_cgen_idx_1]);
        }
        return _cgen_offset;
    }

    /// <summary>
    /// Unserialize an object of this type from a byte array
    /// </summary>
    public static EnableValueList FromBytes(byte[] _cgen_src) { return FromBytes(_cgen_src, 0); }

    /// <summary>
    /// Unserialize an object of this type from a byte array, at a specific offset
    /// </summary>
    public static EnableValueList FromBytes(byte[] _cgen_src, int _cgen_offset) { EnableValueList _cgen_instance = new EnableValueList(); _cgen_instance.deserialize(_cgen_src, _cgen_offset); return _cgen_instance; }
    /// <summary>
    /// Unserialize a byte array into this object
    /// </summary>
    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        // Only the first min(NumValues, MaxValues) bytes are replaced. Later entries keep their
        // old values.
        _cgen_offset = PrimitiveCodec.ReadUInt16(_cgen_src, _cgen_offset, out _num_values);
        for(int _cgen_idx_1=0; _cgen_idx_1 < NumValues && _cgen_idx_1 < MaxValues; _cgen_idx_1++) {
            _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out _enableValues[_cgen_idx_1]);
        }
        return _cgen_offset;
    }


    /// <summary>
    /// The size is 2 bytes plus 1 per value, capped at MaxValues. For example, NumValues 3 gives 5
    /// bytes, and NumValues 10 gives 6 bytes.
    /// </summary>
    public int serialLength()
    {
        int _cgen_size = 0;
        _cgen_size += 2; // NumValues
        _cgen_size += (int)Math.Min((uint)NumValues, MaxValues); // EnableValues

        return _cgen_size;
    }


    public override string ToString()
    {
        string returnString = "{";
        returnString += "num_values: ";
        returnString += "0x" + NumValues.ToString("x4");
        returnString += ", ";
        returnString += "enableValues: ";
        string _cgen_string_1 = "[";
        for(int _cgen_idx_1=0; _cgen_idx_1 < NumValues && _cgen_idx_1 < MaxValues; _cgen_idx_1++) {
            returnString += _cgen_string_1;
            returnString += "0x" + EnableValues[_cgen_idx_1].ToString("x2");
            _cgen_string_1 = ", ";
        }
        returnString += "]";

        returnString += "}\n";
        return returnString;
    }
}


/// <summary>
/// A FW update state has been reported by the device
/// </summary>
public class AuxBoardFWUpdateInfo : SerializableBase
{
    /// <summary>
    /// always available: info about the aux box we are connected to
    /// </summary>
    private FirmwareVersion _auxBoardVersion;
    /// <summary>
    /// always available: info about the aux box we are connected to
    /// </summary>
    public FirmwareVersion BoardVersion { get { return _auxBoardVersion; } set { _auxBoardVersion = value; } }

    /// <summary>
    /// fw flashing is internal to the device. this signals to us what's
    /// going on
    /// </summary>
    private EnumCodec.TAuxBoardFWUpdateStatus _fwUpdateStatus;
    /// <summary>
    /// fw flashing is internal to the device. this signals to us what's
    /// going on
    /// </summary>
    public EnumCodec.TAuxBoardFWUpdateStatus FwUpdateStatus { get { return _fwUpdateStatus; } set { _fwUpdateStatus = value; } }

    /// <summary>
    /// This is a raw byte kept separate from the FwUpdateStatus enum, and it is printed as hex.
    /// </summary>
    private Byte _fwUpdateState;
    public Byte FwUpdateState { get { return _fwUpdateState; } set { _fwUpdateState = value; } }

    /// <summary>
    /// BoardVersion is created up front because deserialize calls into it to fill it in place.
    /// </summary>
    public AuxBoardFWUpdateInfo() {
        _auxBoardVersion = new FirmwareVersion();
    }
    
    // Initializer
    public AuxBoardFWUpdateInfo(FirmwareVersion __auxBoardVersion, EnumCodec.TAuxBoardFWUpdateStatus __fwUpdateStatus, Byte __fwUpdateState)
    {
        _auxBoardVersion = __auxBoardVersion;
        _fwUpdateStatus = __fwUpdateStatus;
        _fwUpdateState = __fwUpdateState;
    }

    /// <summary>
    /// Serialize this object into a byte array
    /// </summary>
    public byte[] ToBytes() { var _returnValue = new byte[serialLength()]; serialize(_returnValue, 0); return _returnValue; }

    /// <summary>
    /// Serialize this object into a byte array at a specific offset
    /// </summary>
    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        // The version comes first and has a length set by FirmwareVersion, so the status and state
        // offsets depend on it.
        _cgen_offset = BoardVersion.Serialize(_cgen_dest, _cgen_offset);
        _cgen_offset = EnumCodec.WriteAuxBoardFwUpdateStatus(_cgen_dest, _cgen_offset, FwUpdateStatus);
        _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, FwUpdateState);
        return _cgen_offset;
    }

    /// <summary>
    /// Unserialize an object of this type from a byte array
    /// </summary>
    public static AuxBoardFWUpdateInfo FromBytes(byte[] _cgen_src) { return FromBytes(_cgen_src, 0); }

    /// <summary>
    /// Unserialize an object of this type from a byte array, at a specific offset
    /// </summary>
    public static AuxBoardFWUpdateInfo FromBytes(byte[] _cgen_src, int _cgen_offset) { AuxBoardFWUpdateInfo _cgen_instance = new AuxBoardFWUpdateInfo(); _cgen_instance.deserialize(_cgen_src, _cgen_offset); return _cgen_instance; }
    /// <summary>
    /// Unserialize a byte array into this object
    /// </summary>
    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        // The order must match serialize: version, then status, then state.
        _cgen_offset = BoardVersion.Deserialize(_cgen_src, _cgen_offset);
        _cgen_offset = EnumCodec.ReadAuxBoardFwUpdateStatus(_cgen_src, _cgen_offset, out _fwUpdateStatus);
        _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out _fwUpdateState);
        return _cgen_offset;
    }


    /// <summary>
    /// The total is the version length, plus the status enum size, plus 1 byte for the state.
    /// </summary>
    public int serialLength()
    {
        int _cgen_size = 0;
        _cgen_size += BoardVersion.SerialLength(); // BoardVersion
        _cgen_size += EnumCodec.SizeOfAuxBoardFwUpdateStatus(FwUpdateStatus); // FwUpdateStatus
        _cgen_size += 1; // FwUpdateState

        return _cgen_size;
    }


    public override string ToString()
    {
        string returnString = "{";
        returnString += "auxBoardVersion: ";
        returnString += BoardVersion.ToString();
        returnString += ", ";
        returnString += "fwUpdateStatus: ";
        returnString += FwUpdateStatus.ToString();
        returnString += ", ";
        returnString += "fwUpdateState: ";
        returnString += "0x" + FwUpdateState.ToString("x2");

        returnString += "}\n";
        return returnString;
    }
}


/// <summary>
/// The status followed by the file size.
/// </summary>
public class AuxBoardFWUpdateHeader : SerializableBase
{
    private EnumCodec.TAuxBoardFWUpdateStatus _fwUpdateStatus;
    public EnumCodec.TAuxBoardFWUpdateStatus FwUpdateStatus { get { return _fwUpdateStatus; } set { _fwUpdateStatus = value; } }

    /// <summary>
    /// size of file to be downloaded
    /// </summary>
    private UInt16 _fileByteSize;
    /// <summary>
    /// size of file to be downloaded
    /// </summary>
    public UInt16 FileByteSize { get { return _fileByteSize; } set { _fileByteSize = value; } }

    public AuxBoardFWUpdateHeader() { }
    
    // Initializer
    public AuxBoardFWUpdateHeader(EnumCodec.TAuxBoardFWUpdateStatus __fwUpdateStatus, UInt16 __fileByteSize)
    {
        _fwUpdateStatus = __fwUpdateStatus;
        _fileByteSize = __fileByteSize;
    }

    /// <summary>
    /// Serialize this object into a byte array
    /// </summary>
    public byte[] ToBytes() { var _returnValue = new byte[serialLength()]; serialize(_returnValue, 0); return _returnValue; }

    /// <summary>
    /// Serialize this object into a byte array at a specific offset
    /// </summary>
    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        _cgen_offset = EnumCodec.WriteAuxBoardFwUpdateStatus(_cgen_dest, _cgen_offset, FwUpdateStatus);
        _cgen_offset = PrimitiveCodec.WriteUInt16(_cgen_dest, _cgen_offset, FileByteSize);
        return _cgen_offset;
    }

    /// <summary>
    /// Unserialize an object of this type from a byte array
    /// </summary>
    public static AuxBoardFWUpdateHeader FromBytes(byte[] _cgen_src) { return FromBytes(_cgen_src, 0); }

    /// <summary>
    /// Unserialize an object of this type from a byte array, at a specific offset
    /// </summary>
    public static AuxBoardFWUpdateHeader FromBytes(byte[] _cgen_src, int _cgen_offset) { AuxBoardFWUpdateHeader _cgen_instance = new AuxBoardFWUpdateHeader(); _cgen_instance.deserialize(_cgen_src, _cgen_offset); return _cgen_instance; }
    /// <summary>
    /// Unserialize a byte array into this object
    /// </summary>
    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        _cgen_offset = EnumCodec.ReadAuxBoardFwUpdateStatus(_cgen_src, _cgen_offset, out _fwUpdateStatus);
        _cgen_offset = PrimitiveCodec.ReadUInt16(_cgen_src, _cgen_offset, out _fileByteSize);
        return _cgen_offset;
    }


    /// <summary>
    /// The total is the status enum size plus 2 bytes for the UInt16 file size.
    /// </summary>
    public int serialLength()
    {
        int _cgen_size = 0;
        _cgen_size += EnumCodec.SizeOfAuxBoardFwUpdateStatus(FwUpdateStatus); // FwUpdateStatus
        _cgen_size += 2; // FileByteSize

        return _cgen_size;
    }


    public override string ToString()
    {
        string returnString = "{";
        returnString += "fwUpdateStatus: ";
        returnString += FwUpdateStatus.ToString();
        returnString += ", ";
        returnString += "fileByteSize: ";
        returnString += "0x" + FileByteSize.ToString("x4");

        returnString += "}\n";
        return returnString;
    }
}
