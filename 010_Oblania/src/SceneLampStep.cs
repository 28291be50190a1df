using Oblania.Types;

/// <summary>
/// One output's step of a scene, stored under the scene's id (StoreSceneLampStep for a group or a
/// lamp's emitters, StoreSceneAnalogStep for a satellite's analog output channel,
/// StoreSceneDimmerStep for a dimmer's port): the scene id, the output, then the step as a
/// LampStateTransition (the state, whether the initial state is used and the state the step fades
/// from, the lamp state options, the transition time and the master brightness).
/// </summary>
public class SceneLampStep : IRecordSerializer {
	private ushort sceneId;
	private OutputAddress output;
	private LampStateTransition transition;

	public ushort SceneId { get { return sceneId; } set { sceneId = value; } }
	public OutputAddress Output { get { return output; } set { output = value; } }
	public LampStateTransition Transition { get { return transition; } set { transition = value; } }

	public SceneLampStep() {
		output = new OutputAddress();
		transition = new LampStateTransition();
	}

	public SceneLampStep(ushort sceneId, OutputAddress output, LampStateTransition transition) {
		this.sceneId = sceneId;
		this.output = output;
		this.transition = transition;
	}

	public byte[] ToBytes() {
		byte[] bytes = new byte[serialLength()];
		serialize(bytes, 0);
		return bytes;
	}

	public int serialize(byte[] _cgen_dest, int _cgen_offset) {
		_cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, SceneId);
		_cgen_offset = Output.serialize(_cgen_dest, _cgen_offset);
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
		_cgen_offset = Transition.ReadFrom(_cgen_src, _cgen_offset);
		return _cgen_offset;
	}

	public int serialLength() {
		return 2 + Output.serialLength() + Transition.GetSize();
	}

	public override string ToString() {
		return "{scene_id: 0x" + SceneId.ToString("x4") + ", output: " + Output + ", transition: " + Transition + "}\n";
	}
}
