using System.Linq;

/// <summary>
/// Same scheme as the timed form but without the fade and options fields: address, opcode, then the
/// payload type selected by the opcode.
/// </summary>
public class ShowInstructionEntry : IRegionCodec {
	private OblaniaMessage address;
	private EnumCodec.ShowInstructionType opcode;
	private ICounterCodec showInstruction;

	public OblaniaMessage Address {

		get {
			return this.address;
		}
		set {
			this.address = value;
		}
	}

	public EnumCodec.ShowInstructionType Opcode {

		get {
			return this.opcode;
		}
		set {
			this.opcode = value;
		}
	}

	public ICounterCodec ShowInstruction {

		get {
			return this.showInstruction;
		}
		set {
			this.showInstruction = value;
		}
	}

	/// <summary>
	/// Each accessor is a checked cast; only the one matching the parsed opcode returns non-null.
	/// </summary>
	public SceneSequence AsLoop {

		get {
			// Just perform the downcast. If not possible get null.
			return this.showInstruction as SceneSequence;
			}
	}
	public DurationProfileCommand AsSals {

		get {
			// Just perform the downcast. If not possible get null.
			return this.showInstruction as DurationProfileCommand;
			}
	}
	public DurationChannelCommand AsPlayContent {

		get {
			// Just perform the downcast. If not possible get null.
			return this.showInstruction as DurationChannelCommand;
			}
	}
	public DurationSceneCommand AsKeypadCommand {

		get {
			// Just perform the downcast. If not possible get null.
			return this.showInstruction as DurationSceneCommand;
			}
	}
	public TdmxInstruction AsDmxMode {

		get {
			// Just perform the downcast. If not possible get null.
			return this.showInstruction as TdmxInstruction;
			}
	}
	public DurationLoopCommand AsSetTt {

		get {
			// Just perform the downcast. If not possible get null.
			return this.showInstruction as DurationLoopCommand;
			}
	}
	public EmptyPayload4 AsRaw {

		get {
			// Just perform the downcast. If not possible get null.
			return this.showInstruction as EmptyPayload4;
			}
	}

	/// <summary>
	/// Constructor.
	/// </summary>
	public ShowInstructionEntry() {

		// The payload is left null until Deserialize or a caller supplies one; serializing before
		// then throws.
		this.address = new OblaniaMessage();
		
	}

	public ShowInstructionEntry(OblaniaMessage address, EnumCodec.ShowInstructionType opcode, ICounterCodec showInstruction) {

		this.address = address;
		this.opcode = opcode;
		this.showInstruction = showInstruction;
	}



	/// <summary>
	/// Creates a byte-array from this instance.
	/// </summary>
	public byte[] ToBytes() {

		byte[] result = new byte [SerialLength()]; 

		// Invoke sibling method.
		Serialize(result, 0);
		return result;
	}

	/// <summary>
	/// Copies the elements of this instance into an existing byte-array (starting at the given offset).
	/// </summary>
	public int Serialize(byte[] array, int offset) {

		offset = Address.WriteTo(array, offset);
		offset = EnumCodec.WriteShowInstructionType(array, offset, Opcode);
		// The payload is written without checking it against Opcode, so the pair must be kept
		// consistent for the bytes to read back the same way.
		offset = ShowInstruction.Serialize(array, offset);

		return offset;
	}
	
	/// <summary>
	/// Creates a new instance of this class and initializes its properties with array bytes starting at index 0.
	/// </summary>
	/// <param name="data"> The origin byte array </param>
	public static ShowInstructionEntry FromBytes(byte[] data) {
		return FromBytes(data, 0);
	}

	/// <summary>
	/// Creates a new instance of this class and initializes its properties with array bytes starting at the given offset.
	/// </summary>
	/// <param name="data"> The origin byte array </param>
	/// <param name="offset"> The starting index of the instance in the given array </param>
	public static ShowInstructionEntry FromBytes(byte[] data, int offset) {

		ShowInstructionEntry result = new ShowInstructionEntry();
		result.Deserialize(data, offset);

		return result;
	}

	/// <summary>
	/// Parses this instance's elements from a given byte-array. 
	/// </summary>
	/// <returns>
	/// The offset in the array right after the last parsed element of this instance.
	/// </returns>
	public int Deserialize(byte[] array, int offset) {

		offset = Address.ReadFrom(array, offset);
		// The opcode must be read first because the switch below uses it to pick the payload's
		// concrete type.
		offset = EnumCodec.ReadShowInstructionType(array, offset, out opcode);

		// Parse ShowInstruction as appropriate type according to opcode
		switch(Opcode) {
		case EnumCodec.ShowInstructionType.kShowInstructionType_Loop:
			this.showInstruction = new SceneSequence();
			offset = ShowInstruction.Deserialize(array, offset);
			break;
		case EnumCodec.ShowInstructionType.kShowInstructionType_Sals:
			this.showInstruction = new DurationProfileCommand();
			offset = ShowInstruction.Deserialize(array, offset);
			break;
		case EnumCodec.ShowInstructionType.kShowInstructionType_PlayContent:
			this.showInstruction = new DurationChannelCommand();
			offset = ShowInstruction.Deserialize(array, offset);
			break;
		case EnumCodec.ShowInstructionType.kShowInstructionType_KeypadCommand:
			this.showInstruction = new DurationSceneCommand();
			offset = ShowInstruction.Deserialize(array, offset);
			break;
		case EnumCodec.ShowInstructionType.kShowInstructionType_DmxMode:
			this.showInstruction = new TdmxInstruction();
			offset = ShowInstruction.Deserialize(array, offset);
			break;
		case EnumCodec.ShowInstructionType.kShowInstructionType_SetTT:
			this.showInstruction = new DurationLoopCommand();
			offset = ShowInstruction.Deserialize(array, offset);
			break;
		// Unrecognised opcodes fall through to the catch-all payload instead of failing.
		default:
			this.showInstruction = new EmptyPayload4();
			offset = ShowInstruction.Deserialize(array, offset);
			break;
		}

		return offset;
	}

	/// <summary>
	/// Gets the amount of bytes of this instance.
	/// </summary>
	public int SerialLength() {

		int size = 0;

		// Loops through elements calculating sizeof
		size += Address.GetSerializedSize();
		// The size is address plus opcode plus payload; it has to match Serialize exactly because
		// ToBytes sizes its buffer from it.
		size += EnumCodec.ShowInstructionTypeSize(Opcode);
		size += ShowInstruction.SerialLength();

		return size;
	}

	/// <summary>
	/// Converts this instance into a string.
	/// </summary>
	public override string ToString() {

		string resultXYZ = "{";
		resultXYZ += "" + "address: ";
		resultXYZ += "" + Address.ToString();
		resultXYZ += ", " + "opcode: ";
		resultXYZ += "" + Opcode.ToString();
		resultXYZ += ", " + "ShowInstruction: ";
		resultXYZ += "" + ShowInstruction.ToString();
		resultXYZ += "}\n";

		return resultXYZ;
	}
}
