/*
 * Encodes one show instruction as an opcode followed by a payload whose type depends on that
 * opcode. On reading, the opcode is decoded first, and a switch creates the matching payload
 * class, which then reads the rest from the advanced offset. Any opcode without its own case is
 * read as EmptyPayload4. On writing, the opcode and the payload are written one after the other,
 * so the Opcode and Instruction a caller sets must agree for the bytes to read back as the same
 * payload type.
 */
using System.Linq;

public class ShowInstruction : IRegionCodec
{
    public EnumCodec.ShowInstructionType Opcode {
        get { return opcode; }
        set { this.opcode = value; }
    }

    private EnumCodec.ShowInstructionType opcode;
    /// <summary>
    /// Stays null after the default constructor until Deserialize runs or a caller assigns it.
    /// Serialize and SerialLength dereference it and throw while it is null.
    /// </summary>
    public ICounterCodec Instruction {
        get { return instruction; }
        set { this.instruction = value; }
    }

    private ICounterCodec instruction;

    /// <summary>
    /// Each As property uses the as operator, so it yields null when the payload is of another
    /// type, e.g. AsCct is null after an opcode that decoded to Loop.
    /// </summary>
    public SceneSequence AsLoop {
        get { return instruction as SceneSequence; }
    }

    public LampStateSettings AsScene {
        get { return instruction as LampStateSettings; }
    }

    public LampStateMasterSettings AsSceneWithMb {
        get { return instruction as LampStateMasterSettings; }
    }

    public CctInstruction AsCct {
        get { return instruction as CctInstruction; }
    }

    public CurveFadeSettings AsDimmingProfileScene {
        get { return instruction as CurveFadeSettings; }
    }

    public MasterCurveSettings AsDimmingProfileSceneWithMb {
        get { return instruction as MasterCurveSettings; }
    }

    public DimmedLampState AsSceneWithDim {
        get { return instruction as DimmedLampState; }
    }

    public RemoteShowInstruction AsRemoteShow {
        get { return instruction as RemoteShowInstruction; }
    }

    /// <summary>
    /// Holds whatever payload was read for an opcode that no switch case matched.
    /// </summary>
    public EmptyPayload4 AsOther {
        get { return instruction as EmptyPayload4; }
    }

    //Default constructor
    public ShowInstruction(){
    }

    //Constructor with field initialization
    public ShowInstruction(EnumCodec.ShowInstructionType opcode, ICounterCodec instruction) {
        this.opcode = opcode;
        this.instruction = instruction;
    }

    public byte[] Serialize(){
        byte[] msg = new byte[SerialLength()];
        Serialize(msg, 0);
        return msg;
    }

    /* serialize the structure to buffer */
    public int Serialize(byte[] buffer, int offset){
        // Nothing here checks that Opcode matches the Instruction type; the opcode is written as
        // set.
        offset = EnumCodec.WriteShowInstructionType(buffer, offset, Opcode);
        offset = Instruction.Serialize(buffer, offset);
        return offset;
    }

    public static ShowInstruction Deserialize(byte[] buffer){
        return Deserialize8(buffer, 0);
    }

    public static ShowInstruction Deserialize8(byte[] buffer, int offset){
        ShowInstruction result = new ShowInstruction();
        result.Deserialize(buffer, offset);
        return result;
    }

    /* deserialize the structure from buffer */
    public int Deserialize(byte[] buffer, int offset){
        offset = EnumCodec.ReadShowInstructionType(buffer, offset, out this.opcode);
        // A fresh payload object is created on every read, so deserializing into a reused instance
        // replaces the previous payload instead of reading into it.
        switch (Opcode){
            case EnumCodec.ShowInstructionType.kShowInstructionType_Loop:{
                instruction = new SceneSequence();
                offset = Instruction.Deserialize(buffer, offset);
                break;
            }
            case EnumCodec.ShowInstructionType.kShowInstructionType_Scene:{
                instruction = new LampStateSettings();
                offset = Instruction.Deserialize(buffer, offset);
                break;
            }
            case EnumCodec.ShowInstructionType.kShowInstructionType_SceneWithMb:{
                instruction = new LampStateMasterSettings();
                offset = Instruction.Deserialize(buffer, offset);
                break;
            }
            case EnumCodec.ShowInstructionType.kShowInstructionType_Cct:{
                instruction = new CctInstruction();
                offset = Instruction.Deserialize(buffer, offset);
                break;
            }
            case EnumCodec.ShowInstructionType.kShowInstructionType_DimmingProfileScene:{
                instruction = new CurveFadeSettings();
                offset = Instruction.Deserialize(buffer, offset);
                break;
            }
            case EnumCodec.ShowInstructionType.kShowInstructionType_DimmingProfileSceneWithMb:{
                instruction = new MasterCurveSettings();
                offset = Instruction.Deserialize(buffer, offset);
                break;
            }
            case EnumCodec.ShowInstructionType.kShowInstructionType_SceneWithDim:{
                instruction = new DimmedLampState();
                offset = Instruction.Deserialize(buffer, offset);
                break;
            }
            case EnumCodec.ShowInstructionType.kShowInstructionType_RemoteShow:{
                instruction = new RemoteShowInstruction();
                offset = Instruction.Deserialize(buffer, offset);
                break;
            }
            // Unrecognised opcodes still consume whatever bytes EmptyPayload4 reads, so the
            // returned offset keeps advancing past them.
            default:{
                instruction = new EmptyPayload4();
                offset = Instruction.Deserialize(buffer, offset);
                break;
            }
        }
        return offset;
    }

    public int SerialLength(){
        int size = 0;
        size += EnumCodec.ShowInstructionTypeSize(Opcode);
        // The size is the opcode width for the current value plus the payload's own length,
        // matching the two writes in Serialize.
        size += Instruction.SerialLength();
        return size;
    }

    public override string ToString() {
        string result = "{";

        result += "opcode: ";
        result += Opcode;
        result += ", ";
        result += "ShowInstruction: ";
        // The payload is appended through its own ToString, which for the payload classes ends
        // with a line break before this closing brace.
        result += Instruction;

        result += "}\n";

        return result;
    }
}
