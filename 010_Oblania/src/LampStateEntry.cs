/// <summary>
/// Pairs a lamp-state type tag with a payload, written as the tag followed by the payload's own
/// bytes. On reading, the tag chooses which payload class to build. The two typed getters return
/// null unless the payload is of that class.
/// </summary>
public class LampStateEntry
{

	private EnumCodec.LampStateType stateType;

	private IVectorSerializer state;

	public EnumCodec.LampStateType StateType
	{
		get
		{
			return stateType;
		}
		set
		{
			stateType = value;
		}
	}

	public IVectorSerializer State
	{
		get
		{
			return state;
		}
		set
		{
			state = value;
		}
	}

	public CodecBlock VlsState => state as CodecBlock;

	public CctLampState CctState => state as CctLampState;

	public LampStateEntry()
	{
	}

	public LampStateEntry(EnumCodec.LampStateType stateType, IVectorSerializer state)
	{
		this.stateType = stateType;
		this.state = state;
	}

	public byte[] Serialize()
	{
		byte[] array = new byte[GetSize()];
		WriteTo(array, 0);
		return array;
	}

	/// <summary>
	/// The tag is written first because ReadFrom needs it to pick the payload class.
	/// </summary>
	public int WriteTo(byte[] buffer, int offset)
	{
		offset = EnumCodec.WriteLampStateType(buffer, offset, StateType);
		return State.WriteVector(buffer, offset);
	}

	public static LampStateEntry Deserialize(byte[] buffer)
	{
		return Deserialize(buffer, 0);
	}

	public static LampStateEntry Deserialize(byte[] buffer, int offset)
	{
		LampStateEntry entry = new LampStateEntry();
		entry.ReadFrom(buffer, offset);
		return entry;
	}

	/// <summary>
	/// Only the VLS and CCT tags create a payload. Any other tag leaves State unchanged and returns
	/// the offset just past the tag, so an entry from Deserialize then has a null State.
	/// </summary>
	public int ReadFrom(byte[] buffer, int offset)
	{
		offset = EnumCodec.ReadLampStateType(buffer, offset, out stateType);
		switch (StateType)
		{
		case EnumCodec.LampStateType.kLampStateType_VLS:
			state = new CodecBlock();
			offset = State.ReadVector(buffer, offset);
			break;
		case EnumCodec.LampStateType.kLampStateType_CCT:
			state = new CctLampState();
			offset = State.ReadVector(buffer, offset);
			break;
		}
		return offset;
	}

	/// <summary>
	/// The tag's size comes from EnumCodec for the current StateType; the payload must already be
	/// set.
	/// </summary>
	public int GetSize()
	{
		int num = 0;
		num += EnumCodec.GetLampStateTypeSize(StateType);
		return num + State.VectorLength();
	}

	public override string ToString()
	{
		string text = StringLookup.GetString(23614);
		text += StringLookup.GetString(22132);
		text += StateType.ToString();
		text += StringLookup.GetString(23589);
		text += StringLookup.GetString(92400);
		text += State.ToString();
		return text + StringLookup.GetString(24020);
	}
}
