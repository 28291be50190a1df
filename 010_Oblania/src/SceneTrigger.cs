/// <summary>
/// What recalls a scene's stored steps on an output when a show runs it: the scene id, the
/// output, the show's time trigger group and the fade-in delay in milliseconds, all big-endian.
/// </summary>
public class SceneTrigger : IRecordSerializer {
	private ushort sceneId;
	private OutputAddress output;
	private byte triggerGroup;
	private ushort delayMs;

	public ushort SceneId { get { return sceneId; } set { sceneId = value; } }
	public OutputAddress Output { get { return output; } set { output = value; } }
	public byte TriggerGroup { get { return triggerGroup; } set { triggerGroup = value; } }
	public ushort DelayMs { get { return delayMs; } set { delayMs = value; } }

	public SceneTrigger() {
		output = new OutputAddress();
	}

	public SceneTrigger(ushort sceneId, OutputAddress output, byte triggerGroup, ushort delayMs) {
		this.sceneId = sceneId;
		this.output = output;
		this.triggerGroup = triggerGroup;
		this.delayMs = delayMs;
	}

	public byte[] ToBytes() {
		byte[] bytes = new byte[serialLength()];
		serialize(bytes, 0);
		return bytes;
	}

	public int serialize(byte[] _cgen_dest, int _cgen_offset) {
		_cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, SceneId);
		_cgen_offset = Output.serialize(_cgen_dest, _cgen_offset);
		_cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, TriggerGroup);
		_cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, DelayMs);
		return _cgen_offset;
	}

	public static SceneTrigger FromBytes(byte[] bytes) {
		SceneTrigger result = new SceneTrigger();
		result.deserialize(bytes, 0);
		return result;
	}

	public int deserialize(byte[] _cgen_src, int _cgen_offset) {
		_cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out sceneId);
		_cgen_offset = Output.deserialize(_cgen_src, _cgen_offset);
		_cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out triggerGroup);
		_cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out delayMs);
		return _cgen_offset;
	}

	public int serialLength() {
		return 2 + Output.serialLength() + 1 + 2;
	}

	public override string ToString() {
		return "{scene_id: 0x" + SceneId.ToString("x4") + ", output: " + Output + ", trigger_group: " + TriggerGroup + ", delay_ms: " + DelayMs + "}\n";
	}
}
