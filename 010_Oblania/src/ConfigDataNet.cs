using System;


public class ChannelHeader2 : IRecordSerializer
{
    private ExtendedByteRecord mAddress;
    private byte mSensorKind;
    private byte mSensorIndex;
    
    public ExtendedByteRecord Address 
    {
        get { return this.mAddress; } 
        set { this.mAddress = value; }
    }
    public byte SensorKind 
    {
        get { return this.mSensorKind; } 
        set { this.mSensorKind = value; }
    }
    public byte SensorIndex 
    {
        get { return this.mSensorIndex; } 
        set { this.mSensorIndex = value; }
    }

    /// <summary>
    /// default constructor
    /// </summary>
    public ChannelHeader2()
    {
        // Address is created here because deserialize reads into it rather than replacing it.
        this.mAddress = new ExtendedByteRecord();
    }
	
	/// <summary>
	/// fully-initialising constructor
	/// </summary>
    public ChannelHeader2(ExtendedByteRecord _address, 
                          byte _sensorKind, 
                          byte _sensorIndex)
    {
        // The address is stored as given, without a copy, so later changes through the caller's
        // reference show up here.
        this.mAddress = _address;
        this.mSensorKind = _sensorKind;
        this.mSensorIndex = _sensorIndex;
    }
    
    
    /// <summary>
    /// serialise instance to new byte array.
    /// </summary>
    public byte[]  ToBytes()
    {
        // The buffer is sized by serialLength, so that method must list exactly the same fields as
        // serialize.
        byte[]  buffer = new byte[ serialLength() ];

        serialize(buffer, 0);

        return buffer;
    }

    /// <summary>
    /// serialise instance to caller supplied byte buffer.
    /// </summary>
    public Int32   serialize(byte[] _cgen_dest, Int32 _cgen_offset)
    {
        // Field order on the wire is address, sensor kind, sensor index; deserialize must read
        // them in the same order.
        _cgen_offset = Address.WriteTo(_cgen_dest, _cgen_offset);
        _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, this.SensorKind);
        _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, this.SensorIndex);

        return _cgen_offset;
    }
    
    /// <summary>
    /// deserialise from caller supplied byte buffer into a new instance of this type.
    /// </summary>
    public static ChannelHeader2  FromBytes(byte[]    _cgen_src)
    {
        return FromBytesAt(_cgen_src, 0);
    }

    /// <summary>
    /// deserialise from caller supplied byte buffer, starting at supplied offset and into a new instance of this type.
    /// </summary>
    public static ChannelHeader2    FromBytesAt(byte[]    _cgen_src, Int32 _cgen_offset)
    {
        ChannelHeader2  rtn = new   ChannelHeader2();
        rtn.deserialize(_cgen_src, _cgen_offset);
        return  rtn;
    }
    /// <summary>
    /// deserialise from caller supplied byte buffer into this instance.
    /// </summary>
    public Int32   deserialize(byte[] _cgen_src, Int32 _cgen_offset)
    {
        // Reads into the existing Address instance, so the default constructor must have created
        // it before this runs.
        _cgen_offset = Address.ReadFrom(_cgen_src, _cgen_offset);
        _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out this.mSensorKind);
        _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out this.mSensorIndex);

        return _cgen_offset;
    }
    
    /// <summary>
    /// return length of serialised byte array.
    /// </summary>
    public Int32   serialLength()
    {
        Int32   rtn = 0;
        // The address contributes its own size, then one byte each for sensor kind and sensor
        // index.
        rtn += Address.GetSerializedSize();
        rtn += 1;
        rtn += 1;

        return rtn;
    }

    public override String ToString()
    {
        string rtn =           StringLookup.GetString(23614);
        rtn +=                 StringLookup.GetString(30488);
        rtn +=                 Address.ToString();             
        rtn +=                 StringLookup.GetString(23589);
        rtn +=                 StringLookup.GetString(30476);
        rtn +=                 StringLookup.GetString(23326) + SensorKind.ToString(StringLookup.GetString(23495));
        rtn +=                 StringLookup.GetString(23589);
        rtn +=                 StringLookup.GetString(30716);
        rtn +=                 StringLookup.GetString(23326) + SensorIndex.ToString(StringLookup.GetString(23495));
        rtn +=                 StringLookup.GetString(24020);

        return rtn;
    }
}

public class ChannelSet : IRecordSerializer
{

    /// <summary>
    /// Matches the literal 250 used for the array size and loop caps below; changing one without
    /// the others breaks the length calculation.
    /// </summary>
    public const UInt32 MaxChannels = 250;

    private byte mChannelCount;
    private ChannelHeader2 mHeader;
    private CommandSet[] mChannels;
    public byte ChannelCount 
    {
        get { return this.mChannelCount; } 
        set { this.mChannelCount = value; }
    }
    public ChannelHeader2 Header 
    {
        get { return this.mHeader; } 
        set { this.mHeader = value; }
    }
    public CommandSet[] Channels 
    {
        get { return this.mChannels; } 
        set { this.mChannels = value; }
    }
    
    /// <summary>
    /// default constructor
    /// </summary>
    public ChannelSet()
    {
        this.mHeader = new ChannelHeader2();
		// All 250 slots are pre-filled so deserialize can read into any index below the cap
		// without allocating.
		this.mChannels = new CommandSet[ 250 ];
		for (int _cgen_i = 0; _cgen_i < this.Channels.Length; _cgen_i++) {
			this.mChannels[_cgen_i] = new CommandSet();
		}
    }
	
	/// <summary>
	/// fully-initialising constructor
	/// </summary>
    public ChannelSet(byte _channelCount, 
                      ChannelHeader2 _header, 
                      CommandSet[] _channels)
    {
        // The supplied array is kept as given; serialize and serialLength index it up to
        // ChannelCount or 250, whichever is smaller, so it must be at least that long.
        this.mChannelCount = _channelCount;
        this.mHeader = _header;
        this.mChannels = _channels;
    }
    
    
    /// <summary>
    /// serialise instance to new byte array.
    /// </summary>
    public byte[]  ToBytes()
    {
        byte[]  buffer = new byte[ serialLength() ];

        serialize(buffer, 0);

        return buffer;
    }

    /// <summary>
    /// serialise instance to caller supplied byte buffer.
    /// </summary>
    public Int32   serialize(byte[] _cgen_dest, Int32 _cgen_offset)
    {
        _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, this.ChannelCount);
        _cgen_offset = Header.serialize(_cgen_dest, _cgen_offset);
        // The count byte is written as is, but at most 250 channel records follow it; a count
        // above 250 writes a prefix that claims more records than the body holds.
        for (int _cgen_i = 0; _cgen_i < this.ChannelCount && _cgen_i < 250; _cgen_i++) {
            _cgen_offset = Channels[_cgen_i].serialize(_cgen_dest, _cgen_offset);
        }

        return _cgen_offset;
    }
    
    /// <summary>
    /// deserialise from caller supplied byte buffer into a new instance of this type.
    /// </summary>
    public static ChannelSet  FromBytes(byte[]    _cgen_src)
    {
        return FromBytesAt(_cgen_src, 0);
    }

    /// <summary>
    /// deserialise from caller supplied byte buffer, starting at supplied offset and into a new instance of this type.
    /// </summary>
    public static ChannelSet    FromBytesAt(byte[]    _cgen_src, Int32 _cgen_offset)
    {
        ChannelSet  rtn = new   ChannelSet();
        rtn.deserialize(_cgen_src, _cgen_offset);
        return  rtn;
    }
    /// <summary>
    /// deserialise from caller supplied byte buffer into this instance.
    /// </summary>
    public Int32   deserialize(byte[] _cgen_src, Int32 _cgen_offset)
    {
        _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out this.mChannelCount);
        _cgen_offset = Header.deserialize(_cgen_src, _cgen_offset);
        // Reading stops at 250 records even if the count byte is larger, leaving the rest of the
        // buffer unread; the returned offset points just past the last record read.
        for (int _cgen_i = 0; _cgen_i < this.ChannelCount && _cgen_i < 250; _cgen_i++) {
            _cgen_offset = Channels[_cgen_i].deserialize(_cgen_src, _cgen_offset);
        }

        return _cgen_offset;
    }
    
    /// <summary>
    /// return length of serialised byte array.
    /// </summary>
    public Int32   serialLength()
    {
        Int32   rtn = 0;
        // One byte for the channel count that prefixes the header and channels.
        rtn += 1;
        rtn += Header.serialLength();
        // The same 250 cap as serialize and deserialize keeps the computed length equal to the
        // bytes actually written; for example a count of 3 gives 1 + header length + three channel
        // lengths.
        for (int _cgen_i = 0; _cgen_i < ChannelCount && _cgen_i < 250; _cgen_i++) {
            rtn += Channels[_cgen_i].serialLength();
        }

        return rtn;
    }

    public override String ToString()
    {
        string rtn =           StringLookup.GetString(23614);
        rtn +=                 StringLookup.GetString(30675);
        rtn +=                 StringLookup.GetString(23326) + ChannelCount.ToString(StringLookup.GetString(23495));             
        rtn +=                 StringLookup.GetString(23589);
        rtn +=                 StringLookup.GetString(32293);
        rtn +=                 Header.ToString();
        rtn +=                 StringLookup.GetString(23589);
        rtn +=                 StringLookup.GetString(30661);
        string _cgen_sep2 = StringLookup.GetString(23497);
        // This loop has no 250 cap and relies on ChannelCount not exceeding the length of
        // Channels.
        for (int _cgen_i = 0; _cgen_i < ChannelCount; ++_cgen_i) {
            rtn += _cgen_sep2;
            rtn +=                 Channels[_cgen_i].ToString();
            _cgen_sep2 = StringLookup.GetString(23589);
        }
        rtn +=                 StringLookup.GetString(23479);
        rtn +=                 StringLookup.GetString(24020);

        return rtn;
    }
}

public class ControllerEntry : IRecordSerializer
{
    private TripleByteRecord mCore;
    private InterfaceDescriptor mParameters;
    private OpcodePacket mExtension;

    public TripleByteRecord Core 
    {
        get { return this.mCore; } 
        set { this.mCore = value; }
    }
    public InterfaceDescriptor Parameters 
    {
        get { return this.mParameters; } 
        set { this.mParameters = value; }
    }
    public OpcodePacket Extension 
    {
        get { return this.mExtension; } 
        set { this.mExtension = value; }
    }

    /// <summary>
    /// default constructor
    /// </summary>
    public ControllerEntry()
    {
        // All three parts are created because deserialize reads into them rather than replacing
        // them.
        this.mCore = new TripleByteRecord();
        this.mParameters = new InterfaceDescriptor();
        this.mExtension = new OpcodePacket();
    }

	/// <summary>
	/// fully-initialising constructor
	/// </summary>
    public ControllerEntry(TripleByteRecord _core, 
                           InterfaceDescriptor _parameters, 
                           OpcodePacket _extension)
    {
        this.mCore = _core;
        this.mParameters = _parameters;
        this.mExtension = _extension;
    }

    /// <summary>
    /// serialise instance to new byte array.
    /// </summary>
    public byte[]  ToBytes()
    {
        byte[]  buffer = new byte[ serialLength() ];

        serialize(buffer, 0);

        return buffer;
    }

    /// <summary>
    /// serialise instance to caller supplied byte buffer.
    /// </summary>
    public Int32   serialize(byte[] _cgen_dest, Int32 _cgen_offset)
    {
        // Wire order is core, parameters, extension; serialLength and deserialize follow the same
        // sequence.
        _cgen_offset = Core.serialize(_cgen_dest, _cgen_offset);
        _cgen_offset = Parameters.WriteColumn(_cgen_dest, _cgen_offset);
        _cgen_offset = Extension.WriteMessage(_cgen_dest, _cgen_offset);

        return _cgen_offset;
    }

    /// <summary>
    /// deserialise from caller supplied byte buffer into a new instance of this type.
    /// </summary>
    public static ControllerEntry  FromBytes(byte[]    _cgen_src)
    {
        return FromBytesAt(_cgen_src, 0);
    }

    /// <summary>
    /// deserialise from caller supplied byte buffer, starting at supplied offset and into a new instance of this type.
    /// </summary>
    public static ControllerEntry    FromBytesAt(byte[]    _cgen_src, Int32 _cgen_offset)
    {
        ControllerEntry  rtn = new   ControllerEntry();
        rtn.deserialize(_cgen_src, _cgen_offset);
        return  rtn;
    }
    /// <summary>
    /// deserialise from caller supplied byte buffer into this instance.
    /// </summary>
    public Int32   deserialize(byte[] _cgen_src, Int32 _cgen_offset)
    {
        // Each part reads into the instance made by the default constructor, so all three must be
        // non-null here.
        _cgen_offset = Core.deserialize(_cgen_src, _cgen_offset);
        _cgen_offset = Parameters.ReadColumn(_cgen_src, _cgen_offset);
        _cgen_offset = Extension.ReadMessage(_cgen_src, _cgen_offset);

        return _cgen_offset;
    }

    /// <summary>
    /// return length of serialised byte array.
    /// </summary>
    public Int32   serialLength()
    {
        Int32   rtn = 0;
        rtn += Core.serialLength();
        rtn += Parameters.ColumnLength();
        rtn += Extension.MessageLength();

        return rtn;
    }

    public override String ToString()
    {
        string rtn =           StringLookup.GetString(23614);
        rtn +=                 StringLookup.GetString(30666);
        rtn +=                 Core.ToString();
        rtn +=                 StringLookup.GetString(23589);
        rtn +=                 StringLookup.GetString(23481);
        rtn +=                 Parameters.ToString();
        rtn +=                 StringLookup.GetString(23589);
        rtn +=                 StringLookup.GetString(32284);
        rtn +=                 Extension.ToString();
        rtn +=                 StringLookup.GetString(24020);

        return rtn;
    }
}

public class ControllerTable : IRecordSerializer
{

    /// <summary>
    /// Matches the literal 8192 used for the array size and loop caps below; the constant itself is
    /// not referenced by this class.
    /// </summary>
    public const UInt32 MaxControllers = 8192;

    private UInt16 mCount;
    private ControllerEntry[] mControllers;

    public UInt16 Count 
    {
        get { return this.mCount; } 
        set { this.mCount = value; }
    }
    public ControllerEntry[] Controllers 
    {
        get { return this.mControllers; } 
        set { this.mControllers = value; }
    }

    /// <summary>
    /// default constructor
    /// </summary>
    public ControllerTable()
    {
		// All 8192 slots are created up front so deserialize can fill any index a count allows, at
		// the cost of allocating every entry for each new table.
		this.mControllers = new ControllerEntry[ 8192 ];
		for (int _cgen_i = 0; _cgen_i < this.Controllers.Length; _cgen_i++) {
			this.mControllers[_cgen_i] = new ControllerEntry();
		}
    }

	/// <summary>
	/// fully-initialising constructor
	/// </summary>
    public ControllerTable(UInt16 _count, 
                           ControllerEntry[] _controllers)
    {
        // The supplied array is kept as given and must hold at least min(Count, 8192) entries for
        // serialization.
        this.mCount = _count;
        this.mControllers = _controllers;
    }

    /// <summary>
    /// serialise instance to new byte array.
    /// </summary>
    public byte[]  ToBytes()
    {
        byte[]  buffer = new byte[ serialLength() ];

        serialize(buffer, 0);

        return buffer;
    }

    /// <summary>
    /// serialise instance to caller supplied byte buffer.
    /// </summary>
    public Int32   serialize(byte[] _cgen_dest, Int32 _cgen_offset)
    {
        _cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, this.Count);
        // At most 8192 entries are written after the 16-bit count; a larger Count writes a prefix
        // that claims more entries than follow.
        for (int _cgen_i = 0; _cgen_i < this.Count && _cgen_i < 8192; _cgen_i++) {
            _cgen_offset = Controllers[_cgen_i].serialize(_cgen_dest, _cgen_offset);
        }

        return _cgen_offset;
    }

    /// <summary>
    /// deserialise from caller supplied byte buffer into a new instance of this type.
    /// </summary>
    public static ControllerTable  FromBytes(byte[]    _cgen_src)
    {
        return FromBytesAt(_cgen_src, 0);
    }

    /// <summary>
    /// deserialise from caller supplied byte buffer, starting at supplied offset and into a new instance of this type.
    /// </summary>
    public static ControllerTable    FromBytesAt(byte[]    _cgen_src, Int32 _cgen_offset)
    {
        ControllerTable  rtn = new   ControllerTable();
        rtn.deserialize(_cgen_src, _cgen_offset);
        return  rtn;
    }
    /// <summary>
    /// deserialise from caller supplied byte buffer into this instance.
    /// </summary>
    public Int32   deserialize(byte[] _cgen_src, Int32 _cgen_offset)
    {
        _cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out this.mCount);
        // Entries beyond 8192 are not read even if the count field is larger, so the returned
        // offset stops after the last entry read.
        for (int _cgen_i = 0; _cgen_i < this.Count && _cgen_i < 8192; _cgen_i++) {
            _cgen_offset = Controllers[_cgen_i].deserialize(_cgen_src, _cgen_offset);
        }

        return _cgen_offset;
    }

    /// <summary>
    /// return length of serialised byte array.
    /// </summary>
    public Int32   serialLength()
    {
        Int32   rtn = 0;
        // Two bytes for the big-endian 16-bit count that prefixes the entries.
        rtn += 2;
        // The cap matches serialize so the buffer from ToBytes is exactly filled; for example a
        // count of 2 gives 2 + the lengths of the first two entries.
        for (int _cgen_i = 0; _cgen_i < Count && _cgen_i < 8192; _cgen_i++) {
            rtn += Controllers[_cgen_i].serialLength();
        }

        return rtn;
    }

    public override String ToString()
    {
        string rtn =           StringLookup.GetString(23614);
        rtn +=                 StringLookup.GetString(22282);
        rtn +=                 StringLookup.GetString(23326) + Count.ToString(StringLookup.GetString(23325));
        rtn +=                 StringLookup.GetString(23589);
        rtn +=                 StringLookup.GetString(30640);
        string _cgen_sep2 = StringLookup.GetString(23497);
        // This loop has no 8192 cap and relies on Count not exceeding the length of Controllers.
        for (int _cgen_i = 0; _cgen_i < Count; ++_cgen_i) {
            rtn += _cgen_sep2;
            rtn +=                 Controllers[_cgen_i].ToString();
            _cgen_sep2 = StringLookup.GetString(23589);
        }
        rtn +=                 StringLookup.GetString(23479);
        rtn +=                 StringLookup.GetString(24020);

        return rtn;
    }
}

public class ProtocolLimits
{
    /// <summary>
    /// Upper bound on triac channels; it is not checked anywhere in this file.
    /// </summary>
    public const int MaxTriacChannels = 60;

    /// <summary>
    /// default constructor
    /// </summary>
    public ProtocolLimits()
    {
    }
}

public class TriacConfig
{
    private EnumCodec.TTriacPhaseMode mPhaseMode;
    private UInt16 mThreshold;
    private WideLookupPair mRamp;
    private ShortId mLowCurve;
    private ShortId mHighCurve;
    private UInt16 mMinDelay;
    private UInt16 mMaxDelay;
    private UInt16 mHold;
    private UInt16 mRelease;
    private WideLookupPair mProfile;
    
    public EnumCodec.TTriacPhaseMode PhaseMode 
    {
        get { return this.mPhaseMode; } 
        set { this.mPhaseMode = value; }
    }
    public UInt16 Threshold 
    {
        get { return this.mThreshold; } 
        set { this.mThreshold = value; }
    }
    public WideLookupPair Ramp 
    {
        get { return this.mRamp; } 
        set { this.mRamp = value; }
    }
    public ShortId LowCurve 
    {
        get { return this.mLowCurve; } 
        set { this.mLowCurve = value; }
    }
    public ShortId HighCurve 
    {
        get { return this.mHighCurve; } 
        set { this.mHighCurve = value; }
    }
    public UInt16 MinDelay 
    {
        get { return this.mMinDelay; } 
        set { this.mMinDelay = value; }
    }
    public UInt16 MaxDelay 
    {
        get { return this.mMaxDelay; } 
        set { this.mMaxDelay = value; }
    }
    public UInt16 Hold 
    {
        get { return this.mHold; } 
        set { this.mHold = value; }
    }
    public UInt16 Release 
    {
        get { return this.mRelease; } 
        set { this.mRelease = value; }
    }
    public WideLookupPair Profile 
    {
        get { return this.mProfile; } 
        set { this.mProfile = value; }
    }

    /// <summary>
    /// default constructor
    /// </summary>
    public TriacConfig()
    {
        // The composite fields are created so ReadFrom can fill them; the numeric fields and phase
        // mode keep their default values.
        this.mRamp = new WideLookupPair();
        this.mLowCurve = new ShortId();
        this.mHighCurve = new ShortId();
        this.mProfile = new WideLookupPair();
    }
	
	/// <summary>
	/// fully-initialising constructor
	/// </summary>
    public TriacConfig(EnumCodec.TTriacPhaseMode _phaseMode, 
                       UInt16 _threshold, 
                       WideLookupPair _ramp, 
                       ShortId _lowCurve, 
                       ShortId _highCurve, 
                       UInt16 _minDelay, 
                       UInt16 _maxDelay, 
                       UInt16 _hold, 
                       UInt16 _release, 
                       WideLookupPair _profile)
    {
        this.mPhaseMode = _phaseMode;
        this.mThreshold = _threshold;
        this.mRamp = _ramp;
        this.mLowCurve = _lowCurve;
        this.mHighCurve = _highCurve;
        this.mMinDelay = _minDelay;
        this.mMaxDelay = _maxDelay;
        this.mHold = _hold;
        this.mRelease = _release;
        this.mProfile = _profile;
    }

    /// <summary>
    /// serialise instance to new byte array.
    /// </summary>
    public byte[]  ToBytes()
    {
        byte[]  buffer = new byte[ GetSerialLength() ];

        WriteTo(buffer, 0);

        return buffer;
    }

    /// <summary>
    /// serialise instance to caller supplied byte buffer.
    /// </summary>
    public Int32   WriteTo(byte[] _cgen_dest, Int32 _cgen_offset)
    {
        // The phase mode is written through EnumCodec, and its size comes from TriacPhaseModeSize
        // rather than being fixed, so GetSerialLength asks for that size too.
        _cgen_offset = EnumCodec.WriteTriacPhaseMode(_cgen_dest, _cgen_offset, PhaseMode);
        _cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, this.Threshold);
        _cgen_offset = Ramp.WriteTo(_cgen_dest, _cgen_offset);
        _cgen_offset = LowCurve.WriteTo(_cgen_dest, _cgen_offset);
        _cgen_offset = HighCurve.WriteTo(_cgen_dest, _cgen_offset);
        _cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, this.MinDelay);
        _cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, this.MaxDelay);
        _cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, this.Hold);
        _cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, this.Release);
        _cgen_offset = Profile.WriteTo(_cgen_dest, _cgen_offset);

        return _cgen_offset;
    }
    
    /// <summary>
    /// deserialise from caller supplied byte buffer into a new instance of this type.
    /// </summary>
    public static TriacConfig  FromBytes(byte[]    _cgen_src)
    {
        return FromBytesAt(_cgen_src, 0);
    }

    /// <summary>
    /// deserialise from caller supplied byte buffer, starting at supplied offset and into a new instance of this type.
    /// </summary>
    public static TriacConfig    FromBytesAt(byte[]    _cgen_src, Int32 _cgen_offset)
    {
        TriacConfig  rtn = new   TriacConfig();
        rtn.ReadFrom(_cgen_src, _cgen_offset);
        return  rtn;
    }
    /// <summary>
    /// deserialise from caller supplied byte buffer into this instance.
    /// </summary>
    public Int32   ReadFrom(byte[] _cgen_src, Int32 _cgen_offset)
    {
        // Fields are read in the same order WriteTo writes them; reordering either side shifts
        // every later field.
        _cgen_offset = EnumCodec.ReadTriacPhaseMode(_cgen_src, _cgen_offset, out this.mPhaseMode);
        _cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out this.mThreshold);
        _cgen_offset = Ramp.ReadFrom(_cgen_src, _cgen_offset);
        _cgen_offset = LowCurve.ReadFrom(_cgen_src, _cgen_offset);
        _cgen_offset = HighCurve.ReadFrom(_cgen_src, _cgen_offset);
        _cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out this.mMinDelay);
        _cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out this.mMaxDelay);
        _cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out this.mHold);
        _cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out this.mRelease);
        _cgen_offset = Profile.ReadFrom(_cgen_src, _cgen_offset);

        return _cgen_offset;
    }
    
    /// <summary>
    /// return length of serialised byte array.
    /// </summary>
    public Int32   GetSerialLength()
    {
        Int32   rtn = 0;
        // For example, with two-byte delay fields counted at 2 each, the total is the phase-mode
        // size + 2 + ramp + two curves + 4 × 2 + profile.
        rtn += EnumCodec.TriacPhaseModeSize(PhaseMode);
        rtn += 2;
        rtn += Ramp.GetSize();
        rtn += LowCurve.GetSize();
        rtn += HighCurve.GetSize();
        rtn += 2;
        rtn += 2;
        rtn += 2;
        rtn += 2;
        rtn += Profile.GetSize();

        return rtn;
    }

    public override String ToString()
    {
        string rtn =           StringLookup.GetString(23614);
        rtn +=                 StringLookup.GetString(30628);
        rtn +=                 PhaseMode.ToString();             
        rtn +=                 StringLookup.GetString(23589);
        rtn +=                 StringLookup.GetString(30632);
        rtn +=                 StringLookup.GetString(23326) + Threshold.ToString(StringLookup.GetString(23325));
        rtn +=                 StringLookup.GetString(23589);
        rtn +=                 StringLookup.GetString(30621);
        rtn +=                 Ramp.ToString();
        rtn +=                 StringLookup.GetString(23589);
        rtn +=                 StringLookup.GetString(19993);
        rtn +=                 LowCurve.ToString();
        rtn +=                 StringLookup.GetString(23589);
        rtn +=                 StringLookup.GetString(30592);
        rtn +=                 HighCurve.ToString();
        rtn +=                 StringLookup.GetString(23589);
        rtn +=                 StringLookup.GetString(28796);
        rtn +=                 StringLookup.GetString(23326) + MinDelay.ToString(StringLookup.GetString(23325));
        rtn +=                 StringLookup.GetString(23589);
        rtn +=                 StringLookup.GetString(28771);
        rtn +=                 StringLookup.GetString(23326) + MaxDelay.ToString(StringLookup.GetString(23325));
        rtn +=                 StringLookup.GetString(23589);
        rtn +=                 StringLookup.GetString(28777);
        rtn +=                 StringLookup.GetString(23326) + Hold.ToString(StringLookup.GetString(23325));
        rtn +=                 StringLookup.GetString(23589);
        rtn +=                 StringLookup.GetString(28743);
        rtn +=                 StringLookup.GetString(23326) + Release.ToString(StringLookup.GetString(23325));
        rtn +=                 StringLookup.GetString(23589);
        rtn +=                 StringLookup.GetString(28724);
        rtn +=                 Profile.ToString();
        rtn +=                 StringLookup.GetString(24020);

        return rtn;
    }
}

public class TriacChannelConfig
{
    private UInt16 mChannel;
    private TriacConfig mConfig;
    
    public UInt16 Channel 
    {
        get { return this.mChannel; } 
        set { this.mChannel = value; }
    }
    public TriacConfig Config 
    {
        get { return this.mConfig; } 
        set { this.mConfig = value; }
    }

    /// <summary>
    /// default constructor
    /// </summary>
    public TriacChannelConfig()
    {
        // Config is created here because ReadFrom reads into it rather than replacing it.
        this.mConfig = new TriacConfig();
    }
	
	/// <summary>
	/// fully-initialising constructor
	/// </summary>
    public TriacChannelConfig(UInt16 _channel, 
                              TriacConfig _config)
    {
        this.mChannel = _channel;
        this.mConfig = _config;
    }

    /// <summary>
    /// serialise instance to new byte array.
    /// </summary>
    public byte[]  ToBytes()
    {
        byte[]  buffer = new byte[ GetSerialLength() ];

        WriteTo(buffer, 0);

        return buffer;
    }

    /// <summary>
    /// serialise instance to caller supplied byte buffer.
    /// </summary>
    public Int32   WriteTo(byte[] _cgen_dest, Int32 _cgen_offset)
    {
        // The 16-bit channel number comes before the triac settings, and GetSerialLength counts it
        // as 2 bytes.
        _cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, this.Channel);
        _cgen_offset = Config.WriteTo(_cgen_dest, _cgen_offset);

        return _cgen_offset;
    }
    
    /// <summary>
    /// deserialise from caller supplied byte buffer into a new instance of this type.
    /// </summary>
    public static TriacChannelConfig  FromBytes(byte[]    _cgen_src)
    {
        return FromBytesAt(_cgen_src, 0);
    }

    /// <summary>
    /// deserialise from caller supplied byte buffer, starting at supplied offset and into a new instance of this type.
    /// </summary>
    public static TriacChannelConfig    FromBytesAt(byte[]    _cgen_src, Int32 _cgen_offset)
    {
        TriacChannelConfig  rtn = new   TriacChannelConfig();
        rtn.ReadFrom(_cgen_src, _cgen_offset);
        return  rtn;
    }
    /// <summary>
    /// deserialise from caller supplied byte buffer into this instance.
    /// </summary>
    public Int32   ReadFrom(byte[] _cgen_src, Int32 _cgen_offset)
    {
        _cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out this.mChannel);
        _cgen_offset = Config.ReadFrom(_cgen_src, _cgen_offset);

        return _cgen_offset;
    }
    
    /// <summary>
    /// return length of serialised byte array.
    /// </summary>
    public Int32   GetSerialLength()
    {
        Int32   rtn = 0;
        rtn += 2;
        rtn += Config.GetSerialLength();

        return rtn;
    }

    public override String ToString()
    {
        string rtn =           StringLookup.GetString(23614);
        rtn +=                 StringLookup.GetString(28706);
        rtn +=                 StringLookup.GetString(23326) + Channel.ToString(StringLookup.GetString(23325));             
        rtn +=                 StringLookup.GetString(23589);
        rtn +=                 StringLookup.GetString(22051);
        rtn +=                 Config.ToString();
        rtn +=                 StringLookup.GetString(24020);

        return rtn;
    }
}

/// <summary>
/// tagged union (TDistributedControllerConfigHeader)
/// </summary>
public class ControllerConfig
{
    private EnumCodec.TDistributedControllerConfigHeader mHeader; 
    private DurationRecord mHardwareConfig;
    private TriacChannelConfig mTriacConfig;
    
    public EnumCodec.TDistributedControllerConfigHeader Header {
        get { return this.mHeader; }
        set { this.mHeader = value; }
    }
    public DurationRecord HardwareConfig {
        get { return this.mHardwareConfig; }
        set { this.mHardwareConfig = value; }
    }
    public TriacChannelConfig TriacConfig {
        get { return this.mTriacConfig; }
        set { this.mTriacConfig = value; }
    }
    
    /// <summary>
    /// default constructor
    /// </summary>
    public ControllerConfig()
    {
        // Both members are created so that ReadFrom can fill whichever one the incoming header
        // selects.
        this.mHardwareConfig = new DurationRecord();
        this.mTriacConfig = new TriacChannelConfig();
    }
	
	/// <summary>
	/// union case 1 constructor
	/// </summary>
    public ControllerConfig(EnumCodec.TDistributedControllerConfigHeader _header, DurationRecord _hardwareConfig)
    {
        // Only the hardware member is set here, so TriacConfig stays null; calling WriteTo or
        // GetSerialLength is safe only while Header selects the hardware case.
        this.mHeader = _header;
        this.mHardwareConfig = _hardwareConfig;
    }
	
	/// <summary>
	/// union case 2 constructor
	/// </summary>
    public ControllerConfig(EnumCodec.TDistributedControllerConfigHeader _header, TriacChannelConfig _triacConfig)
    {
        // Only the triac member is set here, so HardwareConfig stays null; Header must select the
        // triac case before serializing.
        this.mHeader = _header;
        this.mTriacConfig = _triacConfig;
    }
    
    
    /// <summary>
    /// serialise instance to new byte array.
    /// </summary>
    public byte[]  ToBytes()
    {
        byte[]  buffer = new byte[ GetSerialLength() ];

        WriteTo(buffer, 0);

        return buffer;
    }

    /// <summary>
    /// serialise instance to caller supplied byte buffer.
    /// </summary>
    public Int32   WriteTo(byte[] _cgen_dest, Int32 _cgen_offset)
    {
        _cgen_offset = EnumCodec.WriteDistributedControllerConfigHeader(_cgen_dest, _cgen_offset, Header);
        // Only the member selected by Header is written; the other member is ignored even when
        // set, and a header value matching neither case writes the header alone.
        switch (Header) {
            case EnumCodec.TDistributedControllerConfigHeader.kDistributedControllerHeader_HardwareConfig_ver1:
                _cgen_offset = HardwareConfig.WriteTo(_cgen_dest, _cgen_offset); 
                break;
            case EnumCodec.TDistributedControllerConfigHeader.kDistributedControllerHeader_TriacConfig_ver1:
                _cgen_offset = TriacConfig.WriteTo(_cgen_dest, _cgen_offset); 
                break;
        }

        return _cgen_offset;
    }
    
    /// <summary>
    /// deserialise from caller supplied byte buffer into a new instance of this type.
    /// </summary>
    public static ControllerConfig  FromBytes(byte[]    _cgen_src)
    {
        return FromBytesAt(_cgen_src, 0);
    }

    /// <summary>
    /// deserialise from caller supplied byte buffer, starting at supplied offset and into a new instance of this type.
    /// </summary>
    public static ControllerConfig    FromBytesAt(byte[]    _cgen_src, Int32 _cgen_offset)
    {
        ControllerConfig  rtn = new   ControllerConfig();
        rtn.ReadFrom(_cgen_src, _cgen_offset);
        return  rtn;
    }
    /// <summary>
    /// deserialise from caller supplied byte buffer into this instance.
    /// </summary>
    public Int32   ReadFrom(byte[] _cgen_src, Int32 _cgen_offset)
    {
        _cgen_offset = EnumCodec.ReadDistributedControllerConfigHeader(_cgen_src, _cgen_offset, out this.mHeader);
        // The header read here decides which member is filled; an unmatched header value leaves
        // both members at their default-constructed state and consumes only the header bytes.
        switch (Header) {
            case EnumCodec.TDistributedControllerConfigHeader.kDistributedControllerHeader_HardwareConfig_ver1:
                _cgen_offset = HardwareConfig.ReadFrom(_cgen_src, _cgen_offset);
                break;
            case EnumCodec.TDistributedControllerConfigHeader.kDistributedControllerHeader_TriacConfig_ver1:
                _cgen_offset = TriacConfig.ReadFrom(_cgen_src, _cgen_offset);
                break;
        }

        return _cgen_offset;
    }
    
    /// <summary>
    /// return length of serialised byte array.
    /// </summary>
    public Int32   GetSerialLength()
    {
        Int32   rtn = 0;
        // The header's own size is counted first, then only the payload named by the header; an
        // unmatched header value adds no payload bytes, so this length must agree with WriteTo and
        // ReadFrom, which also write or read nothing after such a header.
        rtn += EnumCodec.DistributedControllerConfigHeaderSize(Header);
        switch (Header) {
            case EnumCodec.TDistributedControllerConfigHeader.kDistributedControllerHeader_HardwareConfig_ver1:
                rtn += HardwareConfig.GetSize(); 
                break;
            case EnumCodec.TDistributedControllerConfigHeader.kDistributedControllerHeader_TriacConfig_ver1:
                rtn += TriacConfig.GetSerialLength(); 
                break;
        }

        return rtn;
    }

    public override String ToString()
    {
        string rtn =           StringLookup.GetString(23614);
        rtn +=                 StringLookup.GetString(32293);
        rtn +=                 Header.ToString();
        rtn +=                 StringLookup.GetString(23589);
        switch (Header) {
            case EnumCodec.TDistributedControllerConfigHeader.kDistributedControllerHeader_HardwareConfig_ver1:
                rtn +=  StringLookup.GetString(28717);
                rtn +=  HardwareConfig.ToString();
                break;
            case EnumCodec.TDistributedControllerConfigHeader.kDistributedControllerHeader_TriacConfig_ver1:
                rtn +=  StringLookup.GetString(28698);
                rtn +=  TriacConfig.ToString();
                break;
        }
        rtn +=                 StringLookup.GetString(24020);

        return rtn;
    }
}

public class DeviceId
{
    private UInt32 mValue;
    
    public UInt32 Value 
    {
        get { return this.mValue; } 
        set { this.mValue = value; }
    }

    /// <summary>
    /// default constructor
    /// </summary>
    public DeviceId()
    {
    }
	
	/// <summary>
	/// fully-initialising constructor
	/// </summary>
    public DeviceId(UInt32 _value)
    {
        this.mValue = _value;
    }

    /// <summary>
    /// serialise instance to new byte array.
    /// </summary>
    public byte[]  ToBytes()
    {
        byte[]  buffer = new byte[ GetSerialLength() ];

        WriteTo(buffer, 0);

        return buffer;
    }

    /// <summary>
    /// serialise instance to caller supplied byte buffer.
    /// </summary>
    public Int32   WriteTo(byte[] _cgen_dest, Int32 _cgen_offset)
    {
        // Four bytes, big-endian, which is the fixed length reported by GetSerialLength.
        _cgen_offset = BigEndianCodec.WriteUInt32(_cgen_dest, _cgen_offset, this.Value);

        return _cgen_offset;
    }
    
    /// <summary>
    /// deserialise from caller supplied byte buffer into a new instance of this type.
    /// </summary>
    public static DeviceId  FromBytes(byte[]    _cgen_src)
    {
        return FromBytesAt(_cgen_src, 0);
    }

    /// <summary>
    /// deserialise from caller supplied byte buffer, starting at supplied offset and into a new instance of this type.
    /// </summary>
    public static DeviceId    FromBytesAt(byte[]    _cgen_src, Int32 _cgen_offset)
    {
        DeviceId  rtn = new   DeviceId();
        rtn.ReadFrom(_cgen_src, _cgen_offset);
        return  rtn;
    }
    /// <summary>
    /// deserialise from caller supplied byte buffer into this instance.
    /// </summary>
    public Int32   ReadFrom(byte[] _cgen_src, Int32 _cgen_offset)
    {
        // Reading needs four bytes available from the offset, and the offset returned is four
        // bytes further on.
        _cgen_offset = BigEndianCodec.ReadUInt32(_cgen_src, _cgen_offset, out this.mValue);

        return _cgen_offset;
    }
    
    /// <summary>
    /// return length of serialised byte array.
    /// </summary>
    public Int32   GetSerialLength()
    {
        Int32   rtn = 0;
        rtn += 4;

        return rtn;
    }

    public override String ToString()
    {
        string rtn =           StringLookup.GetString(23614);
        rtn +=                 StringLookup.GetString(20845);
        rtn +=                 StringLookup.GetString(23326) + Value.ToString(StringLookup.GetString(23549));
        rtn +=                 StringLookup.GetString(24020);

        return rtn;
    }
}
