/// <summary>
/// A DMX fixture's step of a scene, stored under the scene's id: the scene id, the fixture's
/// output (the satellite's logical address and the fixture's channel), the lamp state options,
/// the fixture's scene (its configuration, channel values, fade time and option byte), whether the step fades from an initial state, and the initial channel values (written even
/// when unused, so the layout keeps its length).
/// </summary>
public class SceneDmxStep : IRecordSerializer {
	private ushort sceneId;
	private OutputAddress output;
	private EnumCodec.SetLampStateOptions options;
	private DmxSceneData scene;
	private byte useInit;
	private ColorValues initState;

	public ushort SceneId { get { return sceneId; } set { sceneId = value; } }
	public OutputAddress Output { get { return output; } set { output = value; } }
	public EnumCodec.SetLampStateOptions Options { get { return options; } set { options = value; } }
	public DmxSceneData Scene { get { return scene; } set { scene = value; } }
	public byte UseInit { get { return useInit; } set { useInit = value; } }
	public ColorValues InitState { get { return initState; } set { initState = value; } }

	public SceneDmxStep() {
		output = new OutputAddress();
		scene = new DmxSceneData();
		initState = new ColorValues();
	}

	public SceneDmxStep(ushort sceneId, OutputAddress output, EnumCodec.SetLampStateOptions options, DmxSceneData scene, byte useInit, ColorValues initState) {
		this.sceneId = sceneId;
		this.output = output;
		this.options = options;
		this.scene = scene;
		this.useInit = useInit;
		this.initState = initState;
	}

	public byte[] ToBytes() {
		byte[] bytes = new byte[serialLength()];
		serialize(bytes, 0);
		return bytes;
	}

	public int serialize(byte[] _cgen_dest, int _cgen_offset) {
		_cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, SceneId);
		_cgen_offset = Output.serialize(_cgen_dest, _cgen_offset);
		_cgen_offset = EnumCodec.WriteSetLampStateOptions(_cgen_dest, _cgen_offset, options);
		_cgen_offset = Scene.Serialize(_cgen_dest, _cgen_offset);
		_cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, UseInit);
		_cgen_offset = InitState.WriteTo(_cgen_dest, _cgen_offset);
		return _cgen_offset;
	}

	public static SceneDmxStep FromBytes(byte[] bytes) {
		SceneDmxStep result = new SceneDmxStep();
		result.deserialize(bytes, 0);
		return result;
	}

	public int deserialize(byte[] _cgen_src, int _cgen_offset) {
		_cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out sceneId);
		_cgen_offset = Output.deserialize(_cgen_src, _cgen_offset);
		_cgen_offset = EnumCodec.ReadSetLampStateOptions(_cgen_src, _cgen_offset, out options);
		_cgen_offset = Scene.Deserialize(_cgen_src, _cgen_offset);
		_cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out useInit);
		_cgen_offset = InitState.ReadFrom(_cgen_src, _cgen_offset);
		return _cgen_offset;
	}

	public int serialLength() {
		return 2 + Output.serialLength() + EnumCodec.SizeOfSetLampStateOptions(options) + Scene.SerialLength() + 1 + InitState.GetSize();
	}

	public override string ToString() {
		return "{scene_id: 0x" + SceneId.ToString("x4") + ", output: " + Output + ", options: " + options + ", scene: " + Scene
			+ ", use_init: " + UseInit + ", init_state: " + InitState + "}\n";
	}
}
