using Oblania.Types;

/// <summary>
/// One output's step of a scene, stored under the scene's id (StoreSceneLampStep for a group or a
/// lamp's emitters, StoreSceneAnalogStep for a satellite's analog output channel,
/// StoreSceneDimmerStep for a dimmer's port): the scene id, the output, the step flags (the lamp
/// state options above LampStateTransition's one-byte field, shifted down by eight), then the step
/// as a LampStateTransition (the state, whether the initial state is used and the state the step
/// fades from, the options' low byte, the transition time and the master brightness).
/// </summary>
public class SceneLampStep : IRecordSerializer {
	private ushort sceneId;
	private OutputAddress output;
	private byte stepFlags;
	private LampStateTransition transition;

	public ushort SceneId { get { return sceneId; } set { sceneId = value; } }
	public OutputAddress Output { get { return output; } set { output = value; } }
	public byte StepFlags { get { return stepFlags; } set { stepFlags = value; } }
	public LampStateTransition Transition { get { return transition; } set { transition = value; } }

	/// <summary>
	/// The options the step carries: the transition's byte and the step flags.
	/// </summary>
	public EnumCodec.SetLampStateOptions Options {
		get { return (EnumCodec.SetLampStateOptions)(((int)StepFlags << 8) | (int)Transition.LampOptions); }
	}

	public SceneLampStep() {
		output = new OutputAddress();
		transition = new LampStateTransition();
	}

	public SceneLampStep(ushort sceneId, OutputAddress output, LampStateTransition transition, EnumCodec.SetLampStateOptions options) {
		this.sceneId = sceneId;
		this.output = output;
		this.transition = transition;
		this.stepFlags = (byte)((int)options >> 8);
		transition.LampOptions = (EnumCodec.SetLampStateOptions)((int)options & 0xff);
	}

	public byte[] ToBytes() {
		byte[] bytes = new byte[serialLength()];
		serialize(bytes, 0);
		return bytes;
	}

	public int serialize(byte[] _cgen_dest, int _cgen_offset) {
		_cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, SceneId);
		_cgen_offset = Output.serialize(_cgen_dest, _cgen_offset);
		_cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, StepFlags);
		_cgen_offset = Transition.WriteTo(_cgen_dest, _cgen_offset);
		return _cgen_offset;
	}

	public static SceneLampStep FromBytes(byte[] bytes) {
		SceneLampStep result = new SceneLampStep();
		result.deserialize(bytes, 0);
		return result;
	}

	public int deserialize(byte[] _cgen_src, int _cgen_offset) {
		_cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out sceneId);
		_cgen_offset = Output.deserialize(_cgen_src, _cgen_offset);
		_cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out stepFlags);
		_cgen_offset = Transition.ReadFrom(_cgen_src, _cgen_offset);
		return _cgen_offset;
	}

	public int serialLength() {
		return 2 + Output.serialLength() + 1 + Transition.GetSize();
	}

	public override string ToString() {
		return "{scene_id: 0x" + SceneId.ToString("x4") + ", output: " + Output + ", step_flags: 0x" + StepFlags.ToString("x2") + ", transition: " + Transition + "}\n";
	}
}
