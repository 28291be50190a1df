/// <summary>
/// A step of a scene whose content runs on a dimming curve, stored under the scene's id: the
/// scene id, the output, the ids of the dim curve and the dim-to-warm curve the step runs (stored
/// before it as content of those kinds), the intensity and white level, the lamp state options and
/// the transition time in milliseconds, all big-endian.
/// </summary>
public class SceneCurveStep : IRecordSerializer {
	private ushort sceneId;
	private OutputAddress output;
	private ushort dimCurveId;
	private ushort dtwCurveId;
	private ushort intensity;
	private ushort whiteLevel;
	private EnumCodec.SetLampStateOptions options;
	private uint transitionTimeMs;

	public ushort SceneId { get { return sceneId; } set { sceneId = value; } }
	public OutputAddress Output { get { return output; } set { output = value; } }
	public ushort DimCurveId { get { return dimCurveId; } set { dimCurveId = value; } }
	public ushort DtwCurveId { get { return dtwCurveId; } set { dtwCurveId = value; } }
	public ushort Intensity { get { return intensity; } set { intensity = value; } }
	public ushort WhiteLevel { get { return whiteLevel; } set { whiteLevel = value; } }
	public EnumCodec.SetLampStateOptions Options { get { return options; } set { options = value; } }
	public uint TransitionTimeMs { get { return transitionTimeMs; } set { transitionTimeMs = value; } }

	public SceneCurveStep() {
		output = new OutputAddress();
	}

	public SceneCurveStep(ushort sceneId, OutputAddress output, ushort dimCurveId, ushort dtwCurveId, ushort intensity, ushort whiteLevel,
		EnumCodec.SetLampStateOptions options, uint transitionTimeMs) {
		this.sceneId = sceneId;
		this.output = output;
		this.dimCurveId = dimCurveId;
		this.dtwCurveId = dtwCurveId;
		this.intensity = intensity;
		this.whiteLevel = whiteLevel;
		this.options = options;
		this.transitionTimeMs = transitionTimeMs;
	}

	public byte[] ToBytes() {
		byte[] bytes = new byte[serialLength()];
		serialize(bytes, 0);
		return bytes;
	}

	public int serialize(byte[] _cgen_dest, int _cgen_offset) {
		_cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, SceneId);
		_cgen_offset = Output.serialize(_cgen_dest, _cgen_offset);
		_cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, DimCurveId);
		_cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, DtwCurveId);
		_cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, Intensity);
		_cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, WhiteLevel);
		_cgen_offset = EnumCodec.WriteSetLampStateOptions(_cgen_dest, _cgen_offset, options);
		_cgen_offset = BigEndianCodec.WriteUInt32(_cgen_dest, _cgen_offset, TransitionTimeMs);
		return _cgen_offset;
	}

	public static SceneCurveStep FromBytes(byte[] bytes) {
		SceneCurveStep result = new SceneCurveStep();
		result.deserialize(bytes, 0);
		return result;
	}

	public int deserialize(byte[] _cgen_src, int _cgen_offset) {
		_cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out sceneId);
		_cgen_offset = Output.deserialize(_cgen_src, _cgen_offset);
		_cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out dimCurveId);
		_cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out dtwCurveId);
		_cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out intensity);
		_cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out whiteLevel);
		_cgen_offset = EnumCodec.ReadSetLampStateOptions(_cgen_src, _cgen_offset, out options);
		_cgen_offset = BigEndianCodec.ReadUInt32(_cgen_src, _cgen_offset, out transitionTimeMs);
		return _cgen_offset;
	}

	public int serialLength() {
		return 2 + Output.serialLength() + 4 * 2 + EnumCodec.SizeOfSetLampStateOptions(options) + 4;
	}

	public override string ToString() {
		return "{scene_id: 0x" + SceneId.ToString("x4") + ", output: " + Output + ", dim_curve: 0x" + DimCurveId.ToString("x4") + ", dtw_curve: 0x"
			+ DtwCurveId.ToString("x4") + ", intensity: 0x" + Intensity.ToString("x4") + ", white_level: 0x" + WhiteLevel.ToString("x4")
			+ ", options: " + options + ", transition_time_ms: 0x" + TransitionTimeMs.ToString("x8") + "}\n";
	}
}
