/// <summary>
/// Serializes an emitter state, a calibration stage and a BytePair6 in that order, with the two
/// enums encoded by EnumCodec. Size is computed from the current enum values through EnumCodec, so
/// GetSize must be called after the fields are set for ToBytes to allocate correctly. ReadFrom
/// fills the enums through out parameters and reads the pair into the existing Pair object.
/// </summary>
public class EmitterCalibration
{
    private EnumCodec.EmitterState _emitter;
    private EnumCodec.CalStage _stage;
    private BytePair6 _pair;

    public EnumCodec.EmitterState Emitter
    {
        get { return _emitter; }
        set { _emitter = value; }
    }
    public EnumCodec.CalStage Stage
    {
        get { return _stage; }
        set { _stage = value; }
    }
    public BytePair6 Pair
    {
        get { return _pair; }
        set { _pair = value; }
    }

    /// <summary>
    /// Creating Pair here lets ReadFrom, WriteTo and GetSize call into it. Instances built through
    /// the other constructor need a non-null pair for the same reason.
    /// </summary>
    public EmitterCalibration()
    {
        _pair = new BytePair6();
    }

    public EmitterCalibration(EnumCodec.EmitterState emitter, EnumCodec.CalStage stage, BytePair6 pair)
    {
        _emitter = emitter;
        _stage = stage;
        _pair = pair;
    }

    public byte[] ToBytes()
    {
        byte[] data = new byte[GetSize()];
        WriteTo(data, 0);
        return data;
    }

    /// <summary>
    /// The write order must match ReadFrom and GetSize. Each step starts at the offset returned by
    /// the previous one.
    /// </summary>
    public  int WriteTo(byte[] buffer, int offset)
    {
        offset = EnumCodec.WriteEmitterState(buffer, offset, Emitter);
        offset = EnumCodec.WriteCalStage(buffer, offset, Stage);
        offset = Pair.WriteTo(buffer, offset);
        return offset;
    }

    public static EmitterCalibration FromBytes(byte[] data)
    {
        return FromBytesAt(data, 0);
    }

    public static EmitterCalibration FromBytesAt(byte[] data, int offset)
    {
        EmitterCalibration object_ = new EmitterCalibration();
        object_.ReadFrom(data, offset);
        return object_;
    }

    /// <summary>
    /// Pair is filled in place rather than replaced, so any outside reference to the same BytePair6
    /// sees the decoded bytes.
    /// </summary>
    public  int ReadFrom(byte[] buffer, int offset)
    {
        offset = EnumCodec.ReadEmitterState(buffer, offset, out _emitter);
        offset = EnumCodec.ReadCalStage(buffer, offset, out _stage);
        offset = Pair.ReadFrom(buffer, offset);
        return offset;
    }

    /// <summary>
    /// Enum sizes are asked for by value, so the total depends on what Emitter and Stage currently
    /// hold. Pair adds its fixed 2 bytes.
    /// </summary>
    public  int GetSize()
    {
        int size = 0;
        size += EnumCodec.GetEmitterStateSize(Emitter);
        size += EnumCodec.GetCalStageSize(Stage);
        size += Pair.GetSize();
        return size;
    }

    /// <summary>
    /// The enums are appended through their default string conversion, not a format string. Pair
    /// contributes its own ToString.
    /// </summary>
    public override string ToString()
    {
        string result = StringLookup.GetString(23614);
        result += StringLookup.GetString(95213);
        result += Emitter;
        result += StringLookup.GetString(23589);
        result += StringLookup.GetString(95196);
        result += Stage;
        result += StringLookup.GetString(23589);
        result += StringLookup.GetString(20176);
        result += Pair.ToString();
        result += StringLookup.GetString(24020);
        return result;
    }
}
