using System.Linq;

/// <summary>
/// Layout is address, 4-byte fade time, 1-byte options, opcode, then a payload whose type is chosen
/// by the opcode.
/// </summary>
public class TimedShowInstruction : IRegionCodec {
	private OblaniaMessage address;
	private uint fadeMs;
	private byte options;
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

	public uint FadeMs {

		get {
			return this.fadeMs;
		}
		set {
			this.fadeMs = value;
		}
	}

	public byte Options {

		get {
			return this.options;
		}
		set {
			this.options = value;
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
	/// Each As* view returns null when the payload is of another type, so callers should check
	/// before use.
	/// </summary>
	public LampStateTransition2 AsSceneStep {

		get {
			// Just perform the downcast. If not possible get null.
			return this.showInstruction as LampStateTransition2;
			}
	}
	public SceneRangeSettings AsGenericStep {

		get {
			// Just perform the downcast. If not possible get null.
			return this.showInstruction as SceneRangeSettings;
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
	public TimedShowInstruction() {

		// ShowInstruction stays null here; Serialize, SerialLength and ToString need it set,
		// either by Deserialize or by the caller.
		this.address = new OblaniaMessage();
		
	}

	public TimedShowInstruction(OblaniaMessage address, uint fadeMs, byte options, EnumCodec.ShowInstructionType opcode, ICounterCodec showInstruction) {

		this.address = address;
		this.fadeMs = fadeMs;
		this.options = options;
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
		offset = PrimitiveCodec.WriteUInt32(array, offset, FadeMs);
		offset = PrimitiveCodec.WriteByte(array, offset, Options);
		offset = EnumCodec.WriteShowInstructionType(array, offset, Opcode);
		// The payload is written as is; the writer does not check that its type matches Opcode, so
		// a mismatch will parse back as a different type.
		offset = ShowInstruction.Serialize(array, offset);

		return offset;
	}
	
	/// <summary>
	/// Creates a new instance of this class and initializes its properties with array bytes starting at index 0.
	/// </summary>
	/// <param name="data"> The origin byte array </param>
	public static TimedShowInstruction FromBytes(byte[] data) {
		return FromBytes(data, 0);
	}

	/// <summary>
	/// Creates a new instance of this class and initializes its properties with array bytes starting at the given offset.
	/// </summary>
	/// <param name="data"> The origin byte array </param>
	/// <param name="offset"> The starting index of the instance in the given array </param>
	public static TimedShowInstruction FromBytes(byte[] data, int offset) {

		TimedShowInstruction result = new TimedShowInstruction();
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
		offset = PrimitiveCodec.ReadUInt32(array, offset, out fadeMs);
		offset = PrimitiveCodec.ReadByte(array, offset, out options);
		// The opcode must be read before the payload, because it decides which type the remaining
		// bytes are parsed as.
		offset = EnumCodec.ReadShowInstructionType(array, offset, out opcode);

		// Parse ShowInstruction as appropriate type according to opcode
		switch(Opcode) {
		case EnumCodec.ShowInstructionType.kShowInstructionType_SceneStep:
			this.showInstruction = new LampStateTransition2();
			offset = ShowInstruction.Deserialize(array, offset);
			break;
		case EnumCodec.ShowInstructionType.kShowInstructionType_GenericStep:
			this.showInstruction = new SceneRangeSettings();
			offset = ShowInstruction.Deserialize(array, offset);
			break;
		// Any other opcode, including unknown values, gets the catch-all payload type, so parsing
		// does not stop on an unrecognised opcode.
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
		// 4 bytes for the fade time and 1 for options; e.g. a 10-byte address, a 1-byte opcode and
		// a 6-byte payload give 10+4+1+1+6 = 22 bytes.
		size += 4;
		size += 1;
		// The opcode width comes from EnumCodec rather than a constant, so it must agree with what
		// WriteShowInstructionType writes.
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
		resultXYZ += ", " + "fadeMs: ";
		resultXYZ += "" + "0x" + FadeMs.ToString("x8");
		resultXYZ += ", " + "options: ";
		resultXYZ += "" + "0x" + Options.ToString("x2");
		resultXYZ += ", " + "opcode: ";
		resultXYZ += "" + Opcode.ToString();
		resultXYZ += ", " + "ShowInstruction: ";
		resultXYZ += "" + ShowInstruction.ToString();
		resultXYZ += "}\n";

		return resultXYZ;
	}
}
