/*
 * Encodes a 32-bit duration followed by a LampStateTransition. The duration goes through
 * PrimitiveCodec, and the transition writes, reads and sizes itself. Serialize, Deserialize and
 * SerialLength each visit duration first and command second, passing one offset along.
 */
using Oblania.Types;
using System.Linq;

public class DurationProfileCommand : ICounterCodec
{
    public uint DurationMs {
        get { return durationMs; }
        set { this.durationMs = value; }
    }

    private uint durationMs;
    public LampStateTransition Command {
        get { return command; }
        set { this.command = value; }
    }

    private LampStateTransition command;

    //Default constructor
    public DurationProfileCommand(){
        // Creating the transition here lets Deserialize call ReadFrom on it directly; without it
        // the read would throw on null.
        command = new LampStateTransition();
    }

    //Constructor with field initialization
    public DurationProfileCommand(uint durationMs, LampStateTransition command) {
        // The transition is stored by reference, so changes made to it through the caller's
        // reference show up in later serialization.
        this.durationMs = durationMs;
        this.command = command;
    }

    public byte[] Serialize(){
        byte[] msg = new byte[SerialLength()];
        Serialize(msg, 0);
        return msg;
    }

    /* serialize the structure to buffer */
    public int Serialize(byte[] buffer, int offset){
        // Duration first, then the transition bytes starting at the offset returned by the
        // duration write.
        offset = PrimitiveCodec.WriteUInt32(buffer, offset, (uint)DurationMs);
        offset = Command.WriteTo(buffer, offset);
        return offset;
    }

    public static DurationProfileCommand Deserialize(byte[] buffer){
        // A convenience entry point that reads from offset 0.
        return Deserialize4(buffer, 0);
    }

    public static DurationProfileCommand Deserialize4(byte[] buffer, int offset){
        DurationProfileCommand result = new DurationProfileCommand();
        result.Deserialize(buffer, offset);
        return result;
    }

    /* deserialize the structure from buffer */
    public int Deserialize(byte[] buffer, int offset){
        // The returned offset points just past the transition, ready for whatever follows in the
        // caller's buffer.
        offset = PrimitiveCodec.ReadUInt32(buffer, offset, out this.durationMs);
        offset = Command.ReadFrom(buffer, offset);
        return offset;
    }

    public int SerialLength(){
        int size = 0;
        size += 4;
        // The total is 4 plus the transition's GetSize, which must match what WriteTo writes for
        // the buffer from Serialize() to be exactly full.
        size += Command.GetSize();
        return size;
    }

    public override string ToString() {
        string result = "{";

        result += "durationMs: ";
        result += "0x" + DurationMs.ToString("x8");
        result += ", ";
        result += "cmd: ";
        result += Command;

        result += "}\n";

        return result;
    }
}
